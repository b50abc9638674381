namespace TelbeRen.ValiFrame.APhyPatternGenerator
{
    /// <summary> Whether the A-PHY pattern generator plays its signal on one AWG channel or on two. </summary>
    public enum AwgChannelModeE
    {
        SingleChannel,
        DualChannel
    }

    /// <summary> The port of the device under test that a setup tests (the connection diagrams name the ports both ways). </summary>
    public enum Port
    {
        C,
        D,
        PORT_A = C,
        PORT_B = D
    }
}
