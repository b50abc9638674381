// Stand-in for the CodeMeter licence runtime (a licence server, not to be had on this machine).
// It holds only the members that LicenseExpirationChecker and VFFeatureManager call, and it always refuses:
// no container can be reached, so no licence is ever found or granted.
using System;

namespace CodeMeter
{
    public enum CmAccessOption
    {
        Local = 0,
        Lan = 1
    }

    public enum CmGetInfoOption
    {
        None = 0
    }

    public class CmAccess
    {
        [Flags]
        public enum Option : uint
        {
            None = 0
        }
    }

    public class CmCredential
    {
    }

    public class CmAccess2
    {
        public CmAccess.Option Ctrl { get; set; }
        public CmCredential Credential { get; set; }
        public uint FirmCode { get; set; }
        public uint ProductCode { get; set; }
        public ushort BoxMask { get; set; }
        public uint SerialNumber { get; set; }
    }

    /// <summary>Handle of an access to a container; the refusing runtime never hands one out.</summary>
    public sealed class HCMSysEntry
    {
        private HCMSysEntry()
        {
        }
    }

    public class CmBoxInfo
    {
        public ushort BoxMask { get; set; }
        public uint SerialNumber { get; set; }
    }

    public class CmPiEntryBase
    {
        public uint ProductCode { get; set; }
        public uint ExpirationTimeSecondsSince01_01_2000 { get; set; }
        public uint MaintenancePeriodEndSecondsSince01_01_2000 { get; set; }
        public uint FreeLicenses { get; set; }
    }

    public class CmTime
    {
        private static readonly DateTime Epoch = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly uint m_SecondsSince2000;

        public CmTime(uint secondsSince2000)
        {
            m_SecondsSince2000 = secondsSince2000;
        }

        public DateTime GetDateTime()
        {
            return Epoch.AddSeconds(m_SecondsSince2000);
        }
    }

    public class Api
    {
        /// <summary>Opens an access to the containers; always refused (null), local or network.</summary>
        public HCMSysEntry CmAccess2(CmAccessOption where, CmAccess2 access)
        {
            return null;
        }

        public CmBoxInfo[] CmGetBoxes(HCMSysEntry entry, uint option)
        {
            return new CmBoxInfo[0];
        }

        public object CmGetInfo(HCMSysEntry entry, CmGetInfoOption option)
        {
            return null;
        }

        public int CmRelease(HCMSysEntry entry)
        {
            return 0;
        }
    }
}
