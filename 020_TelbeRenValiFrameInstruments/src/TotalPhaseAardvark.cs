using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Logging;

namespace TelbeRen.ValiFrame.Instruments
{
    #region Help classes

    /// <summary>
    /// Bit rates controller connection
    /// </summary>
    public enum TotalPhaseAardvarkBitRateE
    {
        /// <summary>100 kHz</summary>
        _100_kHz = 100,
        /// <summary>400 kHz</summary>
        _400_kHz = 400
    }

    /// <summary>
    /// Pull-up options for controller connection
    /// </summary>
    public enum TotalPhaseAardvarkPullUpE
    {
        /// <summary>Enable pull-up resistors on the SDA and SCL lines</summary>
        I2cPullUp_Both = 0,
        /// <summary>Only the query PU_EN bit is returned.</summary>
        I2cPullUp_Query = 1,
        /// <summary>Disable pull-up resistors on the SDA and SCL lines</summary>
        I2cPullUp_None = 2
    }

    /// <summary>
    /// Help structure for specific instrument device
    /// </summary>
    public struct TotalPhaseAardvarkDevice
    {
        public ushort Port;
        public string HardwareInfo;
        public string FirmwareInfo;
        public string SerialNumber;
    }
    #endregion

    /// <summary>
    /// A Totalphase Aardvark class
    /// </summary>
    public class TotalPhaseAardvark : ITotalPhaseAardvark
    {
        #region Local variables

        private readonly VFInteger m_BitRate = new VFInteger("I2C bitrate", 100, 100, 400);

        private int m_Aardvark;
        private byte m_TargetPower = (byte)TotalPhase.AardvarkTargetPower.PowerOn;
        private byte m_I2CPullUp = (byte)TotalPhase.AardvarkI2cPullup.BothOn;

        private TotalPhaseAardvarkDevice m_Device;
        private ushort m_Timeout = 1000;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets/sets I2C bit rate
        /// </summary>
        public int I2Cbitrate
        {
            get { return m_BitRate.Value; }
            set
            {
                m_BitRate.Value = value;
                if (Connected)
                {
                    TotalPhase.AardvarkApi.aa_i2c_bitrate(m_Aardvark, m_BitRate.Value);
                }
            }
        }

        /// <summary>
        /// Gets/sets I2C pull-up.
        /// </summary>
        public TotalPhaseAardvarkPullUpE I2CpullUp
        {
            get
            {
                if (m_I2CPullUp == (byte)TotalPhase.AardvarkI2cPullup.None)
                {
                    return TotalPhaseAardvarkPullUpE.I2cPullUp_None;
                }
                else
                {
                    return TotalPhaseAardvarkPullUpE.I2cPullUp_Both;
                }
            }
            set
            {
                if (value == TotalPhaseAardvarkPullUpE.I2cPullUp_None)
                {
                    m_I2CPullUp = (byte)TotalPhase.AardvarkI2cPullup.None;
                }
                else
                {
                    m_I2CPullUp = (byte)TotalPhase.AardvarkI2cPullup.BothOn;
                }

                if (Connected)
                {
                    TotalPhase.AardvarkApi.aa_i2c_pullup(m_Aardvark, m_I2CPullUp);
                }
            }
        }

        /// <summary>
        /// Gets valid detailed status info of instrument
        /// </summary>
        public string Description { get; set; } = "I2C Host Adapter";

        /// <summary>
        /// Gets a value indicating wethere instrument is connected (true) or not.
        /// </summary>
        public bool Connected { get; private set; }

        /// <summary>
        /// Gets/sets parameter which indicates if the instrument communicates 
        /// with the environment (Offline=false) or not (Offline=true)
        /// </summary>
        public bool Offline { get; set; }

        /// <summary>
        /// Gets instrument name
        /// </summary>
        public string Name
        {
            get
            {
                return "TotalPhaseAardvark";
            }
        }

        /// <summary>
        /// Gets/sets the instrument timeout
        /// </summary>
        public TimeSpan TimeOut
        {
            get
            {
                return new TimeSpan(m_Timeout * TimeSpan.TicksPerMillisecond);
            }
            set
            {
                m_Timeout = (ushort)Math.Min(value.Ticks / TimeSpan.TicksPerMillisecond, ushort.MaxValue);
                if (Connected)
                {
                    TotalPhase.AardvarkApi.aa_i2c_bus_timeout(m_Aardvark, m_Timeout);
                }
            }
        }

        /// <summary>
        /// Gets valid instrument model
        /// </summary>
        public string Model
        {
            get
            {
                return "Aardvark I2C/SPI Host Adapter";
            }
        }

        /// <summary>
        /// Gets valid instrument company
        /// </summary>
        public string Company
        {
            get
            {
                return "Totalphase";
            }
        }

        /// <summary>
        /// Gets valid instrument serial number
        /// </summary>
        public string SerialNumber { get => m_Device.SerialNumber; }

        /// <summary>
        /// Releases specified I2C bus
        /// </summary>
        public bool FreeBus()
        {
            if (!Connected)
            {
                return true;
            }

            int returnLowLevel = TotalPhase.AardvarkApi.aa_i2c_free_bus(m_Aardvark);
            return returnLowLevel == 0;
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public TotalPhaseAardvark()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bitrate">I2C bit rate in kHz</param>
        public TotalPhaseAardvark(int bitrate)
        {
            m_BitRate.Value = bitrate;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aardvarkApiTargetPower">Target power</param>
        public TotalPhaseAardvark(byte aardvarkApiTargetPower)
        {
            m_TargetPower = aardvarkApiTargetPower;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aardvarkApiTargetPower">Target power</param>
        /// <param name="aardvarkApiI2cPullup">I2C pullup</param>
        /// <param name="bitrate">I2C bit rate in kHz</param>
        /// <param name="instrumentTimeout">Communicaton timeout</param>
        public TotalPhaseAardvark(byte aardvarkApiTargetPower, byte aardvarkApiI2cPullup, int bitrate, ushort instrumentTimeout)
        {
            m_TargetPower = aardvarkApiTargetPower;
            m_I2CPullUp = aardvarkApiI2cPullup;
            m_BitRate.Value = bitrate;
            m_Timeout = instrumentTimeout;
        }

        #region Public methods

        /// <summary>
        /// Automatically discovers and connects first free Aardvark device.
        /// </summary>
        public void Connect()
        {
            List<TotalPhaseAardvarkDevice> deviceList = new List<TotalPhaseAardvarkDevice>();
            deviceList = DiscoverDevices();
            if (deviceList.Count == 1)
            {
                if (((deviceList[0].Port & 0x8000) >> 15) == 1)
                {
                    if (TotalPhase.AardvarkApi.aa_close((int)deviceList[0].Port) <= 0)
                        throw new Exception("Controller already in use (port: " + deviceList[0].Port + "). Cannot close port, please disconnect or unplug/plug USB cable and try again");
                }
                m_Device = deviceList[0];
                Connect((ushort)(deviceList[0].Port & 0x7FFF));
            }
            else if (deviceList.Count > 0)
                throw new Exception("Multiple controller instruments are not supported (found: " + deviceList.Count + ").  Please only connect one controller");
            else
                throw new Exception("No controller detected");
        }

        /// <summary>
        /// Connects to the specified Aardvark device.
        /// </summary>
        /// <param name="port">Port number</param>
        public void Connect(ushort port)
        {
            m_Aardvark = TotalPhase.AardvarkApi.aa_open(port);
            if (m_Aardvark < 0)
            {
                Connected = false;

                string errorMessage = TotalPhase.AardvarkApi.aa_status_string(m_Aardvark);
                if (errorMessage == null || errorMessage == "")
                    errorMessage = "Undefined error occurred.";
                VFLogger.Instance.Info("Error, " + errorMessage);
                TotalPhase.AardvarkApi.aa_close(m_Aardvark);
                throw new Exception("Error, " + errorMessage);
            }
            else
            {
                TotalPhase.AardvarkApi.aa_target_power(m_Aardvark, m_TargetPower);

                TotalPhase.AardvarkApi.aa_i2c_pullup(m_Aardvark, m_I2CPullUp);

                TotalPhase.AardvarkApi.aa_configure(m_Aardvark, TotalPhase.AardvarkConfig.SpiI2c);
                TotalPhase.AardvarkApi.aa_i2c_bitrate(m_Aardvark, m_BitRate.Value);
                TotalPhase.AardvarkApi.aa_i2c_bus_timeout(m_Aardvark, m_Timeout);

                // To avoid getting stuck in the middle of a transaction (say due to a 
                // hot-plug), slave devices usually have timeouts that reset their I2C 
                // interfaces.  To prevent confusing the slave, the I2C master should send 
                // at least nine clocks followed by a stop condition.
                //
                // See the I2C specification for more details on finite state machine
                // reset and session termination.
                TotalPhase.AardvarkApi.aa_i2c_free_bus(m_Aardvark);
                Connected = true;
            }
        }

        /// <summary>
        /// Connects (automatic instrument discovery) the instrument with specific
        /// connection arguments.
        /// </summary>
        public void Connect(byte aardvarkApiTargetPower, byte aardvarkApiI2cPullup, int bitrate, ushort instrumentTimeout)
        {
            m_TargetPower = aardvarkApiTargetPower;
            m_I2CPullUp = aardvarkApiI2cPullup;
            m_BitRate.Value = bitrate;
            m_Timeout = instrumentTimeout;

            Connect();
        }

        /// <summary>
        /// Connects to the instrument via the specified port with specific
        /// connection arguments.
        /// </summary>
        public void Connect(ushort port, byte aardvarkApiTargetPower, byte aardvarkApiI2cPullup, int bitrate, ushort instrumentTimeout)
        {
            m_TargetPower = aardvarkApiTargetPower;
            m_I2CPullUp = aardvarkApiI2cPullup;
            m_BitRate.Value = bitrate;
            m_Timeout = instrumentTimeout;

            Connect(port);
        }

        /// <summary>
        /// Disconnects the instrument
        /// </summary>
        public void Disconnect()
        {
            if (m_Aardvark > 0 && TotalPhase.AardvarkApi.aa_close(m_Aardvark) == 0)
            {
                VFLogger.Instance.Internal("Could not close specified Aardvark port, freeing all connected Aardvark handles.");
                TotalPhase.AardvarkApi.aa_close(0);
            }
            m_Aardvark = 0;
            Connected = false;
        }

        /// <summary>
        /// Sets target power.
        /// </summary>
        public void SetTargetPower(bool enable)
        {
            if (!Connected)
            {
                return;
            }

            if (enable)
            {
                m_TargetPower = (byte)TotalPhase.AardvarkTargetPower.PowerOn;
            }
            else
            {
                m_TargetPower = (byte)TotalPhase.AardvarkTargetPower.PowerOff;
            }

            TotalPhase.AardvarkApi.aa_target_power(m_Aardvark, m_TargetPower);
        }

        /// <summary>
        /// Discover existing device
        /// </summary>
        public List<TotalPhaseAardvarkDevice> DiscoverDevices()
        {
            List<TotalPhaseAardvarkDevice> deviceList;
            ushort[] ports;
            uint i;
            TotalPhaseAardvarkDevice tal;

            deviceList = new List<TotalPhaseAardvarkDevice>();

            try
            {
                int numDevs;
                ports = new ushort[100];
                numDevs = TotalPhase.AardvarkApi.aa_find_devices(ports.Length, ports);
                for (i = 0; i < numDevs; i++)
                {
                    int aardvark = TotalPhase.AardvarkApi.aa_open(ports[i]);
                    TotalPhase.AardvarkApi.AardvarkVersion ver;
                    ver = new TotalPhase.AardvarkApi.AardvarkVersion();
                    TotalPhase.AardvarkApi.aa_version(aardvark, ref ver);
                    string serialNo;
                    serialNo = TotalPhase.AardvarkApi.aa_unique_id(aardvark).ToString();
                    string hVersion;
                    hVersion = ((ver.hardware & 0xff00) >> 8).ToString("x") + "." + (ver.hardware & 0x00ff).ToString("d2");
                    string fVersion;
                    fVersion = ((ver.firmware & 0xff00) >> 8).ToString("x") + "." + (ver.firmware & 0x00ff).ToString("d2");
                    tal.HardwareInfo = hVersion;
                    tal.FirmwareInfo = fVersion;
                    tal.SerialNumber = serialNo;
                    tal.Port = ports[i];
                    deviceList.Add(tal);
                    if (aardvark < 0)
                    {
                        string errorMessage = TotalPhase.AardvarkApi.aa_status_string(aardvark);
                        if (errorMessage == null || errorMessage == "")
                            errorMessage = "Undefined error occurred.";
                        VFLogger.Instance.Info("Error, " + errorMessage);
                    }
                    TotalPhase.AardvarkApi.aa_close(aardvark);
                }
            }
            catch (Exception e)
            {
                VFLogger.Instance.Internal(e.Message);
                throw;
            }
            return deviceList;
        }

        /// <summary>
        /// Send a byte array via the I2C bus
        /// </summary>
        /// <param name="address">The receiver address</param>
        /// <param name="data">The data to send</param>
        /// <param name="flags">Optional flags</param>
		public void I2cWrite(ushort address, byte[] data, TotalPhase.AardvarkI2cFlags flags = TotalPhase.AardvarkI2cFlags.None)
        {
            if (!Connected)
            {
                return;
            }

            ushort numWritten;
            numWritten = 0;
            int returnLowLevel = TotalPhase.AardvarkApi.aa_i2c_write_ext(
                m_Aardvark,
                address,
                flags,
                (ushort)data.Length,
                data,
                ref numWritten);

            if (numWritten != data.Length || returnLowLevel != 0)
            {
                string failureMessage = "Sent " + data.Length + " byte(s) via I2C, but received only " + numWritten + " acknowledge(s).";
                string statusMessage = TotalPhase.AardvarkApi.aa_status_string(returnLowLevel);
                if (statusMessage != null && statusMessage != "")
                    failureMessage = failureMessage + "Instrument reported error: " + statusMessage;
                throw new IOException(failureMessage);
            }
        }

        /// <summary>
        /// Receive a byte array via the I2C bus
        /// </summary>
        /// <param name="address">The receiver address</param>
        /// <param name="nBytes">The number of bytes to receive</param>
        /// <param name="flags">Optional flags</param>
		public byte[] I2cRead(ushort address, int nBytes, TotalPhase.AardvarkI2cFlags flags = TotalPhase.AardvarkI2cFlags.None)
        {
            if (!Connected)
            {
                return new byte[0];
            }

            byte[] recv;
            recv = new byte[nBytes];
            for (int i = 0; i < nBytes; i++)
            {
                recv[i] = 0xFF;
            }

            ushort numRead;
            numRead = 0;
            int returnLowLevel = TotalPhase.AardvarkApi.aa_i2c_read_ext(
                m_Aardvark,
                address,
                flags,
                (ushort)nBytes,
                recv,
                ref numRead);

            if (numRead != nBytes || returnLowLevel != 0)
            {
                string failureMessage = "Read " + nBytes + " byte(s) via I2C, but received only " + numRead + " acknowledge(s).";
                string statusMessage = TotalPhase.AardvarkApi.aa_status_string(returnLowLevel);
                if (statusMessage != null && statusMessage != "")
                    failureMessage = failureMessage + "Instrument reported error: " + statusMessage;
                throw new IOException(failureMessage);
            }

            return recv;
        }
        #endregion
    }
}
