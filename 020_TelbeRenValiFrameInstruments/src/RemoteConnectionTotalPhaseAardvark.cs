using System;
using System.Runtime.Remoting.Lifetime;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Enables access to remote connected TotalPhase-Aardvark instruments
    /// </summary>
    public class RemoteConnectionTotalPhaseAardvark : MarshalByRefObject, ITotalPhaseAardvark
    {
        private TotalPhaseAardvark m_TotalPhaseAardvark;

        /// <summary>
        /// Gets the lease manager pool time.
        /// </summary>
        public static TimeSpan LeaseManagerPollTime => TimeSpan.FromMinutes(2);

        /// <summary>
        /// Handles the lifetime of the connection.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.FromMinutes(720);
                lease.RenewOnCallTime = TimeSpan.FromMinutes(720);
            }
            return lease;
        }

        /// <summary>
        /// Gets the company.
        /// </summary>
        public string Company => m_TotalPhaseAardvark.Company;

        /// <summary>
        /// Connects the instrument.
        /// </summary>
        public void Connect()
        {
            if (Connected) Disconnect();
            m_TotalPhaseAardvark = new TotalPhaseAardvark
            {
                Offline = false
            };
            m_TotalPhaseAardvark.Connect();
        }

        /// <summary>
        /// Connects to the instrument via the specified port.
        /// </summary>
        public void Connect(ushort port)
        {
            if (Connected) Disconnect();
            m_TotalPhaseAardvark = new TotalPhaseAardvark
            {
                Offline = false
            };
            m_TotalPhaseAardvark.Connect(port);
        }

        /// <summary>
        /// Connects the instrument with specified settings.
        /// </summary>
        public void Connect(byte aardvarkApiTargetPower, byte aardvarkApiI2cPullup, int bitrate, ushort instrumentTimeout)
        {
            if (Connected) Disconnect();
            m_TotalPhaseAardvark = new TotalPhaseAardvark(aardvarkApiTargetPower, aardvarkApiI2cPullup, bitrate, instrumentTimeout)
            {
                Offline = false
            };
            m_TotalPhaseAardvark.Connect();
        }

        /// <summary>
        /// Connects to the instrument via the specified port with specific
        /// connection arguments.
        /// </summary>
        public void Connect(ushort port, byte aardvarkApiTargetPower, byte aardvarkApiI2cPullup, int bitrate, ushort instrumentTimeout)
        {
            if (Connected) Disconnect();
            m_TotalPhaseAardvark = new TotalPhaseAardvark(aardvarkApiTargetPower, aardvarkApiI2cPullup, bitrate, instrumentTimeout)
            {
                Offline = false
            };
            m_TotalPhaseAardvark.Connect(port);
        }

        /// <summary>
        /// Gets a bool value indicating if instrument is connected.
        /// </summary>
        public bool Connected => m_TotalPhaseAardvark != null && m_TotalPhaseAardvark.Connected;

        /// <summary>
        /// Gets/sets the description.
        /// </summary>
        public string Description
        {
            get { return m_TotalPhaseAardvark.Description; }
            set { m_TotalPhaseAardvark.Description = value; }
        }

        /// <summary>
        /// Disconnects the port.
        /// </summary>
        public void Disconnect()
        {
            if (m_TotalPhaseAardvark != null)
            {
                m_TotalPhaseAardvark.Disconnect();
            }
        }

        /// <summary>
        /// Releases the bus.
        /// </summary>
        public bool FreeBus() => m_TotalPhaseAardvark.FreeBus();

        /// <summary>
        /// Get/set bit rate.
        /// </summary>
        public int I2Cbitrate
        {
            get { return m_TotalPhaseAardvark.I2Cbitrate; }
            set { m_TotalPhaseAardvark.I2Cbitrate = value; }
        }

        /// <summary>
        /// Get/set I2C pull-up resistors.
        /// </summary>
        public TotalPhaseAardvarkPullUpE I2CpullUp
        {
            get { return m_TotalPhaseAardvark.I2CpullUp; }
            set { m_TotalPhaseAardvark.I2CpullUp = value; }
        }

        /// <summary>
        /// Receive a byte array via the I2C bus
        /// </summary>
        /// <param name="address">The receiver address</param>
        /// <param name="nBytes">The number of bytes to receive</param>
        /// <param name="flags">Optional flags</param>
		public byte[] I2cRead(ushort address, int nBytes, TotalPhase.AardvarkI2cFlags flags = TotalPhase.AardvarkI2cFlags.None)
            => m_TotalPhaseAardvark.I2cRead(address, nBytes, flags);

        /// <summary>
        /// Send a byte array via the I2C bus
        /// </summary>
        /// <param name="address">The receiver address</param>
        /// <param name="data">The data to send</param>
        /// <param name="flags">Optional flags</param>
		public void I2cWrite(ushort address, byte[] data, TotalPhase.AardvarkI2cFlags flags = TotalPhase.AardvarkI2cFlags.None)
        {
            m_TotalPhaseAardvark.I2cWrite(address, data, flags);
        }

        /// <summary>
        /// Gets the instrument model.
        /// </summary>
        public string Model => m_TotalPhaseAardvark.Model;

        /// <summary>
        /// Gets the instrument name.
        /// </summary>
        public string Name => m_TotalPhaseAardvark.Name;

        /// <summary>
        /// Gets/sets a value indicating if the instrument sends data or not.
        /// </summary>
        public bool Offline
        {
            get { return m_TotalPhaseAardvark.Offline; }
            set { m_TotalPhaseAardvark.Offline = value; }
        }

        /// <summary>
        /// Get serial number.
        /// </summary>
        public string SerialNumber => m_TotalPhaseAardvark.SerialNumber;

        /// <summary>
        /// Sets target power.
        /// </summary>
        public void SetTargetPower(bool enable)
        {
            m_TotalPhaseAardvark.SetTargetPower(enable);
        }

        /// <summary>
        /// Get/set instrument about timeout.
        /// </summary>
        public TimeSpan TimeOut
        {
            get { return m_TotalPhaseAardvark.TimeOut; }
            set { m_TotalPhaseAardvark.TimeOut = value; }
        }
    }
}
