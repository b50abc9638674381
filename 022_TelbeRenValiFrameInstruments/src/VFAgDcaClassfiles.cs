/*
 * Controls an instrument through the VISA instrument base class by building text commands and
 * queries and passing them to its SendCommand and Query helpers. Enum values become command
 * keywords through ToString, so each member name is sent exactly as spelled. Most methods send a
 * single command. The multi-step ones first send a selection (waveform source, vertical mode,
 * averaging on) and then the value or query that depends on it. Calibration methods use the send
 * and query variants without an error query, and VFInstanceCreator builds the instrument object
 * for the component framework.
 */
using System;
using System.Linq;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;
using System.IO;
using System.Threading;

namespace TelbeRen.ValiFrame.Instruments
{
    public class VFAgDca : VFVisaInstrument
    {
        /// <summary>
        /// Five channel slots, all null until a caller assigns them; nothing in this class fills
        /// them.
        /// </summary>
        public VFAgDcaChannel[] Channels { get; set; } = new VFAgDcaChannel[5];


		/// <summary>
		/// Sets the display name, the identity fields and DoNotConnect. It also sets the error
		/// query and the reply text stored as DefaultNoErrorString.
		/// </summary>
		public VFAgDca()
		{
			Name = "DCAJ";
			m_company.Value = "Agilent Technologies";
			m_model.Value = "86100";
			m_DoNotConnect.Value = true;

			ErrorQueryString = ":SYSTem:ERRor? STR";
			DefaultNoErrorString = "0,No error";
		}

        #region Instrument
        public string GetModel(DcaComponentE componet)
        {
            return QueryString(":MODel? " + componet.ToString());
        }

        public void SetDcaMode(DcaModeE mode)
		{
			SendCommand(":SYSTem:MODE " + mode.ToString());
		}
		/// <summary>
		/// double.ToString uses the current culture, so the number text sent here and by the other
		/// numeric setters follows that culture's decimal separator.
		/// </summary>
		public void SetTimeBaseRange(double fullScaleRange)
		{
			SendCommand(":TIMebase:RANGe " + fullScaleRange.ToString());
		}
		public void SetTimeBasePosition(double position)
		{
			SendCommand(":TIMebase:POSition " + position.ToString());
		}
		/// <summary>
		/// Sends two commands in order: averaging on, then the count.
		/// </summary>
		public void SetNoAverages(int count)
		{
			SendCommand("ACQuire:AVERage ON");
			SendCommand(":ACQuire:COUNt " + count.ToString());
		}
		public int GetNoAverages()
		{
			return QueryInt("Number of Averages", ":ACQuire:COUNt?");
		}
		public int GetWaveformCount()
		{
			return QueryInt("Waveform Count", ":WAVeform:COUNt?");
		}
		public void SetPoints(int points)
		{
			SendCommand(":ACQuire:POINts " + points.ToString());
		}
		public void SetAutoPoints()
		{
			SendCommand(":ACQuire:POINts AUTO");
		}
		public void ClearDisplay()
		{
			SendCommand("CDISplay");
		}
		public void Run()
		{
			SendCommand(":RUN");
		}
		public void Stop()
		{
			SendCommand(":STOP");
		}
		/// <summary>
		/// Any exception from SendCommand is caught and reported as false; otherwise the result is
		/// true. Here the file name comes before the type, while Store puts the type first.
		/// </summary>
		public bool Load(DcaLoadFileTypeE filetype, string filename)
		{
			try
			{
				SendCommand(":DISK:LOAD \"" + filename + "\"," + filetype.ToString());
			}
			catch
			{ return false; }
			return true;
		}
		public bool Store(DcaStoreFileTypeE filetype, string filename)
		{
			try
			{
				SendCommand(":DISK:STORe " + filetype.ToString() + ",\"" + filename + "\"");
			}
			catch
			{ return false; }
			return true;
		}

		/// <summary>
		/// Uses the SET keyword directly instead of a DcaStoreFileTypeE value, and, unlike Store,
		/// lets exceptions propagate.
		/// </summary>
		public void SaveSetting(string filename)
		{
			SendCommand(":DISK:STOR SET, \"" + filename + "\"");
		}

		public void LoadSetting(string filename)
		{
			SendCommand(":DISK:LOAD \"" + filename + "\"");
		}

		/// <summary>
		/// Saves an image under a fixed name on the instrument, changes the instrument's directory,
		/// reads the file back as bytes and writes them to path. The finally block sends the delete
		/// whether or not the read or the local write succeeded. Exceptions still propagate, so the
		/// method either returns true or throws.
		/// </summary>
		public bool GetScreenShot(string path, bool waveformOnly)
		{
			string file = "N5990A_TEMP.jpg";
			// waveformOnly chooses the GRATicule area instead of the full SCReen.
			if (waveformOnly == false)
			{
				SendCommand(":DISK:SIMage \"" + file + "\",SCReen");
			}
			else
			{
				SendCommand(":DISK:SIMage \"" + file + "\",GRATicule");
			}
			SendCommand(":DISK:CDIRectory SIMages");
			try
			{
				// The query names the same file as the file variable above.
				byte[] signal = QueryUInt8Array("Screenshot Image", ":DISK:BFILe? \"N5990A_TEMP.jpg\"");
				// A path without a .jpg ending gets one appended, so "shot" becomes "shot.jpg".
				// The check is case-sensitive, so "shot.JPG" becomes "shot.JPG.jpg".
				if (path.EndsWith(".jpg") == false)
					path = path + ".jpg";
				
				File.WriteAllBytes(path, signal);
			}
			finally
			{
				SendCommand(":DISK:DELete \"" + file + "\"");
			}
			return true;
		}

		public bool GetWaveformScreenShot()
		{
			return true;
        }

        #endregion
        #region Acquisition

        public void ChannelSkew(DcaChannelE channel, double skew)
		{
			SendCommand(":CALibrate:SKEW " + channel.ToString() + "," + skew.ToString());
		}
		public void ChannelDisplay(DcaChannelE channel, bool display)
		{
			if (display)
			{
				SendCommand(":" + channel.ToString() + ":DISPlay ON");
			}
			else
			{
				SendCommand(":" + channel.ToString() + ":DISPlay OFF");
			}
		}
		public void ChannelSetUnit(DcaChannelE channel, DcaUnitE unit)
		{
			SendCommand(":" + channel.ToString() + ":UNITs " + unit.ToString());
		}
		public void FunctionDisplay(DcaFunctionE function, bool display)
		{
			if (display)
			{
				SendCommand(":" + function.ToString() + ":DISPlay ON");
			}
			else
			{
				SendCommand(":" + function.ToString() + ":DISPlay OFF");
			}
		}
		/// <summary>
		/// Enum.Parse is case-sensitive and throws unless the reply is exactly a DcaFunctionTypeE
		/// member name, for example if it has trailing whitespace or different letter case.
		/// </summary>
		public DcaFunctionTypeE FunctionGet(DcaFunctionE function)
		{
			string temp = QueryString(":" + function.ToString() + "?");
			return (DcaFunctionTypeE)Enum.Parse(typeof(DcaFunctionTypeE), temp);
		}
		/// <summary>
		/// Single-operand types send only operand1 and ignore operand2; the four two-operand types
		/// send both, separated by a comma. All ten enum members are listed, so the default case
		/// throws only for a value outside the enum.
		/// </summary>
		public void FuntionSet(DcaFunctionE function, DcaFunctionTypeE type,
				DcaSourceE operand1, DcaSourceE operand2)
		{
			switch (type)
			{
				case DcaFunctionTypeE.DIFF:
				case DcaFunctionTypeE.INVert:
				case DcaFunctionTypeE.MAGNify:
				case DcaFunctionTypeE.MAXimum:
				case DcaFunctionTypeE.MINimum:
				case DcaFunctionTypeE.PEELing:
					SendCommand(":" + function.ToString() + ":" + type.ToString() + " " + operand1.ToString());
					break;
				case DcaFunctionTypeE.ADD:
				case DcaFunctionTypeE.MULTiply:
				case DcaFunctionTypeE.SUBTract:
				case DcaFunctionTypeE.VERSus:
					SendCommand(":" + function.ToString() + ":" + type.ToString() + " " + operand1.ToString() + "," + operand2.ToString());
					break;
				default:
					throw new Exception("Funtion Type " + type.ToString() + " not implemented");
			}
		}
		/// <summary>
		/// Selects the source and ASCII format before querying the data. Each comma-separated field
		/// is parsed with double.Parse in the current culture, and a field that fails to parse
		/// throws FormatException.
		/// </summary>
		public double[] GetWaveform(DcaSourceE source)
		{
			SendCommand(":WAVeform:SOURce " + source.ToString());
			SendCommand(":WAVeform:FORMat ASCii");
			string[] temp = QueryString(":WAVeform:DATA?").Split(',');
			double[] response = new double[temp.Length];
			for (int i = 0; i < temp.Length; i++)
			{
				response[i] = double.Parse(temp[i]);
			}
			return response;
		}
		/// <summary>
		/// Builds the time axis from the origin, increment and point count. For example, origin 0,
		/// increment 1e-12 and 4 points give 0, 1e-12, 2e-12 and 3e-12. Each of the three helper
		/// calls selects the source again. A point count of 0 makes the first-element assignment
		/// throw IndexOutOfRangeException.
		/// </summary>
		public double[] GetWaveformXAxis(DcaSourceE source)
		{
			SendCommand(":WAVeform:SOURce " + source.ToString());
			double start = GetWaveformXOrigin(source);
			double step = GetWaveformXIncrement(source);
			int noisPoints = GetWaveformPoints(source);
			double[] xValues = new double[noisPoints];
			xValues[0] = start;
			for (int i = 1; i < noisPoints; i++)
			{
				xValues[i] = start + (((double)i) * (double)step);
			}
			return xValues;
		}
		public double GetWaveformXOrigin(DcaSourceE source)
		{
			SendCommand(":WAVeform:SOURce " + source.ToString());
			return QueryDouble("X-Origin", ":WAVeform:XORigin?");
		}
		public double GetWaveformXIncrement(DcaSourceE source)
		{
			SendCommand(":WAVeform:SOURce " + source.ToString());
			return QueryDouble("X-Increment", ":WAVeform:XINCrement?");
		}
		public int GetWaveformPoints(DcaSourceE source)
		{
			SendCommand(":WAVeform:SOURce " + source.ToString());
			return QueryInt("Waveform Points", ":WAVeform:POINts?");
		}
        #endregion

        #region Mearsurements
        public void MeasureSetThresholdsStandard()
        {
            SendCommand(":MEASure:DEFine THResholds,STANdard");
        }
           
        /// <summary>
        /// Values are sent in upper, middle, lower order after the UNITs keyword.
        /// </summary>
        public void MeasureSetThresholdsVoltage(double upperVoltage,double middleVoltage, double lowerVoltage)
        {
            SendCommand(":MEASure:DEFine THResholds,UNITs,"+upperVoltage.ToString() + "," + middleVoltage.ToString() + "," + lowerVoltage.ToString());
        }

        public void MeasureSetThresholdsPercent(int upperPrecent, int middlePercent, int lowerPercent )
        {
            SendCommand(":MEASure:DEFine THResholds,PERCent,"+upperPrecent.ToString() + "," + middlePercent.ToString() + "," + lowerPercent.ToString());
        }

        public double MeasureRisetime(DcaSourceE source)
        {
            return QueryDouble("Risetime", ":MEASure:RISetime? " + source.ToString());
        }
        /// <summary>
        /// Both overloads send the same query text; only the parameter enum differs.
        /// </summary>
        public double MeasureDeltaTime(DcaSourceE source1, DcaSourceE source2)
        {
            return QueryDouble("Risetime", ":MEASure:DELTatime? " + source1.ToString() + "," + source2.ToString());
        }
        public double MeasureDeltaTime(DcaChannelE channel1, DcaChannelE channel2)
        {
            return QueryDouble("Risetime", ":MEASure:DELTatime? " + channel1.ToString() + "," + channel2.ToString());
        }
		#endregion

		#region Calibration
		/// <summary>
		/// Calibration commands go through the variant that skips the error query.
		/// </summary>
		public void CalCancel()
		{
			SendCommandWithoutErrorQuery(":CALibrate:CANCel");
		}
		public void CalContinue()
		{
			SendCommandWithoutErrorQuery(":CALibrate:CONTinue");
		}
		/// <returns>busy...; cancel...; done; offscale...; overdrive...;probe ID...; Succeeded</returns>
		public string CalDone(TimeSpan timeout)
		{
            // Polls the calibration status. A query that throws is retried at once, without delay,
            // and 'Timeout' is returned once the timeout has passed; the timeout is checked only
            // after a failed query. The first reply that arrives without an exception ends the
            // loop whatever its text, so a busy reply is returned as it is.
            string result = "Timeout";
            DateTime start = DateTime.Now;
            while (true)
            {
                try
                {
                    result = QueryStringWithoutErrorQuery(":CALibrate:SDONe?");
                }
                catch
                {
                    if ((DateTime.Now - start) > timeout)
                    {
                        return "Timeout";
                    }
                    else
                    {
                       continue;
                    }
                }
                break;
            }            
            return result;
        }
		public void CalModuleVertical(DcaChannelE channel)
		{
			SendCommandWithoutErrorQuery(":CALibrate:MODule:VERTical " + channel.ToString());
		}
		public void CalModuleVertical(DcaModuleE module)
		{
			SendCommandWithoutErrorQuery(":CALibrate:MODule:VERTical " + module.ToString());
		}
		/// <summary>
		/// Determines if a channel calibration in channels is recommended. The result is
		/// influenced by temperature changes, instrument parameter changes, and the elapsed time.
		/// WARNING: A channel calibration is corrupted, if a channel has been enabled or disabled 
		/// following the last channel calibration.
		/// It may be safer to do a module calibration as is recommended by Agilent.
		/// </summary>
		public bool CalRecommended(DcaCalE caltype, DcaChannelE channel)
		{
			// The reply is split on commas into one field per calibration type, in DcaCalE order.
			string temp = QueryString(":CALibrate:RECommend? " + channel.ToString());
			string[] tempa = temp.Split(',');
			// Fewer than seven fields returns false. Seven is the member count of DcaCalE, so
			// every index used below is in range once this check passes.
			if (tempa.Length < 7)
			{
				return false; //this is the case if there is no optical module installed
			}
			bool answer;
			// GetHashCode of an int-based enum is its numeric value, so ChannelProbe selects field
			// 3. A field counts as recommended if it contains the character '1' anywhere.
			if (tempa[caltype.GetHashCode()].Contains("1"))
				answer = true;
			else
				answer = false;
			return answer;
		}
		#endregion

		#region TDR Configuration and Calibration
		public void TdrSetDutDirection(bool forward)
		{
			if (forward)
			{
				SendCommand(":TDR:DUT:DIRection FORWard");
			}
			else
			{
				SendCommand(":TDR:DUT:DIRection REVerse");
			}
		}
		public void TdrSetDutType(DcaTdrDutTypeE type)
		{
			SendCommand(":TDR:DUT:TYPE " + type.ToString());
		}
		public void TdrCalibrateResp(DcaResponseE reponse)
		{
			SendCommand(":TDR:" + reponse.ToString() + ":CALibrate");
		}
		public void TdrDisplayResp(DcaResponseE reponse, bool visible)
		{
			string tempn = "ON";
			if (!visible) tempn = "OFF";
			SendCommand(":TDR:" + reponse.ToString() + ":DISPlay " + tempn);
		}
		/// <summary>
		/// The rise time is sent with an " s" suffix, while TdrSetStimRate appends "Hz" with no
		/// space.
		/// </summary>
		public void TdrSetRespRiseTime(DcaResponseE reponse, double riseTime)
		{
			SendCommand(":TDR:" + reponse.ToString() + ":RISetime " + riseTime.ToString() + " s");
		}
		public void TdrSetRespType(DcaResponseE reponse, DcaTdrRepTypeE type)
		{
			SendCommand(":TDR:" + reponse.ToString() + ":TYPE " + type.ToString());
		}
		/// <summary>
		/// This method and TdrSetRespRange switch the response's vertical scaling to MANual before
		/// sending the value; TdrSetRespAutoRange switches it back to AUTO.
		/// </summary>
		public void TdrSetRespOffset(DcaResponseE reponse, double offset)
		{
			SendCommand(":TDR:" + reponse.ToString() + ":VERTical MANual");
			SendCommand(":TDR:" + reponse.ToString() + ":VERTical:OFFSet " + offset.ToString());
		}
		public void TdrSetRespRange(DcaResponseE reponse, double range)
		{
			SendCommand(":TDR:" + reponse.ToString() + ":VERTical MANual");
			SendCommand(":TDR:" + reponse.ToString() + ":VERTical:RANGe " + range.ToString());
		}
		public void TdrSetRespAutoRange(DcaResponseE reponse)
		{
			SendCommand(":TDR:" + reponse.ToString() + ":VERTical AUTO");
		}
		public void TdrSetStimRate(double tdrRateHz)
		{
			SendCommand(":TDR:STIMulus:RATE " + tdrRateHz.ToString() + "Hz");
		}
		public void TdrSetAutoStimulusRate()
		{
			SendCommand(":TDR:STIMulus:RATE AUTO");
		}
		public void TdrSetStimMode(DcaTdrStimulusModeE mode)
		{
			SendCommand(":TDR:STIMulus:MODE " + mode.ToString());
		}
		/// <summary>
		/// Sends the same commands as TdrDisplayResp.
		/// </summary>
		public void TdrSetRespDisplay(DcaResponseE response, bool display)
		{
			if (display)
			{
				SendCommand(":TDR:" + response.ToString() + ":DISPlay ON");
			}
			else
			{
				SendCommand(":TDR:" + response.ToString() + ":DISPlay OFF");
			}
		}
		#endregion
	}

	#region other support classes
	#region Create Instance
	/// <summary>
	/// Builds a VFAgDca and calls its IVFComponentClass.OnCreate before returning it, so callers
	/// receive an object that has already run that step.
	/// </summary>
	public class VFInstanceCreator : VFComponent
	{
		public override IVFComponentClass CreateInstance()
		{
			var inst = new VFAgDca();
			((IVFComponentClass)inst).OnCreate();

			return inst;
		}
	}
	#endregion
	#region Enums
	/// <summary>
	/// Member order matters: CalRecommended uses each member's numeric value as the field index
	/// into the recommend reply, with ModuleVertical as field 0.
	/// </summary>
	public enum DcaCalE
	{
		ModuleVertical,
		MainframeHorizontal,
		ChannelExtinctionRatio,
		ChannelProbe,
		ChannelOpticalWavelength1,
		ChannelOpticalWavelength2,
		ChannelOpticalUserDefined
	}
	/// <summary>
	/// Member names are sent verbatim as command keywords through ToString, so renaming a member
	/// changes the text sent to the instrument; the same holds for the enums below.
	/// </summary>
	public enum DcaChannelE
	{
		CHANnel1,
		CHANnel2,
		CHANnel3,
		CHANnel4
	}
	public enum DcaComponentE
	{
		FRAMe,
		LMODule,
		RMODule
	}
	public enum DcaFunctionE
	{
		FUNCtion1,
		FUNCtion2,
		FUNCtion3,
		FUNCtion4
	}
	public enum DcaFunctionTypeE
	{
		DIFF, INVert, MAGNify, MAXimum, MINimum, PEELing, ADD, MULTiply, SUBTract, VERSus
	}
	public enum DcaLoadFileTypeE
	{
		CGMemory, MASK, WMEMory1, WMEMory2, WMEMory3, WMEMory4, SETup, JDMemory, TDRTDT
	}
	public enum DcaModeE
	{
		OSCilloscope, EYE, TDR, JITTer
	}
	public enum DcaModuleE
	{
		LMODule, RMODule
	}
	public enum DcaResponseE
	{
		RESPonse1, RESPonse2, RESPonse3, RESPonse4
	}
	#endregion
	#endregion
}
