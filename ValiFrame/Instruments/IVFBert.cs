namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> A parallel bit error ratio tester: generator and analyzer connectors grouped by speed class. </summary>
    public interface IVFBert
    {
    }

    /// <summary> Maximum data rate of a connector's module [Mbit/s]: 13500, 7000 (Seventy), 3300, 2640 and 840. </summary>
    public enum BertSpeedClassE
    {
        ThirteenFiveHundred,
        Seventy,
        ThirtyThreeHundred,
        TwentySixFourty,
        EightHundredFourty
    }

    public enum BertConnectorTypeE
    {
        Generator,
        Analyser
    }

    /// <summary> A connector of a modular BERT: where it sits (clock group, module, connector) and what it is. </summary>
    public class BertConnectorInfo
    {
        public int ClockGroupNo { get; set; }
        public int ModuleNo { get; set; }
        public int ConnectorOfModule { get; set; }
        /// <summary> The connector's address string (clock group, module, connector digits, for example "0102001"). </summary>
        public string ConnectorString { get; set; }
        public string ModelNo { get; set; }
        public BertSpeedClassE SpeedClass { get; set; }
        public BertConnectorTypeE Type { get; set; }
    }

    public enum BertClockSourceE
    {
        InternalClock,
        VXIClock,
        ExernalClock1x,
        ExernalClock2x,
        ExernalClock5x,
        ExernalClock10x,
        ExernalPlusMultiplier,
        ExernalTimesDivider
    }

    /// <summary> What starts a run: immediately, or the start trigger; the name is sent as the SCPI value. </summary>
    public enum BertStartModeE
    {
        Imm,
        Star
    }

    public enum BertSystemStateE
    {
        FINISHED,
        RUNNING,
        HALT,
        PROGRAMMED,
        SYSERROR,
        SYNCWAIT
    }

    /// <summary> Electrical format of a port's signal; the name is sent as the driver value. </summary>
    public enum SignalFormatE
    {
    }
}
