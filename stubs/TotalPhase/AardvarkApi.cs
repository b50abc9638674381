// Stand-in for the Aardvark I2C/SPI host adapter and its native API (a device that can't be had here).
// One adapter is attached on port 0. What is written over I2C to a slave address is kept, and a read
// from that address returns those bytes (0xFF where nothing was written); only the members the driver calls exist.
using System.Collections.Generic;

namespace TotalPhase
{
    public enum AardvarkTargetPower : byte { PowerOff = 0x00, PowerOn = 0x03 }

    public enum AardvarkI2cPullup : byte { None = 0x00, BothOn = 0x03 }

    public enum AardvarkConfig { GpioOnly = 0x00, SpiGpio = 0x01, GpioI2c = 0x02, SpiI2c = 0x03 }

    public enum AardvarkI2cFlags { None = 0x00 }

    public static class AardvarkApi
    {
        public struct AardvarkVersion
        {
            public ushort hardware;
            public ushort firmware;
        }

        private const int Handle = 1;
        private const ushort Port = 0;
        private const ushort PortInUse = 0x8000;
        private const int ErrorUnableToOpen = -2;
        private const int ErrorInvalidHandle = -3;
        private static readonly Dictionary<ushort, byte[]> s_Slaves = new Dictionary<ushort, byte[]>();
        private static bool s_Open;

        public static int aa_find_devices(int num_devices, ushort[] devices)
        {
            if (num_devices > 0)
                devices[0] = (ushort)(s_Open ? Port | PortInUse : Port);
            return 1;
        }

        public static int aa_open(int port_number)
        {
            if (port_number != Port || s_Open)
                return ErrorUnableToOpen;
            s_Open = true;
            return Handle;
        }

        public static int aa_close(int aardvark)
        {
            if (!s_Open || (aardvark != Handle && aardvark != 0))
                return 0;
            s_Open = false;
            return 1;
        }

        public static string aa_status_string(int status)
        {
            switch (status)
            {
                case 0: return "ok";
                case ErrorUnableToOpen: return "unable to open the adapter";
                case ErrorInvalidHandle: return "invalid handle";
                default: return "error " + status;
            }
        }

        public static int aa_version(int aardvark, ref AardvarkVersion version)
        {
            version.hardware = 0x0100;
            version.firmware = 0x0100;
            return Status(aardvark);
        }

        public static uint aa_unique_id(int aardvark) => aardvark == Handle ? 1u : 0u;

        public static int aa_configure(int aardvark, AardvarkConfig config) => aardvark == Handle ? (int)config : ErrorInvalidHandle;

        public static int aa_target_power(int aardvark, byte power_mask) => aardvark == Handle ? power_mask : ErrorInvalidHandle;

        public static int aa_i2c_pullup(int aardvark, byte pullup_mask) => aardvark == Handle ? pullup_mask : ErrorInvalidHandle;

        /// <summary>
        /// The real adapter returns the bitrate it actually set, which can differ from the one
        /// asked for; this stub echoes the request unchanged.
        /// </summary>
        public static int aa_i2c_bitrate(int aardvark, int bitrate_khz) => aardvark == Handle ? bitrate_khz : ErrorInvalidHandle;

        public static int aa_i2c_bus_timeout(int aardvark, ushort timeout_ms) => aardvark == Handle ? timeout_ms : ErrorInvalidHandle;

        public static int aa_i2c_free_bus(int aardvark) => Status(aardvark);

        public static int aa_i2c_write_ext(int aardvark, ushort slave_addr, AardvarkI2cFlags flags, ushort num_bytes, byte[] data_out, ref ushort num_written)
        {
            num_written = 0;
            if (aardvark != Handle)
                return ErrorInvalidHandle;
            byte[] data = new byte[num_bytes];
            System.Array.Copy(data_out, data, num_bytes);
            s_Slaves[slave_addr] = data;
            num_written = num_bytes;
            return 0;
        }

        public static int aa_i2c_read_ext(int aardvark, ushort slave_addr, AardvarkI2cFlags flags, ushort num_bytes, byte[] data_in, ref ushort num_read)
        {
            num_read = 0;
            if (aardvark != Handle)
                return ErrorInvalidHandle;
            // Here every address answers, with the bytes last written to it or 0xFF, unlike the
            // real adapter, which reports a status for a slave that does not acknowledge.
            s_Slaves.TryGetValue(slave_addr, out byte[] data);
            for (int i = 0; i < num_bytes; i++)
                data_in[i] = data != null && i < data.Length ? data[i] : (byte)0xFF;
            num_read = num_bytes;
            return 0;
        }

        private static int Status(int aardvark) => aardvark == Handle ? 0 : ErrorInvalidHandle;
    }
}
