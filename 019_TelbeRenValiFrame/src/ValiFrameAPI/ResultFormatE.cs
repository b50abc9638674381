/*
 * Names the result formats and the kinds of dialog a caller can be asked to show.
 */
using System;

namespace TelbeRen.ValiFrame.ValiFrameAPI
{
    public enum ResultFormatE
    {
        Version1,
        /// <summary>
        /// Alias that shares value 0 with Version1, so both names compare equal.
        /// </summary>
        Version_1 = Version1,
        Version2
    }


    public enum VFDialogE
    {
        Form,
        MessageBox,
        ConnectionDialog,
        UserInformationDialog,
        UserDecisionDialog,
        [Obsolete(message: "It is recommended to use UserInformationDialog instead")]
        InfoDialog,
        UserInputDialog,
        ParameterSetUpDialog,
        LicenseSelectionDialog
    }
}
