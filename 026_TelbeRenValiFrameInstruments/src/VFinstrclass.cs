/*
 * Exposes a clock recovery instrument reached over VISA, with typed setters and getters that each
 * send or query one SCPI command in the :CREC subsystem. VFInstanceCreator builds the instrument
 * object, and VFAgN4877A gets its connection, command and query handling from VFVisaInstrument.
 * Every public method checks Connected first: while disconnected, setters send nothing and getters
 * return a fixed default without touching the instrument. Enum members become command text through
 * ToString, and numbers are formatted with the invariant culture, so the text sent never depends
 * on the machine's locale.
 */
using System;
using System.Globalization;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;
using TelbeRen.ValiFrame.Instruments;

namespace TelbeRen.ValiFrame.Instruments
{
    class VFInstanceCreator : VFComponent
    {
        /// <summary>
        /// Calls OnCreate on the new instrument before returning it, so the caller gets an object
        /// that has already passed that step.
        /// </summary>
        public override IVFComponentClass CreateInstance()
        {
            VFAgN4877A creator = new VFAgN4877A();
            creator.OnCreate();
            return creator;
        }
    }

    public class VFAgN4877A : VFVisaInstrument, IVFInstrument
    {
        #region Component structure
        /// <summary>
        /// Passes "N4877A" to the base, fills in the model and vendor values, and sets the reply
        /// the instrument gives when its error queue is empty.
        /// </summary>
        public VFAgN4877A() : base("N4877A")
        {
            m_model.Value = "N4877A";
            m_company.Value = "Agilent Technologies";
            DefaultNoErrorString = "0,\"No error\"";
        }
        #endregion Component structure

        #region Instrument public functions
        protected override void ConnectSpecific(string address, TimeSpan timeOut, 
            bool queryIdentity, bool performReset)
        {
            // When DoNotConnect is set, this returns at once without opening a session or raising
            // an error, and Connected is left as the base class keeps it.
            if (DoNotConnect) return;
            // Any failure in the base connection is rethrown as a new Exception that names the
            // instrument. The original exception stays available as the inner exception.
            try
            {
                base.ConnectSpecific(address, timeOut, queryIdentity, performReset);
            }
            catch (Exception ex)
            {
                throw new Exception("Could not connect to N4877A system.", ex);
            }
        }

        public void SetDataRate(N4877A_DataRate dataRate)
        {
            if (!Connected) return;
            // The enum member name is the command argument, so R2488 sends ":CREC:RATE R2488".
            SendCommand(":CREC:RATE " + dataRate.ToString());
        }
        public void SetCustomDataRate(double dataRate)
        {
            if (!Connected) return;
            // The invariant culture keeps a period as the decimal separator: 2.5 is sent as "2.5",
            // even where the current culture would write "2,5".
            SendCommand(":CREC:CRAT " + dataRate.ToString(CultureInfo.InvariantCulture));
        }
        public N4877A_DataRate GetDataRate()
        {
            // R155 is what callers get both when disconnected and when the reply cannot be parsed,
            // so that result alone does not show which case happened.
            N4877A_DataRate dr_info = N4877A_DataRate.R155;
            if (!Connected) return dr_info;

            string returnValue = QueryString("CREC:RATE?");
            try
            {
                 // Enum.Parse compares member names case-sensitively, so the reply must match a
                 // name exactly. A reply that fails to parse throws, and the catch returns R155
                 // with a warning that points to GetCustomDataRate.
                 dr_info = (N4877A_DataRate)Enum.Parse(typeof(N4877A_DataRate), returnValue);
            }
            catch
            {
                dr_info = N4877A_DataRate.R155;
                 Log.Warning("The Data rate does not match with any of the standard values, use GetCustomDataRate() funtion to query the actual value. ");
            }
           return dr_info;
        }
        public double GetCustomDataRate()
        {
            // This value is returned only when disconnected. When connected, the queried number
            // replaces it with no range check.
            double cdr = 14025E-12;
            if (!Connected) return cdr;

            cdr = QueryDouble("Data Rate", ":CREC:CRAT?");

            return cdr;
        }

        /// <summary>
        /// PART OF THE CLOCK RECOVERY COMMAND SUBSYSTEM
        /// </summary>
        public void SetLoopBandwidth(N4877A_LBW lbw)
        {
            if (!Connected) return;
            SendCommand(":CREC:LBAN " + lbw.ToString());
        }
        public N4877A_LBW GetLoopBandwidth()
        {
            // BW270KHZ is the fallback both when disconnected and when the reply matches no member
            // name.
            N4877A_LBW lbw = N4877A_LBW.BW270KHZ;
            if(!Connected) return lbw;

            string returnValue = QueryString("CREC:LBAN?");
            try
            {
                // As in GetDataRate, a reply that is not exactly an N4877A_LBW name throws and
                // lands in the catch below.
                lbw = (N4877A_LBW)Enum.Parse(typeof(N4877A_LBW), returnValue);
            }
            catch
            {
                lbw = N4877A_LBW.BW270KHZ;
                 Log.Warning("The Loop Bandwidth does not match with any of the starndard values, use GetCustomLoopBandwidth() funtion to query the actual value.");
            }
               return lbw;
        }

        public void SetRateDividerRatio(double rdiv)
        {
            if (!Connected) return;
            SendCommand(":CREC:RDIV " + rdiv.ToString(CultureInfo.InvariantCulture));
        }
        public double GetRateDividerRatio()
        {
            // Returned unchanged when disconnected. Otherwise the instrument's reply is returned
            // as read.
            double rdr = 1667.0;
            if (!Connected) return rdr;

            rdr = QueryDouble("Rate Divider Ratio",":CREC:RDIV?");

            return rdr;
        }

        public void SetCustomLoopBandwidth(double clbw)
        {
            if (!Connected) return;
            SendCommand(":CREC:CLB " + clbw.ToString(CultureInfo.InvariantCulture));
        }
        public double GetCustomLoopBandwidth()
        {
            // Default used only without a connection; the connected path returns the value queried
            // from :CREC:CLB?.
            double clbw = 8410E-9;
            if (!Connected) return clbw;

            clbw = QueryDouble("Loop Bandwidth", ":CREC:CLB?");

            return clbw;
        }

        public void SetLoopBandwidthMode(N4877A_LBW_Mode lbwMode)
        {
            if (!Connected) return;
            // The member name is sent as it stands, for example ":CREC:LBWM RDEPendent".
            SendCommand(":CREC:LBWM " + lbwMode.ToString());
        }
        public void SelectPeaking(N4877A_Peaking peaking)
        {
            if (!Connected) return;
            SendCommand(":CREC:LSEL " + peaking.ToString());
        }

        public void EnableAutoSelectPeaking(bool auto)
        {
            if (!Connected) return;
            // Maps true to ON and false to OFF. Nothing is read back to confirm the setting.
            if (auto)
            {
                SendCommand(":CREC:LSEL:AUT ON");
            }
            else
            {
                SendCommand(":CREC:LSEL:AUT OFF");
            }
        }

        public bool QueryAutoSelectPeakingSettingStatus()
        {
            if (!Connected) return false;
            // The reply is read as a number. Only a value almost equal to 1.0 counts as ON, so 0
            // or any other number gives false.
            double response = QueryDouble("Automatic Select Peaking", ":CREC:LSEL:AUT?");
            if ( VFMath.AlmostEqual(response,1.0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public double GetPeakingGain()
        {
            // Disconnected default. The peaking gain and the peaking value below come from two
            // different queries, :CREC:PEAK? and :CREC:T2TF?.
            double pg = 1.4;
            if (!Connected) return pg;
            pg = QueryDouble("Peaking Gain",":CREC:PEAK?");
            return pg;
        }
        public double GetPeaking()
        {
            double p = 320000;
            if (!Connected) return p;
            p = QueryDouble("Peaking",":CREC:T2TF?");
            return p;
        }

        public void EnableAutoDataRateLock(bool auto)
        {
            if (!Connected) return;
            if (auto)
            {
                // This command and the setting query below use the CREC1 header.
                // GetAutoDataRateLockState and AbortReLock use the header without a suffix.
                SendCommand(":CREC1:AREL ON");
            }
            else
            {
                SendCommand(":CREC1:AREL OFF");
            }
        }
        public bool GetAutoDataRateLockSettingStatus()
        {
            if (!Connected) return false;
            double response = QueryDouble("Automatic Data-rate locking", ":CREC1:AREL?");
            // As with the other ON/OFF queries, only a reply close to 1.0 yields true.
            if ( VFMath.AlmostEqual(response, 1.0) )
            {
                return true;
            }
            else
            {
                return false;
            } 
        }
        public bool GetAutoDataRateLockState()
        {
            if (!Connected) return false;
            string response = QueryString(":CREC:AREL:STAT?");
            // Matches by prefix and ignores case, so replies such as "LOCKED" or "locked" give
            // true and any other text gives false.
            if (response.StartsWith("LOCK", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public void AbortReLock()
        {
            if (!Connected) return;
            SendCommand(":CREC:AREL:CANC");
        }

        public bool GetClockRecoveryLockedStatus()
        {
            if (!Connected) return false;
            // Lock status is read as a number, and only 1.0 (within AlmostEqual) means locked.
            double response = QueryDouble("Clock Recovery locked status",  ":CREC:LOCK?");
            if (VFMath.AlmostEqual(response, 1.0) )
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public void LockClockRecovery()
        {
            if (!Connected) return;
            // Sends the relock command without waiting. GetClockRecoveryLockedStatus can then be
            // polled to see whether lock was reached.
            SendCommand(":CREC:REL");
        }
        public void SelectInput(N4877A_Input input)
        {
            if (!Connected) return;
            // The full member name is sent, for example ":CREC:INP DIFFerential".
            SendCommand(":CREC:INP " + input.ToString());
        }
        public N4877A_Input GetInput()
        {
            N4877A_Input clockInput = N4877A_Input.DIFFerential;
            if (!Connected) return clockInput;

            string returnValue = QueryString("CREC:INP?");
            try
            {
                // Any exception from ScpiValueEnum.FromString is caught, and DIFFerential is
                // returned with a warning.
                clockInput = ScpiValueEnum<N4877A_Input>.FromString(returnValue);
            }
            catch
            {
                clockInput = N4877A_Input.DIFFerential;
                Log.Warning("The Input does not match with any of the defined values");
            }
                return clockInput;

        }

        public void SetDivideRatio(double divideRatio)
        {
            if (!Connected) return;
            SendCommand(":CREC:ODR " + divideRatio.ToString(CultureInfo.InvariantCulture));
        }
        public double GetDivideRatio()
        {
            double dr = 2;
            if (!Connected) return dr;

            dr = QueryDouble("Divide ratio", ":CREC:ODR?");

            return dr;
        }

        public void EnableAutoDivideRatio (bool auto)
        {
            if (!Connected) return;
            if(auto)
            {
                // Turns automatic output divide ratio on or off. QueryAutoDivideRatioSettingStatus
                // reads the setting back.
                SendCommand(":CREC:ODR:AUTO ON");
            }
            else
            {
                SendCommand(":CREC:ODR:AUTO OFF");
            }
        }

        public bool QueryAutoDivideRatioSettingStatus()
        {
            if (!Connected) return false;
            double response = QueryDouble("Automatic divide ratio status", ":CREC:ODR:AUTO?");
            if (VFMath.AlmostEqual(response, 1.0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public double GetRecoveredFrequency()
        {
            // Returned only when disconnected. A connected call returns the frequency reported by
            // :CREC:CFR?.
            double cfr = 2.5E9;
            if (!Connected) return cfr;

            cfr = QueryDouble("Recovered frequency", ":CREC:CFR?");

            return cfr;
        }

        public double GetEdgeDensity()
        {
            double ed = 0.5;
            if (!Connected) return ed;

            ed = QueryDouble("Edge density", ":CREC:TDEN?");

            return ed;
        }
        #endregion Instrument public functions

        #region Enum declaration
        /// <summary>
        /// SetDataRate sends these names as command text and GetDataRate parses replies back into
        /// them, so renaming a member changes what is sent and what is recognized.
        /// </summary>
        public enum N4877A_DataRate
        {
            R155, /* 155.52 Mb/s. */
            R622, /* 622.08 Mb/s. */
            R1062, /*1062.5 Mb/s.*/
            R1250, /*1250 Mb/s.*/
            R2125,/*2125 Mb/s.*/
            R2488,/*2488.32 Mb/s.*/
            R2500,/*2500 Mb/s.*/
            R2666,/*2666.057 Mb/s.*/
            R9953,/*9953.28 Mb/s.*/
            R10312,/*10312.5 Mb/s.*/
            R10664,/*10664.2 Mb/s.*/
            R10709,/*10709.295 Mb/s.*/
        }
     
        /// <summary>
        /// Names follow SCPI notation, with upper-case letters marking the short form. SelectInput
        /// sends the whole name.
        /// </summary>
        public enum N4877A_Input
        {
            ELECtrical,/*Connects the instrument to the electrical inputs.*/
            DIFFerential,/*Connects the instrument to the differential inputs. */
            EINVerted,/*Connects the instrument to the complement of the electrical inputs.*/
        }


        /// <summary>
        /// SetLoopBandwidth sends these names, and GetLoopBandwidth accepts only replies that equal
        /// one of them exactly.
        /// </summary>
        public enum N4877A_LBW
        {
            BW270KHZ,
            BW300KHZ, 
            BW1500KHZ,
            BW4MHZ
        }
        /// <summary>
        /// SetLoopBandwidthMode sends the member name as the :CREC:LBWM argument.
        /// </summary>
        public enum N4877A_LBW_Mode
        {
            FIXed, /*The loop bandwidth will remain fixed regardless of the data rate.*/
            RDEPendent, /*The loop bandwidth follows the data rate.*/
            JTOLerance, /*The loop bandwidth follows the data rate until the data rate exceeds 9.95328 Gb/s at which time the 
                            loop bandwidth will be set to JTOLerance. The loop bandwidth will remain fixed for all rates above 9.95328 Gb/s.*/
        }
         
        /// <summary>
        /// SelectPeaking sends the member name as the :CREC:LSEL argument.
        /// </summary>
        public enum N4877A_Peaking
        {
            LOOP1, /* equal to  2.52 dB @ 9.95 Gb/s (and 2.42 dB @ 10.66 Gb/s) */
            LOOP2, /* equal to 1.92 dB*/
            LOOP3, /* equal to 1.60 dB*/
            LOOP4, /* unity gain */
        }



        #endregion Enum definitions


    }
}
