/*
 * Controls a Keysight M8197A waveform-generator module over VISA by sending SCPI command strings,
 * and implements the IVFArb interface. A new instance starts marked DoNotConnect. ConnectSpecific
 * clears that flag and then reads the module's slot number. Start raises the VISA timeout only for
 * the duration of its init command. Sample-rate changes first read the current rate and write only
 * when it differs, doing the write inside configuration mode. A small creator class builds
 * instances for the component framework and runs OnCreate on each.
 */
using System;
using System.Threading;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    public class VFAgM8197A : VFVisaInstrument, IVFArb
    {
        /// <summary>
        /// Stays -1 until ConnectSpecific reads the slot with :INST:SLOT?, so -1 means the slot has
        /// not been queried.
        /// </summary>
        public int SlotNumber { get; private set; } = -1;

        /// <summary>
        /// Each Revision attribute carries a version string, and the member name repeats it with
        /// dots and dashes turned into underscores.
        /// </summary>
        public enum RevisionE
        {
            [Revision("4.0.0.0")]
            _4_0_0_0,
            [Revision("4.1.0.0")]
            _4_1_0_0,
            [Revision("4.2.2.0-1")]
            _4_2_2_0_1,
        }
        /// <summary>
        /// The instance starts with DoNotConnect set, so it is treated as offline until
        /// ConnectSpecific clears the flag.
        /// </summary>
        public VFAgM8197A()
        {
            Name = "Keysight M8197A AWG";
            m_company.Value             = "Keysight Technologies";
            m_model.Value               = "M8197A";
            m_DoNotConnect.Value        = true;
        }

        protected override void ConnectSpecific(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            // An empty address skips the base connection, yet the flag is still cleared and the
            // slot query below is still issued.
            if (address != "")
            {
                base.ConnectSpecific(address, timeOut, queryIdentity, performReset);
            }

            DoNotConnect = false;
            // Runs after DoNotConnect is cleared.
            SlotNumber = QueryInt("Slot Number", ":INST:SLOT?");
        }

        /// <summary>
        /// Only sets DoNotConnect and sends nothing to the instrument.
        /// </summary>
        public void ConnectOffline(double sampleRate)
        {
            DoNotConnect = true;
        }

        public void Stop()
        {
            SendCommand(":ABOR");
        }

        public void Start()
        {
            // Returns silently when not connected, so calling Start offline is not an error.
            if (!Connected)
            {
                return;
            }

            // The previous timeout is saved here so the finally block can restore it, even if the
            // send throws; the 60-second value covers only :INIT:IMM.
            TimeSpan oldTimeOut = m_Visa.GetTimeout();
            m_Visa.SetTimeout(new TimeSpan(0, 0, 0, 60));
            try
            {
                SendCommand(":INIT:IMM");
            }
            finally
            {
                m_Visa.SetTimeout(oldTimeOut);
            }
        }

        /// <summary>
        /// Each read of this property builds a new delegate through ScpiQuery.Create for "*OPC".
        /// </summary>
        public Func<bool> IsOperationComplete 
            => ScpiQuery.Create<bool>(this,  "*OPC", false);

        // ******************************
        // **** IVFArb implementation ****
        // ******************************
        public IVFArbChannel GetChannel(int channel)
        {
            throw new NotImplementedException();
        }

        public int GetNumberOfChannels()
        {
            return 0;
        }

        public void SetClockSource(ClockSourceE clockSource)
        {
            // INT sends a fixed literal, and every other value sends its enum member name, so
            // those names must match the instrument's keywords.
            if (clockSource == ClockSourceE.INT)
            {
                SendCommand("SOUR:ROSC:SOUR INT");
            }
            else
            {
                SendCommand("SOUR:ROSC:SOUR " + clockSource.ToString());
            }
        }

        public void CombineChannels(bool combine)
        {
            throw new NotImplementedException();
        }

        public void SetFrequencyCouplingState(bool state)
        {
            throw new NotImplementedException();
        }

        public AwgParameter GetAwgParameter()
        {
            throw new NotImplementedException();
        }

        public bool GetOutputProtectionState()
        {
            throw new NotImplementedException();
        }

        public void SetTriggerParameters(double threshold, ArmSlopeE slope, ArmOperationE operation)
        {
            // Three separate commands are sent in this order: level, slope, operation. The two
            // enum arguments are sent by name.
            SendCommand(":ARM:TRIG:LEV " + threshold.ToString());
            SendCommand(":ARM:TRIG:SLOP " + slope.ToString());
            SendCommand("ARM:TRIG:OPER " + operation.ToString());
        }

        public void SetTriggerMode(TriggerModeE mode)
        {
            // AUTO turns continuous mode on with gating off. EXTERNAL_GATED throws before any
            // command is sent. Every other mode turns continuous off with gating off.
            if (mode == TriggerModeE.AUTO)
            {
                SendCommand("INIT:CONT 1");
                SendCommand(":INIT:GATE 0");
            }
            else if (mode == TriggerModeE.EXTERNAL_GATED)
            {
                throw new NotSupportedException();
            }
            else
            {
                SendCommand("INIT:CONT 0");
                SendCommand(":INIT:GATE 0");
            }
        }

        public void SetTriggerSource(TriggerSourceE source)
        {
            // The source is sent as its enum member name.
            SendCommand(":ARM:TRIG:SOUR " + source.ToString());
        }

        public void ForceTrigger()
        {
            SendCommand(":TRIG:ADV");
        }

        public void EnablePingPong(bool on)
        {
        }

        public void SelectDynamicControlPingPongSequenceTableIndex(int index)
        {
            // The index is sent as a plain integer string.
            SendCommand(":STAB:DYN:SEL " + index.ToString());
        }

        public void SelectDynamicControlDirection(VFAgM8197ADynamicControlDirectionE direction)
        {
            // The enum member name is sent, for example "INPut".
            SendCommand(":SYST:DYNP:DIR " + direction.ToString());
        }

        public void SetStartMode(ArmSourceE mode)
        {
            // SELF selects SELF, and every other ArmSourceE value selects ARM.
            if (mode == ArmSourceE.SELF)
            {
                SendCommand(":INIT:CONT:ENAB SELF");
            }
            else
            {
                SendCommand(":INIT:CONT:ENAB ARM");
            }
        }

        public string GetOptions()
        {
            // Disconnected returns an empty string, the same result an instrument with no options
            // might give.
            if (!Connected)
            {
                return "";
            }
            return QueryString("*OPT?");
        }

        public string GetLicenseInfo()
        {
            // Like GetOptions, returns an empty string when not connected.
            if (!Connected)
            {
                return "";
            }

            return QueryString(":SYST:LIC:EXT:LIST?");
        }

        public void SetSSC(double frequency, double amplitude)
        {
            // Both settings go out in one write, joined by ";:", with the range first. Amplitude
            // 0.005 and frequency 30000 give ":NON:ROSC:SWEEP:RANG 0.005;:NON:ROSC:SWEEP:FREQ
            // 30000" in a culture that uses a dot as the decimal separator.
            string cmd = ":NON:ROSC:SWEEP:RANG " + amplitude.ToString() +
                ";:NON:ROSC:SWEEP:FREQ " + frequency.ToString();
            SendCommand(cmd);
        }

        public double GetFrequency()
        {
            // Reads the current sample rate, which SetFrequency compares against before writing.
            return QueryDouble("Frequency", ":FREQ:RAST?");            
        }

        public void SetFrequency(double synchModuleSampleRate)
        {
            // If the instrument already reports the requested rate, for example 32e9 against 32e9,
            // no command is sent at all. Otherwise the sequence is: config mode on, write the
            // rate, pause, config mode off.
            double instSampleRate = GetFrequency();
            if (VFMath.AlmostEqual(synchModuleSampleRate, instSampleRate, 1E-11, 1.0))
            {
                // If the ratio is 1.0 with an error bound of 1.0E-11 it
                // is safe to say that the rates are the same and moving
                // on to the next step.
            }
            else
            {
                SetConfigMode(true);
                SendCommand(":FREQ:RAST " + synchModuleSampleRate.ToString());
                // A 5 ms pause after the rate write, before configuration mode is left.
                Thread.Sleep(TimeSpan.FromMilliseconds(5));

                SetConfigMode(false);
            }
        }

        public double GetMaxFrequency()
        {
            throw new System.NotImplementedException();
        }

        public double GetMinFrequency()
        {
            throw new System.NotImplementedException();
        }

        public void SetAmplitude(double amplitude)
        {
            throw new System.NotImplementedException();
        }

        public double GetMaxAmplitude()
        {
            throw new System.NotImplementedException();
        }

        public double GetMinAmplitude()
        {
            throw new System.NotImplementedException();
        }

        public double GetAmplitude()
        {
            throw new System.NotImplementedException();
        }

        public void SetOffset(double offset)
        {
            throw new System.NotImplementedException();
        }

        public double GetOffset()
        {
            throw new System.NotImplementedException();
        }

        public double GetMaxOffset()
        {
            throw new System.NotImplementedException();
        }

        public double GetMinOffset()
        {
            throw new System.NotImplementedException();
        }

        public void SetLevels(double amplitude, double offset)
        {
            throw new System.NotImplementedException();
        }

        public void SetOutput(bool enable)
        {
            throw new System.NotImplementedException();
        }

        public void SetOutputNormal(bool enable)
        {
            throw new System.NotImplementedException();
        }

        public void SetOutputComplement(bool enable)
        {
            throw new System.NotImplementedException();
        }

        public bool GetOutput()
        {
            throw new System.NotImplementedException();
        }

        public double GetTermination()
        {
            throw new System.NotImplementedException();
        }

        public double GetMaxTermination()
        {
            throw new System.NotImplementedException();
        }

        public double GetMinTermination()
        {
            throw new System.NotImplementedException();
        }

        public void SetTermination(double dcTermAmplitude)
        {
            throw new System.NotImplementedException();
        }

        public void SetLevels(double amplitude, double offset, double termination)
        {
            throw new System.NotImplementedException();
        }

        public void SetSlave(string visaAddress)
        {
            // The VISA address is sent as a double-quoted string argument.
            SendCommand(":INST:SLAV:ADD \"" + visaAddress + "\"");
        }

        public void DeleteSlave(string visaAddress)
        {
            // Removes one entry by its quoted address. DeleteAllSlaves clears the whole list.
            SendCommand(":INST:SLAV:DEL \"" + visaAddress + "\"");
        }

        public void DeleteAllSlaves()
        {
            SendCommand(":INST:SLAV:DEL:ALL");
        }

        public string GetSlaves()
        {
            // Returns the instrument's raw reply, without parsing it into separate addresses.
            return QueryString(":INST:SLAV:LIST?");
        }

        public void SetConfigMode(bool enable)
        {
            // Force Configuration Mode before making Sample Rate change
            if (enable)
            {
                // Both branches send a fixed command: 1 enters configuration mode and 0 leaves it.
                SendCommand(":INST:MMOD:CONF 1"); 
            }
            else
            {
                SendCommand(":INST:MMOD:CONF 0"); 
            }
        }

        public bool GetConfigMode()
        {
            // Short-circuits: when not connected it returns false without sending a query.
            return Connected && QueryBool("Config Mode", ":INST:MMOD:CONF?");
        }

        public void SetExternalFrequency(double frequency)
        {
            throw new NotImplementedException();
        }

        public void SetTriggerParameters(double threshold, ArmSlopeE slope, bool terminated)
        {
            throw new NotImplementedException();
        }

        public void SetTriggerSource(ArmSourceE source)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The component framework calls this to create an M8197A. OnCreate runs through the explicit
    /// interface cast before the instance is returned.
    /// </summary>
    class VFInstanceCreator : VFComponent
    {
        public override IVFComponentClass CreateInstance()
        {
            VFAgM8197A instance = new VFAgM8197A();
            ((IVFComponentClass)instance).OnCreate();

            return instance;
        }
    }

    /// <summary>
    /// Member names are sent verbatim by SelectDynamicControlDirection. Uppercase letters follow
    /// the SCPI short-form convention.
    /// </summary>
    public enum VFAgM8197ADynamicControlDirectionE
    {
        DISabled,
        INPut,
        OUTput
    }
}
