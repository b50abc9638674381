using System;
using System.Text.RegularExpressions;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> An instrument driver: its name, maker and model, whatever bus it is reached through. </summary>
    public abstract class VFBaseInstrument : IVFInstrument
    {
        protected readonly VFString m_model = new VFString("Model", "");
        protected readonly VFString m_company = new VFString("Company", "");
        protected readonly VFString m_Revision = new VFString("Revision", "");

        protected VFBaseInstrument(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public abstract bool Connected { get; }
        public string Model => m_model.Value;
        public string Company => m_company.Value;
        /// <summary> Firmware revision, as the instrument names it (for example "REV 7.10"). </summary>
        public string Revision => m_Revision.Value;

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
            int text = string.Compare(first, second, StringComparison.OrdinalIgnoreCase);
            if (text == 0) return VersionCompResultE.Equal;
            return text > 0 ? VersionCompResultE.FirstVerNewer : VersionCompResultE.SecondVerNewer;
        }
    }

    public enum VersionCompResultE
    {
        Equal,
        FirstVerNewer,
        SecondVerNewer
    }
}
