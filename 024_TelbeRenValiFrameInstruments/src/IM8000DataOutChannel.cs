namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> A data output channel of an M8000 system module. </summary>
    public interface IM8000DataOutChannel : IM8000Channel
    {
    }

    /// <summary> A data output channel whose de-emphasis follows link training (LTSSM). </summary>
    public interface IM8000DeEmphasisLtssm
    {
    }
}
