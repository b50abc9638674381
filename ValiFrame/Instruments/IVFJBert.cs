namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> A J-BERT bit error ratio tester: pattern generator, error detector and jitter sources. </summary>
    public interface IVFJBert
    {
    }

    /// <summary> An eye diagram measurement of a J-BERT's error detector. </summary>
    public interface IVFAgEyeDiagram
    {
    }
}
