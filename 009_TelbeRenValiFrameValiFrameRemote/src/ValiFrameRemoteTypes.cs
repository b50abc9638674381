/*
 * Declares shared choices and callback signatures: a result-format choice, a dialog-kind choice,
 * and six delegate types whose parameters define what subscribers receive on procedure completion,
 * connection changes, dialog display, log output and status text.
 */
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.ProcedureData;
using TelbeRen.ValiFrame.ProcedureData.DataDefinitions;
using TelbeRen.ValiFrame.ProcedureData.TransferTypes;
using TelbeRen.ValiFrame.ProcedureData.Values;
using TelbeRen.ValiFrame.Sequence;
using TelbeRen.ValiFrame.Sequence.FlowNodes.ProcedureNodes;
using TelbeRen.ValiFrame.UserInterfaceObjects;
using TelbeRen.ValiFrame.UserInterfaceObjects.ElementContainers;
using TelbeRen.ValiFrame.VFProcedureData;
using TelbeRen.ValiFrame.VFProcedureData.ProcedureDataValues;
using TelbeRen.ValiFrame.VFProcedureData.TransferTypes;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipes;
using System.Security.Principal;
using System.Windows.Forms;
using ValiFrameDataFormat;
namespace TelbeRen.ValiFrame.ValiFrameRemote
{
    /// <summary>
    /// Members carry implicit values 0 and 1, so an unset field defaults to Version1.
    /// </summary>
    public enum ResultFormatE
    {
        Version1,
        Version2
    }
    /// <summary>
    /// Values follow declaration order from Form at 0, so inserting a member shifts every later
    /// value.
    /// </summary>
    public enum VFDialogE
    {
        Form,
        MessageBox,
        ConnectionDialog,
        UserInformationDialog,
        UserDecisionDialog,
        InfoDialog,
        UserInputDialog,
        ParameterSetUpDialog,
        LicenseSelectionDialog
    }
    /// <summary>
    /// Changing any delegate's parameter list breaks every handler bound to it.
    /// </summary>
    public delegate void ProcedureCompletedEventHandler(int procedureId, string xmlResult);
    public delegate void ConnectionChangeRequiredEventHandler(VFConnectionSetup connection);
    public delegate void DialogShowEventHandler(object sender, VFDialogInformation dialogInformation);
    /// <summary>
    /// Log output arrives either as a plain string here or as a VFLogEntry object below.
    /// </summary>
    public delegate void LogChangedEventHandler(string logEntry);
    public delegate void LogEntryChangedEventHandler(VFLogEntry logEntry);
    public delegate void StatusChangedEventHandler(object sender, string description);

}
