using System;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> Makes a SCPI command into an action; its arguments follow the header, separated by commas (texts in quotes). Offline, the action does nothing. </summary>
    public static class ScpiCommand
    {
        public static Action Create(VFVisaInstrument instrument, string command)
        {
            return () => Send(instrument, command);
        }

        public static Action<T1> Create<T1>(VFVisaInstrument instrument, string command)
        {
            return a1 => Send(instrument, command, a1);
        }

        public static Action<T1, T2> Create<T1, T2>(VFVisaInstrument instrument, string command)
        {
            return (a1, a2) => Send(instrument, command, a1, a2);
        }

        public static Action<T1, T2, T3> Create<T1, T2, T3>(VFVisaInstrument instrument, string command)
        {
            return (a1, a2, a3) => Send(instrument, command, a1, a2, a3);
        }

        /// <summary> Sends "command arguments" where the instrument is connected. </summary>
        internal static void Send(VFVisaInstrument instrument, string command, params object[] arguments)
        {
            if (instrument.Connected)
                instrument.SendCommand(arguments.Length == 0 ? command : command + " " + ScpiConvert.JoinArguments(arguments));
        }
    }

    /// <summary> Makes a SCPI query into a function; offline, the function gives offlineValue. </summary>
    public static class ScpiQuery
    {
        public static Func<T> Create<T>(VFVisaInstrument instrument, string header)
        {
            return Create(instrument, header, default(T));
        }

        public static Func<T> Create<T>(VFVisaInstrument instrument, string header, T offlineValue)
        {
            return () =>
            {
                if (!instrument.Connected) return offlineValue;
                var scpiValue = offlineValue as IScpiValue<T>;
                if (scpiValue != null) return scpiValue.FromInstrument(instrument, header + "?");
                return ScpiConvert.Parse<T>(instrument.QueryString(header + "?"));
            };
        }

        /// <summary> A query with one argument: "header? argument". </summary>
        public static Func<TArgument, T> Create<TArgument, T>(VFVisaInstrument instrument, string header, T offlineValue)
        {
            return argument => instrument.Connected
                ? ScpiConvert.Parse<T>(instrument.QueryString(header + "? " + ScpiConvert.ToArgument(argument)))
                : offlineValue;
        }
    }

    /// <summary> Data sent as an IEEE 488.2 definite-length block: "#", the number of length digits, the length, the data. </summary>
    public class IeeeBlock
    {
        private readonly string m_Content;

        public IeeeBlock(string content)
        {
            m_Content = content;
        }

        public override string ToString()
        {
            return VFVisaInstrument.CreateIEEEBlockHeader(m_Content) + m_Content;
        }
    }

    /// <summary> Commands that the instrument collects and carries out together. </summary>
    public interface ITransaction
    {
        bool IsTransactionActive();
        void BeginTransaction();
        void ExecuteTransaction();
        void ClearTransaction();
    }
}

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary> Queries of one channel or module of an M8000 system: "header? 'identifier'". </summary>
    public static class ScpiQueryWithIdentifier
    {
        public static Func<T> GetInstance<T>(VFVisaInstrument instrument, string identifier, string header, T offlineValue = default(T))
        {
            Func<string, T> query = ScpiQuery.Create<string, T>(instrument, header, offlineValue);
            return () => query(identifier);
        }
    }

    /// <summary> Commands to one channel or module of an M8000 system: "header 'identifier'[,arguments]". </summary>
    public static class ScpiCommandWithIdentifier
    {
        public static Action GetInstance(VFVisaInstrument instrument, string identifier, string header)
        {
            return () => ScpiCommand.Send(instrument, header, identifier);
        }

        public static Action<T1, T2, T3> GetInstance<T1, T2, T3>(VFVisaInstrument instrument, string identifier, string header)
        {
            return (a1, a2, a3) => ScpiCommand.Send(instrument, header, identifier, a1, a2, a3);
        }
    }

    /// <summary> A command to one channel or module after which the error queue is not asked (the instrument answers it late). </summary>
    public static class ScpiCommandWithIdentifierWithoutErrorQuery
    {
        public static Action GetInstance(VFVisaInstrument instrument, string identifier, string header)
        {
            return () =>
            {
                if (instrument.Connected) instrument.SendCommandWithoutErrorQuery(header + " " + ScpiConvert.ToArgument(identifier));
            };
        }
    }
}
