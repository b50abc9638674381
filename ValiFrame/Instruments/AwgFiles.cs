namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> What an AWG plays: a waveform, a sequence, or a scenario of sequences; the name is sent as the SCPI value. </summary>
    public enum AwgSequenceModeE
    {
        ARB,
        STS,
        STSC
    }

    /// <summary> A directory of an instrument's mass memory: the space it uses [bytes] and what it holds. </summary>
    public class DirectoryParameter
    {
        public long UsedSpace { get; set; }
        public FileParameter[] Files { get; set; } = new FileParameter[0];
    }

    public class FileParameter
    {
        public string Name { get; set; }
        public long Size { get; set; }
        public FileParameterE FileType { get; set; }
    }

    public enum FileParameterE
    {
        File,
        Directory
    }

    /// <summary> The S-parameters of a two-port at one frequency [Hz], real (Sr) and imaginary (Si) parts. </summary>
    public class VFsParameter
    {
        public double Frequency { get; set; }
        public double[,] Sr { get; set; }
        public double[,] Si { get; set; }
    }
}
