/*
 * Carries one dialog request to a DialogShowEventHandler: the dialog kind, text, image, button
 * captions, parameters and input text, plus the Form whose outcome is read back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.ValiFrameAPI
{
    public class VFDialogInformation : EventArgs
    {
        public VFDialogE DialogType = VFDialogE.Form;
        public string DialogText { get; set; } = "";
        [field: Obsolete(message: "It is recommended to use DialogImageData instead")]
        public string DialogImage { get; set; } = "";
        public Bitmap DialogImageData { get; set; } = null;
        /// <summary>
        /// Reads and writes straight through to Dialog.DialogResult, so Dialog must be set first or
        /// either accessor throws NullReferenceException.
        /// </summary>
        public DialogResult DialogResult { get { return Dialog.DialogResult; } set { Dialog.DialogResult = value; } }
        public DialogResult DefaultDialogResult { get; set; } = DialogResult.OK;

        /// <summary>
        /// Defaults to a single "Ok" caption.
        /// </summary>
        public string[] ButtonText { get; set; } = {"Ok"};
        public MessageBoxButtons Buttons { get; set; }
        public Form Dialog { get; set; }
        public VFValue[] Parameters { get; set; }
        public string InputText { get; set; } = "";
    }
}
