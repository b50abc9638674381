/*
 * Shows a four-tab dialog that loads each channel's simulation settings into controls, keeps the
 * controls consistent while they are edited, and writes them back when OK is clicked. The
 * constructor fills the delay lists first and then loads values. Every edit on a tab goes through
 * that tab's handler, which mirrors the edit onto the partner channel two tabs away when either
 * side is in four-port mode, recomputes the minimum frequency resolution, and then enables or
 * disables groups. The settings array is shared with the caller and is written only by the OK
 * handler. The per-channel control arrays are indexed 0 to 3 for channels 1 to 4.
 */
using System;
using System.Windows.Forms;
using TelbeRen.ValiFrame.Base;
using Keysight.DigitalTestApps.Framework.Remote;
using DialogResult = System.Windows.Forms.DialogResult;

namespace TelbeRen.ValiFrame.Instruments
{
    public class InfiniiSimSettingsForm : Form
    {
        /// <summary>
        /// The caller's own array, kept by reference, so the OK handler changes the caller's
        /// objects in place. It must hold at least four elements, because every loop and index here
        /// goes from 0 to 3 without checking its length.
        /// </summary>
        private readonly InfiniiSimChannelSettings[] m_ChannelSettings;
        /// <summary>
        /// Re-entrancy guard for UpdateLinkedChannelDependencies. While one channel is copying into
        /// its partner, the partner's change events must not copy back into the first channel.
        /// </summary>
        private bool m_CrossChannelUpdateRunning;

        public InfiniiSimSettingsForm(InfiniiSimChannelSettings[] infiniiSimChannelSettings)
        {
            // InitializeComponent must run first, since every control field is null until it does.
            InitializeComponent();
            // Removes the title-bar close box, leaving the OK button as the visible way to dismiss
            // the dialog.
            ControlBox = false;
            m_ChannelSettings = infiniiSimChannelSettings;
            // The delay items must exist before UpdateDisplayedValues runs. On a DropDownList
            // combo box, assigning Text only takes effect by selecting an item whose displayed
            // text matches, and the items show the enum names through ToString.
            foreach (var comboBox in DelayComboBox)
            {
                comboBox.Items.Add(InfiniiSimOptions.InfiniiSimDelay.D0ps);
                comboBox.Items.Add(InfiniiSimOptions.InfiniiSimDelay.D263ps);
                comboBox.Items.Add(InfiniiSimOptions.InfiniiSimDelay.D364ps);
            }
            // Loading the values fires CheckedChanged and ValueChanged on the controls, so the
            // channel handlers already run during this call. UpdateVisibility then sets the
            // enabled state for all four tabs once every channel is loaded.
            UpdateDisplayedValues();
            UpdateVisibility();
        }

        /// <summary>
        /// Copies each stored setting into its channel's controls. A later channel's assignments
        /// overwrite anything that was copied into it by an earlier channel's four-port mirroring
        /// during the same loop.
        /// </summary>
        private void UpdateDisplayedValues()
        {
            for (var i = 0; i < 4; ++i)
            {
                // Exactly one of the four state buttons ends up checked, because each is set to
                // the result of comparing against a different enum value.
                InfiniiSimChannelSettings.StateE state = m_ChannelSettings[i].State.Value;
                StateOffRadioButton[i].Checked = state == InfiniiSimChannelSettings.StateE.Off;
                StateTwoPortRadioButton[i].Checked = state == InfiniiSimChannelSettings.StateE._2_Port;
                StateFourPortRadioButton[i].Checked = state == InfiniiSimChannelSettings.StateE._4_Port;
                StateFourPortOneChannelRadioButton[i].Checked =
                    state == InfiniiSimChannelSettings.StateE._4_Port_1_Channel;

                // The port-extraction buttons only tell apart "port 1", "port 3", common mode and
                // differential. Both the 2-terminated and 4-terminated enum values land on the
                // same button, and the OK handler restores the terminal port from the channel
                // index.
                InfiniiSimChannelSettings.PortExtractionE portExtraction = m_ChannelSettings[i].PortExtraction.Value;
                PortExtractionPort1RadioButton[i].Checked =
                    portExtraction == InfiniiSimChannelSettings.PortExtractionE.Ports_1_2 ||
                    portExtraction == InfiniiSimChannelSettings.PortExtractionE.Ports_1_4;
                PortExtractionPort3RadioButton[i].Checked =
                    portExtraction == InfiniiSimChannelSettings.PortExtractionE.Ports_3_2 ||
                    portExtraction == InfiniiSimChannelSettings.PortExtractionE.Ports_3_4;
                PortExtractionCommonModeRadioButton[i].Checked
                    = portExtraction == InfiniiSimChannelSettings.PortExtractionE.Common_Mode;
                PortExtractionDifferentialRadioButton[i].Checked
                    = portExtraction == InfiniiSimChannelSettings.PortExtractionE.Differential;
                // These port-extraction buttons have no change handlers, but the bandwidth,
                // time-span, file, delay and correction controls below do.
                BandwidthLimitCheckBox[i].Checked = m_ChannelSettings[i].BandwidthLimitEnabled.Value;
                // The stored value is divided by one million to show MHz, matching the unit label.
                // For example, 12,000,000,000 is shown as 12000. The result must lie within the
                // control's Minimum and Maximum, otherwise the NumericUpDown setter throws
                // ArgumentOutOfRangeException.
                BandwidthLimitNumericUpDown[i].Value = (decimal)(m_ChannelSettings[i].BandwidthLimit.Value / 1000000);
                // The stored value is multiplied by 1e9 to show nanoseconds. For example, 1e-8 is
                // shown as 10. The same range rule applies as for the bandwidth control.
                MaxTimeSpanNumericUpDown[i].Value = (decimal)(m_ChannelSettings[i].MaxTimeSpan.Value * 1000000000);
                TransferFunctionFileTextBox[i].Text = m_ChannelSettings[i].TransferFunctionFilePath.Value;
                // This selects the combo item whose text equals the enum name. It relies on the
                // items added in the constructor.
                DelayComboBox[i].Text = m_ChannelSettings[i].Delay.Value.ToString();
                // ResponseCorrectionPercentage is an integer. It is converted implicitly to
                // decimal and must fit the control's range.
                ResponseCorrectionNumericUpDown[i].Value = m_ChannelSettings[i].ResponseCorrectionPercentage.Value;
            }
        }

        /// <summary>
        /// Handler for every editable control on the channel 1 tab. Ch2ValueChanged to
        /// Ch4ValueChanged do the same for zero-based indexes 1 to 3. Mirroring runs first, because
        /// copying into the partner fires the partner's own handler, which refreshes the partner's
        /// frequency and enabled state. This channel's own derived value and enabled state are
        /// refreshed after that.
        /// </summary>
        private void Ch1ValueChanged(object sender, EventArgs e)
        {
            UpdateLinkedChannelDependencies(0);
            UpdateIntraChannelDependencies(0);
            UpdateVisibility(0);
        }

        private void Ch2ValueChanged(object sender, EventArgs e)
        {
            UpdateLinkedChannelDependencies(1);
            UpdateIntraChannelDependencies(1);
            UpdateVisibility(1);
        }

        private void Ch3ValueChanged(object sender, EventArgs e)
        {
            UpdateLinkedChannelDependencies(2);
            UpdateIntraChannelDependencies(2);
            UpdateVisibility(2);
        }

        private void Ch4ValueChanged(object sender, EventArgs e)
        {
            UpdateLinkedChannelDependencies(3);
            UpdateIntraChannelDependencies(3);
            UpdateVisibility(3);
        }

        /// <summary>
        /// Derives the read-only minimum frequency resolution from the time span. Dividing 1000 by
        /// nanoseconds gives MHz. For example, 10 ns gives 100.000 and 3 ns gives 333.333, with
        /// 333.3333… rounded to three places and midpoints rounded away from zero. The time-span
        /// control's Minimum is above zero, so the division cannot be by zero.
        /// </summary>
        private void UpdateIntraChannelDependencies(int channelIndex)
        {
            MinFrequencyNumericUpDown[channelIndex].Value = Math.Round(1000 / MaxTimeSpanNumericUpDown[channelIndex].Value, 3, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Keeps a four-port pair in step. Channel 1 pairs with 3 and channel 2 with 4, matching
        /// the "Channels 1 &amp;&amp; 3" and "Channels 2 &amp;&amp; 4" labels.
        /// </summary>
        private void UpdateLinkedChannelDependencies(int channelIndex)
        {
            // Set while this method is copying, so a nested call from the partner's handler
            // returns here instead of copying back.
            if (m_CrossChannelUpdateRunning)
            {
                return;
            }

            // Maps index 0 to 2, 1 to 3, 2 to 0 and 3 to 1.
            var linkedChannelIndex = (channelIndex + 2) % 4;
            // Nothing is mirrored unless at least one side of the pair is in four-port mode.
            // Because the partner is also checked, moving channel 1 out of four-port while channel
            // 3 is still in four-port drags channel 3 to the same new state.
            if (!StateFourPortRadioButton[channelIndex].Checked && !StateFourPortRadioButton[linkedChannelIndex].Checked)
            {
                return;
            }
            m_CrossChannelUpdateRunning = true;
            // All four state buttons are copied, so the partner ends up with the same single state
            // checked.
            StateOffRadioButton[linkedChannelIndex].Checked = StateOffRadioButton[channelIndex].Checked;
            StateTwoPortRadioButton[linkedChannelIndex].Checked = StateTwoPortRadioButton[channelIndex].Checked;
            StateFourPortRadioButton[linkedChannelIndex].Checked = StateFourPortRadioButton[channelIndex].Checked;
            StateFourPortOneChannelRadioButton[linkedChannelIndex].Checked = StateFourPortOneChannelRadioButton[channelIndex].Checked;
            // The remaining settings are copied only when this channel is now four-port. When this
            // channel has just left four-port mode, only the state is copied and the partner keeps
            // its own values. Port extraction is never copied.
            if (StateFourPortRadioButton[channelIndex].Checked)
            {
                BandwidthLimitCheckBox[linkedChannelIndex].Checked = BandwidthLimitCheckBox[channelIndex].Checked;
                BandwidthLimitNumericUpDown[linkedChannelIndex].Value = BandwidthLimitNumericUpDown[channelIndex].Value;
                MaxTimeSpanNumericUpDown[linkedChannelIndex].Value = MaxTimeSpanNumericUpDown[channelIndex].Value;
                TransferFunctionFileTextBox[linkedChannelIndex].Text = TransferFunctionFileTextBox[channelIndex].Text;
                DelayComboBox[linkedChannelIndex].Text = DelayComboBox[channelIndex].Text;
                ResponseCorrectionNumericUpDown[linkedChannelIndex].Value = ResponseCorrectionNumericUpDown[channelIndex].Value;
            }
            // Cleared only after every assignment above, because each assignment can synchronously
            // raise the partner's change event.
            m_CrossChannelUpdateRunning = false;
        }

        /// <summary>
        /// Refreshes enabled state on all four tabs. The constructor uses this after loading.
        /// </summary>
        private void UpdateVisibility()
        {
            for (var i = 0; i < 4; ++i)
            {
                UpdateVisibility(i);
            }
        }

        /// <summary>
        /// Enables or disables a channel's groups from its current state.
        /// </summary>
        private void UpdateVisibility(int channelIndex)
        {
            // Off disables every group and returns early, so the bandwidth value control inside
            // keeps whatever enabled flag it last had. That flag is hidden anyway while its group
            // is disabled.
            if (StateOffRadioButton[channelIndex].Checked)
            {
                PortExtractionGroupBox[channelIndex].Enabled = false;
                BandwidthLimitGroupBox[channelIndex].Enabled = false;
                FilterSizeGroupBox[channelIndex].Enabled = false;
                TransferFunctionGroupBox[channelIndex].Enabled = false;
                return;
            }

            // Port extraction can only be edited in the single-channel four-port state. In
            // two-port or paired four-port mode the group stays disabled.
            if (StateFourPortOneChannelRadioButton[channelIndex].Checked)
            {
                PortExtractionGroupBox[channelIndex].Enabled = true;
            }
            else
            {
                PortExtractionGroupBox[channelIndex].Enabled = false;
            }

            BandwidthLimitGroupBox[channelIndex].Enabled = true;
            // The bandwidth value can only be edited while its "Use Bandwidth Limit" box is
            // ticked.
            BandwidthLimitNumericUpDown[channelIndex].Enabled = BandwidthLimitCheckBox[channelIndex].Checked;

            FilterSizeGroupBox[channelIndex].Enabled = true;
            TransferFunctionGroupBox[channelIndex].Enabled = true;
        }

        /// <summary>
        /// Reads every channel's controls back into the shared settings objects, converting units
        /// opposite to UpdateDisplayedValues. It then closes the dialog with an OK result.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < 4; ++i)
            {
                // The state is chosen by the first checked button. If none of Off, two-port or
                // four-port is checked, the single-channel four-port state is the fallback.
                InfiniiSimChannelSettings.StateE state;
                if (StateOffRadioButton[i].Checked)
                {
                    state = InfiniiSimChannelSettings.StateE.Off;
                }
                else if (StateTwoPortRadioButton[i].Checked)
                {
                    state = InfiniiSimChannelSettings.StateE._2_Port;
                }
                else if (StateFourPortRadioButton[i].Checked)
                {
                    state = InfiniiSimChannelSettings.StateE._4_Port;
                }
                else
                {
                    state = InfiniiSimChannelSettings.StateE._4_Port_1_Channel;
                }
                m_ChannelSettings[i].State.Value = state;

                InfiniiSimChannelSettings.PortExtractionE portExtraction;
                // Channels 1 and 2 (i below 2) save the port-2 variants and channels 3 and 4 save
                // the port-4 variants, matching the "1 -> 2" and "1 -> 4" button labels. For
                // example, port 1 on channel 3 saves Ports_1_4.
                if (PortExtractionPort1RadioButton[i].Checked)
                {
                    portExtraction = i < 2 ?
                        InfiniiSimChannelSettings.PortExtractionE.Ports_1_2 : InfiniiSimChannelSettings.PortExtractionE.Ports_1_4;
                }
                else if (PortExtractionPort3RadioButton[i].Checked)
                {
                    portExtraction = i < 2 ?
                        InfiniiSimChannelSettings.PortExtractionE.Ports_3_2 : InfiniiSimChannelSettings.PortExtractionE.Ports_3_4;
                }
                else if (PortExtractionCommonModeRadioButton[i].Checked)
                {
                    portExtraction = InfiniiSimChannelSettings.PortExtractionE.Common_Mode;
                }
                else
                {
                    // Differential is also what is saved if no extraction button is checked.
                    portExtraction = InfiniiSimChannelSettings.PortExtractionE.Differential;
                }
                m_ChannelSettings[i].PortExtraction.Value = portExtraction;

                m_ChannelSettings[i].BandwidthLimitEnabled.Value = BandwidthLimitCheckBox[i].Checked;
                // MHz is converted back to the stored unit by multiplying by one million. For
                // example, 12000 becomes 1.2e10. The values are saved even when the checkbox is
                // cleared or the channel is Off.
                m_ChannelSettings[i].BandwidthLimit.Value = (double)BandwidthLimitNumericUpDown[i].Value * 1000000;
                // Nanoseconds are divided by 1e9. For example, 10 becomes 1e-8. The derived
                // minimum frequency is not saved anywhere here.
                m_ChannelSettings[i].MaxTimeSpan.Value = (double)MaxTimeSpanNumericUpDown[i].Value / 1000000000;
                m_ChannelSettings[i].TransferFunctionFilePath.Value = TransferFunctionFileTextBox[i].Text;
                // Parses the selected enum name back into a delay value, relying on the combo text
                // being one of the three names added in the constructor.
                m_ChannelSettings[i].Delay.Value = VFUtilities.ParseEnum<InfiniiSimOptions.InfiniiSimDelay>(DelayComboBox[i].Text);
                // The cast truncates toward zero. The control uses the default zero decimal
                // places, so whole percentages pass through unchanged.
                m_ChannelSettings[i].ResponseCorrectionPercentage.Value = (int)ResponseCorrectionNumericUpDown[i].Value;
            }

            // Setting DialogResult on a form shown with ShowDialog closes it and returns OK to the
            // caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Each of these properties builds a new array on every read, indexed 0 to 3 for channels 1
        /// to 4. All of them must keep that same order, because every method indexes them with the
        /// same channel index.
        /// </summary>
        private RadioButton[] StateOffRadioButton => new[]
        {
            Ch1StateOffRadioButton,
            Ch2StateOffRadioButton,
            Ch3StateOffRadioButton,
            Ch4StateOffRadioButton
        };
        private RadioButton[] StateTwoPortRadioButton => new[]
        {
            Ch1StateTwoPortRadioButton,
            Ch2StateTwoPortRadioButton,
            Ch3StateTwoPortRadioButton,
            Ch4StateTwoPortRadioButton
        };
        private RadioButton[] StateFourPortRadioButton => new[]
        {
            Ch1StateFourPortRadioButton,
            Ch2StateFourPortRadioButton,
            Ch3StateFourPortRadioButton,
            Ch4StateFourPortRadioButton
        };
        private RadioButton[] StateFourPortOneChannelRadioButton => new[]
        {
            Ch1StateFourPortOneChannelRadioButton,
            Ch2StateFourPortOneChannelRadioButton,
            Ch3StateFourPortOneChannelRadioButton,
            Ch4StateFourPortOneChannelRadioButton,
        };
        private GroupBox[] PortExtractionGroupBox => new[]
        {
            Ch1PortExtractionGroupBox,
            Ch2PortExtractionGroupBox,
            Ch3PortExtractionGroupBox,
            Ch4PortExtractionGroupBox
        };
        /// <summary>
        /// On channels 3 and 4 the designer places the "port 3" button above the "port 1" button.
        /// The code tells them apart only by field name, never by position.
        /// </summary>
        private RadioButton[] PortExtractionPort1RadioButton => new[]
        {
            Ch1PortExtractionPort1RadioButton,
            Ch2PortExtractionPort1RadioButton,
            Ch3PortExtractionPort1RadioButton,
            Ch4PortExtractionPort1RadioButton,
        };
        private RadioButton[] PortExtractionPort3RadioButton => new[]
        {
            Ch1PortExtractionPort3RadioButton,
            Ch2PortExtractionPort3RadioButton,
            Ch3PortExtractionPort3RadioButton,
            Ch4PortExtractionPort3RadioButton,
        };
        private RadioButton[] PortExtractionCommonModeRadioButton => new[]
        {
            Ch1PortExtractionCommonModeRadioButton,
            Ch2PortExtractionCommonModeRadioButton,
            Ch3PortExtractionCommonModeRadioButton,
            Ch4PortExtractionCommonModeRadioButton,
        };
        private RadioButton[] PortExtractionDifferentialRadioButton => new[]
        {
            Ch1PortExtractionDifferentialRadioButton,
            Ch2PortExtractionDifferentialRadioButton,
            Ch3PortExtractionDifferentialRadioButton,
            Ch4PortExtractionDifferentialRadioButton,
        };
        private GroupBox[] BandwidthLimitGroupBox => new[]
        {
            Ch1BandwidthLimitGroupBox,
            Ch2BandwidthLimitGroupBox,
            Ch3BandwidthLimitGroupBox,
            Ch4BandwidthLimitGroupBox
        };
        private CheckBox[] BandwidthLimitCheckBox => new[]
        {
            Ch1BandwidthLimitCheckBox,
            Ch2BandwidthLimitCheckBox,
            Ch3BandwidthLimitCheckBox,
            Ch4BandwidthLimitCheckBox
        };
        private NumericUpDown[] BandwidthLimitNumericUpDown => new[]
        {
            Ch1BandwidthLimitNumericUpDown,
            Ch2BandwidthLimitNumericUpDown,
            Ch3BandwidthLimitNumericUpDown,
            Ch4BandwidthLimitNumericUpDown
        };
        private GroupBox[] FilterSizeGroupBox => new[]
        {
            Ch1FilterSizeGroupBox,
            Ch2FilterSizeGroupBox,
            Ch3FilterSizeGroupBox,
            Ch4FilterSizeGroupBox
        };
        private NumericUpDown[] MaxTimeSpanNumericUpDown => new[]
        {
            Ch1MaxTimeSpanNumericUpDown,
            Ch2MaxTimeSpanNumericUpDown,
            Ch3MaxTimeSpanNumericUpDown,
            Ch4MaxTimeSpanNumericUpDown
        };
        /// <summary>
        /// These are display-only boxes, disabled in the designer and filled solely by
        /// UpdateIntraChannelDependencies.
        /// </summary>
        private NumericUpDown[] MinFrequencyNumericUpDown => new[]
        {
            Ch1MinFrequencyNumericUpDown,
            Ch2MinFrequencyNumericUpDown,
            Ch3MinFrequencyNumericUpDown,
            Ch4MinFrequencyNumericUpDown
        };
        private GroupBox[] TransferFunctionGroupBox => new[]
        {
            Ch1TransferFunctionGroupBox,
            Ch2TransferFunctionGroupBox,
            Ch3TransferFunctionGroupBox,
            Ch4TransferFunctionGroupBox
        };
        private TextBox[] TransferFunctionFileTextBox => new[]
        {
            Ch1TransferFunctionFileTextBox,
            Ch2TransferFunctionFileTextBox,
            Ch3TransferFunctionFileTextBox,
            Ch4TransferFunctionFileTextBox
        };
        /// <summary>
        /// Items for these combo boxes are added in the constructor, not in the designer.
        /// </summary>
        private ComboBox[] DelayComboBox => new[]
        {
            Ch1DelayComboBox,
            Ch2DelayComboBox,
            Ch3DelayComboBox,
            Ch4DelayComboBox
        };
        private NumericUpDown[] ResponseCorrectionNumericUpDown => new[]
        {
            Ch1ResponseCorrectionNumericUpDown,
            Ch2ResponseCorrectionNumericUpDown,
            Ch3ResponseCorrectionNumericUpDown,
            Ch4ResponseCorrectionNumericUpDown
        };


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal. The components container is released only when managed
            // disposal is requested and the container was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.InfiniiSimSettingsTabControl = new System.Windows.Forms.TabControl();
            this.Channel1TabPage = new System.Windows.Forms.TabPage();
            this.Ch1BandwidthLimitGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch1BandwidthLimitCheckBox = new System.Windows.Forms.CheckBox();
            this.Ch1BandwidthLimitUnitLabel = new System.Windows.Forms.Label();
            this.Ch1BandwidthLimitNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch1PortExtractionGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch1PortExtractionPort3RadioButton = new System.Windows.Forms.RadioButton();
            this.Ch1PortExtractionPort1RadioButton = new System.Windows.Forms.RadioButton();
            this.Ch1PortExtractionDifferentialRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch1PortExtractionCommonModeRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch1StateOffRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch1TransferFunctionGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch1DelayComboBox = new System.Windows.Forms.ComboBox();
            this.Ch1ResponseCorrectionUnitLabel = new System.Windows.Forms.Label();
            this.Ch1TransferFunctionFileLabel = new System.Windows.Forms.Label();
            this.Ch1ResponseCorrectionNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch1ResponseCorrectionLabel = new System.Windows.Forms.Label();
            this.Ch1TransferFunctionFileTextBox = new System.Windows.Forms.TextBox();
            this.Ch1StateTwoPortRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch1FilterSizeGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch1MinFrequencyUnitLabel = new System.Windows.Forms.Label();
            this.Ch1MaxTimeSpanUnitLabel = new System.Windows.Forms.Label();
            this.Ch1MinFrequencyLabel = new System.Windows.Forms.Label();
            this.Ch1MinFrequencyNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch1MaxTimeSpanLabel = new System.Windows.Forms.Label();
            this.Ch1MaxTimeSpanNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch1StateFourPortOneChannelRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch1StateFourPortRadioButton = new System.Windows.Forms.RadioButton();
            this.Channel2TabPage = new System.Windows.Forms.TabPage();
            this.Ch2BandwidthLimitGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch2BandwidthLimitUnitLabel = new System.Windows.Forms.Label();
            this.Ch2BandwidthLimitCheckBox = new System.Windows.Forms.CheckBox();
            this.Ch2BandwidthLimitNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch2PortExtractionGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch2PortExtractionPort3RadioButton = new System.Windows.Forms.RadioButton();
            this.Ch2PortExtractionPort1RadioButton = new System.Windows.Forms.RadioButton();
            this.Ch2PortExtractionDifferentialRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch2PortExtractionCommonModeRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch2StateOffRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch2TransferFunctionGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch2DelayComboBox = new System.Windows.Forms.ComboBox();
            this.Ch2ResponseCorrectionUnitLabel = new System.Windows.Forms.Label();
            this.Ch2TransferFunctionFileLabel = new System.Windows.Forms.Label();
            this.Ch2ResponseCorrectionNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch2ResponseCorrectionLabel = new System.Windows.Forms.Label();
            this.Ch2TransferFunctionFileTextBox = new System.Windows.Forms.TextBox();
            this.Ch2StateTwoPortRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch2FilterSizeGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch2MinFrequencyUnitLabel = new System.Windows.Forms.Label();
            this.Ch2MaxTimeSpanUnitLabel = new System.Windows.Forms.Label();
            this.Ch2MinFrequencyLabel = new System.Windows.Forms.Label();
            this.Ch2MinFrequencyNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch2MaxTimeSpanLabel = new System.Windows.Forms.Label();
            this.Ch2MaxTimeSpanNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch2StateFourPortOneChannelRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch2StateFourPortRadioButton = new System.Windows.Forms.RadioButton();
            this.Channel3TabPage = new System.Windows.Forms.TabPage();
            this.Ch3BandwidthLimitGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch3BandwidthLimitUnitLabel = new System.Windows.Forms.Label();
            this.Ch3BandwidthLimitCheckBox = new System.Windows.Forms.CheckBox();
            this.Ch3BandwidthLimitNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch3PortExtractionGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch3PortExtractionPort1RadioButton = new System.Windows.Forms.RadioButton();
            this.Ch3PortExtractionPort3RadioButton = new System.Windows.Forms.RadioButton();
            this.Ch3PortExtractionDifferentialRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch3PortExtractionCommonModeRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch3StateOffRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch3TransferFunctionGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch3DelayComboBox = new System.Windows.Forms.ComboBox();
            this.Ch3ResponseCorrectionUnitLabel = new System.Windows.Forms.Label();
            this.Ch3TransferFunctionFileLabel = new System.Windows.Forms.Label();
            this.Ch3ResponseCorrectionNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch3ResponseCorrectionLabel = new System.Windows.Forms.Label();
            this.Ch3TransferFunctionFileTextBox = new System.Windows.Forms.TextBox();
            this.Ch3StateTwoPortRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch3FilterSizeGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch3MinFrequencyUnitLabel = new System.Windows.Forms.Label();
            this.Ch3MaxTimeSpanUnitLabel = new System.Windows.Forms.Label();
            this.Ch3MinFrequencyLabel = new System.Windows.Forms.Label();
            this.Ch3MinFrequencyNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch3MaxTimeSpanLabel = new System.Windows.Forms.Label();
            this.Ch3MaxTimeSpanNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch3StateFourPortOneChannelRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch3StateFourPortRadioButton = new System.Windows.Forms.RadioButton();
            this.Channel4TabPage = new System.Windows.Forms.TabPage();
            this.Ch4BandwidthLimitGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch4BandwidthLimitUnitLabel = new System.Windows.Forms.Label();
            this.Ch4BandwidthLimitCheckBox = new System.Windows.Forms.CheckBox();
            this.Ch4BandwidthLimitNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch4PortExtractionGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch4PortExtractionPort1RadioButton = new System.Windows.Forms.RadioButton();
            this.Ch4PortExtractionPort3RadioButton = new System.Windows.Forms.RadioButton();
            this.Ch4PortExtractionDifferentialRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch4PortExtractionCommonModeRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch4StateOffRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch4TransferFunctionGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch4DelayComboBox = new System.Windows.Forms.ComboBox();
            this.Ch4ResponseCorrectionUnitLabel = new System.Windows.Forms.Label();
            this.Ch4TransferFunctionFileLabel = new System.Windows.Forms.Label();
            this.Ch4ResponseCorrectionNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch4ResponseCorrectionLabel = new System.Windows.Forms.Label();
            this.Ch4TransferFunctionFileTextBox = new System.Windows.Forms.TextBox();
            this.Ch4StateTwoPortRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch4FilterSizeGroupBox = new System.Windows.Forms.GroupBox();
            this.Ch4MinFrequencyUnitLabel = new System.Windows.Forms.Label();
            this.Ch4MaxTimeSpanUnitLabel = new System.Windows.Forms.Label();
            this.Ch4MinFrequencyLabel = new System.Windows.Forms.Label();
            this.Ch4MinFrequencyNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch4MaxTimeSpanLabel = new System.Windows.Forms.Label();
            this.Ch4MaxTimeSpanNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Ch4StateFourPortOneChannelRadioButton = new System.Windows.Forms.RadioButton();
            this.Ch4StateFourPortRadioButton = new System.Windows.Forms.RadioButton();
            this.OkButton = new System.Windows.Forms.Button();
            this.InfiniiSimSettingsTabControl.SuspendLayout();
            this.Channel1TabPage.SuspendLayout();
            this.Ch1BandwidthLimitGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch1BandwidthLimitNumericUpDown)).BeginInit();
            this.Ch1PortExtractionGroupBox.SuspendLayout();
            this.Ch1TransferFunctionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch1ResponseCorrectionNumericUpDown)).BeginInit();
            this.Ch1FilterSizeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch1MinFrequencyNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ch1MaxTimeSpanNumericUpDown)).BeginInit();
            this.Channel2TabPage.SuspendLayout();
            this.Ch2BandwidthLimitGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch2BandwidthLimitNumericUpDown)).BeginInit();
            this.Ch2PortExtractionGroupBox.SuspendLayout();
            this.Ch2TransferFunctionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch2ResponseCorrectionNumericUpDown)).BeginInit();
            this.Ch2FilterSizeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch2MinFrequencyNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ch2MaxTimeSpanNumericUpDown)).BeginInit();
            this.Channel3TabPage.SuspendLayout();
            this.Ch3BandwidthLimitGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch3BandwidthLimitNumericUpDown)).BeginInit();
            this.Ch3PortExtractionGroupBox.SuspendLayout();
            this.Ch3TransferFunctionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch3ResponseCorrectionNumericUpDown)).BeginInit();
            this.Ch3FilterSizeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch3MinFrequencyNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ch3MaxTimeSpanNumericUpDown)).BeginInit();
            this.Channel4TabPage.SuspendLayout();
            this.Ch4BandwidthLimitGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch4BandwidthLimitNumericUpDown)).BeginInit();
            this.Ch4PortExtractionGroupBox.SuspendLayout();
            this.Ch4TransferFunctionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch4ResponseCorrectionNumericUpDown)).BeginInit();
            this.Ch4FilterSizeGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch4MinFrequencyNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ch4MaxTimeSpanNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // InfiniiSimSettingsTabControl
            // 
            this.InfiniiSimSettingsTabControl.Controls.Add(this.Channel1TabPage);
            this.InfiniiSimSettingsTabControl.Controls.Add(this.Channel2TabPage);
            this.InfiniiSimSettingsTabControl.Controls.Add(this.Channel3TabPage);
            this.InfiniiSimSettingsTabControl.Controls.Add(this.Channel4TabPage);
            this.InfiniiSimSettingsTabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.InfiniiSimSettingsTabControl.Location = new System.Drawing.Point(0, 0);
            this.InfiniiSimSettingsTabControl.Name = "InfiniiSimSettingsTabControl";
            this.InfiniiSimSettingsTabControl.SelectedIndex = 0;
            this.InfiniiSimSettingsTabControl.Size = new System.Drawing.Size(341, 294);
            this.InfiniiSimSettingsTabControl.TabIndex = 0;
            // 
            // Channel1TabPage
            // 
            this.Channel1TabPage.Controls.Add(this.Ch1BandwidthLimitGroupBox);
            this.Channel1TabPage.Controls.Add(this.Ch1PortExtractionGroupBox);
            this.Channel1TabPage.Controls.Add(this.Ch1StateOffRadioButton);
            this.Channel1TabPage.Controls.Add(this.Ch1TransferFunctionGroupBox);
            this.Channel1TabPage.Controls.Add(this.Ch1StateTwoPortRadioButton);
            this.Channel1TabPage.Controls.Add(this.Ch1FilterSizeGroupBox);
            this.Channel1TabPage.Controls.Add(this.Ch1StateFourPortOneChannelRadioButton);
            this.Channel1TabPage.Controls.Add(this.Ch1StateFourPortRadioButton);
            this.Channel1TabPage.Location = new System.Drawing.Point(4, 22);
            this.Channel1TabPage.Name = "Channel1TabPage";
            this.Channel1TabPage.Padding = new System.Windows.Forms.Padding(3);
            this.Channel1TabPage.Size = new System.Drawing.Size(333, 268);
            this.Channel1TabPage.TabIndex = 0;
            this.Channel1TabPage.Text = "Channel 1";
            this.Channel1TabPage.UseVisualStyleBackColor = true;
            // 
            // Ch1BandwidthLimitGroupBox
            // 
            this.Ch1BandwidthLimitGroupBox.Controls.Add(this.Ch1BandwidthLimitCheckBox);
            this.Ch1BandwidthLimitGroupBox.Controls.Add(this.Ch1BandwidthLimitUnitLabel);
            this.Ch1BandwidthLimitGroupBox.Controls.Add(this.Ch1BandwidthLimitNumericUpDown);
            this.Ch1BandwidthLimitGroupBox.Location = new System.Drawing.Point(6, 195);
            this.Ch1BandwidthLimitGroupBox.Name = "Ch1BandwidthLimitGroupBox";
            this.Ch1BandwidthLimitGroupBox.Size = new System.Drawing.Size(160, 71);
            this.Ch1BandwidthLimitGroupBox.TabIndex = 20;
            this.Ch1BandwidthLimitGroupBox.TabStop = false;
            this.Ch1BandwidthLimitGroupBox.Text = "Bandwidth Limit";
            // 
            // Ch1BandwidthLimitCheckBox
            // 
            this.Ch1BandwidthLimitCheckBox.AutoSize = true;
            this.Ch1BandwidthLimitCheckBox.Location = new System.Drawing.Point(6, 19);
            this.Ch1BandwidthLimitCheckBox.Name = "Ch1BandwidthLimitCheckBox";
            this.Ch1BandwidthLimitCheckBox.Size = new System.Drawing.Size(122, 17);
            this.Ch1BandwidthLimitCheckBox.TabIndex = 21;
            this.Ch1BandwidthLimitCheckBox.Text = "Use Bandwidth Limit";
            this.Ch1BandwidthLimitCheckBox.UseVisualStyleBackColor = true;
            this.Ch1BandwidthLimitCheckBox.CheckedChanged += new System.EventHandler(this.Ch1ValueChanged);
            // 
            // Ch1BandwidthLimitUnitLabel
            // 
            this.Ch1BandwidthLimitUnitLabel.AutoSize = true;
            this.Ch1BandwidthLimitUnitLabel.Location = new System.Drawing.Point(122, 44);
            this.Ch1BandwidthLimitUnitLabel.Name = "Ch1BandwidthLimitUnitLabel";
            this.Ch1BandwidthLimitUnitLabel.Size = new System.Drawing.Size(29, 13);
            this.Ch1BandwidthLimitUnitLabel.TabIndex = 23;
            this.Ch1BandwidthLimitUnitLabel.Text = "MHz";
            // 
            // Ch1BandwidthLimitNumericUpDown
            // 
            this.Ch1BandwidthLimitNumericUpDown.DecimalPlaces = 3;
            this.Ch1BandwidthLimitNumericUpDown.Location = new System.Drawing.Point(6, 42);
            this.Ch1BandwidthLimitNumericUpDown.Maximum = new decimal(new int[] {
            26250,
            0,
            0,
            0});
            this.Ch1BandwidthLimitNumericUpDown.Minimum = new decimal(new int[] {
            36623,
            0,
            0,
            196608});
            this.Ch1BandwidthLimitNumericUpDown.Name = "Ch1BandwidthLimitNumericUpDown";
            this.Ch1BandwidthLimitNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.Ch1BandwidthLimitNumericUpDown.TabIndex = 22;
            this.Ch1BandwidthLimitNumericUpDown.Value = new decimal(new int[] {
            12000,
            0,
            0,
            0});
            this.Ch1BandwidthLimitNumericUpDown.ValueChanged += new System.EventHandler(this.Ch1ValueChanged);
            // 
            // Ch1PortExtractionGroupBox
            // 
            this.Ch1PortExtractionGroupBox.Controls.Add(this.Ch1PortExtractionPort3RadioButton);
            this.Ch1PortExtractionGroupBox.Controls.Add(this.Ch1PortExtractionPort1RadioButton);
            this.Ch1PortExtractionGroupBox.Controls.Add(this.Ch1PortExtractionDifferentialRadioButton);
            this.Ch1PortExtractionGroupBox.Controls.Add(this.Ch1PortExtractionCommonModeRadioButton);
            this.Ch1PortExtractionGroupBox.Location = new System.Drawing.Point(6, 86);
            this.Ch1PortExtractionGroupBox.Name = "Ch1PortExtractionGroupBox";
            this.Ch1PortExtractionGroupBox.Size = new System.Drawing.Size(160, 103);
            this.Ch1PortExtractionGroupBox.TabIndex = 10;
            this.Ch1PortExtractionGroupBox.TabStop = false;
            this.Ch1PortExtractionGroupBox.Text = "Port Extraction";
            // 
            // Ch1PortExtractionPort3RadioButton
            // 
            this.Ch1PortExtractionPort3RadioButton.AutoSize = true;
            this.Ch1PortExtractionPort3RadioButton.Location = new System.Drawing.Point(6, 39);
            this.Ch1PortExtractionPort3RadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch1PortExtractionPort3RadioButton.Name = "Ch1PortExtractionPort3RadioButton";
            this.Ch1PortExtractionPort3RadioButton.Size = new System.Drawing.Size(101, 17);
            this.Ch1PortExtractionPort3RadioButton.TabIndex = 12;
            this.Ch1PortExtractionPort3RadioButton.TabStop = true;
            this.Ch1PortExtractionPort3RadioButton.Text = "Use Ports 3 -> 2";
            this.Ch1PortExtractionPort3RadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch1PortExtractionPort1RadioButton
            // 
            this.Ch1PortExtractionPort1RadioButton.AutoSize = true;
            this.Ch1PortExtractionPort1RadioButton.Location = new System.Drawing.Point(6, 19);
            this.Ch1PortExtractionPort1RadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch1PortExtractionPort1RadioButton.Name = "Ch1PortExtractionPort1RadioButton";
            this.Ch1PortExtractionPort1RadioButton.Size = new System.Drawing.Size(101, 17);
            this.Ch1PortExtractionPort1RadioButton.TabIndex = 11;
            this.Ch1PortExtractionPort1RadioButton.TabStop = true;
            this.Ch1PortExtractionPort1RadioButton.Text = "Use Ports 1 -> 2";
            this.Ch1PortExtractionPort1RadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch1PortExtractionDifferentialRadioButton
            // 
            this.Ch1PortExtractionDifferentialRadioButton.AutoSize = true;
            this.Ch1PortExtractionDifferentialRadioButton.Checked = true;
            this.Ch1PortExtractionDifferentialRadioButton.Location = new System.Drawing.Point(6, 59);
            this.Ch1PortExtractionDifferentialRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch1PortExtractionDifferentialRadioButton.Name = "Ch1PortExtractionDifferentialRadioButton";
            this.Ch1PortExtractionDifferentialRadioButton.Size = new System.Drawing.Size(75, 17);
            this.Ch1PortExtractionDifferentialRadioButton.TabIndex = 13;
            this.Ch1PortExtractionDifferentialRadioButton.TabStop = true;
            this.Ch1PortExtractionDifferentialRadioButton.Text = "Differential";
            this.Ch1PortExtractionDifferentialRadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch1PortExtractionCommonModeRadioButton
            // 
            this.Ch1PortExtractionCommonModeRadioButton.AutoSize = true;
            this.Ch1PortExtractionCommonModeRadioButton.Location = new System.Drawing.Point(6, 79);
            this.Ch1PortExtractionCommonModeRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch1PortExtractionCommonModeRadioButton.Name = "Ch1PortExtractionCommonModeRadioButton";
            this.Ch1PortExtractionCommonModeRadioButton.Size = new System.Drawing.Size(96, 17);
            this.Ch1PortExtractionCommonModeRadioButton.TabIndex = 14;
            this.Ch1PortExtractionCommonModeRadioButton.TabStop = true;
            this.Ch1PortExtractionCommonModeRadioButton.Text = "Common Mode";
            this.Ch1PortExtractionCommonModeRadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch1StateOffRadioButton
            // 
            this.Ch1StateOffRadioButton.AutoSize = true;
            this.Ch1StateOffRadioButton.Checked = true;
            this.Ch1StateOffRadioButton.Location = new System.Drawing.Point(6, 6);
            this.Ch1StateOffRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch1StateOffRadioButton.Name = "Ch1StateOffRadioButton";
            this.Ch1StateOffRadioButton.Size = new System.Drawing.Size(39, 17);
            this.Ch1StateOffRadioButton.TabIndex = 0;
            this.Ch1StateOffRadioButton.TabStop = true;
            this.Ch1StateOffRadioButton.Text = "Off";
            this.Ch1StateOffRadioButton.UseVisualStyleBackColor = true;
            this.Ch1StateOffRadioButton.CheckedChanged += new System.EventHandler(this.Ch1ValueChanged);
            // 
            // Ch1TransferFunctionGroupBox
            // 
            this.Ch1TransferFunctionGroupBox.Controls.Add(this.Ch1DelayComboBox);
            this.Ch1TransferFunctionGroupBox.Controls.Add(this.Ch1ResponseCorrectionUnitLabel);
            this.Ch1TransferFunctionGroupBox.Controls.Add(this.Ch1TransferFunctionFileLabel);
            this.Ch1TransferFunctionGroupBox.Controls.Add(this.Ch1ResponseCorrectionNumericUpDown);
            this.Ch1TransferFunctionGroupBox.Controls.Add(this.Ch1ResponseCorrectionLabel);
            this.Ch1TransferFunctionGroupBox.Controls.Add(this.Ch1TransferFunctionFileTextBox);
            this.Ch1TransferFunctionGroupBox.Location = new System.Drawing.Point(172, 126);
            this.Ch1TransferFunctionGroupBox.Name = "Ch1TransferFunctionGroupBox";
            this.Ch1TransferFunctionGroupBox.Size = new System.Drawing.Size(160, 140);
            this.Ch1TransferFunctionGroupBox.TabIndex = 40;
            this.Ch1TransferFunctionGroupBox.TabStop = false;
            this.Ch1TransferFunctionGroupBox.Text = "Apply Transfer Function";
            // 
            // Ch1DelayComboBox
            // 
            this.Ch1DelayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Ch1DelayComboBox.FormattingEnabled = true;
            this.Ch1DelayComboBox.Location = new System.Drawing.Point(6, 66);
            this.Ch1DelayComboBox.Name = "Ch1DelayComboBox";
            this.Ch1DelayComboBox.Size = new System.Drawing.Size(148, 21);
            this.Ch1DelayComboBox.TabIndex = 43;
            this.Ch1DelayComboBox.SelectedIndexChanged += new System.EventHandler(this.Ch1ValueChanged);
            // 
            // Ch1ResponseCorrectionUnitLabel
            // 
            this.Ch1ResponseCorrectionUnitLabel.AutoSize = true;
            this.Ch1ResponseCorrectionUnitLabel.Location = new System.Drawing.Point(72, 114);
            this.Ch1ResponseCorrectionUnitLabel.Name = "Ch1ResponseCorrectionUnitLabel";
            this.Ch1ResponseCorrectionUnitLabel.Size = new System.Drawing.Size(15, 13);
            this.Ch1ResponseCorrectionUnitLabel.TabIndex = 46;
            this.Ch1ResponseCorrectionUnitLabel.Text = "%";
            // 
            // Ch1TransferFunctionFileLabel
            // 
            this.Ch1TransferFunctionFileLabel.AutoSize = true;
            this.Ch1TransferFunctionFileLabel.Location = new System.Drawing.Point(6, 19);
            this.Ch1TransferFunctionFileLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch1TransferFunctionFileLabel.Name = "Ch1TransferFunctionFileLabel";
            this.Ch1TransferFunctionFileLabel.Size = new System.Drawing.Size(109, 13);
            this.Ch1TransferFunctionFileLabel.TabIndex = 41;
            this.Ch1TransferFunctionFileLabel.Text = "Transfer Function File";
            // 
            // Ch1ResponseCorrectionNumericUpDown
            // 
            this.Ch1ResponseCorrectionNumericUpDown.Location = new System.Drawing.Point(6, 112);
            this.Ch1ResponseCorrectionNumericUpDown.Name = "Ch1ResponseCorrectionNumericUpDown";
            this.Ch1ResponseCorrectionNumericUpDown.Size = new System.Drawing.Size(60, 20);
            this.Ch1ResponseCorrectionNumericUpDown.TabIndex = 45;
            this.Ch1ResponseCorrectionNumericUpDown.ValueChanged += new System.EventHandler(this.Ch1ValueChanged);
            // 
            // Ch1ResponseCorrectionLabel
            // 
            this.Ch1ResponseCorrectionLabel.AutoSize = true;
            this.Ch1ResponseCorrectionLabel.Location = new System.Drawing.Point(6, 93);
            this.Ch1ResponseCorrectionLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch1ResponseCorrectionLabel.Name = "Ch1ResponseCorrectionLabel";
            this.Ch1ResponseCorrectionLabel.Size = new System.Drawing.Size(106, 13);
            this.Ch1ResponseCorrectionLabel.TabIndex = 44;
            this.Ch1ResponseCorrectionLabel.Text = "Response Correction";
            // 
            // Ch1TransferFunctionFileTextBox
            // 
            this.Ch1TransferFunctionFileTextBox.Location = new System.Drawing.Point(6, 38);
            this.Ch1TransferFunctionFileTextBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.Ch1TransferFunctionFileTextBox.Name = "Ch1TransferFunctionFileTextBox";
            this.Ch1TransferFunctionFileTextBox.Size = new System.Drawing.Size(148, 20);
            this.Ch1TransferFunctionFileTextBox.TabIndex = 42;
            this.Ch1TransferFunctionFileTextBox.TextChanged += new System.EventHandler(this.Ch1ValueChanged);
            // 
            // Ch1StateTwoPortRadioButton
            // 
            this.Ch1StateTwoPortRadioButton.AutoSize = true;
            this.Ch1StateTwoPortRadioButton.Location = new System.Drawing.Point(6, 26);
            this.Ch1StateTwoPortRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch1StateTwoPortRadioButton.Name = "Ch1StateTwoPortRadioButton";
            this.Ch1StateTwoPortRadioButton.Size = new System.Drawing.Size(53, 17);
            this.Ch1StateTwoPortRadioButton.TabIndex = 1;
            this.Ch1StateTwoPortRadioButton.TabStop = true;
            this.Ch1StateTwoPortRadioButton.Text = "2 Port";
            this.Ch1StateTwoPortRadioButton.UseVisualStyleBackColor = true;
            this.Ch1StateTwoPortRadioButton.CheckedChanged += new System.EventHandler(this.Ch1ValueChanged);
            // 
            // Ch1FilterSizeGroupBox
            // 
            this.Ch1FilterSizeGroupBox.Controls.Add(this.Ch1MinFrequencyUnitLabel);
            this.Ch1FilterSizeGroupBox.Controls.Add(this.Ch1MaxTimeSpanUnitLabel);
            this.Ch1FilterSizeGroupBox.Controls.Add(this.Ch1MinFrequencyLabel);
            this.Ch1FilterSizeGroupBox.Controls.Add(this.Ch1MinFrequencyNumericUpDown);
            this.Ch1FilterSizeGroupBox.Controls.Add(this.Ch1MaxTimeSpanLabel);
            this.Ch1FilterSizeGroupBox.Controls.Add(this.Ch1MaxTimeSpanNumericUpDown);
            this.Ch1FilterSizeGroupBox.Location = new System.Drawing.Point(172, 6);
            this.Ch1FilterSizeGroupBox.Name = "Ch1FilterSizeGroupBox";
            this.Ch1FilterSizeGroupBox.Size = new System.Drawing.Size(160, 114);
            this.Ch1FilterSizeGroupBox.TabIndex = 30;
            this.Ch1FilterSizeGroupBox.TabStop = false;
            this.Ch1FilterSizeGroupBox.Text = "Filter Size";
            // 
            // Ch1MinFrequencyUnitLabel
            // 
            this.Ch1MinFrequencyUnitLabel.AutoSize = true;
            this.Ch1MinFrequencyUnitLabel.Location = new System.Drawing.Point(122, 88);
            this.Ch1MinFrequencyUnitLabel.Name = "Ch1MinFrequencyUnitLabel";
            this.Ch1MinFrequencyUnitLabel.Size = new System.Drawing.Size(29, 13);
            this.Ch1MinFrequencyUnitLabel.TabIndex = 36;
            this.Ch1MinFrequencyUnitLabel.Text = "MHz";
            // 
            // Ch1MaxTimeSpanUnitLabel
            // 
            this.Ch1MaxTimeSpanUnitLabel.AutoSize = true;
            this.Ch1MaxTimeSpanUnitLabel.Location = new System.Drawing.Point(122, 40);
            this.Ch1MaxTimeSpanUnitLabel.Name = "Ch1MaxTimeSpanUnitLabel";
            this.Ch1MaxTimeSpanUnitLabel.Size = new System.Drawing.Size(18, 13);
            this.Ch1MaxTimeSpanUnitLabel.TabIndex = 33;
            this.Ch1MaxTimeSpanUnitLabel.Text = "ns";
            // 
            // Ch1MinFrequencyLabel
            // 
            this.Ch1MinFrequencyLabel.AutoSize = true;
            this.Ch1MinFrequencyLabel.Location = new System.Drawing.Point(6, 67);
            this.Ch1MinFrequencyLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch1MinFrequencyLabel.Name = "Ch1MinFrequencyLabel";
            this.Ch1MinFrequencyLabel.Size = new System.Drawing.Size(130, 13);
            this.Ch1MinFrequencyLabel.TabIndex = 34;
            this.Ch1MinFrequencyLabel.Text = "Min Frequency Resolution";
            // 
            // Ch1MinFrequencyNumericUpDown
            // 
            this.Ch1MinFrequencyNumericUpDown.DecimalPlaces = 3;
            this.Ch1MinFrequencyNumericUpDown.Enabled = false;
            this.Ch1MinFrequencyNumericUpDown.Location = new System.Drawing.Point(6, 86);
            this.Ch1MinFrequencyNumericUpDown.Maximum = new decimal(new int[] {
            1666667,
            0,
            0,
            196608});
            this.Ch1MinFrequencyNumericUpDown.Minimum = new decimal(new int[] {
            2442,
            0,
            0,
            196608});
            this.Ch1MinFrequencyNumericUpDown.Name = "Ch1MinFrequencyNumericUpDown";
            this.Ch1MinFrequencyNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.Ch1MinFrequencyNumericUpDown.TabIndex = 35;
            this.Ch1MinFrequencyNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // Ch1MaxTimeSpanLabel
            // 
            this.Ch1MaxTimeSpanLabel.AutoSize = true;
            this.Ch1MaxTimeSpanLabel.Location = new System.Drawing.Point(6, 19);
            this.Ch1MaxTimeSpanLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch1MaxTimeSpanLabel.Name = "Ch1MaxTimeSpanLabel";
            this.Ch1MaxTimeSpanLabel.Size = new System.Drawing.Size(81, 13);
            this.Ch1MaxTimeSpanLabel.TabIndex = 31;
            this.Ch1MaxTimeSpanLabel.Text = "Max Time Span";
            // 
            // Ch1MaxTimeSpanNumericUpDown
            // 
            this.Ch1MaxTimeSpanNumericUpDown.DecimalPlaces = 3;
            this.Ch1MaxTimeSpanNumericUpDown.Location = new System.Drawing.Point(6, 38);
            this.Ch1MaxTimeSpanNumericUpDown.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.Ch1MaxTimeSpanNumericUpDown.Maximum = new decimal(new int[] {
            409575,
            0,
            0,
            196608});
            this.Ch1MaxTimeSpanNumericUpDown.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            65536});
            this.Ch1MaxTimeSpanNumericUpDown.Name = "Ch1MaxTimeSpanNumericUpDown";
            this.Ch1MaxTimeSpanNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.Ch1MaxTimeSpanNumericUpDown.TabIndex = 32;
            this.Ch1MaxTimeSpanNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.Ch1MaxTimeSpanNumericUpDown.ValueChanged += new System.EventHandler(this.Ch1ValueChanged);
            // 
            // Ch1StateFourPortOneChannelRadioButton
            // 
            this.Ch1StateFourPortOneChannelRadioButton.AutoSize = true;
            this.Ch1StateFourPortOneChannelRadioButton.Location = new System.Drawing.Point(6, 66);
            this.Ch1StateFourPortOneChannelRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch1StateFourPortOneChannelRadioButton.Name = "Ch1StateFourPortOneChannelRadioButton";
            this.Ch1StateFourPortOneChannelRadioButton.Size = new System.Drawing.Size(110, 17);
            this.Ch1StateFourPortOneChannelRadioButton.TabIndex = 3;
            this.Ch1StateFourPortOneChannelRadioButton.TabStop = true;
            this.Ch1StateFourPortOneChannelRadioButton.Text = "4 Port (Channel 1)";
            this.Ch1StateFourPortOneChannelRadioButton.UseVisualStyleBackColor = true;
            this.Ch1StateFourPortOneChannelRadioButton.CheckedChanged += new System.EventHandler(this.Ch1ValueChanged);
            // 
            // Ch1StateFourPortRadioButton
            // 
            this.Ch1StateFourPortRadioButton.AutoSize = true;
            this.Ch1StateFourPortRadioButton.Location = new System.Drawing.Point(6, 46);
            this.Ch1StateFourPortRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch1StateFourPortRadioButton.Name = "Ch1StateFourPortRadioButton";
            this.Ch1StateFourPortRadioButton.Size = new System.Drawing.Size(133, 17);
            this.Ch1StateFourPortRadioButton.TabIndex = 2;
            this.Ch1StateFourPortRadioButton.TabStop = true;
            this.Ch1StateFourPortRadioButton.Text = "4 Port (Channels 1 && 3)";
            this.Ch1StateFourPortRadioButton.UseVisualStyleBackColor = true;
            this.Ch1StateFourPortRadioButton.CheckedChanged += new System.EventHandler(this.Ch1ValueChanged);
            // 
            // Channel2TabPage
            // 
            this.Channel2TabPage.Controls.Add(this.Ch2BandwidthLimitGroupBox);
            this.Channel2TabPage.Controls.Add(this.Ch2PortExtractionGroupBox);
            this.Channel2TabPage.Controls.Add(this.Ch2StateOffRadioButton);
            this.Channel2TabPage.Controls.Add(this.Ch2TransferFunctionGroupBox);
            this.Channel2TabPage.Controls.Add(this.Ch2StateTwoPortRadioButton);
            this.Channel2TabPage.Controls.Add(this.Ch2FilterSizeGroupBox);
            this.Channel2TabPage.Controls.Add(this.Ch2StateFourPortOneChannelRadioButton);
            this.Channel2TabPage.Controls.Add(this.Ch2StateFourPortRadioButton);
            this.Channel2TabPage.Location = new System.Drawing.Point(4, 22);
            this.Channel2TabPage.Name = "Channel2TabPage";
            this.Channel2TabPage.Padding = new System.Windows.Forms.Padding(3);
            this.Channel2TabPage.Size = new System.Drawing.Size(333, 268);
            this.Channel2TabPage.TabIndex = 1;
            this.Channel2TabPage.Text = "Channel 2";
            this.Channel2TabPage.UseVisualStyleBackColor = true;
            // 
            // Ch2BandwidthLimitGroupBox
            // 
            this.Ch2BandwidthLimitGroupBox.Controls.Add(this.Ch2BandwidthLimitUnitLabel);
            this.Ch2BandwidthLimitGroupBox.Controls.Add(this.Ch2BandwidthLimitCheckBox);
            this.Ch2BandwidthLimitGroupBox.Controls.Add(this.Ch2BandwidthLimitNumericUpDown);
            this.Ch2BandwidthLimitGroupBox.Location = new System.Drawing.Point(6, 195);
            this.Ch2BandwidthLimitGroupBox.Name = "Ch2BandwidthLimitGroupBox";
            this.Ch2BandwidthLimitGroupBox.Size = new System.Drawing.Size(160, 71);
            this.Ch2BandwidthLimitGroupBox.TabIndex = 120;
            this.Ch2BandwidthLimitGroupBox.TabStop = false;
            this.Ch2BandwidthLimitGroupBox.Text = "Bandwidth Limit";
            // 
            // Ch2BandwidthLimitUnitLabel
            // 
            this.Ch2BandwidthLimitUnitLabel.AutoSize = true;
            this.Ch2BandwidthLimitUnitLabel.Location = new System.Drawing.Point(122, 44);
            this.Ch2BandwidthLimitUnitLabel.Name = "Ch2BandwidthLimitUnitLabel";
            this.Ch2BandwidthLimitUnitLabel.Size = new System.Drawing.Size(29, 13);
            this.Ch2BandwidthLimitUnitLabel.TabIndex = 123;
            this.Ch2BandwidthLimitUnitLabel.Text = "MHz";
            // 
            // Ch2BandwidthLimitCheckBox
            // 
            this.Ch2BandwidthLimitCheckBox.AutoSize = true;
            this.Ch2BandwidthLimitCheckBox.Location = new System.Drawing.Point(6, 19);
            this.Ch2BandwidthLimitCheckBox.Name = "Ch2BandwidthLimitCheckBox";
            this.Ch2BandwidthLimitCheckBox.Size = new System.Drawing.Size(122, 17);
            this.Ch2BandwidthLimitCheckBox.TabIndex = 121;
            this.Ch2BandwidthLimitCheckBox.Text = "Use Bandwidth Limit";
            this.Ch2BandwidthLimitCheckBox.UseVisualStyleBackColor = true;
            this.Ch2BandwidthLimitCheckBox.CheckedChanged += new System.EventHandler(this.Ch2ValueChanged);
            // 
            // Ch2BandwidthLimitNumericUpDown
            // 
            this.Ch2BandwidthLimitNumericUpDown.DecimalPlaces = 3;
            this.Ch2BandwidthLimitNumericUpDown.Location = new System.Drawing.Point(6, 42);
            this.Ch2BandwidthLimitNumericUpDown.Maximum = new decimal(new int[] {
            26250,
            0,
            0,
            0});
            this.Ch2BandwidthLimitNumericUpDown.Minimum = new decimal(new int[] {
            36623,
            0,
            0,
            196608});
            this.Ch2BandwidthLimitNumericUpDown.Name = "Ch2BandwidthLimitNumericUpDown";
            this.Ch2BandwidthLimitNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.Ch2BandwidthLimitNumericUpDown.TabIndex = 122;
            this.Ch2BandwidthLimitNumericUpDown.Value = new decimal(new int[] {
            12000,
            0,
            0,
            0});
            this.Ch2BandwidthLimitNumericUpDown.ValueChanged += new System.EventHandler(this.Ch2ValueChanged);
            // 
            // Ch2PortExtractionGroupBox
            // 
            this.Ch2PortExtractionGroupBox.Controls.Add(this.Ch2PortExtractionPort3RadioButton);
            this.Ch2PortExtractionGroupBox.Controls.Add(this.Ch2PortExtractionPort1RadioButton);
            this.Ch2PortExtractionGroupBox.Controls.Add(this.Ch2PortExtractionDifferentialRadioButton);
            this.Ch2PortExtractionGroupBox.Controls.Add(this.Ch2PortExtractionCommonModeRadioButton);
            this.Ch2PortExtractionGroupBox.Location = new System.Drawing.Point(6, 86);
            this.Ch2PortExtractionGroupBox.Name = "Ch2PortExtractionGroupBox";
            this.Ch2PortExtractionGroupBox.Size = new System.Drawing.Size(160, 103);
            this.Ch2PortExtractionGroupBox.TabIndex = 110;
            this.Ch2PortExtractionGroupBox.TabStop = false;
            this.Ch2PortExtractionGroupBox.Text = "Port Extraction";
            // 
            // Ch2PortExtractionPort3RadioButton
            // 
            this.Ch2PortExtractionPort3RadioButton.AutoSize = true;
            this.Ch2PortExtractionPort3RadioButton.Location = new System.Drawing.Point(6, 39);
            this.Ch2PortExtractionPort3RadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch2PortExtractionPort3RadioButton.Name = "Ch2PortExtractionPort3RadioButton";
            this.Ch2PortExtractionPort3RadioButton.Size = new System.Drawing.Size(101, 17);
            this.Ch2PortExtractionPort3RadioButton.TabIndex = 112;
            this.Ch2PortExtractionPort3RadioButton.TabStop = true;
            this.Ch2PortExtractionPort3RadioButton.Text = "Use Ports 3 -> 2";
            this.Ch2PortExtractionPort3RadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch2PortExtractionPort1RadioButton
            // 
            this.Ch2PortExtractionPort1RadioButton.AutoSize = true;
            this.Ch2PortExtractionPort1RadioButton.Location = new System.Drawing.Point(6, 19);
            this.Ch2PortExtractionPort1RadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch2PortExtractionPort1RadioButton.Name = "Ch2PortExtractionPort1RadioButton";
            this.Ch2PortExtractionPort1RadioButton.Size = new System.Drawing.Size(101, 17);
            this.Ch2PortExtractionPort1RadioButton.TabIndex = 111;
            this.Ch2PortExtractionPort1RadioButton.TabStop = true;
            this.Ch2PortExtractionPort1RadioButton.Text = "Use Ports 1 -> 2";
            this.Ch2PortExtractionPort1RadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch2PortExtractionDifferentialRadioButton
            // 
            this.Ch2PortExtractionDifferentialRadioButton.AutoSize = true;
            this.Ch2PortExtractionDifferentialRadioButton.Checked = true;
            this.Ch2PortExtractionDifferentialRadioButton.Location = new System.Drawing.Point(6, 59);
            this.Ch2PortExtractionDifferentialRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch2PortExtractionDifferentialRadioButton.Name = "Ch2PortExtractionDifferentialRadioButton";
            this.Ch2PortExtractionDifferentialRadioButton.Size = new System.Drawing.Size(75, 17);
            this.Ch2PortExtractionDifferentialRadioButton.TabIndex = 113;
            this.Ch2PortExtractionDifferentialRadioButton.TabStop = true;
            this.Ch2PortExtractionDifferentialRadioButton.Text = "Differential";
            this.Ch2PortExtractionDifferentialRadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch2PortExtractionCommonModeRadioButton
            // 
            this.Ch2PortExtractionCommonModeRadioButton.AutoSize = true;
            this.Ch2PortExtractionCommonModeRadioButton.Location = new System.Drawing.Point(6, 79);
            this.Ch2PortExtractionCommonModeRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch2PortExtractionCommonModeRadioButton.Name = "Ch2PortExtractionCommonModeRadioButton";
            this.Ch2PortExtractionCommonModeRadioButton.Size = new System.Drawing.Size(96, 17);
            this.Ch2PortExtractionCommonModeRadioButton.TabIndex = 114;
            this.Ch2PortExtractionCommonModeRadioButton.TabStop = true;
            this.Ch2PortExtractionCommonModeRadioButton.Text = "Common Mode";
            this.Ch2PortExtractionCommonModeRadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch2StateOffRadioButton
            // 
            this.Ch2StateOffRadioButton.AutoSize = true;
            this.Ch2StateOffRadioButton.Checked = true;
            this.Ch2StateOffRadioButton.Location = new System.Drawing.Point(6, 6);
            this.Ch2StateOffRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch2StateOffRadioButton.Name = "Ch2StateOffRadioButton";
            this.Ch2StateOffRadioButton.Size = new System.Drawing.Size(39, 17);
            this.Ch2StateOffRadioButton.TabIndex = 100;
            this.Ch2StateOffRadioButton.TabStop = true;
            this.Ch2StateOffRadioButton.Text = "Off";
            this.Ch2StateOffRadioButton.UseVisualStyleBackColor = true;
            this.Ch2StateOffRadioButton.CheckedChanged += new System.EventHandler(this.Ch2ValueChanged);
            // 
            // Ch2TransferFunctionGroupBox
            // 
            this.Ch2TransferFunctionGroupBox.Controls.Add(this.Ch2DelayComboBox);
            this.Ch2TransferFunctionGroupBox.Controls.Add(this.Ch2ResponseCorrectionUnitLabel);
            this.Ch2TransferFunctionGroupBox.Controls.Add(this.Ch2TransferFunctionFileLabel);
            this.Ch2TransferFunctionGroupBox.Controls.Add(this.Ch2ResponseCorrectionNumericUpDown);
            this.Ch2TransferFunctionGroupBox.Controls.Add(this.Ch2ResponseCorrectionLabel);
            this.Ch2TransferFunctionGroupBox.Controls.Add(this.Ch2TransferFunctionFileTextBox);
            this.Ch2TransferFunctionGroupBox.Location = new System.Drawing.Point(172, 126);
            this.Ch2TransferFunctionGroupBox.Name = "Ch2TransferFunctionGroupBox";
            this.Ch2TransferFunctionGroupBox.Size = new System.Drawing.Size(160, 140);
            this.Ch2TransferFunctionGroupBox.TabIndex = 140;
            this.Ch2TransferFunctionGroupBox.TabStop = false;
            this.Ch2TransferFunctionGroupBox.Text = "Apply Transfer Function";
            // 
            // Ch2DelayComboBox
            // 
            this.Ch2DelayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Ch2DelayComboBox.FormattingEnabled = true;
            this.Ch2DelayComboBox.Location = new System.Drawing.Point(6, 66);
            this.Ch2DelayComboBox.Name = "Ch2DelayComboBox";
            this.Ch2DelayComboBox.Size = new System.Drawing.Size(148, 21);
            this.Ch2DelayComboBox.TabIndex = 143;
            this.Ch2DelayComboBox.SelectedIndexChanged += new System.EventHandler(this.Ch2ValueChanged);
            // 
            // Ch2ResponseCorrectionUnitLabel
            // 
            this.Ch2ResponseCorrectionUnitLabel.AutoSize = true;
            this.Ch2ResponseCorrectionUnitLabel.Location = new System.Drawing.Point(72, 114);
            this.Ch2ResponseCorrectionUnitLabel.Name = "Ch2ResponseCorrectionUnitLabel";
            this.Ch2ResponseCorrectionUnitLabel.Size = new System.Drawing.Size(15, 13);
            this.Ch2ResponseCorrectionUnitLabel.TabIndex = 146;
            this.Ch2ResponseCorrectionUnitLabel.Text = "%";
            // 
            // Ch2TransferFunctionFileLabel
            // 
            this.Ch2TransferFunctionFileLabel.AutoSize = true;
            this.Ch2TransferFunctionFileLabel.Location = new System.Drawing.Point(6, 19);
            this.Ch2TransferFunctionFileLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch2TransferFunctionFileLabel.Name = "Ch2TransferFunctionFileLabel";
            this.Ch2TransferFunctionFileLabel.Size = new System.Drawing.Size(109, 13);
            this.Ch2TransferFunctionFileLabel.TabIndex = 141;
            this.Ch2TransferFunctionFileLabel.Text = "Transfer Function File";
            // 
            // Ch2ResponseCorrectionNumericUpDown
            // 
            this.Ch2ResponseCorrectionNumericUpDown.Location = new System.Drawing.Point(6, 112);
            this.Ch2ResponseCorrectionNumericUpDown.Name = "Ch2ResponseCorrectionNumericUpDown";
            this.Ch2ResponseCorrectionNumericUpDown.Size = new System.Drawing.Size(60, 20);
            this.Ch2ResponseCorrectionNumericUpDown.TabIndex = 145;
            this.Ch2ResponseCorrectionNumericUpDown.ValueChanged += new System.EventHandler(this.Ch2ValueChanged);
            // 
            // Ch2ResponseCorrectionLabel
            // 
            this.Ch2ResponseCorrectionLabel.AutoSize = true;
            this.Ch2ResponseCorrectionLabel.Location = new System.Drawing.Point(6, 93);
            this.Ch2ResponseCorrectionLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch2ResponseCorrectionLabel.Name = "Ch2ResponseCorrectionLabel";
            this.Ch2ResponseCorrectionLabel.Size = new System.Drawing.Size(106, 13);
            this.Ch2ResponseCorrectionLabel.TabIndex = 144;
            this.Ch2ResponseCorrectionLabel.Text = "Response Correction";
            // 
            // Ch2TransferFunctionFileTextBox
            // 
            this.Ch2TransferFunctionFileTextBox.Location = new System.Drawing.Point(6, 38);
            this.Ch2TransferFunctionFileTextBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.Ch2TransferFunctionFileTextBox.Name = "Ch2TransferFunctionFileTextBox";
            this.Ch2TransferFunctionFileTextBox.Size = new System.Drawing.Size(148, 20);
            this.Ch2TransferFunctionFileTextBox.TabIndex = 142;
            this.Ch2TransferFunctionFileTextBox.TextChanged += new System.EventHandler(this.Ch2ValueChanged);
            // 
            // Ch2StateTwoPortRadioButton
            // 
            this.Ch2StateTwoPortRadioButton.AutoSize = true;
            this.Ch2StateTwoPortRadioButton.Location = new System.Drawing.Point(6, 26);
            this.Ch2StateTwoPortRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch2StateTwoPortRadioButton.Name = "Ch2StateTwoPortRadioButton";
            this.Ch2StateTwoPortRadioButton.Size = new System.Drawing.Size(53, 17);
            this.Ch2StateTwoPortRadioButton.TabIndex = 101;
            this.Ch2StateTwoPortRadioButton.Text = "2 Port";
            this.Ch2StateTwoPortRadioButton.UseVisualStyleBackColor = true;
            this.Ch2StateTwoPortRadioButton.CheckedChanged += new System.EventHandler(this.Ch2ValueChanged);
            // 
            // Ch2FilterSizeGroupBox
            // 
            this.Ch2FilterSizeGroupBox.Controls.Add(this.Ch2MinFrequencyUnitLabel);
            this.Ch2FilterSizeGroupBox.Controls.Add(this.Ch2MaxTimeSpanUnitLabel);
            this.Ch2FilterSizeGroupBox.Controls.Add(this.Ch2MinFrequencyLabel);
            this.Ch2FilterSizeGroupBox.Controls.Add(this.Ch2MinFrequencyNumericUpDown);
            this.Ch2FilterSizeGroupBox.Controls.Add(this.Ch2MaxTimeSpanLabel);
            this.Ch2FilterSizeGroupBox.Controls.Add(this.Ch2MaxTimeSpanNumericUpDown);
            this.Ch2FilterSizeGroupBox.Location = new System.Drawing.Point(172, 6);
            this.Ch2FilterSizeGroupBox.Name = "Ch2FilterSizeGroupBox";
            this.Ch2FilterSizeGroupBox.Size = new System.Drawing.Size(160, 114);
            this.Ch2FilterSizeGroupBox.TabIndex = 130;
            this.Ch2FilterSizeGroupBox.TabStop = false;
            this.Ch2FilterSizeGroupBox.Text = "Filter Size";
            // 
            // Ch2MinFrequencyUnitLabel
            // 
            this.Ch2MinFrequencyUnitLabel.AutoSize = true;
            this.Ch2MinFrequencyUnitLabel.Location = new System.Drawing.Point(122, 88);
            this.Ch2MinFrequencyUnitLabel.Name = "Ch2MinFrequencyUnitLabel";
            this.Ch2MinFrequencyUnitLabel.Size = new System.Drawing.Size(29, 13);
            this.Ch2MinFrequencyUnitLabel.TabIndex = 136;
            this.Ch2MinFrequencyUnitLabel.Text = "MHz";
            // 
            // Ch2MaxTimeSpanUnitLabel
            // 
            this.Ch2MaxTimeSpanUnitLabel.AutoSize = true;
            this.Ch2MaxTimeSpanUnitLabel.Location = new System.Drawing.Point(122, 40);
            this.Ch2MaxTimeSpanUnitLabel.Name = "Ch2MaxTimeSpanUnitLabel";
            this.Ch2MaxTimeSpanUnitLabel.Size = new System.Drawing.Size(18, 13);
            this.Ch2MaxTimeSpanUnitLabel.TabIndex = 133;
            this.Ch2MaxTimeSpanUnitLabel.Text = "ns";
            // 
            // Ch2MinFrequencyLabel
            // 
            this.Ch2MinFrequencyLabel.AutoSize = true;
            this.Ch2MinFrequencyLabel.Location = new System.Drawing.Point(6, 67);
            this.Ch2MinFrequencyLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch2MinFrequencyLabel.Name = "Ch2MinFrequencyLabel";
            this.Ch2MinFrequencyLabel.Size = new System.Drawing.Size(130, 13);
            this.Ch2MinFrequencyLabel.TabIndex = 134;
            this.Ch2MinFrequencyLabel.Text = "Min Frequency Resolution";
            // 
            // Ch2MinFrequencyNumericUpDown
            // 
            this.Ch2MinFrequencyNumericUpDown.DecimalPlaces = 3;
            this.Ch2MinFrequencyNumericUpDown.Enabled = false;
            this.Ch2MinFrequencyNumericUpDown.Location = new System.Drawing.Point(6, 86);
            this.Ch2MinFrequencyNumericUpDown.Maximum = new decimal(new int[] {
            1666667,
            0,
            0,
            196608});
            this.Ch2MinFrequencyNumericUpDown.Minimum = new decimal(new int[] {
            2442,
            0,
            0,
            196608});
            this.Ch2MinFrequencyNumericUpDown.Name = "Ch2MinFrequencyNumericUpDown";
            this.Ch2MinFrequencyNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.Ch2MinFrequencyNumericUpDown.TabIndex = 135;
            this.Ch2MinFrequencyNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // Ch2MaxTimeSpanLabel
            // 
            this.Ch2MaxTimeSpanLabel.AutoSize = true;
            this.Ch2MaxTimeSpanLabel.Location = new System.Drawing.Point(6, 19);
            this.Ch2MaxTimeSpanLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch2MaxTimeSpanLabel.Name = "Ch2MaxTimeSpanLabel";
            this.Ch2MaxTimeSpanLabel.Size = new System.Drawing.Size(81, 13);
            this.Ch2MaxTimeSpanLabel.TabIndex = 131;
            this.Ch2MaxTimeSpanLabel.Text = "Max Time Span";
            // 
            // Ch2MaxTimeSpanNumericUpDown
            // 
            this.Ch2MaxTimeSpanNumericUpDown.DecimalPlaces = 3;
            this.Ch2MaxTimeSpanNumericUpDown.Location = new System.Drawing.Point(6, 38);
            this.Ch2MaxTimeSpanNumericUpDown.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.Ch2MaxTimeSpanNumericUpDown.Maximum = new decimal(new int[] {
            409575,
            0,
            0,
            196608});
            this.Ch2MaxTimeSpanNumericUpDown.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            65536});
            this.Ch2MaxTimeSpanNumericUpDown.Name = "Ch2MaxTimeSpanNumericUpDown";
            this.Ch2MaxTimeSpanNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.Ch2MaxTimeSpanNumericUpDown.TabIndex = 132;
            this.Ch2MaxTimeSpanNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.Ch2MaxTimeSpanNumericUpDown.ValueChanged += new System.EventHandler(this.Ch2ValueChanged);
            // 
            // Ch2StateFourPortOneChannelRadioButton
            // 
            this.Ch2StateFourPortOneChannelRadioButton.AutoSize = true;
            this.Ch2StateFourPortOneChannelRadioButton.Location = new System.Drawing.Point(6, 66);
            this.Ch2StateFourPortOneChannelRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch2StateFourPortOneChannelRadioButton.Name = "Ch2StateFourPortOneChannelRadioButton";
            this.Ch2StateFourPortOneChannelRadioButton.Size = new System.Drawing.Size(110, 17);
            this.Ch2StateFourPortOneChannelRadioButton.TabIndex = 103;
            this.Ch2StateFourPortOneChannelRadioButton.Text = "4 Port (Channel 2)";
            this.Ch2StateFourPortOneChannelRadioButton.UseVisualStyleBackColor = true;
            this.Ch2StateFourPortOneChannelRadioButton.CheckedChanged += new System.EventHandler(this.Ch2ValueChanged);
            // 
            // Ch2StateFourPortRadioButton
            // 
            this.Ch2StateFourPortRadioButton.AutoSize = true;
            this.Ch2StateFourPortRadioButton.Location = new System.Drawing.Point(6, 46);
            this.Ch2StateFourPortRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch2StateFourPortRadioButton.Name = "Ch2StateFourPortRadioButton";
            this.Ch2StateFourPortRadioButton.Size = new System.Drawing.Size(133, 17);
            this.Ch2StateFourPortRadioButton.TabIndex = 102;
            this.Ch2StateFourPortRadioButton.Text = "4 Port (Channels 2 && 4)";
            this.Ch2StateFourPortRadioButton.UseVisualStyleBackColor = true;
            this.Ch2StateFourPortRadioButton.CheckedChanged += new System.EventHandler(this.Ch2ValueChanged);
            // 
            // Channel3TabPage
            // 
            this.Channel3TabPage.Controls.Add(this.Ch3BandwidthLimitGroupBox);
            this.Channel3TabPage.Controls.Add(this.Ch3PortExtractionGroupBox);
            this.Channel3TabPage.Controls.Add(this.Ch3StateOffRadioButton);
            this.Channel3TabPage.Controls.Add(this.Ch3TransferFunctionGroupBox);
            this.Channel3TabPage.Controls.Add(this.Ch3StateTwoPortRadioButton);
            this.Channel3TabPage.Controls.Add(this.Ch3FilterSizeGroupBox);
            this.Channel3TabPage.Controls.Add(this.Ch3StateFourPortOneChannelRadioButton);
            this.Channel3TabPage.Controls.Add(this.Ch3StateFourPortRadioButton);
            this.Channel3TabPage.Location = new System.Drawing.Point(4, 22);
            this.Channel3TabPage.Name = "Channel3TabPage";
            this.Channel3TabPage.Size = new System.Drawing.Size(333, 268);
            this.Channel3TabPage.TabIndex = 2;
            this.Channel3TabPage.Text = "Channel 3";
            this.Channel3TabPage.UseVisualStyleBackColor = true;
            // 
            // Ch3BandwidthLimitGroupBox
            // 
            this.Ch3BandwidthLimitGroupBox.Controls.Add(this.Ch3BandwidthLimitUnitLabel);
            this.Ch3BandwidthLimitGroupBox.Controls.Add(this.Ch3BandwidthLimitCheckBox);
            this.Ch3BandwidthLimitGroupBox.Controls.Add(this.Ch3BandwidthLimitNumericUpDown);
            this.Ch3BandwidthLimitGroupBox.Location = new System.Drawing.Point(6, 195);
            this.Ch3BandwidthLimitGroupBox.Name = "Ch3BandwidthLimitGroupBox";
            this.Ch3BandwidthLimitGroupBox.Size = new System.Drawing.Size(160, 71);
            this.Ch3BandwidthLimitGroupBox.TabIndex = 220;
            this.Ch3BandwidthLimitGroupBox.TabStop = false;
            this.Ch3BandwidthLimitGroupBox.Text = "Bandwidth Limit";
            // 
            // Ch3BandwidthLimitUnitLabel
            // 
            this.Ch3BandwidthLimitUnitLabel.AutoSize = true;
            this.Ch3BandwidthLimitUnitLabel.Location = new System.Drawing.Point(122, 44);
            this.Ch3BandwidthLimitUnitLabel.Name = "Ch3BandwidthLimitUnitLabel";
            this.Ch3BandwidthLimitUnitLabel.Size = new System.Drawing.Size(29, 13);
            this.Ch3BandwidthLimitUnitLabel.TabIndex = 223;
            this.Ch3BandwidthLimitUnitLabel.Text = "MHz";
            // 
            // Ch3BandwidthLimitCheckBox
            // 
            this.Ch3BandwidthLimitCheckBox.AutoSize = true;
            this.Ch3BandwidthLimitCheckBox.Location = new System.Drawing.Point(6, 19);
            this.Ch3BandwidthLimitCheckBox.Name = "Ch3BandwidthLimitCheckBox";
            this.Ch3BandwidthLimitCheckBox.Size = new System.Drawing.Size(122, 17);
            this.Ch3BandwidthLimitCheckBox.TabIndex = 221;
            this.Ch3BandwidthLimitCheckBox.Text = "Use Bandwidth Limit";
            this.Ch3BandwidthLimitCheckBox.UseVisualStyleBackColor = true;
            this.Ch3BandwidthLimitCheckBox.CheckedChanged += new System.EventHandler(this.Ch3ValueChanged);
            // 
            // Ch3BandwidthLimitNumericUpDown
            // 
            this.Ch3BandwidthLimitNumericUpDown.DecimalPlaces = 3;
            this.Ch3BandwidthLimitNumericUpDown.Location = new System.Drawing.Point(6, 42);
            this.Ch3BandwidthLimitNumericUpDown.Maximum = new decimal(new int[] {
            26250,
            0,
            0,
            0});
            this.Ch3BandwidthLimitNumericUpDown.Minimum = new decimal(new int[] {
            36623,
            0,
            0,
            196608});
            this.Ch3BandwidthLimitNumericUpDown.Name = "Ch3BandwidthLimitNumericUpDown";
            this.Ch3BandwidthLimitNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.Ch3BandwidthLimitNumericUpDown.TabIndex = 222;
            this.Ch3BandwidthLimitNumericUpDown.Value = new decimal(new int[] {
            12000,
            0,
            0,
            0});
            this.Ch3BandwidthLimitNumericUpDown.ValueChanged += new System.EventHandler(this.Ch3ValueChanged);
            // 
            // Ch3PortExtractionGroupBox
            // 
            this.Ch3PortExtractionGroupBox.Controls.Add(this.Ch3PortExtractionPort1RadioButton);
            this.Ch3PortExtractionGroupBox.Controls.Add(this.Ch3PortExtractionPort3RadioButton);
            this.Ch3PortExtractionGroupBox.Controls.Add(this.Ch3PortExtractionDifferentialRadioButton);
            this.Ch3PortExtractionGroupBox.Controls.Add(this.Ch3PortExtractionCommonModeRadioButton);
            this.Ch3PortExtractionGroupBox.Location = new System.Drawing.Point(6, 86);
            this.Ch3PortExtractionGroupBox.Name = "Ch3PortExtractionGroupBox";
            this.Ch3PortExtractionGroupBox.Size = new System.Drawing.Size(160, 103);
            this.Ch3PortExtractionGroupBox.TabIndex = 210;
            this.Ch3PortExtractionGroupBox.TabStop = false;
            this.Ch3PortExtractionGroupBox.Text = "Port Extraction";
            // 
            // Ch3PortExtractionPort1RadioButton
            // 
            this.Ch3PortExtractionPort1RadioButton.AutoSize = true;
            this.Ch3PortExtractionPort1RadioButton.Location = new System.Drawing.Point(6, 39);
            this.Ch3PortExtractionPort1RadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch3PortExtractionPort1RadioButton.Name = "Ch3PortExtractionPort1RadioButton";
            this.Ch3PortExtractionPort1RadioButton.Size = new System.Drawing.Size(101, 17);
            this.Ch3PortExtractionPort1RadioButton.TabIndex = 212;
            this.Ch3PortExtractionPort1RadioButton.TabStop = true;
            this.Ch3PortExtractionPort1RadioButton.Text = "Use Ports 1 -> 4";
            this.Ch3PortExtractionPort1RadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch3PortExtractionPort3RadioButton
            // 
            this.Ch3PortExtractionPort3RadioButton.AutoSize = true;
            this.Ch3PortExtractionPort3RadioButton.Location = new System.Drawing.Point(6, 19);
            this.Ch3PortExtractionPort3RadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch3PortExtractionPort3RadioButton.Name = "Ch3PortExtractionPort3RadioButton";
            this.Ch3PortExtractionPort3RadioButton.Size = new System.Drawing.Size(101, 17);
            this.Ch3PortExtractionPort3RadioButton.TabIndex = 211;
            this.Ch3PortExtractionPort3RadioButton.TabStop = true;
            this.Ch3PortExtractionPort3RadioButton.Text = "Use Ports 3 -> 4";
            this.Ch3PortExtractionPort3RadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch3PortExtractionDifferentialRadioButton
            // 
            this.Ch3PortExtractionDifferentialRadioButton.AutoSize = true;
            this.Ch3PortExtractionDifferentialRadioButton.Checked = true;
            this.Ch3PortExtractionDifferentialRadioButton.Location = new System.Drawing.Point(6, 59);
            this.Ch3PortExtractionDifferentialRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch3PortExtractionDifferentialRadioButton.Name = "Ch3PortExtractionDifferentialRadioButton";
            this.Ch3PortExtractionDifferentialRadioButton.Size = new System.Drawing.Size(75, 17);
            this.Ch3PortExtractionDifferentialRadioButton.TabIndex = 213;
            this.Ch3PortExtractionDifferentialRadioButton.TabStop = true;
            this.Ch3PortExtractionDifferentialRadioButton.Text = "Differential";
            this.Ch3PortExtractionDifferentialRadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch3PortExtractionCommonModeRadioButton
            // 
            this.Ch3PortExtractionCommonModeRadioButton.AutoSize = true;
            this.Ch3PortExtractionCommonModeRadioButton.Location = new System.Drawing.Point(6, 79);
            this.Ch3PortExtractionCommonModeRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch3PortExtractionCommonModeRadioButton.Name = "Ch3PortExtractionCommonModeRadioButton";
            this.Ch3PortExtractionCommonModeRadioButton.Size = new System.Drawing.Size(96, 17);
            this.Ch3PortExtractionCommonModeRadioButton.TabIndex = 214;
            this.Ch3PortExtractionCommonModeRadioButton.TabStop = true;
            this.Ch3PortExtractionCommonModeRadioButton.Text = "Common Mode";
            this.Ch3PortExtractionCommonModeRadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch3StateOffRadioButton
            // 
            this.Ch3StateOffRadioButton.AutoSize = true;
            this.Ch3StateOffRadioButton.Checked = true;
            this.Ch3StateOffRadioButton.Location = new System.Drawing.Point(6, 6);
            this.Ch3StateOffRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch3StateOffRadioButton.Name = "Ch3StateOffRadioButton";
            this.Ch3StateOffRadioButton.Size = new System.Drawing.Size(39, 17);
            this.Ch3StateOffRadioButton.TabIndex = 200;
            this.Ch3StateOffRadioButton.TabStop = true;
            this.Ch3StateOffRadioButton.Text = "Off";
            this.Ch3StateOffRadioButton.UseVisualStyleBackColor = true;
            this.Ch3StateOffRadioButton.CheckedChanged += new System.EventHandler(this.Ch3ValueChanged);
            // 
            // Ch3TransferFunctionGroupBox
            // 
            this.Ch3TransferFunctionGroupBox.Controls.Add(this.Ch3DelayComboBox);
            this.Ch3TransferFunctionGroupBox.Controls.Add(this.Ch3ResponseCorrectionUnitLabel);
            this.Ch3TransferFunctionGroupBox.Controls.Add(this.Ch3TransferFunctionFileLabel);
            this.Ch3TransferFunctionGroupBox.Controls.Add(this.Ch3ResponseCorrectionNumericUpDown);
            this.Ch3TransferFunctionGroupBox.Controls.Add(this.Ch3ResponseCorrectionLabel);
            this.Ch3TransferFunctionGroupBox.Controls.Add(this.Ch3TransferFunctionFileTextBox);
            this.Ch3TransferFunctionGroupBox.Location = new System.Drawing.Point(172, 126);
            this.Ch3TransferFunctionGroupBox.Name = "Ch3TransferFunctionGroupBox";
            this.Ch3TransferFunctionGroupBox.Size = new System.Drawing.Size(160, 140);
            this.Ch3TransferFunctionGroupBox.TabIndex = 240;
            this.Ch3TransferFunctionGroupBox.TabStop = false;
            this.Ch3TransferFunctionGroupBox.Text = "Apply Transfer Function";
            // 
            // Ch3DelayComboBox
            // 
            this.Ch3DelayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Ch3DelayComboBox.FormattingEnabled = true;
            this.Ch3DelayComboBox.Location = new System.Drawing.Point(6, 66);
            this.Ch3DelayComboBox.Name = "Ch3DelayComboBox";
            this.Ch3DelayComboBox.Size = new System.Drawing.Size(148, 21);
            this.Ch3DelayComboBox.TabIndex = 243;
            this.Ch3DelayComboBox.SelectedIndexChanged += new System.EventHandler(this.Ch3ValueChanged);
            // 
            // Ch3ResponseCorrectionUnitLabel
            // 
            this.Ch3ResponseCorrectionUnitLabel.AutoSize = true;
            this.Ch3ResponseCorrectionUnitLabel.Location = new System.Drawing.Point(72, 114);
            this.Ch3ResponseCorrectionUnitLabel.Name = "Ch3ResponseCorrectionUnitLabel";
            this.Ch3ResponseCorrectionUnitLabel.Size = new System.Drawing.Size(15, 13);
            this.Ch3ResponseCorrectionUnitLabel.TabIndex = 246;
            this.Ch3ResponseCorrectionUnitLabel.Text = "%";
            // 
            // Ch3TransferFunctionFileLabel
            // 
            this.Ch3TransferFunctionFileLabel.AutoSize = true;
            this.Ch3TransferFunctionFileLabel.Location = new System.Drawing.Point(6, 19);
            this.Ch3TransferFunctionFileLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch3TransferFunctionFileLabel.Name = "Ch3TransferFunctionFileLabel";
            this.Ch3TransferFunctionFileLabel.Size = new System.Drawing.Size(109, 13);
            this.Ch3TransferFunctionFileLabel.TabIndex = 241;
            this.Ch3TransferFunctionFileLabel.Text = "Transfer Function File";
            // 
            // Ch3ResponseCorrectionNumericUpDown
            // 
            this.Ch3ResponseCorrectionNumericUpDown.Location = new System.Drawing.Point(6, 112);
            this.Ch3ResponseCorrectionNumericUpDown.Name = "Ch3ResponseCorrectionNumericUpDown";
            this.Ch3ResponseCorrectionNumericUpDown.Size = new System.Drawing.Size(60, 20);
            this.Ch3ResponseCorrectionNumericUpDown.TabIndex = 245;
            this.Ch3ResponseCorrectionNumericUpDown.ValueChanged += new System.EventHandler(this.Ch3ValueChanged);
            // 
            // Ch3ResponseCorrectionLabel
            // 
            this.Ch3ResponseCorrectionLabel.AutoSize = true;
            this.Ch3ResponseCorrectionLabel.Location = new System.Drawing.Point(6, 93);
            this.Ch3ResponseCorrectionLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch3ResponseCorrectionLabel.Name = "Ch3ResponseCorrectionLabel";
            this.Ch3ResponseCorrectionLabel.Size = new System.Drawing.Size(106, 13);
            this.Ch3ResponseCorrectionLabel.TabIndex = 244;
            this.Ch3ResponseCorrectionLabel.Text = "Response Correction";
            // 
            // Ch3TransferFunctionFileTextBox
            // 
            this.Ch3TransferFunctionFileTextBox.Location = new System.Drawing.Point(6, 38);
            this.Ch3TransferFunctionFileTextBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.Ch3TransferFunctionFileTextBox.Name = "Ch3TransferFunctionFileTextBox";
            this.Ch3TransferFunctionFileTextBox.Size = new System.Drawing.Size(148, 20);
            this.Ch3TransferFunctionFileTextBox.TabIndex = 242;
            this.Ch3TransferFunctionFileTextBox.TextChanged += new System.EventHandler(this.Ch3ValueChanged);
            // 
            // Ch3StateTwoPortRadioButton
            // 
            this.Ch3StateTwoPortRadioButton.AutoSize = true;
            this.Ch3StateTwoPortRadioButton.Location = new System.Drawing.Point(6, 26);
            this.Ch3StateTwoPortRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch3StateTwoPortRadioButton.Name = "Ch3StateTwoPortRadioButton";
            this.Ch3StateTwoPortRadioButton.Size = new System.Drawing.Size(53, 17);
            this.Ch3StateTwoPortRadioButton.TabIndex = 201;
            this.Ch3StateTwoPortRadioButton.TabStop = true;
            this.Ch3StateTwoPortRadioButton.Text = "2 Port";
            this.Ch3StateTwoPortRadioButton.UseVisualStyleBackColor = true;
            this.Ch3StateTwoPortRadioButton.CheckedChanged += new System.EventHandler(this.Ch3ValueChanged);
            // 
            // Ch3FilterSizeGroupBox
            // 
            this.Ch3FilterSizeGroupBox.Controls.Add(this.Ch3MinFrequencyUnitLabel);
            this.Ch3FilterSizeGroupBox.Controls.Add(this.Ch3MaxTimeSpanUnitLabel);
            this.Ch3FilterSizeGroupBox.Controls.Add(this.Ch3MinFrequencyLabel);
            this.Ch3FilterSizeGroupBox.Controls.Add(this.Ch3MinFrequencyNumericUpDown);
            this.Ch3FilterSizeGroupBox.Controls.Add(this.Ch3MaxTimeSpanLabel);
            this.Ch3FilterSizeGroupBox.Controls.Add(this.Ch3MaxTimeSpanNumericUpDown);
            this.Ch3FilterSizeGroupBox.Location = new System.Drawing.Point(172, 6);
            this.Ch3FilterSizeGroupBox.Name = "Ch3FilterSizeGroupBox";
            this.Ch3FilterSizeGroupBox.Size = new System.Drawing.Size(160, 114);
            this.Ch3FilterSizeGroupBox.TabIndex = 230;
            this.Ch3FilterSizeGroupBox.TabStop = false;
            this.Ch3FilterSizeGroupBox.Text = "Filter Size";
            // 
            // Ch3MinFrequencyUnitLabel
            // 
            this.Ch3MinFrequencyUnitLabel.AutoSize = true;
            this.Ch3MinFrequencyUnitLabel.Location = new System.Drawing.Point(122, 88);
            this.Ch3MinFrequencyUnitLabel.Name = "Ch3MinFrequencyUnitLabel";
            this.Ch3MinFrequencyUnitLabel.Size = new System.Drawing.Size(29, 13);
            this.Ch3MinFrequencyUnitLabel.TabIndex = 236;
            this.Ch3MinFrequencyUnitLabel.Text = "MHz";
            // 
            // Ch3MaxTimeSpanUnitLabel
            // 
            this.Ch3MaxTimeSpanUnitLabel.AutoSize = true;
            this.Ch3MaxTimeSpanUnitLabel.Location = new System.Drawing.Point(122, 40);
            this.Ch3MaxTimeSpanUnitLabel.Name = "Ch3MaxTimeSpanUnitLabel";
            this.Ch3MaxTimeSpanUnitLabel.Size = new System.Drawing.Size(18, 13);
            this.Ch3MaxTimeSpanUnitLabel.TabIndex = 233;
            this.Ch3MaxTimeSpanUnitLabel.Text = "ns";
            // 
            // Ch3MinFrequencyLabel
            // 
            this.Ch3MinFrequencyLabel.AutoSize = true;
            this.Ch3MinFrequencyLabel.Location = new System.Drawing.Point(6, 67);
            this.Ch3MinFrequencyLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch3MinFrequencyLabel.Name = "Ch3MinFrequencyLabel";
            this.Ch3MinFrequencyLabel.Size = new System.Drawing.Size(130, 13);
            this.Ch3MinFrequencyLabel.TabIndex = 234;
            this.Ch3MinFrequencyLabel.Text = "Min Frequency Resolution";
            // 
            // Ch3MinFrequencyNumericUpDown
            // 
            this.Ch3MinFrequencyNumericUpDown.DecimalPlaces = 3;
            this.Ch3MinFrequencyNumericUpDown.Enabled = false;
            this.Ch3MinFrequencyNumericUpDown.Location = new System.Drawing.Point(6, 86);
            this.Ch3MinFrequencyNumericUpDown.Maximum = new decimal(new int[] {
            1666667,
            0,
            0,
            196608});
            this.Ch3MinFrequencyNumericUpDown.Minimum = new decimal(new int[] {
            2442,
            0,
            0,
            196608});
            this.Ch3MinFrequencyNumericUpDown.Name = "Ch3MinFrequencyNumericUpDown";
            this.Ch3MinFrequencyNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.Ch3MinFrequencyNumericUpDown.TabIndex = 235;
            this.Ch3MinFrequencyNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // Ch3MaxTimeSpanLabel
            // 
            this.Ch3MaxTimeSpanLabel.AutoSize = true;
            this.Ch3MaxTimeSpanLabel.Location = new System.Drawing.Point(6, 19);
            this.Ch3MaxTimeSpanLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch3MaxTimeSpanLabel.Name = "Ch3MaxTimeSpanLabel";
            this.Ch3MaxTimeSpanLabel.Size = new System.Drawing.Size(81, 13);
            this.Ch3MaxTimeSpanLabel.TabIndex = 231;
            this.Ch3MaxTimeSpanLabel.Text = "Max Time Span";
            // 
            // Ch3MaxTimeSpanNumericUpDown
            // 
            this.Ch3MaxTimeSpanNumericUpDown.DecimalPlaces = 3;
            this.Ch3MaxTimeSpanNumericUpDown.Location = new System.Drawing.Point(6, 38);
            this.Ch3MaxTimeSpanNumericUpDown.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.Ch3MaxTimeSpanNumericUpDown.Maximum = new decimal(new int[] {
            409575,
            0,
            0,
            196608});
            this.Ch3MaxTimeSpanNumericUpDown.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            65536});
            this.Ch3MaxTimeSpanNumericUpDown.Name = "Ch3MaxTimeSpanNumericUpDown";
            this.Ch3MaxTimeSpanNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.Ch3MaxTimeSpanNumericUpDown.TabIndex = 232;
            this.Ch3MaxTimeSpanNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.Ch3MaxTimeSpanNumericUpDown.ValueChanged += new System.EventHandler(this.Ch3ValueChanged);
            // 
            // Ch3StateFourPortOneChannelRadioButton
            // 
            this.Ch3StateFourPortOneChannelRadioButton.AutoSize = true;
            this.Ch3StateFourPortOneChannelRadioButton.Location = new System.Drawing.Point(6, 66);
            this.Ch3StateFourPortOneChannelRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch3StateFourPortOneChannelRadioButton.Name = "Ch3StateFourPortOneChannelRadioButton";
            this.Ch3StateFourPortOneChannelRadioButton.Size = new System.Drawing.Size(110, 17);
            this.Ch3StateFourPortOneChannelRadioButton.TabIndex = 203;
            this.Ch3StateFourPortOneChannelRadioButton.TabStop = true;
            this.Ch3StateFourPortOneChannelRadioButton.Text = "4 Port (Channel 3)";
            this.Ch3StateFourPortOneChannelRadioButton.UseVisualStyleBackColor = true;
            this.Ch3StateFourPortOneChannelRadioButton.CheckedChanged += new System.EventHandler(this.Ch3ValueChanged);
            // 
            // Ch3StateFourPortRadioButton
            // 
            this.Ch3StateFourPortRadioButton.AutoSize = true;
            this.Ch3StateFourPortRadioButton.Location = new System.Drawing.Point(6, 46);
            this.Ch3StateFourPortRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch3StateFourPortRadioButton.Name = "Ch3StateFourPortRadioButton";
            this.Ch3StateFourPortRadioButton.Size = new System.Drawing.Size(133, 17);
            this.Ch3StateFourPortRadioButton.TabIndex = 202;
            this.Ch3StateFourPortRadioButton.TabStop = true;
            this.Ch3StateFourPortRadioButton.Text = "4 Port (Channels 1 && 3)";
            this.Ch3StateFourPortRadioButton.UseVisualStyleBackColor = true;
            this.Ch3StateFourPortRadioButton.CheckedChanged += new System.EventHandler(this.Ch3ValueChanged);
            // 
            // Channel4TabPage
            // 
            this.Channel4TabPage.Controls.Add(this.Ch4BandwidthLimitGroupBox);
            this.Channel4TabPage.Controls.Add(this.Ch4PortExtractionGroupBox);
            this.Channel4TabPage.Controls.Add(this.Ch4StateOffRadioButton);
            this.Channel4TabPage.Controls.Add(this.Ch4TransferFunctionGroupBox);
            this.Channel4TabPage.Controls.Add(this.Ch4StateTwoPortRadioButton);
            this.Channel4TabPage.Controls.Add(this.Ch4FilterSizeGroupBox);
            this.Channel4TabPage.Controls.Add(this.Ch4StateFourPortOneChannelRadioButton);
            this.Channel4TabPage.Controls.Add(this.Ch4StateFourPortRadioButton);
            this.Channel4TabPage.Location = new System.Drawing.Point(4, 22);
            this.Channel4TabPage.Name = "Channel4TabPage";
            this.Channel4TabPage.Size = new System.Drawing.Size(333, 268);
            this.Channel4TabPage.TabIndex = 3;
            this.Channel4TabPage.Text = "Channel 4";
            this.Channel4TabPage.UseVisualStyleBackColor = true;
            // 
            // Ch4BandwidthLimitGroupBox
            // 
            this.Ch4BandwidthLimitGroupBox.Controls.Add(this.Ch4BandwidthLimitUnitLabel);
            this.Ch4BandwidthLimitGroupBox.Controls.Add(this.Ch4BandwidthLimitCheckBox);
            this.Ch4BandwidthLimitGroupBox.Controls.Add(this.Ch4BandwidthLimitNumericUpDown);
            this.Ch4BandwidthLimitGroupBox.Location = new System.Drawing.Point(6, 195);
            this.Ch4BandwidthLimitGroupBox.Name = "Ch4BandwidthLimitGroupBox";
            this.Ch4BandwidthLimitGroupBox.Size = new System.Drawing.Size(160, 71);
            this.Ch4BandwidthLimitGroupBox.TabIndex = 320;
            this.Ch4BandwidthLimitGroupBox.TabStop = false;
            this.Ch4BandwidthLimitGroupBox.Text = "Bandwidth Limit";
            // 
            // Ch4BandwidthLimitUnitLabel
            // 
            this.Ch4BandwidthLimitUnitLabel.AutoSize = true;
            this.Ch4BandwidthLimitUnitLabel.Location = new System.Drawing.Point(122, 44);
            this.Ch4BandwidthLimitUnitLabel.Name = "Ch4BandwidthLimitUnitLabel";
            this.Ch4BandwidthLimitUnitLabel.Size = new System.Drawing.Size(29, 13);
            this.Ch4BandwidthLimitUnitLabel.TabIndex = 323;
            this.Ch4BandwidthLimitUnitLabel.Text = "MHz";
            // 
            // Ch4BandwidthLimitCheckBox
            // 
            this.Ch4BandwidthLimitCheckBox.AutoSize = true;
            this.Ch4BandwidthLimitCheckBox.Location = new System.Drawing.Point(6, 19);
            this.Ch4BandwidthLimitCheckBox.Name = "Ch4BandwidthLimitCheckBox";
            this.Ch4BandwidthLimitCheckBox.Size = new System.Drawing.Size(122, 17);
            this.Ch4BandwidthLimitCheckBox.TabIndex = 321;
            this.Ch4BandwidthLimitCheckBox.Text = "Use Bandwidth Limit";
            this.Ch4BandwidthLimitCheckBox.UseVisualStyleBackColor = true;
            this.Ch4BandwidthLimitCheckBox.CheckedChanged += new System.EventHandler(this.Ch4ValueChanged);
            // 
            // Ch4BandwidthLimitNumericUpDown
            // 
            this.Ch4BandwidthLimitNumericUpDown.DecimalPlaces = 3;
            this.Ch4BandwidthLimitNumericUpDown.Location = new System.Drawing.Point(6, 42);
            this.Ch4BandwidthLimitNumericUpDown.Maximum = new decimal(new int[] {
            26250,
            0,
            0,
            0});
            this.Ch4BandwidthLimitNumericUpDown.Minimum = new decimal(new int[] {
            36623,
            0,
            0,
            196608});
            this.Ch4BandwidthLimitNumericUpDown.Name = "Ch4BandwidthLimitNumericUpDown";
            this.Ch4BandwidthLimitNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.Ch4BandwidthLimitNumericUpDown.TabIndex = 322;
            this.Ch4BandwidthLimitNumericUpDown.Value = new decimal(new int[] {
            12000,
            0,
            0,
            0});
            this.Ch4BandwidthLimitNumericUpDown.ValueChanged += new System.EventHandler(this.Ch4ValueChanged);
            // 
            // Ch4PortExtractionGroupBox
            // 
            this.Ch4PortExtractionGroupBox.Controls.Add(this.Ch4PortExtractionPort1RadioButton);
            this.Ch4PortExtractionGroupBox.Controls.Add(this.Ch4PortExtractionPort3RadioButton);
            this.Ch4PortExtractionGroupBox.Controls.Add(this.Ch4PortExtractionDifferentialRadioButton);
            this.Ch4PortExtractionGroupBox.Controls.Add(this.Ch4PortExtractionCommonModeRadioButton);
            this.Ch4PortExtractionGroupBox.Location = new System.Drawing.Point(6, 86);
            this.Ch4PortExtractionGroupBox.Name = "Ch4PortExtractionGroupBox";
            this.Ch4PortExtractionGroupBox.Size = new System.Drawing.Size(160, 103);
            this.Ch4PortExtractionGroupBox.TabIndex = 310;
            this.Ch4PortExtractionGroupBox.TabStop = false;
            this.Ch4PortExtractionGroupBox.Text = "Port Extraction";
            // 
            // Ch4PortExtractionPort1RadioButton
            // 
            this.Ch4PortExtractionPort1RadioButton.AutoSize = true;
            this.Ch4PortExtractionPort1RadioButton.Location = new System.Drawing.Point(6, 39);
            this.Ch4PortExtractionPort1RadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch4PortExtractionPort1RadioButton.Name = "Ch4PortExtractionPort1RadioButton";
            this.Ch4PortExtractionPort1RadioButton.Size = new System.Drawing.Size(101, 17);
            this.Ch4PortExtractionPort1RadioButton.TabIndex = 312;
            this.Ch4PortExtractionPort1RadioButton.Text = "Use Ports 1 -> 4";
            this.Ch4PortExtractionPort1RadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch4PortExtractionPort3RadioButton
            // 
            this.Ch4PortExtractionPort3RadioButton.AutoSize = true;
            this.Ch4PortExtractionPort3RadioButton.Location = new System.Drawing.Point(6, 19);
            this.Ch4PortExtractionPort3RadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch4PortExtractionPort3RadioButton.Name = "Ch4PortExtractionPort3RadioButton";
            this.Ch4PortExtractionPort3RadioButton.Size = new System.Drawing.Size(101, 17);
            this.Ch4PortExtractionPort3RadioButton.TabIndex = 311;
            this.Ch4PortExtractionPort3RadioButton.Text = "Use Ports 3 -> 4";
            this.Ch4PortExtractionPort3RadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch4PortExtractionDifferentialRadioButton
            // 
            this.Ch4PortExtractionDifferentialRadioButton.AutoSize = true;
            this.Ch4PortExtractionDifferentialRadioButton.Checked = true;
            this.Ch4PortExtractionDifferentialRadioButton.Location = new System.Drawing.Point(6, 59);
            this.Ch4PortExtractionDifferentialRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch4PortExtractionDifferentialRadioButton.Name = "Ch4PortExtractionDifferentialRadioButton";
            this.Ch4PortExtractionDifferentialRadioButton.Size = new System.Drawing.Size(75, 17);
            this.Ch4PortExtractionDifferentialRadioButton.TabIndex = 313;
            this.Ch4PortExtractionDifferentialRadioButton.TabStop = true;
            this.Ch4PortExtractionDifferentialRadioButton.Text = "Differential";
            this.Ch4PortExtractionDifferentialRadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch4PortExtractionCommonModeRadioButton
            // 
            this.Ch4PortExtractionCommonModeRadioButton.AutoSize = true;
            this.Ch4PortExtractionCommonModeRadioButton.Location = new System.Drawing.Point(6, 79);
            this.Ch4PortExtractionCommonModeRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch4PortExtractionCommonModeRadioButton.Name = "Ch4PortExtractionCommonModeRadioButton";
            this.Ch4PortExtractionCommonModeRadioButton.Size = new System.Drawing.Size(96, 17);
            this.Ch4PortExtractionCommonModeRadioButton.TabIndex = 314;
            this.Ch4PortExtractionCommonModeRadioButton.Text = "Common Mode";
            this.Ch4PortExtractionCommonModeRadioButton.UseVisualStyleBackColor = true;
            // 
            // Ch4StateOffRadioButton
            // 
            this.Ch4StateOffRadioButton.AutoSize = true;
            this.Ch4StateOffRadioButton.Checked = true;
            this.Ch4StateOffRadioButton.Location = new System.Drawing.Point(6, 6);
            this.Ch4StateOffRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch4StateOffRadioButton.Name = "Ch4StateOffRadioButton";
            this.Ch4StateOffRadioButton.Size = new System.Drawing.Size(39, 17);
            this.Ch4StateOffRadioButton.TabIndex = 300;
            this.Ch4StateOffRadioButton.TabStop = true;
            this.Ch4StateOffRadioButton.Text = "Off";
            this.Ch4StateOffRadioButton.UseVisualStyleBackColor = true;
            this.Ch4StateOffRadioButton.CheckedChanged += new System.EventHandler(this.Ch4ValueChanged);
            // 
            // Ch4TransferFunctionGroupBox
            // 
            this.Ch4TransferFunctionGroupBox.Controls.Add(this.Ch4DelayComboBox);
            this.Ch4TransferFunctionGroupBox.Controls.Add(this.Ch4ResponseCorrectionUnitLabel);
            this.Ch4TransferFunctionGroupBox.Controls.Add(this.Ch4TransferFunctionFileLabel);
            this.Ch4TransferFunctionGroupBox.Controls.Add(this.Ch4ResponseCorrectionNumericUpDown);
            this.Ch4TransferFunctionGroupBox.Controls.Add(this.Ch4ResponseCorrectionLabel);
            this.Ch4TransferFunctionGroupBox.Controls.Add(this.Ch4TransferFunctionFileTextBox);
            this.Ch4TransferFunctionGroupBox.Location = new System.Drawing.Point(172, 126);
            this.Ch4TransferFunctionGroupBox.Name = "Ch4TransferFunctionGroupBox";
            this.Ch4TransferFunctionGroupBox.Size = new System.Drawing.Size(160, 140);
            this.Ch4TransferFunctionGroupBox.TabIndex = 340;
            this.Ch4TransferFunctionGroupBox.TabStop = false;
            this.Ch4TransferFunctionGroupBox.Text = "Apply Transfer Function";
            // 
            // Ch4DelayComboBox
            // 
            this.Ch4DelayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Ch4DelayComboBox.FormattingEnabled = true;
            this.Ch4DelayComboBox.Location = new System.Drawing.Point(6, 66);
            this.Ch4DelayComboBox.Name = "Ch4DelayComboBox";
            this.Ch4DelayComboBox.Size = new System.Drawing.Size(148, 21);
            this.Ch4DelayComboBox.TabIndex = 343;
            this.Ch4DelayComboBox.SelectedIndexChanged += new System.EventHandler(this.Ch4ValueChanged);
            // 
            // Ch4ResponseCorrectionUnitLabel
            // 
            this.Ch4ResponseCorrectionUnitLabel.AutoSize = true;
            this.Ch4ResponseCorrectionUnitLabel.Location = new System.Drawing.Point(72, 114);
            this.Ch4ResponseCorrectionUnitLabel.Name = "Ch4ResponseCorrectionUnitLabel";
            this.Ch4ResponseCorrectionUnitLabel.Size = new System.Drawing.Size(15, 13);
            this.Ch4ResponseCorrectionUnitLabel.TabIndex = 346;
            this.Ch4ResponseCorrectionUnitLabel.Text = "%";
            // 
            // Ch4TransferFunctionFileLabel
            // 
            this.Ch4TransferFunctionFileLabel.AutoSize = true;
            this.Ch4TransferFunctionFileLabel.Location = new System.Drawing.Point(6, 19);
            this.Ch4TransferFunctionFileLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch4TransferFunctionFileLabel.Name = "Ch4TransferFunctionFileLabel";
            this.Ch4TransferFunctionFileLabel.Size = new System.Drawing.Size(109, 13);
            this.Ch4TransferFunctionFileLabel.TabIndex = 341;
            this.Ch4TransferFunctionFileLabel.Text = "Transfer Function File";
            // 
            // Ch4ResponseCorrectionNumericUpDown
            // 
            this.Ch4ResponseCorrectionNumericUpDown.Location = new System.Drawing.Point(6, 112);
            this.Ch4ResponseCorrectionNumericUpDown.Name = "Ch4ResponseCorrectionNumericUpDown";
            this.Ch4ResponseCorrectionNumericUpDown.Size = new System.Drawing.Size(60, 20);
            this.Ch4ResponseCorrectionNumericUpDown.TabIndex = 345;
            this.Ch4ResponseCorrectionNumericUpDown.ValueChanged += new System.EventHandler(this.Ch4ValueChanged);
            // 
            // Ch4ResponseCorrectionLabel
            // 
            this.Ch4ResponseCorrectionLabel.AutoSize = true;
            this.Ch4ResponseCorrectionLabel.Location = new System.Drawing.Point(6, 93);
            this.Ch4ResponseCorrectionLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch4ResponseCorrectionLabel.Name = "Ch4ResponseCorrectionLabel";
            this.Ch4ResponseCorrectionLabel.Size = new System.Drawing.Size(106, 13);
            this.Ch4ResponseCorrectionLabel.TabIndex = 344;
            this.Ch4ResponseCorrectionLabel.Text = "Response Correction";
            // 
            // Ch4TransferFunctionFileTextBox
            // 
            this.Ch4TransferFunctionFileTextBox.Location = new System.Drawing.Point(6, 38);
            this.Ch4TransferFunctionFileTextBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.Ch4TransferFunctionFileTextBox.Name = "Ch4TransferFunctionFileTextBox";
            this.Ch4TransferFunctionFileTextBox.Size = new System.Drawing.Size(148, 20);
            this.Ch4TransferFunctionFileTextBox.TabIndex = 342;
            this.Ch4TransferFunctionFileTextBox.TextChanged += new System.EventHandler(this.Ch4ValueChanged);
            // 
            // Ch4StateTwoPortRadioButton
            // 
            this.Ch4StateTwoPortRadioButton.AutoSize = true;
            this.Ch4StateTwoPortRadioButton.Location = new System.Drawing.Point(6, 26);
            this.Ch4StateTwoPortRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch4StateTwoPortRadioButton.Name = "Ch4StateTwoPortRadioButton";
            this.Ch4StateTwoPortRadioButton.Size = new System.Drawing.Size(53, 17);
            this.Ch4StateTwoPortRadioButton.TabIndex = 301;
            this.Ch4StateTwoPortRadioButton.Text = "2 Port";
            this.Ch4StateTwoPortRadioButton.UseVisualStyleBackColor = true;
            this.Ch4StateTwoPortRadioButton.CheckedChanged += new System.EventHandler(this.Ch4ValueChanged);
            // 
            // Ch4FilterSizeGroupBox
            // 
            this.Ch4FilterSizeGroupBox.Controls.Add(this.Ch4MinFrequencyUnitLabel);
            this.Ch4FilterSizeGroupBox.Controls.Add(this.Ch4MaxTimeSpanUnitLabel);
            this.Ch4FilterSizeGroupBox.Controls.Add(this.Ch4MinFrequencyLabel);
            this.Ch4FilterSizeGroupBox.Controls.Add(this.Ch4MinFrequencyNumericUpDown);
            this.Ch4FilterSizeGroupBox.Controls.Add(this.Ch4MaxTimeSpanLabel);
            this.Ch4FilterSizeGroupBox.Controls.Add(this.Ch4MaxTimeSpanNumericUpDown);
            this.Ch4FilterSizeGroupBox.Location = new System.Drawing.Point(172, 6);
            this.Ch4FilterSizeGroupBox.Name = "Ch4FilterSizeGroupBox";
            this.Ch4FilterSizeGroupBox.Size = new System.Drawing.Size(160, 114);
            this.Ch4FilterSizeGroupBox.TabIndex = 330;
            this.Ch4FilterSizeGroupBox.TabStop = false;
            this.Ch4FilterSizeGroupBox.Text = "Filter Size";
            // 
            // Ch4MinFrequencyUnitLabel
            // 
            this.Ch4MinFrequencyUnitLabel.AutoSize = true;
            this.Ch4MinFrequencyUnitLabel.Location = new System.Drawing.Point(122, 88);
            this.Ch4MinFrequencyUnitLabel.Name = "Ch4MinFrequencyUnitLabel";
            this.Ch4MinFrequencyUnitLabel.Size = new System.Drawing.Size(29, 13);
            this.Ch4MinFrequencyUnitLabel.TabIndex = 336;
            this.Ch4MinFrequencyUnitLabel.Text = "MHz";
            // 
            // Ch4MaxTimeSpanUnitLabel
            // 
            this.Ch4MaxTimeSpanUnitLabel.AutoSize = true;
            this.Ch4MaxTimeSpanUnitLabel.Location = new System.Drawing.Point(122, 40);
            this.Ch4MaxTimeSpanUnitLabel.Name = "Ch4MaxTimeSpanUnitLabel";
            this.Ch4MaxTimeSpanUnitLabel.Size = new System.Drawing.Size(18, 13);
            this.Ch4MaxTimeSpanUnitLabel.TabIndex = 333;
            this.Ch4MaxTimeSpanUnitLabel.Text = "ns";
            // 
            // Ch4MinFrequencyLabel
            // 
            this.Ch4MinFrequencyLabel.AutoSize = true;
            this.Ch4MinFrequencyLabel.Location = new System.Drawing.Point(6, 67);
            this.Ch4MinFrequencyLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch4MinFrequencyLabel.Name = "Ch4MinFrequencyLabel";
            this.Ch4MinFrequencyLabel.Size = new System.Drawing.Size(130, 13);
            this.Ch4MinFrequencyLabel.TabIndex = 334;
            this.Ch4MinFrequencyLabel.Text = "Min Frequency Resolution";
            // 
            // Ch4MinFrequencyNumericUpDown
            // 
            this.Ch4MinFrequencyNumericUpDown.DecimalPlaces = 3;
            this.Ch4MinFrequencyNumericUpDown.Enabled = false;
            this.Ch4MinFrequencyNumericUpDown.Location = new System.Drawing.Point(6, 86);
            this.Ch4MinFrequencyNumericUpDown.Maximum = new decimal(new int[] {
            1666667,
            0,
            0,
            196608});
            this.Ch4MinFrequencyNumericUpDown.Minimum = new decimal(new int[] {
            2442,
            0,
            0,
            196608});
            this.Ch4MinFrequencyNumericUpDown.Name = "Ch4MinFrequencyNumericUpDown";
            this.Ch4MinFrequencyNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.Ch4MinFrequencyNumericUpDown.TabIndex = 335;
            this.Ch4MinFrequencyNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.Ch4MinFrequencyNumericUpDown.ValueChanged += new System.EventHandler(this.Ch4ValueChanged);
            // 
            // Ch4MaxTimeSpanLabel
            // 
            this.Ch4MaxTimeSpanLabel.AutoSize = true;
            this.Ch4MaxTimeSpanLabel.Location = new System.Drawing.Point(6, 19);
            this.Ch4MaxTimeSpanLabel.Margin = new System.Windows.Forms.Padding(3);
            this.Ch4MaxTimeSpanLabel.Name = "Ch4MaxTimeSpanLabel";
            this.Ch4MaxTimeSpanLabel.Size = new System.Drawing.Size(81, 13);
            this.Ch4MaxTimeSpanLabel.TabIndex = 331;
            this.Ch4MaxTimeSpanLabel.Text = "Max Time Span";
            // 
            // Ch4MaxTimeSpanNumericUpDown
            // 
            this.Ch4MaxTimeSpanNumericUpDown.DecimalPlaces = 3;
            this.Ch4MaxTimeSpanNumericUpDown.Location = new System.Drawing.Point(6, 38);
            this.Ch4MaxTimeSpanNumericUpDown.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.Ch4MaxTimeSpanNumericUpDown.Maximum = new decimal(new int[] {
            409575,
            0,
            0,
            196608});
            this.Ch4MaxTimeSpanNumericUpDown.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            65536});
            this.Ch4MaxTimeSpanNumericUpDown.Name = "Ch4MaxTimeSpanNumericUpDown";
            this.Ch4MaxTimeSpanNumericUpDown.Size = new System.Drawing.Size(110, 20);
            this.Ch4MaxTimeSpanNumericUpDown.TabIndex = 332;
            this.Ch4MaxTimeSpanNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.Ch4MaxTimeSpanNumericUpDown.ValueChanged += new System.EventHandler(this.Ch4ValueChanged);
            // 
            // Ch4StateFourPortOneChannelRadioButton
            // 
            this.Ch4StateFourPortOneChannelRadioButton.AutoSize = true;
            this.Ch4StateFourPortOneChannelRadioButton.Location = new System.Drawing.Point(6, 66);
            this.Ch4StateFourPortOneChannelRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch4StateFourPortOneChannelRadioButton.Name = "Ch4StateFourPortOneChannelRadioButton";
            this.Ch4StateFourPortOneChannelRadioButton.Size = new System.Drawing.Size(110, 17);
            this.Ch4StateFourPortOneChannelRadioButton.TabIndex = 303;
            this.Ch4StateFourPortOneChannelRadioButton.Text = "4 Port (Channel 4)";
            this.Ch4StateFourPortOneChannelRadioButton.UseVisualStyleBackColor = true;
            this.Ch4StateFourPortOneChannelRadioButton.CheckedChanged += new System.EventHandler(this.Ch4ValueChanged);
            // 
            // Ch4StateFourPortRadioButton
            // 
            this.Ch4StateFourPortRadioButton.AutoSize = true;
            this.Ch4StateFourPortRadioButton.Location = new System.Drawing.Point(6, 46);
            this.Ch4StateFourPortRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.Ch4StateFourPortRadioButton.Name = "Ch4StateFourPortRadioButton";
            this.Ch4StateFourPortRadioButton.Size = new System.Drawing.Size(133, 17);
            this.Ch4StateFourPortRadioButton.TabIndex = 302;
            this.Ch4StateFourPortRadioButton.Text = "4 Port (Channels 2 && 4)";
            this.Ch4StateFourPortRadioButton.UseVisualStyleBackColor = true;
            this.Ch4StateFourPortRadioButton.CheckedChanged += new System.EventHandler(this.Ch4ValueChanged);
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.Location = new System.Drawing.Point(251, 300);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(90, 36);
            this.OkButton.TabIndex = 6;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // InfiniiSimSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 335);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.InfiniiSimSettingsTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfiniiSimSettingsForm";
            this.ShowIcon = false;
            this.Text = "TX InfiniiSim Settings";
            this.InfiniiSimSettingsTabControl.ResumeLayout(false);
            this.Channel1TabPage.ResumeLayout(false);
            this.Channel1TabPage.PerformLayout();
            this.Ch1BandwidthLimitGroupBox.ResumeLayout(false);
            this.Ch1BandwidthLimitGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch1BandwidthLimitNumericUpDown)).EndInit();
            this.Ch1PortExtractionGroupBox.ResumeLayout(false);
            this.Ch1PortExtractionGroupBox.PerformLayout();
            this.Ch1TransferFunctionGroupBox.ResumeLayout(false);
            this.Ch1TransferFunctionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch1ResponseCorrectionNumericUpDown)).EndInit();
            this.Ch1FilterSizeGroupBox.ResumeLayout(false);
            this.Ch1FilterSizeGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch1MinFrequencyNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ch1MaxTimeSpanNumericUpDown)).EndInit();
            this.Channel2TabPage.ResumeLayout(false);
            this.Channel2TabPage.PerformLayout();
            this.Ch2BandwidthLimitGroupBox.ResumeLayout(false);
            this.Ch2BandwidthLimitGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch2BandwidthLimitNumericUpDown)).EndInit();
            this.Ch2PortExtractionGroupBox.ResumeLayout(false);
            this.Ch2PortExtractionGroupBox.PerformLayout();
            this.Ch2TransferFunctionGroupBox.ResumeLayout(false);
            this.Ch2TransferFunctionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch2ResponseCorrectionNumericUpDown)).EndInit();
            this.Ch2FilterSizeGroupBox.ResumeLayout(false);
            this.Ch2FilterSizeGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch2MinFrequencyNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ch2MaxTimeSpanNumericUpDown)).EndInit();
            this.Channel3TabPage.ResumeLayout(false);
            this.Channel3TabPage.PerformLayout();
            this.Ch3BandwidthLimitGroupBox.ResumeLayout(false);
            this.Ch3BandwidthLimitGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch3BandwidthLimitNumericUpDown)).EndInit();
            this.Ch3PortExtractionGroupBox.ResumeLayout(false);
            this.Ch3PortExtractionGroupBox.PerformLayout();
            this.Ch3TransferFunctionGroupBox.ResumeLayout(false);
            this.Ch3TransferFunctionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch3ResponseCorrectionNumericUpDown)).EndInit();
            this.Ch3FilterSizeGroupBox.ResumeLayout(false);
            this.Ch3FilterSizeGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch3MinFrequencyNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ch3MaxTimeSpanNumericUpDown)).EndInit();
            this.Channel4TabPage.ResumeLayout(false);
            this.Channel4TabPage.PerformLayout();
            this.Ch4BandwidthLimitGroupBox.ResumeLayout(false);
            this.Ch4BandwidthLimitGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch4BandwidthLimitNumericUpDown)).EndInit();
            this.Ch4PortExtractionGroupBox.ResumeLayout(false);
            this.Ch4PortExtractionGroupBox.PerformLayout();
            this.Ch4TransferFunctionGroupBox.ResumeLayout(false);
            this.Ch4TransferFunctionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch4ResponseCorrectionNumericUpDown)).EndInit();
            this.Ch4FilterSizeGroupBox.ResumeLayout(false);
            this.Ch4FilterSizeGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Ch4MinFrequencyNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Ch4MaxTimeSpanNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Container for designer-created non-visual components, disposed in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl InfiniiSimSettingsTabControl;
        private System.Windows.Forms.TabPage Channel1TabPage;
        private System.Windows.Forms.TabPage Channel2TabPage;
        private System.Windows.Forms.TabPage Channel3TabPage;
        private System.Windows.Forms.TabPage Channel4TabPage;
        /// <summary>
        /// Per-channel controls follow the naming ChN plus the role. The property arrays above
        /// collect them by channel, so a control renamed here must also be renamed in its array
        /// property.
        /// </summary>
        private System.Windows.Forms.RadioButton Ch1StateFourPortOneChannelRadioButton;
        private System.Windows.Forms.RadioButton Ch1StateFourPortRadioButton;
        private System.Windows.Forms.RadioButton Ch1StateTwoPortRadioButton;
        private System.Windows.Forms.RadioButton Ch1StateOffRadioButton;
        private System.Windows.Forms.GroupBox Ch1PortExtractionGroupBox;
        private System.Windows.Forms.RadioButton Ch1PortExtractionPort3RadioButton;
        private System.Windows.Forms.RadioButton Ch1PortExtractionPort1RadioButton;
        private System.Windows.Forms.RadioButton Ch1PortExtractionDifferentialRadioButton;
        private System.Windows.Forms.RadioButton Ch1PortExtractionCommonModeRadioButton;
        private System.Windows.Forms.CheckBox Ch1BandwidthLimitCheckBox;
        private System.Windows.Forms.NumericUpDown Ch1BandwidthLimitNumericUpDown;
        private System.Windows.Forms.Label Ch1MaxTimeSpanLabel;
        private System.Windows.Forms.NumericUpDown Ch1MaxTimeSpanNumericUpDown;
        private System.Windows.Forms.TextBox Ch1TransferFunctionFileTextBox;
        private System.Windows.Forms.NumericUpDown Ch1ResponseCorrectionNumericUpDown;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Label Ch1ResponseCorrectionLabel;
        private System.Windows.Forms.GroupBox Ch1TransferFunctionGroupBox;
        private System.Windows.Forms.GroupBox Ch1FilterSizeGroupBox;
        private System.Windows.Forms.Label Ch1TransferFunctionFileLabel;
        private System.Windows.Forms.Label Ch1MinFrequencyLabel;
        /// <summary>
        /// Shown disabled. Its value is always computed from the time-span box on the same tab and
        /// is never read back.
        /// </summary>
        private System.Windows.Forms.NumericUpDown Ch1MinFrequencyNumericUpDown;
        private System.Windows.Forms.Label Ch1MinFrequencyUnitLabel;
        private System.Windows.Forms.Label Ch1MaxTimeSpanUnitLabel;
        private System.Windows.Forms.GroupBox Ch2PortExtractionGroupBox;
        private System.Windows.Forms.RadioButton Ch2PortExtractionPort3RadioButton;
        private System.Windows.Forms.RadioButton Ch2PortExtractionPort1RadioButton;
        private System.Windows.Forms.RadioButton Ch2PortExtractionDifferentialRadioButton;
        private System.Windows.Forms.RadioButton Ch2PortExtractionCommonModeRadioButton;
        private System.Windows.Forms.RadioButton Ch2StateOffRadioButton;
        private System.Windows.Forms.GroupBox Ch2TransferFunctionGroupBox;
        private System.Windows.Forms.Label Ch2TransferFunctionFileLabel;
        private System.Windows.Forms.NumericUpDown Ch2ResponseCorrectionNumericUpDown;
        private System.Windows.Forms.Label Ch2ResponseCorrectionLabel;
        private System.Windows.Forms.TextBox Ch2TransferFunctionFileTextBox;
        private System.Windows.Forms.RadioButton Ch2StateTwoPortRadioButton;
        private System.Windows.Forms.GroupBox Ch2FilterSizeGroupBox;
        private System.Windows.Forms.Label Ch2MinFrequencyUnitLabel;
        private System.Windows.Forms.Label Ch2MaxTimeSpanUnitLabel;
        private System.Windows.Forms.Label Ch2MinFrequencyLabel;
        private System.Windows.Forms.NumericUpDown Ch2MinFrequencyNumericUpDown;
        private System.Windows.Forms.Label Ch2MaxTimeSpanLabel;
        private System.Windows.Forms.NumericUpDown Ch2MaxTimeSpanNumericUpDown;
        private System.Windows.Forms.RadioButton Ch2StateFourPortOneChannelRadioButton;
        private System.Windows.Forms.NumericUpDown Ch2BandwidthLimitNumericUpDown;
        private System.Windows.Forms.RadioButton Ch2StateFourPortRadioButton;
        private System.Windows.Forms.CheckBox Ch2BandwidthLimitCheckBox;
        private System.Windows.Forms.GroupBox Ch3PortExtractionGroupBox;
        private System.Windows.Forms.RadioButton Ch3PortExtractionPort1RadioButton;
        private System.Windows.Forms.RadioButton Ch3PortExtractionPort3RadioButton;
        private System.Windows.Forms.RadioButton Ch3PortExtractionDifferentialRadioButton;
        private System.Windows.Forms.RadioButton Ch3PortExtractionCommonModeRadioButton;
        private System.Windows.Forms.RadioButton Ch3StateOffRadioButton;
        private System.Windows.Forms.GroupBox Ch3TransferFunctionGroupBox;
        private System.Windows.Forms.Label Ch3TransferFunctionFileLabel;
        private System.Windows.Forms.NumericUpDown Ch3ResponseCorrectionNumericUpDown;
        private System.Windows.Forms.Label Ch3ResponseCorrectionLabel;
        private System.Windows.Forms.TextBox Ch3TransferFunctionFileTextBox;
        private System.Windows.Forms.RadioButton Ch3StateTwoPortRadioButton;
        private System.Windows.Forms.GroupBox Ch3FilterSizeGroupBox;
        private System.Windows.Forms.Label Ch3MinFrequencyUnitLabel;
        private System.Windows.Forms.Label Ch3MaxTimeSpanUnitLabel;
        private System.Windows.Forms.Label Ch3MinFrequencyLabel;
        private System.Windows.Forms.NumericUpDown Ch3MinFrequencyNumericUpDown;
        private System.Windows.Forms.Label Ch3MaxTimeSpanLabel;
        private System.Windows.Forms.NumericUpDown Ch3MaxTimeSpanNumericUpDown;
        private System.Windows.Forms.RadioButton Ch3StateFourPortOneChannelRadioButton;
        private System.Windows.Forms.NumericUpDown Ch3BandwidthLimitNumericUpDown;
        private System.Windows.Forms.RadioButton Ch3StateFourPortRadioButton;
        private System.Windows.Forms.CheckBox Ch3BandwidthLimitCheckBox;
        private System.Windows.Forms.GroupBox Ch4PortExtractionGroupBox;
        private System.Windows.Forms.RadioButton Ch4PortExtractionPort1RadioButton;
        private System.Windows.Forms.RadioButton Ch4PortExtractionPort3RadioButton;
        private System.Windows.Forms.RadioButton Ch4PortExtractionDifferentialRadioButton;
        private System.Windows.Forms.RadioButton Ch4PortExtractionCommonModeRadioButton;
        private System.Windows.Forms.RadioButton Ch4StateOffRadioButton;
        private System.Windows.Forms.GroupBox Ch4TransferFunctionGroupBox;
        private System.Windows.Forms.Label Ch4TransferFunctionFileLabel;
        private System.Windows.Forms.NumericUpDown Ch4ResponseCorrectionNumericUpDown;
        private System.Windows.Forms.Label Ch4ResponseCorrectionLabel;
        private System.Windows.Forms.TextBox Ch4TransferFunctionFileTextBox;
        private System.Windows.Forms.RadioButton Ch4StateTwoPortRadioButton;
        private System.Windows.Forms.GroupBox Ch4FilterSizeGroupBox;
        private System.Windows.Forms.Label Ch4MinFrequencyUnitLabel;
        private System.Windows.Forms.Label Ch4MaxTimeSpanUnitLabel;
        private System.Windows.Forms.Label Ch4MinFrequencyLabel;
        private System.Windows.Forms.NumericUpDown Ch4MinFrequencyNumericUpDown;
        private System.Windows.Forms.Label Ch4MaxTimeSpanLabel;
        private System.Windows.Forms.NumericUpDown Ch4MaxTimeSpanNumericUpDown;
        private System.Windows.Forms.RadioButton Ch4StateFourPortOneChannelRadioButton;
        private System.Windows.Forms.NumericUpDown Ch4BandwidthLimitNumericUpDown;
        private System.Windows.Forms.RadioButton Ch4StateFourPortRadioButton;
        private System.Windows.Forms.CheckBox Ch4BandwidthLimitCheckBox;
        private System.Windows.Forms.Label Ch1BandwidthLimitUnitLabel;
        private System.Windows.Forms.Label Ch1ResponseCorrectionUnitLabel;
        private System.Windows.Forms.GroupBox Ch1BandwidthLimitGroupBox;
        private System.Windows.Forms.GroupBox Ch2BandwidthLimitGroupBox;
        private System.Windows.Forms.GroupBox Ch3BandwidthLimitGroupBox;
        private System.Windows.Forms.GroupBox Ch4BandwidthLimitGroupBox;
        private System.Windows.Forms.Label Ch2BandwidthLimitUnitLabel;
        private System.Windows.Forms.Label Ch2ResponseCorrectionUnitLabel;
        private System.Windows.Forms.Label Ch3BandwidthLimitUnitLabel;
        private System.Windows.Forms.Label Ch3ResponseCorrectionUnitLabel;
        private System.Windows.Forms.Label Ch4BandwidthLimitUnitLabel;
        private System.Windows.Forms.Label Ch4ResponseCorrectionUnitLabel;
        /// <summary>
        /// The declaration order here is not channel order. Channel order comes from the
        /// DelayComboBox array property.
        /// </summary>
        private System.Windows.Forms.ComboBox Ch4DelayComboBox;
        private System.Windows.Forms.ComboBox Ch3DelayComboBox;
        private System.Windows.Forms.ComboBox Ch1DelayComboBox;
        private System.Windows.Forms.ComboBox Ch2DelayComboBox;
    }
}
