using System;
using System.Text.RegularExpressions;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> An instrument driver: its name, maker and model, whatever bus it is reached through. </summary>
    public abstract class VFBaseInstrument : IVFInstrument, IVFComponentClass
    {
        protected readonly VFString m_model = new VFString("Model", "");
        protected readonly VFString m_company = new VFString("Company", "");
        protected readonly VFString m_Revision = new VFString("Revision", "");
        protected readonly VFString m_serialNumber = new VFString("Serial number", "");
        protected readonly VFString m_address = new VFString("Address", "");
        protected readonly VFBoolean m_DoNotConnect = new VFBoolean("Do not connect", false);
        /// <summary> How long a read waits for the instrument's answer. </summary>
        protected readonly VFParameter<TimeSpan> m_timeOut = new VFParameter<TimeSpan>("Time out", TimeSpan.FromSeconds(10));
        /// <summary> Set by drivers whose instrument takes only one connection check at a time. </summary>
        protected bool m_ConnectionCheckSequentialRequired;
        /// <summary> The options the instrument reports (its answer to *OPT?). </summary>
        protected string m_Options = "";
        /// <summary> For drivers that keep track of their connection themselves. </summary>
        protected bool m_Connected;

        protected VFBaseInstrument(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public abstract bool Connected { get; }
        public virtual string Model => m_model.Value;
        public virtual string Company => m_company.Value;
        /// <summary> Firmware revision, as the instrument names it (for example "REV 7.10"). </summary>
        public virtual string Revision => m_Revision.Value;
        /// <summary> The address last given to Connect. </summary>
        public string Address
        {
            get { return m_address.Value; }
            protected set { m_address.Value = value; }
        }
        public string SerialNumber => m_serialNumber.Value;
        /// <summary> When set, the driver stays offline (drivers check it in ConnectSpecific). </summary>
        public bool DoNotConnect
        {
            get { return m_DoNotConnect.Value; }
            set { m_DoNotConnect.Value = value; }
        }

        public void Connect(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            Address = address;
            ConnectSpecific(address, timeOut, queryIdentity, performReset);
        }

        /// <summary> Opens the connection to the instrument at address (each bus in its own way). </summary>
        protected abstract void ConnectSpecific(string address, TimeSpan timeOut, bool queryIdentity, bool performReset);
        /// <summary> Lets go of the instrument; Connected is false afterwards. </summary>
        public abstract void Disconnect();
        /// <summary> Brings the instrument to its default state. </summary>
        public abstract void Reset();
        /// <summary> Clears the instrument's status and error queue. </summary>
        public abstract void Clear();
        public abstract bool SelfTest();
        /// <summary> Asks the instrument who it is; false when it gives no answer. </summary>
        public abstract bool Identify();

        public virtual void OnCreate()
        {
        }

        /// <summary>
        /// Compares two revisions by their numbers, part by part ("REV 6.80" is older than "REV 7.10"); where
        /// the numbers are the same, by their text.
        /// </summary>
        protected static VersionCompResultE CompareVersion(string first, string second)
        {
            MatchCollection firstNumbers = Regex.Matches(first ?? "", "[0-9]+");
            MatchCollection secondNumbers = Regex.Matches(second ?? "", "[0-9]+");
            for (int i = 0; i < Math.Max(firstNumbers.Count, secondNumbers.Count); i++)
            {
                long a = i < firstNumbers.Count ? long.Parse(firstNumbers[i].Value) : 0;
                long b = i < secondNumbers.Count ? long.Parse(secondNumbers[i].Value) : 0;
                if (a != b) return a > b ? VersionCompResultE.FirstVerNewer : VersionCompResultE.SecondVerNewer;
            }
            int comparison = string.Compare(first, second, StringComparison.OrdinalIgnoreCase);
            if (comparison == 0) return VersionCompResultE.Equal;
            return comparison > 0 ? VersionCompResultE.FirstVerNewer : VersionCompResultE.SecondVerNewer;
        }
    }

    public enum VersionCompResultE
    {
        Equal,
        FirstVerNewer,
        SecondVerNewer
    }
}
