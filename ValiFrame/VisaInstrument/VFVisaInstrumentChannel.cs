using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.VisaInstrument
{
    /// <summary> A numbered channel of a VISA instrument; it talks through the parent's session. </summary>
    public abstract class VFVisaInstrumentChannel : IVFInstrument
    {
        protected readonly VFVisaInstrument m_Parent;
        protected int m_Channel;

        protected VFVisaInstrumentChannel(VFVisaInstrument parent, int channel)
        {
            m_Parent = parent;
            m_Channel = channel;
        }

        public int Channel => m_Channel;
        public virtual string Name { get; set; }
        /// <summary> Model, serial number and revision: the parent instrument's, unless the channel knows its own. </summary>
        public virtual string Model => m_Parent.Model;
        public virtual string SerialNumber => m_Parent.SerialNumber;
        public virtual string Revision => m_Parent.Revision;
        public virtual string Description { get; set; }
        public bool Connected => m_Parent.Connected;

        public virtual void OnCreate()
        {
        }

        /// <summary> A channel holds no connection of its own: the parent's is closed by the parent. </summary>
        public virtual void Disconnect()
        {
        }

        public bool IsTransactionActive()
        {
            return m_Parent.IsTransactionActive();
        }

        /// <summary> The parent collects the commands of all its channels until ExecuteTransaction. </summary>
        public void BeginTransaction()
        {
            m_Parent.BeginTransaction();
        }

        public void ExecuteTransaction()
        {
            m_Parent.ExecuteTransaction();
        }

        public void ClearTransaction()
        {
            m_Parent.ClearTransaction();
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
