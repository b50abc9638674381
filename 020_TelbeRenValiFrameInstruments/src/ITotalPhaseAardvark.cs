using TelbeRen.ValiFrame.Base;

using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface ITotalPhaseAardvark
    {
        /// <summary>
        /// Gets valid detailed status info of instrument
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets valid instrument company
        /// </summary>
        string Company { get; }

        /// <summary>
        /// Gets a value indicating wethere instrument is connected (true) or not.
        /// </summary>
        bool Connected { get; }

        /// <summary>
        /// Get I2C bit rate
        /// </summary>
        /// <returns>Communication speed in kHz</returns>
        int I2Cbitrate { get; set; }

        /// <summary>
        /// Gets I2C pullup options
        /// </summary>
        TotalPhaseAardvarkPullUpE I2CpullUp { get; set; }

        /// <summary>
        /// Gets valid instrument model
        /// </summary>
        string Model { get; }

        /// <summary>
        /// Gets instrument name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets/sets parameter which indicates if the instrument communicates 
        /// with the environment (Offline=false) or not (Offline=true)
        /// </summary>
        bool Offline { get; set; }

        /// <summary>
        /// Get serial number.
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Gets time out configuration for instrument
        /// </summary>
        TimeSpan TimeOut { get; set; }

        /// <summary>
        /// Automatically discovers and connects first free Aardvark device.
        /// </summary>
        void Connect();

        /// <summary>
        /// Connects/opens the instrument with specific arguments.
        /// </summary>
        void Connect(byte aardvarkApiTargetPower, byte aardvarkApiI2cPullup, int bitrate, ushort instrumentTimeout);

        /// <summary>
        /// Connects/opens the instrument via the specified port with specific
        /// connection arguments.
        /// </summary>
        void Connect(ushort port, byte aardvarkApiTargetPower, byte aardvarkApiI2cPullup, int bitrate, ushort instrumentTimeout);

        /// <summary>
        /// Disconnects the instrument
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Releases specified I2C bus
        /// </summary>
        bool FreeBus();

        /// <summary>
        /// Receive a byte array via the I2C bus
        /// </summary>
        /// <param name="address">The receiver address</param>
        /// <param name="nBytes">The number of bytes to receive</param>
        /// <param name="flags">Optional flags</param>
		byte[] I2cRead(ushort address, int nBytes, TotalPhase.AardvarkI2cFlags flags = TotalPhase.AardvarkI2cFlags.None);

        /// <summary>
        /// Send a byte array via the I2C bus
        /// </summary>
        /// <param name="address">The receiver address</param>
        /// <param name="data">The data to send</param>
        /// <param name="flags">Optional flags</param>
		void I2cWrite(ushort address, byte[] data, TotalPhase.AardvarkI2cFlags flags = TotalPhase.AardvarkI2cFlags.None);

        /// <summary>
        /// Sets target power.
        /// </summary>
        void SetTargetPower(bool enable);
    }
}
