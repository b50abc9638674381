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

    /// <summary> A setting of an instrument with the limits that the instrument gives for it. </summary>
    public interface IInstrumentParameterWithRange<T> : IInstrumentParameter<T>
    {
        T GetMin();
        T GetMax();
    }

    /// <summary> A setting that the instrument keeps per index (a register, a sequence name, ...). </summary>
    public interface IInstrumentParameter<TIndex, T>
    {
        T Get(TIndex index);
        void Set(TIndex index, T value);
    }

    /// <summary> A setting addressed by three arguments (for example a pattern: its name, start and length). </summary>
    public interface IInstrumentParameter<T1, T2, T3, T>
    {
        T Get(T1 argument1, T2 argument2, T3 argument3);
        void Set(T1 argument1, T2 argument2, T3 argument3, T value);
    }

    /// <summary>
    /// A setting under one SCPI header: Set sends "header value", Get queries "header?". Offline, Get gives
    /// offlineValue and Set sends nothing. Where T is an IScpiValue, the value reads and writes itself.
    /// </summary>
    public class ScpiParameter<T> : IInstrumentParameter<T>
    {
        protected readonly VFVisaInstrument m_Instrument;
        protected readonly string m_Header;
        protected readonly T m_OfflineValue;
        private readonly string m_Identifier;

        public ScpiParameter(VFVisaInstrument instrument, string header) : this(instrument, header, default(T))
        {
        }

        public ScpiParameter(VFVisaInstrument instrument, string header, T offlineValue) : this(instrument, null, header, offlineValue)
        {
        }

        /// <param name="identifier"> The channel or module of an M8000 system that the setting belongs to; null for the instrument's own. </param>
        protected ScpiParameter(VFVisaInstrument instrument, string identifier, string header, T offlineValue)
        {
            m_Instrument = instrument;
            m_Identifier = identifier;
            m_Header = header;
            m_OfflineValue = offlineValue;
        }

        /// <summary> What goes before the value: the quoted identifier of a channel or module, else nothing. </summary>
        protected string Arguments => m_Identifier == null ? "" : ScpiConvert.ToArgument(m_Identifier);

        public T Get()
        {
            return m_Instrument.Connected ? Query(Arguments) : m_OfflineValue;
        }

        public void Set(T value)
        {
            if (!m_Instrument.Connected) return;
            var scpiValue = ScpiValue;
            string text = scpiValue != null ? scpiValue.ToScpiString(value) : ScpiConvert.ToScpi(value);
            m_Instrument.SendCommand(m_Header + " " + (Arguments.Length > 0 ? Arguments + "," : "") + text);
        }

        /// <summary> Asks "header? arguments" and reads the answer as a T. </summary>
        protected T Query(string arguments)
        {
            string query = m_Header + "?" + (arguments.Length > 0 ? " " + arguments : "");
            var scpiValue = ScpiValue;
            if (scpiValue != null) return scpiValue.FromInstrument(m_Instrument, query);
            return ScpiConvert.Parse<T>(m_Instrument.QueryString(query));
        }

        // the value type's own SCPI form: the offline value's, else a new T where T is an IScpiValue
        private IScpiValue<T> ScpiValue => m_OfflineValue as IScpiValue<T>
            ?? (typeof(IScpiValue<T>).IsAssignableFrom(typeof(T)) ? (IScpiValue<T>)Activator.CreateInstance(typeof(T), true) : null);
    }

    /// <summary> A setting with its limits: GetMin and GetMax ask "header? MIN" and "header? MAX" (offline: the offline limits). </summary>
    public class ScpiParameterWithRange<T> : ScpiParameter<T>, IInstrumentParameterWithRange<T>
    {
        private readonly T m_OfflineMin;
        private readonly T m_OfflineMax;

        public ScpiParameterWithRange(VFVisaInstrument instrument, string header, T offlineValue = default(T), T offlineMin = default(T), T offlineMax = default(T))
            : this(instrument, null, header, offlineValue, offlineMin, offlineMax)
        {
        }

        protected ScpiParameterWithRange(VFVisaInstrument instrument, string identifier, string header, T offlineValue, T offlineMin, T offlineMax)
            : base(instrument, identifier, header, offlineValue)
        {
            m_OfflineMin = offlineMin;
            m_OfflineMax = offlineMax;
        }

        public T GetMin()
        {
            return m_Instrument.Connected ? Query(Arguments.Length > 0 ? Arguments + ",MIN" : "MIN") : m_OfflineMin;
        }

        public T GetMax()
        {
            return m_Instrument.Connected ? Query(Arguments.Length > 0 ? Arguments + ",MAX" : "MAX") : m_OfflineMax;
        }
    }

    /// <summary> A setting of one channel or module of an M8000 system: "header 'identifier',value" and "header? 'identifier'". </summary>
    public class ScpiParameterWithIdentifier<T> : ScpiParameter<T>
    {
        public ScpiParameterWithIdentifier(VFVisaInstrument instrument, string identifier, string header, T offlineValue = default(T))
            : base(instrument, identifier, header, offlineValue)
        {
        }
    }

    /// <summary> A setting of one channel or module, with its limits ("header? 'identifier',MIN"). </summary>
    public class ScpiParameterWithRangeAndIdentifier<T> : ScpiParameterWithRange<T>
    {
        public ScpiParameterWithRangeAndIdentifier(VFVisaInstrument instrument, string identifier, string header, T offlineValue = default(T), T offlineMin = default(T), T offlineMax = default(T))
            : base(instrument, identifier, header, offlineValue, offlineMin, offlineMax)
        {
        }
    }

    /// <summary> A setting per index of one channel or module: "header 'identifier',index,value" and "header? 'identifier',index". </summary>
    public class ScpiParameterWithIdentifier<TIndex, T> : ScpiParameter<TIndex, T>
    {
        public ScpiParameterWithIdentifier(VFVisaInstrument instrument, string identifier, string header, T offlineValue = default(T))
            : base(instrument, identifier, header, offlineValue)
        {
        }
    }

    /// <summary> Reads an enumeration value from the instrument's answer (its name or the short form of its name). </summary>
    public static class ScpiValueEnum<T>
    {
        public static T FromString(string answer)
        {
            return ScpiConvert.Parse<T>(answer);
        }
    }

    /// <summary> A setting per index: "header index,value" and "header? index" (offline: the offline value, nothing sent). </summary>
    public class ScpiParameter<TIndex, T> : IInstrumentParameter<TIndex, T>
    {
        private readonly VFVisaInstrument m_Instrument;
        private readonly string m_Identifier;
        private readonly string m_Header;
        private readonly T m_OfflineValue;

        public ScpiParameter(VFVisaInstrument instrument, string header) : this(instrument, null, header, default(T))
        {
        }

        /// <param name="identifier"> The channel or module that the setting belongs to, sent before the index; null for none. </param>
        protected ScpiParameter(VFVisaInstrument instrument, string identifier, string header, T offlineValue)
        {
            m_Instrument = instrument;
            m_Identifier = identifier;
            m_Header = header;
            m_OfflineValue = offlineValue;
        }

        public T Get(TIndex index)
        {
            if (!m_Instrument.Connected) return m_OfflineValue;
            return ScpiConvert.Parse<T>(m_Instrument.QueryString(m_Header + "? " + Arguments(index)));
        }

        public void Set(TIndex index, T value)
        {
            if (m_Instrument.Connected)
                m_Instrument.SendCommand(m_Header + " " + Arguments(index) + "," + ScpiConvert.ToScpi(value));
        }

        private string Arguments(TIndex index)
        {
            return m_Identifier == null ? ScpiConvert.JoinArguments(index) : ScpiConvert.JoinArguments(m_Identifier, index);
        }
    }

    /// <summary> A setting addressed by three arguments; a byte array travels as an IEEE 488.2 block. </summary>
    public class ScpiParameter<T1, T2, T3, T> : IInstrumentParameter<T1, T2, T3, T>
    {
        private readonly VFVisaInstrument m_Instrument;
        private readonly string m_Header;
        private readonly T m_OfflineValue;

        public ScpiParameter(VFVisaInstrument instrument, string header, T offlineValue = default(T))
        {
            m_Instrument = instrument;
            m_Header = header;
            m_OfflineValue = offlineValue;
        }

        public T Get(T1 argument1, T2 argument2, T3 argument3)
        {
            if (!m_Instrument.Connected) return m_OfflineValue;
            string query = m_Header + "? " + ScpiConvert.JoinArguments(argument1, argument2, argument3);
            if (typeof(T) == typeof(byte[])) return (T)(object)m_Instrument.QueryUInt8Array(m_Header, query);
            return ScpiConvert.Parse<T>(m_Instrument.QueryString(query));
        }

        public void Set(T1 argument1, T2 argument2, T3 argument3, T value)
        {
            if (!m_Instrument.Connected) return;
            string command = m_Header + " " + ScpiConvert.JoinArguments(argument1, argument2, argument3) + ",";
            if (value is byte[] bytes) m_Instrument.SendBlock(command, bytes);
            else m_Instrument.SendCommand(command + ScpiConvert.ToScpi(value));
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

    /// <summary> A comma separated list of texts, quotes taken off. </summary>
    public class ScpiValueStringArray : IScpiValue<string[]>
    {
        public string ToScpiString(string[] value)
        {
            return string.Join(",", value);
        }

        public string[] FromInstrument(VFVisaInstrument instrument, string query)
        {
            return ScpiConvert.Parse<string[]>(instrument.QueryString(query));
        }
    }

    internal static class ScpiConvert
    {
        /// <summary> Booleans as 1/0, enums by name, numbers in invariant form. </summary>
        public static string ToScpi<T>(T value)
        {
            if (value is bool) return (bool)(object)value ? "1" : "0";
            if (!(value is string) && value is System.Collections.IEnumerable items)
                return string.Join(",", items.Cast<object>().Select(item => Convert.ToString(item, CultureInfo.InvariantCulture)));
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary> An argument before the value: texts (names) in quotes. </summary>
        public static string ToArgument<T>(T argument)
        {
            return argument is string text ? "'" + text + "'" : ToScpi(argument);
        }

        /// <summary> The arguments before a value, separated by commas. </summary>
        public static string JoinArguments(params object[] arguments)
        {
            return string.Join(",", arguments.Select(argument => ToArgument(argument)));
        }

        /// <summary> An enum answer matches a value's name or its short form (its capitals, "SING" for SINGle). </summary>
        public static T Parse<T>(string answer)
        {
            if (typeof(T).IsArray)
            {
                Type element = typeof(T).GetElementType();
                string[] items = answer.Trim().Trim('"').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                Array array = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(Convert.ChangeType(items[i].Trim().Trim('"', '\''), element, CultureInfo.InvariantCulture), i);
                return (T)(object)array;
            }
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
