namespace TelbeRen.ValiFrame.VisaInstrument
{
    /// <summary> A numbered channel of a VISA instrument; it talks through the parent's session. </summary>
    public abstract class VFVisaInstrumentChannel
    {
        protected readonly VFVisaInstrument m_Parent;
        protected int m_Channel;

        protected VFVisaInstrumentChannel(VFVisaInstrument parent, int channel)
        {
            m_Parent = parent;
            m_Channel = channel;
        }

        public int Channel => m_Channel;
        public string Name { get; set; }
        public virtual string Description { get; set; }
        public bool Connected => m_Parent.Connected;

        public virtual void OnCreate()
        {
        }

        public void SendCommand(string command)
        {
            m_Parent.SendCommand(command);
        }

        public void SendBlock(string command, byte[] data)
        {
            m_Parent.SendBlock(command, data);
        }

        public void SendBlock(string command, short[] data)
        {
            m_Parent.SendBlock(command, data);
        }

        public string QueryString(string query)
        {
            return m_Parent.QueryString(query);
        }

        public int QueryInt(string name, string query)
        {
            return m_Parent.QueryInt(name, query);
        }

        public bool QueryBool(string name, string query)
        {
            return m_Parent.QueryBool(name, query);
        }

        public double QueryDouble(string name, string query)
        {
            return m_Parent.QueryDouble(name, query);
        }
    }
}
