// Stand-in for the VXIplug&play driver of the 81250 ParBERT (a device and its vendor driver, which can't be had
// here). Each call is accepted and does nothing; query calls leave their result arguments as they are.
using System;
using System.Text;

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
        public Hp81200(string resource, bool idQuery, bool reset)
        {
        }

        public void AnalyzerCaptureMode()
        {
        }

        public void AnalyzerErrorCntPortResultsQ(int p1, ref double p2, ref double p3)
        {
        }

        public void AnalyzerErrorCountMode(string p1)
        {
        }

        public void AnalyzerErrorCountReset(int p1, int p2)
        {
        }

        public void AnalyzerErrorCountResultsQ(int p1, int p2, ref double p3, ref double p4)
        {
        }

        public void BeginTransaction()
        {
        }

        public void Call1(string p1)
        {
        }

        public void Close()
        {
        }

        public void Connect(string p1, string p2)
        {
        }

        public void ConnectorAmplOffsLevel(int p1, int p2, int p3, double p4, double p5, double p6, double p7)
        {
        }

        public void ConnectorCableDelay(int p1, int p2, int p3, double p4)
        {
        }

        public void ConnectorCableDelayQ(int p1, int p2, int p3, ref double p4)
        {
        }

        public void ConnectorChannelAddMode(int p1, int p2, int p3, string p4)
        {
        }

        public void ConnectorInfoQ(int p1, int p2, int p3, string p4, int p5, StringBuilder p6)
        {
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
        }

        public void ErrorMessage(int p1, ref string p2)
        {
        }

        public void ErrorQuery(ref int p1, ref string p2)
        {
        }

        public void NrOfConnectorsQ(int p1, int p2, ref int p3)
        {
        }

        public void NrOfModulesQ(int p1, ref int p2)
        {
        }

        public void NrOfPortsQ(string p1, ref int p2)
        {
        }

        public void NrOfTerminalsQ(string p1, int p2, ref int p3)
        {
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
        }

        public void PortDelCtrlSensitivityQ(string p1, int p2, ref double p3)
        {
        }

        public void PortDelCtrlState(string p1, int p2, string p3)
        {
        }

        public void PortDelCtrlStateQ(string p1, int p2, StringBuilder p3)
        {
        }

        public void PortDelayCycles(string p1, int p2, double p3, double p4)
        {
        }

        public void PortDelayQ(string p1, int p2, ref double p3)
        {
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
        }

        public void Reset()
        {
        }

        public void RevisionQuery(ref string p1, ref string p2)
        {
        }

        public void SegmResolutionMode(string p1)
        {
        }

        public void SegmResolutionModeQ(StringBuilder p1)
        {
        }

        public void SegmentLoadFromBuffer(string p1, string p2, string p3)
        {
        }

        public void SegmentLoadFromFile(string p1, string p2, string p3)
        {
        }

        public void SegmentOpenQ(string p1, ref int p2)
        {
        }

        public void SegmentPatternFindFirstQ(int p1, string p2, string p3, string p4, ref int p5, ref int p6)
        {
        }

        public void SegmentPatternLengthQ(int p1, ref int p2)
        {
        }

        public void SegmentSave(int p1, string p2)
        {
        }

        public void SegmentSaveToBuffer(string p1, string p2, int p3, StringBuilder p4)
        {
        }

        public void Sequence(string p1)
        {
        }

        public void SequenceControl(int p1)
        {
        }

        public void SequenceControlQ(ref int p1)
        {
        }

        public void SequenceEvents(string p1)
        {
        }

        public void SequenceEventsQ(int p1, StringBuilder p2)
        {
        }

        public void SequenceQ(int p1, StringBuilder p2)
        {
        }

        public void SettingCurrentNameQ(StringBuilder p1)
        {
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
        }

        public void SystemClkSourceQ(StringBuilder p1)
        {
        }

        public void SystemExpandedStateQ(StringBuilder p1)
        {
        }

        public void SystemExpandedStateQ(string p1)
        {
        }

        public void SystemExternClkDetectQ(ref double p1)
        {
        }

        public void SystemExternClkDivider(double p1)
        {
        }

        public void SystemExternClkMultiplier(double p1)
        {
        }

        public void SystemFrequency(double p1)
        {
        }

        public void SystemFrequencyQ(ref double p1)
        {
        }

        public void SystemInfoQ(string p1, int p2, StringBuilder p3)
        {
        }

        public void SystemMux(double p1)
        {
        }

        public void SystemMuxQ(ref double p1)
        {
        }

        public void SystemPllStateQ(StringBuilder p1)
        {
        }

        public void SystemSelect(string p1, string p2)
        {
        }

        public void SystemStart()
        {
        }

        public void SystemStop()
        {
        }

        public void SystemSwitch(string p1)
        {
        }

        public void SystemTriggerInputSource(string p1)
        {
        }

        public void SystemTriggerInputSourceQ(StringBuilder p1)
        {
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
        }

        public void SystemTriggerOutMuxQ(int p1, ref double p2)
        {
        }

        public void SystemTriggerOutSource(int p1, string p2)
        {
        }

        public void SystemTriggerOutSourceQ(int p1, StringBuilder p2)
        {
        }

        public void TerminalAmplOffsLevel(string p1, int p2, int p3, double p4, double p5, double p6, double p7)
        {
        }

        public void TerminalCableDelay(string p1, int p2, int p3, double p4)
        {
        }

        public void TerminalCableDelayQ(string p1, int p2, int p3, ref double p4)
        {
        }

        public void TerminalChaAddLeadTraEdges(string p1, int p2, int p3, double p4, double p5)
        {
        }

        public void TerminalChaAddLowLevel(string p1, int p2, int p3, double p4)
        {
        }

        public void TerminalConnect(string p1, int p2, int p3, string p4)
        {
        }

        public void TerminalConnectNameQ(string p1, int p2, int p3, StringBuilder p4)
        {
        }

        public void TerminalCreation(string p1, int p2, string p3, int p4)
        {
        }

        public void TerminalDelCtrlDeviationQ(string p1, int p2, int p3, ref double p4)
        {
        }

        public void TerminalDelCtrlSensitivityQ(string p1, int p2, int p3, ref double p4)
        {
        }

        public void TerminalDelCtrlState(string p1, int p2, int p3, string p4)
        {
        }

        public void TerminalDelayCycles(string p1, int p2, int p3, double p4, double p5)
        {
        }

        public void TerminalDelayQ(string p1, int p2, int p3, ref double p4)
        {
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
