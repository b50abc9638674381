namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> Oscilloscopes; the scope driver itself is not part of this program, only what the drivers of scope applications share with it. </summary>
    public class VFAgDso
    {
        /// <summary> Held while a connection to a scope or to an application on it is being opened: the scope takes one at a time. </summary>
        public static readonly object m_ConnectLocker = new object();
    }
}
