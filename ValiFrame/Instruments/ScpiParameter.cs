using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> A setting of an instrument that can be read and written. </summary>
    public interface IInstrumentParameter<T>
    {
        T Get();
        void Set(T value);
    }

    /// <summary> A value type that knows its own SCPI form. </summary>
    public interface IScpiValue<T>
    {
        string ToScpiString(T value);
        T FromInstrument(VFVisaInstrument instrument, string query);
    }

    /// <summary>
    /// A setting under one SCPI header: Set sends "header value", Get queries "header?". Offline, Get gives
    /// offlineValue and Set sends nothing.
    /// </summary>
    public class ScpiParameter<T> : IInstrumentParameter<T>
    {
        private readonly VFVisaInstrument m_Instrument;
        private readonly string m_Header;
        private readonly T m_OfflineValue;

        public ScpiParameter(VFVisaInstrument instrument, string header, T offlineValue)
        {
            m_Instrument = instrument;
            m_Header = header;
            m_OfflineValue = offlineValue;
        }

        public T Get()
        {
            if (!m_Instrument.Connected) return m_OfflineValue;
            return ScpiConvert.Parse<T>(m_Instrument.QueryString(m_Header + "?"));
        }

        public void Set(T value)
        {
            if (!m_Instrument.Connected) return;
            m_Instrument.SendCommand(m_Header + " " + ScpiConvert.ToScpi(value));
        }
    }

    /// <summary> A comma separated list of integers. </summary>
    public class ScpiValueIntArray : IScpiValue<int[]>
    {
        public string ToScpiString(int[] value)
        {
            return string.Join(",", value.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }

        public int[] FromInstrument(VFVisaInstrument instrument, string query)
        {
            string answer = instrument.QueryString(query).Trim().Trim('"');
            if (answer.Length == 0) return new int[0];
            return answer.Split(',').Select(v => int.Parse(v.Trim(), CultureInfo.InvariantCulture)).ToArray();
        }
    }

    internal static class ScpiConvert
    {
        /// <summary> Booleans as 1/0, enums by name, numbers in invariant form. </summary>
        public static string ToScpi<T>(T value)
        {
            if (value is bool) return (bool)(object)value ? "1" : "0";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary> An enum answer matches a value's name or its short form (its capitals, "SING" for SINGle). </summary>
        public static T Parse<T>(string answer)
        {
            answer = answer.Trim().Trim('"');
            if (typeof(T) == typeof(bool)) return (T)(object)VFVisaInstrument.IsOn(answer);
            if (typeof(T).IsEnum)
            {
                foreach (string name in Enum.GetNames(typeof(T)))
                {
                    string shortForm = new string(name.Where(c => !char.IsLower(c)).ToArray());
                    if (name.Equals(answer, StringComparison.OrdinalIgnoreCase) || shortForm.Equals(answer, StringComparison.OrdinalIgnoreCase))
                        return (T)Enum.Parse(typeof(T), name);
                }
                return (T)Enum.Parse(typeof(T), answer, true);
            }
            return (T)Convert.ChangeType(answer, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
