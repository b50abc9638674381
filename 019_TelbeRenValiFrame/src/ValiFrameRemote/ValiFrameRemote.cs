/*
 * Adapts the ValiFrameAPI base class for remote clients by re-exposing its notifications as public
 * events with remote-side delegate and data types. The base calls the protected Fire overrides,
 * and most of them forward with a null-conditional invoke. The dialog pop-up and connection change
 * overrides invoke directly, so they need a subscriber, and their HasHandler overrides report
 * whether one exists.
 */
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.UserInterface;

namespace TelbeRen.ValiFrame.ValiFrameRemote
{
  public delegate void StatusChangedEventHandler(ValiFrameRemote sender, string status);
  public delegate void ProcedureCompletedEventHandler(int procedureId, string result);
  public delegate void ConnectionChangeRequiredEventHandler(IConnection connection);
  public delegate void LogChangedEventHandler(string log);
  public delegate void LogEntryChangedEventHandler(VFLogEntry logEntry);
  public delegate void DialogShowEventHandler(object sender, VFDialogInformation DialogInformation);

  public class VFDialogInformation : ValiFrameAPI.VFDialogInformation
  {
    public VFDialogE DialogType;

    internal static VFDialogInformation CreateInstance(ValiFrameAPI.VFDialogInformation api)
    {
      // Copies each field into the remote-side type, casting DialogType to the remote VFDialogE
      // enum by its underlying value.
      return new VFDialogInformation()
      {
        DialogType = (VFDialogE)api.DialogType,
        Buttons = api.Buttons,
        ButtonText = api.ButtonText,
        DefaultDialogResult = api.DefaultDialogResult,
        Dialog = api.Dialog,
        DialogImage = api.DialogImage,
        DialogImageData = api.DialogImageData,
        DialogResult = api.DialogResult,
        DialogText = api.DialogText,
        InputText = api.InputText,
        Parameters = api.Parameters
      };
    }
  }

  public class ValiFrameRemote : ValiFrameAPI.ValiFrameAPI
  {
    #region Events

    public event StatusChangedEventHandler StatusChanged;
    public event ProcedureCompletedEventHandler ProcedureCompleted;
    public event ConnectionChangeRequiredEventHandler ConnectionChangeRequired;
    public event LogChangedEventHandler LogChanged;
    public event LogEntryChangedEventHandler LogEntryChanged;
    public event DialogShowEventHandler DialogPopUp;

    #endregion Events



    /// <summary>
    /// Uses UnitSelfTest as the product group when none is given.
    /// </summary>
    public ValiFrameRemote() : base(ProductGroupE.UnitSelfTest)
    {
    }

    public ValiFrameRemote(ProductGroupE productGroup) : base(productGroup)
    {
    }

    public virtual void SetXmlResultFormat(ResultFormatE format)
    {
      // The enum cast maps by underlying value, so both ResultFormatE enums must keep matching
      // numbers.
      base.SetXmlResultFormat((ValiFrameAPI.ResultFormatE)format);
    }

    #region EventHandlers

    protected override bool DialogPopUpHasHandler()
    {
      return (DialogPopUp != null);
    }

    protected override void FireDialogPopUpEvent(object sender, object dialogInformation)
    {
      // Throws InvalidCastException if the base passes anything other than the API dialog
      // information type.
      var apiInformation = (ValiFrameAPI.VFDialogInformation)dialogInformation;
      VFDialogInformation information = VFDialogInformation.CreateInstance(apiInformation);
      // Has no null check, so this throws NullReferenceException when nothing is subscribed to
      // DialogPopUp.
      DialogPopUp(sender, information);
      // Only InputText and Parameters are copied back to the API object; other handler changes,
      // such as DialogResult, stay on the copy.
      apiInformation.InputText = information.InputText;
      apiInformation.Parameters = information.Parameters;
    }

    protected override void FireLogChangedEvent(VFLogEntryEventArgs args)
    {
      // Sends the entry as its ToString text, while LogEntryChanged sends the entry object itself.
      LogChanged?.Invoke(args.LogEntry.ToString());
    }

    protected override void FireLogEntryChangedEvent(VFLogEntryEventArgs args)
    {
      LogEntryChanged?.Invoke(args.LogEntry);
    }

    protected override bool ConnectionChangeRequiredHasHandler()
    {
      return (ConnectionChangeRequired != null);
    }

    protected override void FireConnectionChangeRequiredEvent(ConnectionSetupDialog connectionSetupDialog)
    {
      // Throws NullReferenceException if ConnectionChangeRequired has no subscriber.
      ConnectionChangeRequired(connectionSetupDialog.GetConnection());
    }

    protected override void FireProcedureCompletedEvent(int procedureId, string result)
    {
      ProcedureCompleted?.Invoke(procedureId, result);
    }

    protected override void FireStatusChangedEvent(string description)
    {
      StatusChanged?.Invoke(this, description);
    }

    #endregion
  }
}
