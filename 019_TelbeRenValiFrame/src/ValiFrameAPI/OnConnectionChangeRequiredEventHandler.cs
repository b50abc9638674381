/*
 * Declares the callback signatures for connection changes, dialog display, plain log text,
 * structured log entries, procedure completion with an XML result keyed by procedure id, and
 * status descriptions; handlers taking a sender receive the raising object first.
 */
using System.Windows.Forms;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Logging;

namespace TelbeRen.ValiFrame.ValiFrameAPI
{
    public delegate void ConnectionChangeRequiredEventHandler(VFConnectionSetup connection);
    public delegate void DialogShowEventHandler(object sender, VFDialogInformation dialogInformation);
    public delegate void LogChangedEventHandler(string logEntry);
    public delegate void LogEntryChangedEventHandler(VFLogEntry logEntry);
    public delegate void ProcedureCompletedEventHandler(int procedureId, string xmlResult);
    public delegate void StatusChangedEventHandler(object sender, string description);
}
