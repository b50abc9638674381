// Stand-in for the VXIplug&play driver of the 81250 ParBERT (a device and its vendor driver, which can't be had
// here). Each call is accepted. A setter keeps what it was given, under its name and the arguments that address the
// setting (port, terminal, ...), and the matching query ("...Q") answers it; SystemStart makes the system report
// RUNNING, SystemStop HALTED; Reset clears the settings. What the instrument itself reports (system and connector
// info, numbers of modules, connectors and ports, error counts, ...) is answered from a set-up (SetUp); a query that
// nothing set leaves its result arguments as they are. The system selected on a server ("server:system") keeps its
// settings and set-up from one connection to the next. Segments are kept by name, and open transactions are counted.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Agilent.TMFramework.InstrumentDriverInterop
{
    /// <summary> A driver call that the instrument refused, with the driver's status code. </summary>
    public class VxipnpException : Exception
    {
        public VxipnpException(int statusCode, string message) : base(message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; private set; }
    }
}

namespace Agilent.TMFramework.InstrumentDriverInterop.VxipnpWrappers
{
    public class Hp81200
    {
        private sealed class ParBertSystem
        {
            public readonly Dictionary<string, object[]> Settings = new Dictionary<string, object[]>();
            public readonly Dictionary<string, object[]> SetUp = new Dictionary<string, object[]>();
            public int OpenTransactions;
        }

        private static readonly Dictionary<string, ParBertSystem> s_Systems = new Dictionary<string, ParBertSystem>();
        private ParBertSystem m_System = new ParBertSystem();
        private string m_Server = "";

        /// <summary>
        /// All three arguments are ignored: no session is opened, no identity is checked, and
        /// passing reset as true does not clear the kept settings, whereas a VXIplug&amp;play
        /// driver's init opens the resource and, when asked, checks the instrument's identity and
        /// resets it.
        /// </summary>
        public Hp81200(string resource, bool idQuery, bool reset)
        {
        }

        /// <summary> Makes the system "server:system" answer the query named setting (without its Q) for these
        /// addressing arguments (without buffer sizes) with the given results. </summary>
        public static void SetUp(string system, string setting, object[] arguments, params object[] results)
        {
            SystemAt(system).SetUp[Key(setting, arguments)] = results;
        }

        /// <summary> The transactions begun on the system "server:system", less those ended. </summary>
        public static int OpenTransactions(string system)
        {
            return SystemAt(system).OpenTransactions;
        }

        private static ParBertSystem SystemAt(string name)
        {
            lock (s_Systems)
            {
                ParBertSystem system;
                if (!s_Systems.TryGetValue(name, out system)) s_Systems[name] = system = new ParBertSystem();
                return system;
            }
        }

        private static string Key(string setting, object[] arguments)
        {
            return setting + "(" + string.Join(",", arguments.Select(argument => Convert.ToString(argument, CultureInfo.InvariantCulture))) + ")";
        }

        private void Keep(string setting, object[] arguments, params object[] values)
        {
            m_System.Settings[Key(setting, arguments)] = values;
        }

        private bool TryAnswer(string setting, int index, object[] arguments, out object value)
        {
            object[] values;
            string key = Key(setting, arguments);
            value = m_System.Settings.TryGetValue(key, out values) || m_System.SetUp.TryGetValue(key, out values) ? values[index] : null;
            return value != null;
        }

        private void Answer(string setting, int index, ref double result, params object[] arguments)
        {
            object value;
            if (TryAnswer(setting, index, arguments, out value)) result = Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        private void Answer(string setting, int index, ref int result, params object[] arguments)
        {
            object value;
            if (TryAnswer(setting, index, arguments, out value)) result = Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        private void Answer(string setting, int index, StringBuilder result, params object[] arguments)
        {
            object value;
            if (TryAnswer(setting, index, arguments, out value)) result.Clear().Append(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public void AnalyzerCaptureMode()
        {
        }

        public void AnalyzerErrorCntPortResultsQ(int p1, ref double p2, ref double p3)
        {
            Answer("AnalyzerErrorCntPortResults", 0, ref p2, p1);
            Answer("AnalyzerErrorCntPortResults", 1, ref p3, p1);
        }

        public void AnalyzerErrorCountMode(string p1)
        {
        }

        public void AnalyzerErrorCountReset(int p1, int p2)
        {
        }

        public void AnalyzerErrorCountResultsQ(int p1, int p2, ref double p3, ref double p4)
        {
            Answer("AnalyzerErrorCountResults", 0, ref p3, p1, p2);
            Answer("AnalyzerErrorCountResults", 1, ref p4, p1, p2);
        }

        public void BeginTransaction()
        {
            m_System.OpenTransactions++;
        }

        public void Call1(string p1)
        {
        }

        public void Close()
        {
        }

        public void Connect(string p1, string p2)
        {
            m_Server = p1;
        }

        public void ConnectorAmplOffsLevel(int p1, int p2, int p3, double p4, double p5, double p6, double p7)
        {
        }

        public void ConnectorCableDelay(int p1, int p2, int p3, double p4)
        {
            Keep("ConnectorCableDelay", new object[] { p1, p2, p3 }, p4);
        }

        public void ConnectorCableDelayQ(int p1, int p2, int p3, ref double p4)
        {
            Answer("ConnectorCableDelay", 0, ref p4, p1, p2, p3);
        }

        public void ConnectorChannelAddMode(int p1, int p2, int p3, string p4)
        {
        }

        public void ConnectorInfoQ(int p1, int p2, int p3, string p4, int p5, StringBuilder p6)
        {
            Answer("ConnectorInfo", 0, p6, p1, p2, p3, p4);
        }

        public void ConnectorOutputCompState(int p1, int p2, int p3, string p4)
        {
        }

        public void ConnectorOutputPolarity(int p1, int p2, int p3, string p4)
        {
        }

        public void ConnectorOutputState(int p1, int p2, int p3, string p4)
        {
        }

        public void EndTransaction()
        {
            m_System.OpenTransactions--;
        }

        public void ErrorMessage(int p1, ref string p2)
        {
        }

        /// <summary>
        /// Both arguments stay as they were, whereas a VXIplug&amp;play driver's error query reads
        /// the next error code and message from the instrument.
        /// </summary>
        public void ErrorQuery(ref int p1, ref string p2)
        {
        }

        public void NrOfConnectorsQ(int p1, int p2, ref int p3)
        {
            Answer("NrOfConnectors", 0, ref p3, p1, p2);
        }

        public void NrOfModulesQ(int p1, ref int p2)
        {
            Answer("NrOfModules", 0, ref p2, p1);
        }

        public void NrOfPortsQ(string p1, ref int p2)
        {
            Answer("NrOfPorts", 0, ref p2, p1);
        }

        public void NrOfTerminalsQ(string p1, int p2, ref int p3)
        {
            Answer("NrOfTerminals", 0, ref p3, p1, p2);
        }

        public void PortAmplOffsLevel(string p1, int p2, double p3, double p4, double p5, double p6)
        {
        }

        public void PortChaAddLeadTraEdges(string p1, int p2, double p3, double p4)
        {
        }

        public void PortChaAddLowLevel(string p1, int p2, double p3)
        {
        }

        public void PortCreation(string p1, string p2, int p3, string p4)
        {
        }

        public void PortDelCtrlDeviationQ(string p1, int p2, ref double p3)
        {
            Answer("PortDelCtrlDeviation", 0, ref p3, p1, p2);
        }

        public void PortDelCtrlSensitivityQ(string p1, int p2, ref double p3)
        {
            Answer("PortDelCtrlSensitivity", 0, ref p3, p1, p2);
        }

        public void PortDelCtrlState(string p1, int p2, string p3)
        {
            Keep("PortDelCtrlState", new object[] { p1, p2 }, p3);
        }

        public void PortDelCtrlStateQ(string p1, int p2, StringBuilder p3)
        {
            Answer("PortDelCtrlState", 0, p3, p1, p2);
        }

        public void PortDelayCycles(string p1, int p2, double p3, double p4)
        {
        }

        public void PortDelayQ(string p1, int p2, ref double p3)
        {
            Answer("PortDelay", 0, ref p3, p1, p2);
        }

        public void PortDelete(string p1, int p2)
        {
        }

        public void PortHighLowLevel(string p1, int p2, double p3, double p4, double p5, double p6)
        {
        }

        public void PortInputState(int p1, string p2)
        {
        }

        public void PortInputSweepDelay(int p1, double p2)
        {
        }

        public void PortInputTermConfig(int p1, string p2)
        {
        }

        public void PortLeadTraEdges(string p1, int p2, double p3, double p4)
        {
        }

        public void PortOutputCompState(string p1, int p2, string p3)
        {
        }

        public void PortOutputPolarity(string p1, int p2, string p3)
        {
        }

        public void PortOutputState(string p1, int p2, string p3)
        {
        }

        public void PortOutputTermConfig(string p1, int p2, string p3)
        {
        }

        public void PortSamplEdgeCycles(int p1, double p2, double p3)
        {
        }

        public void PortSignalFormat(int p1, string p2)
        {
        }

        public void PortTypeQ(string p1, int p2, StringBuilder p3)
        {
            Answer("PortType", 0, p3, p1, p2);
        }

        public void Reset()
        {
            m_System.Settings.Clear();
        }

        public void RevisionQuery(ref string p1, ref string p2)
        {
        }

        public void SegmResolutionMode(string p1)
        {
            Keep("SegmResolutionMode", new object[0], p1);
        }

        public void SegmResolutionModeQ(StringBuilder p1)
        {
            Answer("SegmResolutionMode", 0, p1);
        }

        public void SegmentLoadFromBuffer(string p1, string p2, string p3)
        {
            Keep("Segment", new object[] { Regex.Match(p1, @":name: (\S+)").Groups[1].Value }, p1);
        }

        public void SegmentLoadFromFile(string p1, string p2, string p3)
        {
        }

        public void SegmentOpenQ(string p1, ref int p2)
        {
            Answer("SegmentOpen", 0, ref p2, p1);
        }

        public void SegmentPatternFindFirstQ(int p1, string p2, string p3, string p4, ref int p5, ref int p6)
        {
            Answer("SegmentPatternFindFirst", 0, ref p5, p1, p2, p3, p4);
            Answer("SegmentPatternFindFirst", 1, ref p6, p1, p2, p3, p4);
        }

        public void SegmentPatternLengthQ(int p1, ref int p2)
        {
            Answer("SegmentPatternLength", 0, ref p2, p1);
        }

        public void SegmentSave(int p1, string p2)
        {
        }

        public void SegmentSaveToBuffer(string p1, string p2, int p3, StringBuilder p4)
        {
            Answer("Segment", 0, p4, p2);
        }

        public void Sequence(string p1)
        {
            Keep("Sequence", new object[0], p1);
        }

        public void SequenceControl(int p1)
        {
            Keep("SequenceControl", new object[0], p1);
        }

        public void SequenceControlQ(ref int p1)
        {
            Answer("SequenceControl", 0, ref p1);
        }

        public void SequenceEvents(string p1)
        {
            Keep("SequenceEvents", new object[0], p1);
        }

        public void SequenceEventsQ(int p1, StringBuilder p2)
        {
            Answer("SequenceEvents", 0, p2);
        }

        public void SequenceQ(int p1, StringBuilder p2)
        {
            Answer("Sequence", 0, p2);
        }

        public void SettingCurrentNameQ(StringBuilder p1)
        {
            Answer("SettingCurrentName", 0, p1);
        }

        public void SettingImportFromBuffer(string p1)
        {
        }

        public void SettingImportFromFile(string p1)
        {
        }

        public void SettingLoad(string p1)
        {
        }

        public void SettingSave(string p1)
        {
        }

        public void SystemClkSource(string p1)
        {
            Keep("SystemClkSource", new object[0], p1);
        }

        public void SystemClkSourceQ(StringBuilder p1)
        {
            Answer("SystemClkSource", 0, p1);
        }

        public void SystemExpandedStateQ(StringBuilder p1)
        {
            Answer("SystemExpandedState", 0, p1);
        }

        public void SystemExpandedStateQ(string p1)
        {
        }

        public void SystemExternClkDetectQ(ref double p1)
        {
            Answer("SystemExternClkDetect", 0, ref p1);
        }

        public void SystemExternClkDivider(double p1)
        {
        }

        public void SystemExternClkMultiplier(double p1)
        {
        }

        public void SystemFrequency(double p1)
        {
            Keep("SystemFrequency", new object[0], p1);
        }

        public void SystemFrequencyQ(ref double p1)
        {
            Answer("SystemFrequency", 0, ref p1);
        }

        public void SystemInfoQ(string p1, int p2, StringBuilder p3)
        {
            Answer("SystemInfo", 0, p3, p1);
        }

        public void SystemMux(double p1)
        {
            Keep("SystemMux", new object[0], p1);
        }

        public void SystemMuxQ(ref double p1)
        {
            Answer("SystemMux", 0, ref p1);
        }

        public void SystemPllStateQ(StringBuilder p1)
        {
            Answer("SystemPllState", 0, p1);
        }

        public void SystemSelect(string p1, string p2)
        {
            m_System = SystemAt(m_Server + ":" + p1);
        }

        public void SystemStart()
        {
            Keep("SystemExpandedState", new object[0], "RUNNING");
        }

        public void SystemStop()
        {
            Keep("SystemExpandedState", new object[0], "HALTED");
        }

        public void SystemSwitch(string p1)
        {
        }

        public void SystemTriggerInputSource(string p1)
        {
            Keep("SystemTriggerInputSource", new object[0], p1);
        }

        public void SystemTriggerInputSourceQ(StringBuilder p1)
        {
            Answer("SystemTriggerInputSource", 0, p1);
        }

        public void SystemTriggerInputThreshold(double p1)
        {
        }

        public void SystemTriggerOutDelay(int p1, double p2)
        {
        }

        public void SystemTriggerOutLevel(int p1, double p2, double p3, int p4, int p5)
        {
        }

        public void SystemTriggerOutMux(int p1, double p2)
        {
            Keep("SystemTriggerOutMux", new object[] { p1 }, p2);
        }

        public void SystemTriggerOutMuxQ(int p1, ref double p2)
        {
            Answer("SystemTriggerOutMux", 0, ref p2, p1);
        }

        public void SystemTriggerOutSource(int p1, string p2)
        {
            Keep("SystemTriggerOutSource", new object[] { p1 }, p2);
        }

        public void SystemTriggerOutSourceQ(int p1, StringBuilder p2)
        {
            Answer("SystemTriggerOutSource", 0, p2, p1);
        }

        public void TerminalAmplOffsLevel(string p1, int p2, int p3, double p4, double p5, double p6, double p7)
        {
        }

        public void TerminalCableDelay(string p1, int p2, int p3, double p4)
        {
            Keep("TerminalCableDelay", new object[] { p1, p2, p3 }, p4);
        }

        public void TerminalCableDelayQ(string p1, int p2, int p3, ref double p4)
        {
            Answer("TerminalCableDelay", 0, ref p4, p1, p2, p3);
        }

        public void TerminalChaAddLeadTraEdges(string p1, int p2, int p3, double p4, double p5)
        {
        }

        public void TerminalChaAddLowLevel(string p1, int p2, int p3, double p4)
        {
        }

        public void TerminalConnect(string p1, int p2, int p3, string p4)
        {
            Keep("TerminalConnect", new object[] { p1, p2, p3 }, p4);
        }

        public void TerminalConnectNameQ(string p1, int p2, int p3, StringBuilder p4)
        {
            Answer("TerminalConnect", 0, p4, p1, p2, p3);
        }

        public void TerminalCreation(string p1, int p2, string p3, int p4)
        {
        }

        public void TerminalDelCtrlDeviationQ(string p1, int p2, int p3, ref double p4)
        {
            Answer("TerminalDelCtrlDeviation", 0, ref p4, p1, p2, p3);
        }

        public void TerminalDelCtrlSensitivityQ(string p1, int p2, int p3, ref double p4)
        {
            Answer("TerminalDelCtrlSensitivity", 0, ref p4, p1, p2, p3);
        }

        public void TerminalDelCtrlState(string p1, int p2, int p3, string p4)
        {
        }

        public void TerminalDelayCycles(string p1, int p2, int p3, double p4, double p5)
        {
        }

        public void TerminalDelayQ(string p1, int p2, int p3, ref double p4)
        {
            Answer("TerminalDelay", 0, ref p4, p1, p2, p3);
        }

        public void TerminalDelete(string p1, int p2, int p3)
        {
        }

        public void TerminalDisconnect(string p1, int p2, int p3)
        {
        }

        public void TerminalDisconnectAll(string p1, int p2)
        {
        }

        public void TerminalHighLowLevel(string p1, int p2, int p3, double p4, double p5, double p6, double p7)
        {
        }

        public void TerminalInputState(int p1, int p2, string p3)
        {
        }

        public void TerminalInputTermConfig(int p1, int p2, string p3)
        {
        }

        public void TerminalLeadTraEdges(string p1, int p2, int p3, double p4, double p5)
        {
        }

        public void TerminalNameListQ(string p1, int p2, int p3, StringBuilder p4)
        {
            Answer("TerminalNameList", 0, p4, p1, p2);
        }

        public void TerminalOutputCompState(string p1, int p2, int p3, string p4)
        {
        }

        public void TerminalOutputPolarity(string p1, int p2, int p3, string p4)
        {
        }

        public void TerminalOutputState(string p1, int p2, int p3, string p4)
        {
        }

        public void TerminalOutputTermConfig(string p1, int p2, int p3, string p4)
        {
        }

        public void TerminalSignalFormat(int p1, int p2, string p3)
        {
        }
    }
}
