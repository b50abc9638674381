/*
 * Drives a bit-error-ratio test instrument over VISA by sending SCPI text commands and parsing the
 * replies to queries. It covers the pattern generator and analyzer, error counting, jitter
 * injection, clocking and CDR, trigger and aux outputs, an external de-emphasis converter, eye
 * alignment and option detection. Most getters return a fixed default while disconnected so
 * callers can run offline, and setters pass straight to the base SendCommand. Pattern names
 * without a directory resolve against DefaultPatternFolder, which ConnectSpecific rebuilds from
 * the queried model. Two fields carry state between calls: m_CdrPeaking re-applies the last
 * peaking preset after CDR rate or SSC-tracking writes, and m_DefaultDeEmphasisChannel picks the
 * connector for every de-emphasis overload that has no output argument.
 */
using System;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;
using TelbeRen.ValiFrame.Exceptions;
using System.Collections.Generic;

using System.Text.RegularExpressions;

using System.IO;
using System.Text;
using System.Globalization;
using System.Security.AccessControl;
using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.VFGlobals;
using System.Diagnostics;
using System.Threading;
using TelbeRen.ValiFrame.Instruments;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Implements the generator, analyzer, jitter and converter interfaces on top of the VISA base
    /// class. All instrument I/O goes through the inherited SendCommand, SendBlock and Query*
    /// helpers and is gated by the inherited Connected flag.
    /// </summary>
    public class VFAgN4903 : VFVisaInstrument, IAgN4916B, IVFJBert
    {
        #region private members
        /// <summary>
        /// Last peaking preset applied through the enum overload of SetCdrPeaking; null means there
        /// is nothing to re-apply. SetAnalyzerCdrBitrate and EnableCdrSscTracking send it again
        /// after their own writes. The numeric SetCdrPeaking overload and Preset reset it to null
        /// so a stale preset is not pushed over a different setting.
        /// </summary>
        private JBertCdrPeakingE? m_CdrPeaking;
        /// <summary>
        /// Connector used by every de-emphasis, pre-shoot and post-cursor overload that takes no
        /// output argument. It holds the enum's default value until SetDefaultDeEmphasisChannel
        /// changes it.
        /// </summary>
        private JBertDeemphasisOutputE m_DefaultDeEmphasisChannel;

        /// <summary>
        /// Prefix for pattern names that contain no backslash. Most callers concatenate it
        /// directly, so it must end with a separator. ConnectSpecific replaces it with a folder
        /// derived from the model, so this initial value only applies before a successful connect
        /// or when DoNotConnect is set.
        /// </summary>
        public string DefaultPatternFolder { get; set; } = "c:\\N4903A\\Pattern\\";
        #endregion

        #region constructor/destructor
        /// <summary>
        /// Sets placeholder model and vendor values that a real connection overwrites. It also sets
        /// the reply text that the base class treats as an empty error queue.
        /// </summary>
        public VFAgN4903()
            : base("Agilent N4903B J-BERT")
        {
            m_model.Value = "N4903A";
            m_company.Value = "Agilent Technologies";
            DefaultNoErrorString = "0,\"No error\"";
        }

        /// <summary>
        /// Unlike the default constructor, this one leaves model and vendor to the base class and
        /// only sets the no-error reply text.
        /// </summary>
        public VFAgN4903(string name)
            : base(name)
        {
            DefaultNoErrorString = "0,\"No error\"";
        }
        #endregion

        #region VFInstrument overrides
        /// <summary>
        /// True when the model string reported by the instrument contains the B-variant identifier.
        /// It selects the delay-line amplitude formulas and gates the sign inversion in
        /// SetDeEmphasisValue.
        /// </summary>
        public bool IsJBertB
        {
            get { return Model.Contains("N4903B"); }
        }

        /// <summary>
        /// With DoNotConnect set, nothing is opened and Name and DefaultPatternFolder keep their
        /// previous values. Any exception from the base connect or from the follow-up steps is
        /// rethrown as a generic exception, with the original as the inner exception.
        /// </summary>
        protected override void ConnectSpecific(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            if (DoNotConnect)
                return;

            try
            {
                base.ConnectSpecific(address, timeOut, queryIdentity, performReset);

                // Both vendor branches assign the same display name. A vendor string that matches
                // neither leaves Name as the base class set it.
                if (Company.Contains("Agilent"))
                    Name = "Agilent N4903B J-BERT";
                else if (Company.Contains("Keysight"))
                    Name = "Agilent N4903B J-BERT";

                // The model string read during connect becomes the top-level folder name on the
                // drive root. From then on, every relative pattern name resolves into that model's
                // pattern folder.
                DefaultPatternFolder = "c:\\" + Model + "\\Pattern\\";
            }
            catch (Exception e)
            {
                throw new Exception("Could not connect to JBERT system.", e);
            }
        }
        #endregion

        #region IVFJBert Generator Section
        #region Setter/Getter methods D A T A
        #region Delay
        /// <summary>
        /// The output argument does not choose a channel. Every call ends in the single-argument
        /// overload, which always targets the data output delay.
        /// </summary>
        public void SetDelay(JBertGeneratorOutputE output, double delay)
        {
            SetDelay(delay);
        }

        public void SetDelay(double delay)
        {
            SendCommand(":OUTP1:DEL " + delay.ToString());
        }
        #endregion

        #region PATTERN
        /// <summary>
        /// Loads the generator sequence first and then points the analyzer at a pattern file. The
        /// two halves are independent, so if the analyzer step throws, the new sequence stays
        /// loaded.
        /// </summary>
        public void SetupSequenceAndPattern(string sequence, string analyzerPatternPath)
        {
            SetSequence(sequence);

            SetAnalyzerPattern(analyzerPatternPath);
        }

        /// <summary>
        /// Normalises the sequence into one parenthesised line before sending. It wraps the text in
        /// parentheses unless it already starts with one, turns CR and LF into semicolons, and
        /// collapses runs of semicolons. For example, "A\r\nB" becomes "(A\r\nB)", then "(A;\nB)",
        /// then "(A;;B)", and finally "(A;B)". The loop ends because each pass shortens the string.
        /// </summary>
        public void SetSequence(string sequence)
        {
            if (!sequence.Trim().StartsWith("("))
                sequence = "(" + sequence + ")";
            sequence = sequence.Replace("\r", ";");
            sequence = sequence.Replace("\n", ";");
            while (sequence.Contains(";;"))
                sequence = sequence.Replace(";;", ";");
            // The order of the three commands is fixed: load the sequence text, switch the
            // generator pattern source to sequence mode, then issue the REL command on source 1.
            SendCommand(":SOUR1:PATT:SEQ:DATA " + sequence);
            SendCommand(":SOUR1:PATT:SEL SEQ");
            SendCommand(":SOUR1:PATT:REL");
        }

        /// <summary>
        /// Uses the same text normalisation as SetSequence. It first sets the APCH source to BLAN,
        /// then sends DATA and SEL without a channel suffix. The final REL command still addresses
        /// source 1.
        /// </summary>
        public void SetAUXSequence(string sequence)
        {
            if (!sequence.Trim().StartsWith("("))
                sequence = "(" + sequence + ")";
            sequence = sequence.Replace("\r", ";");
            sequence = sequence.Replace("\n", ";");
            while (sequence.Contains(";;"))
                sequence = sequence.Replace(";;", ";");
            SendCommand(":SOUR:PATT:APCH:SOUR BLAN");
            SendCommand(":SOUR:PATT:SEQ:DATA " + sequence);
            SendCommand(":SOUR:PATT:SEL SEQ");
            SendCommand(":SOUR1:PATT:REL");
        }

        /// <summary>
        /// Returns an empty string while disconnected. Otherwise it returns the instrument's reply
        /// unchanged, which is not run back through the normalisation that SetSequence applies.
        /// </summary>
        public string GetSequence()
        {
            if (!Connected)
                return "";

            string sequence = QueryString(":SOUR1:PATT:SEQ:DATA?");

            return sequence;
        }

        /// <summary>
        /// The disconnected check comes before the file is opened, so a missing file raises no
        /// error offline. The code reads the whole file, replaces the four placeholders, wraps the
        /// text in parentheses and turns CRLF pairs into semicolons. Because the text now starts
        /// with "(", SetSequence does not wrap it again; it only converts leftover lone CR or LF
        /// characters and collapses doubled semicolons.
        /// </summary>
        public void LoadSequenceFromFile(string fileName, string patternPath1, string patternPath2, string patternPath3, string patternPath4)
        {
            if (!Connected)
                return;

            StreamReader sr = File.OpenText(fileName);
            string sequence = sr.ReadToEnd();
            sr.Close();

            sequence = sequence.Replace("[pattern1]", patternPath1);
            sequence = sequence.Replace("[pattern2]", patternPath2);
            sequence = sequence.Replace("[pattern3]", patternPath3);
            sequence = sequence.Replace("[pattern4]", patternPath4);
            sequence = "(" + sequence + ")";
            sequence = sequence.Replace("\r\n", ";");
            SetSequence(sequence);
        }

        /// <summary>
        /// Placeholders are numbered by list position starting at 1: element 0 replaces [pattern1]
        /// and element 1 replaces [pattern2]. Placeholders beyond the list length stay in the text
        /// literally, and a null list leaves all of them. The rest of the processing matches the
        /// four-path overload.
        /// </summary>
        public void LoadSequenceFromFile(string fileName, string[] patternPathList)
        {
            if (!Connected)
                return;

            StreamReader sr = File.OpenText(fileName);
            string sequence = sr.ReadToEnd();
            sr.Close();

            int i = 1;
            if (patternPathList != null)
            {
                foreach (string path in patternPathList)
                {
                    sequence = sequence.Replace("[pattern" + i.ToString() + "]", path);
                    i++;
                }
            }
            sequence = "(" + sequence + ")";
            sequence = sequence.Replace("\r\n", ";");
            SetSequence(sequence);
        }

        /// <summary>
        /// Appends .ptrn when it is missing, and adds DefaultPatternFolder only when the name
        /// contains no backslash. For example, "prbs" becomes the folder plus "prbs.ptrn", while
        /// any name with a backslash is sent as written. Names that use only forward slashes count
        /// as having no directory.
        /// </summary>
        public void UsePatternFromFile(string patternName)
        {
            string tempPatternName = patternName;
            if (!tempPatternName.EndsWith(".ptrn"))
                tempPatternName += ".ptrn";
            if (tempPatternName.IndexOf("\\") < 0)
                tempPatternName = DefaultPatternFolder + tempPatternName;
            SendCommand(":SOUR1:PATT:SEL FILENAME,\"" + tempPatternName + "\"");
            
        }

        /// <summary>
        /// Sends TRAC 0 first, the same command as SetAnalyzerTracPatternState(false), so the
        /// analyzer uses the file selected next. Unlike the generator helpers, no .ptrn extension
        /// is appended here. Only the missing-backslash case gets the folder prefix.
        /// </summary>
        public void SetAnalyzerPattern(string patternName)
        {
            SendCommand(":SENS1:PATT:TRAC 0");
            if (patternName.IndexOf("\\") < 0)
                patternName = DefaultPatternFolder + patternName;
            SendCommand(":SENS1:PATT:SEL FILENAME, \"" + patternName + "\"");
        }

        /// <summary>
        /// Turns tracking off, then builds the selector by appending the integer, so 7 gives PRBS7.
        /// The order is not checked against the instrument's supported values; a rejected value
        /// surfaces as whatever error SendCommand raises.
        /// </summary>
        public void SetAnalyzerPrbs(int prbs)
        {
            SendCommand(":SENS1:PATT:TRAC 0");
            SendCommand(":SENS1:PATT:SEL PRBS" + prbs.ToString());
        }

        /// <summary>
        /// Unlike the analyzer variant, this does not touch the analyzer's tracking state.
        /// </summary>
        public void SetGeneratorPrbs(int prbs)
        {
            SendCommand(":SOUR1:PATT:SEL PRBS" + prbs.ToString());
        }

        #endregion

        #region Error
        /// <summary>
        /// Maps the enum onto the analyzer's error-ratio modes. The three symbol and frame variants
        /// share one instrument mode, and the requested variant is then conveyed through
        /// SetResultDisplayMode. Any enum value not handled throws NotSupportedException after
        /// nothing has been sent.
        /// </summary>
        [InstrumentOptionAttribute("A02 SER / FER")]
        public void SetErrorRatioMode(JBertErrorRatioModeE mode)
        {
            if (mode == JBertErrorRatioModeE.BitErrorRatio)
            {
                SendCommand(":SENS1:ERM:MODE BER");
            }
            else if (mode == JBertErrorRatioModeE.BitErrorRatio3664 ||
                     mode == JBertErrorRatioModeE.SymbolErrorRatio ||
                     mode == JBertErrorRatioModeE.FrameErrorRatio)
            {
                SendCommand(":SENS1:ERM:MODE SER");
                
                //set parameters only if JBERT supports it
                if(CompareVersion(Revision, "REV 6.80") != VersionCompResultE.SecondVerNewer && 
                    CompareVersion(Revision, "EVO 10/35") != VersionCompResultE.Equal)
                {
                    // Manual factor mode is set before the display mode. The enum names are sent
                    // as the parameter text, for example Manual.
                    SetSerBerConversionFactorMode(JBertSerBerConversionFactorMode.Manual);
                    SetResultDisplayMode(mode);
                }
            }
            else if (mode == JBertErrorRatioModeE.PCI3BER)
                SendCommand(":SENS1:ERM:MODE PCI3BER");
            else if (mode == JBertErrorRatioModeE.USB3BER)
                SendCommand(":SENS1:ERM:MODE USB3BER");
            else
                throw new NotSupportedException("Command not Supported " + mode.ToString());
        }

        /// <summary>
        /// The enum member's name is sent directly as the SCPI parameter, so the enum names must
        /// match the tokens the instrument accepts.
        /// </summary>
        [InstrumentOptionAttribute("A02 SER / FER")]
        public void SetCalculatedBerMode(JBertErrorRatioModeE mode)
        {
            SendCommand(":SENS1:SFE:CBER:MOD " + mode.ToString());
        }

        [InstrumentOptionAttribute("A02 SER / FER")]
        public void SetResultDisplayMode(JBertErrorRatioModeE mode)
        {
            // Sends the enum member's name, so for a symbol-ratio request the parameter text is
            // the member name itself.
            SendCommand(":SENS1:SFE:RES " + mode.ToString());
        }

        [InstrumentOptionAttribute("A02 SER / FER")]
        public void SetFillerSymbols(string fillerSymbols)
        {
            // The list is wrapped in quotes but not escaped. An empty argument sends an empty
            // quoted string, as the NoFrame and SATA trailing presets do.
            SendCommand(":SENS1:SFE:FSYM \"" + fillerSymbols + "\"");
        }

        [InstrumentOptionAttribute("A02 SER / FER")]
        public void SetSerBerConversionFactor(uint factor)
        {
            // Because the parameter is unsigned, a negative factor can never reach the instrument.
            SendCommand(":SENS1:SFE:CFAC " + factor.ToString());
        }

        [InstrumentOptionAttribute("A02 SER / FER")]
        public void SetSerBerConversionFactorMode(JBertSerBerConversionFactorMode mode)
        {
            SendCommand(":SENS1:SFE:CFAC:MOD " + mode.ToString());
        }

        [InstrumentOptionAttribute("A02 SER / FER")]
        public void Set10bAlignmentSymbol(JBert10bAlignmentSymbolE symbol)
        {
            // Converts the enum name to dotted notation by replacing every underscore. For
            // example, Symbol_K28_1 becomes "Symbol.K28.1", which is then sent inside quotes.
            string tempString = symbol.ToString().Replace('_', '.');
            SendCommand(":SENS1:SFE:ASYM \"" + tempString + "\"");
        }

        [InstrumentOptionAttribute("A02 SER / FER")]
        public void Set10bAlignmentMode(JBert10bAlignmentModeE mode)
        {
            SendCommand(":SENS1:SFE:ASYM:MOD " + mode.ToString());
        }

        [InstrumentOptionAttribute("A02 SER / FER")]
        public void UpdateCurrentSequencesCodingConfiguration(JBertSymbolFramePresetE preset)
        {
            // Each preset sets the alignment symbol before the filler list. In the filler strings,
            // semicolons separate groups and * entries pass through unchanged. NoFrame only clears
            // the filler list and leaves the previous alignment symbol in place. Any unlisted
            // preset throws VFInstrumentArgumentOutOfRangeException before anything is sent.
            switch (preset)
            {
                case JBertSymbolFramePresetE.BCR10b1eos:
                    Set10bAlignmentSymbol(JBert10bAlignmentSymbolE.Symbol_K28_1_K28_1);
                    SetFillerSymbols("K28.1,K28.1");
                    break;
                case JBertSymbolFramePresetE.BCR10b2eos:
                    Set10bAlignmentSymbol(JBert10bAlignmentSymbolE.Symbol_K28_1);
                    SetFillerSymbols("K28.1");
                    break;
                case JBertSymbolFramePresetE.PCIE_G1_G2:
                    Set10bAlignmentSymbol(JBert10bAlignmentSymbolE.Symbol_K28_1_K28_1);
                    SetFillerSymbols("K28.5,D10.2,D10.2,D27.3");
                    break;
                case JBertSymbolFramePresetE.PCIE_G3:
                    Set10bAlignmentSymbol(JBert10bAlignmentSymbolE.Symbol_K28_1_K28_1);
                    SetFillerSymbols("K28.5,D10.2,D10.2,D27.3;K28.3,*,*,*;D12.2,D12.2,D12.2,D12.2");
                    break;
                case JBertSymbolFramePresetE.SATA_Leading:
                    Set10bAlignmentSymbol(JBert10bAlignmentSymbolE.Symbol_K28_1_K28_1);
                    SetFillerSymbols("K28.1");
                    break;
                case JBertSymbolFramePresetE.SATA_Trailing:
                    Set10bAlignmentSymbol(JBert10bAlignmentSymbolE.Symbol_K28_1_K28_1);
                    SetFillerSymbols("");
                    break;
                case JBertSymbolFramePresetE.USB30_ALIGNMENT:
                    Set10bAlignmentSymbol(JBert10bAlignmentSymbolE.Symbol_K28_1_K28_1);
                    SetFillerSymbols("K28.5,D10.2,D10.2,D27.3;K28.5,D7.0,D7.0,D7.0;K28.5,D1.3,D1.3,D1.3;K28.5,D27.3,D27.3,D27.3");
                    break;
                case JBertSymbolFramePresetE.USB30_EYE:
                    Set10bAlignmentSymbol(JBert10bAlignmentSymbolE.Symbol_K28_1_K28_1);
                    SetFillerSymbols("K28.5,K28.0;K28.0");
                    break;
                case JBertSymbolFramePresetE.NoFrame:
                    SetFillerSymbols("");
                    break;
                default:
                    throw new VFInstrumentArgumentOutOfRangeException();
            }
        }

        public void SetAnalyzerErrorLocationMode(JBertErrorLocationModeE mode)
        {
            // An enum value outside the three cases sends nothing and raises no error.
            switch (mode)
            {
                case JBertErrorLocationModeE.FullPattern:
                    SendCommand(":SENSe1:BLOCk WPATtern");
                    break;
                case JBertErrorLocationModeE.ErrorGroup:
                    SendCommand(":SENSe1:BLOCk BLOCk");
                    break;
                case JBertErrorLocationModeE.BitNumber:
                    SendCommand(":SENSe1:BLOCk BEADdress");
                    break;
            }
        }

        /// <summary>
        /// Saves the current error-ratio mode and switches to plain BER before writing the block
        /// start and length. It then selects error-group mode and sends the saved reply back
        /// verbatim to restore the mode. If any command in between throws, the restore is skipped
        /// and the analyzer stays in BER mode.
        /// </summary>
        public void SetAnalyzerErrorBlockLocation(uint start, uint length)
        {
            //Switch to true BER
            string currentMode = QueryString(":SENS1:ERM:MODE?");
            SendCommand(":SENS1:ERM:MODE BER");

            SendCommand(":SENSe1:BLOCk:BSTart " + start.ToString());
            SendCommand(":SENSe1:BLOCk:BLENgth " + length.ToString());

            SetAnalyzerErrorLocationMode(JBertErrorLocationModeE.ErrorGroup);

            //Switch back to SER or FER
            SendCommand(":SENS1:ERM:MODE " + currentMode);

        }

        public void SetAnalyzerErrorBitLocation(uint location)
        {
            // The bit address is written before the location mode switches to bit-number mode, so
            // the mode never becomes active with the old address.
            SendCommand(":SENSe1:ELOCation:BEADdress " + location.ToString());

            SetAnalyzerErrorLocationMode(JBertErrorLocationModeE.BitNumber);
        }

        public void SetAnalyzerTracPatternState(bool state)
        {
            // true sends 1 and false sends 0. SetAnalyzerPattern and SetAnalyzerPrbs send the 0
            // form themselves.
            SendCommand(":SENS1:PATT:TRAC " + (state? "1" : "0"));
        }
        #endregion

        #region Pattern
        /// <summary>
        /// Uploads a generator pattern as a binary block and makes it the active pattern. Unlike
        /// the other upload helpers, it adds the folder only when the name is not rooted, combining
        /// with Path.Combine instead of checking for a backslash. Pack format is set only for Dual
        /// (1) and HexaDecimal (4), so any other format value keeps the instrument's previous
        /// packing.
        /// </summary>
        public void SetPattern(string pattern, string patternName, PatternFormatE format)
        {
            string tempPatternName = patternName;
            if (!tempPatternName.EndsWith(".ptrn"))
                tempPatternName += ".ptrn";
            if (Path.IsPathRooted(tempPatternName) == false)
                tempPatternName = Path.Combine(DefaultPatternFolder, tempPatternName);

            QueryString("*idn?"); // just a prequery that is not time critical due to the string length
            // ignore error that might come from the prequery which causes another time out during the load operation
            this.ClearErrorQueue();

            switch (format)
            {
                case PatternFormatE.Dual:
                    SendCommand(":SOUR1:PATT:FORM PACK, 1");
                    break;
                case PatternFormatE.HexaDecimal:
                    SendCommand(":SOUR1:PATT:FORM PACK, 4");
                    break;
            }

            // replace every white space (space, \n, \r, \t, \f or \v) character with the empty string
            pattern = Regex.Replace(pattern, @"\s", "", RegexOptions.None, Globals.DefaultRegexTimeout);

            // After whitespace is stripped, each remaining character becomes exactly one byte in
            // the Windows-1252 code page. The block therefore carries the characters' codes, for
            // example "A5F0" becomes four bytes rather than two packed ones. The Regex call above
            // is bounded by the shared timeout and throws RegexMatchTimeoutException when it is
            // exceeded.
            byte[] dataBytes = Encoding.GetEncoding(1252).GetBytes(pattern);

            //send the pattern with the syntax PATT:UFIL:DATA A|B, filename, dataType, datablock
            //	A | B       Optional for alternating patterns – see USE command.
            //filename    Required name for the pattern file. This is the value returned by the query DATA? filename.
            //	dataType    Data type is required. This determines how many bits will be read per element group (#H, #B, #S). This will be the data type returned by the DATA? query.
            //	#H          Hexadecimal (4 bits per element)
            //#B          Binary (1 bit per element)
            //#S          Symbols with 3 char / symbol
            //#S1         Symbols with 4 char / symbol
            //datablock   Data block.
            SendBlock(":SOUR1:PATT:UFIL:DATA \"" + tempPatternName + "\",", dataBytes);

            //activate digital pattern from file
            SendCommand(":SOUR1:PATT:UFIL:USE \"" + tempPatternName + "\", STR");
        }
        //##################################################################################################
        /// <summary>
        /// returns the raw bit data of a specified ptrn file on the JBERT
        /// </summary>
        /// <param name="patternName">name of the pattern file as queryable from the JBERT</param>
        /// <param name="format">format of the resulting string</param>
        /// <returns></returns>
        public string GetRawPatternData(string patternName, PatternFormatE format)
        {
            // Returns before changing the pack format when disconnected, so nothing is sent
            // offline.
            if (!Connected)
                return "";

            // The pack setting chosen here stays in effect on the instrument after the query, just
            // as in the upload methods.
            switch (format)
            {
                case PatternFormatE.Dual:
                    SendCommand(":SOUR1:PATT:FORM PACK, 1");
                    break;
                case PatternFormatE.HexaDecimal:
                    SendCommand(":SOUR1:PATT:FORM PACK, 4");
                    break;
            }
            // Each reply byte is decoded as one Windows-1252 character. The returned string's
            // length therefore equals the byte count, which GetPattern relies on to compute
            // Length.
            byte[] char_array = QueryUInt8Array("Query Pattern Data", ":SOUR1:PATT:UFIL:DATA? \"" + patternName + "\"");

            return Encoding.GetEncoding(1252).GetString(char_array);
        }

        /// <summary>
        /// Wraps the raw data in a text header with version, format, description, count, length, a
        /// Data= line and then the data. In Dual format, Length is the character count; in hex
        /// format it is four bits per character, so 16 characters give Length=64. For any other
        /// format, both the Format and Length lines are left out. GetPatternDataFromFile reads
        /// Format=Text back as hexadecimal, so this output can be loaded again.
        /// </summary>
        public string GetPattern(string patternName, PatternFormatE format)
        {
            if (!Connected)
                return "";

            StringBuilder sb = new StringBuilder();

            string raw_pattern_data_str = GetRawPatternData(patternName, format);

            sb.AppendLine("Version=EPA 2.0");
            switch (format)
            {
                case PatternFormatE.Dual:
                    sb.AppendLine("Format=Dual");
                    break;
                case PatternFormatE.HexaDecimal:
                    sb.AppendLine("Format=Text");
                    break;
            }
            sb.AppendLine("Description=" + patternName);
            sb.AppendLine("Count=1");
            switch (format)
            {
                case PatternFormatE.Dual:
                    sb.AppendLine("Length=" + raw_pattern_data_str.Length.ToString());
                    break;
                case PatternFormatE.HexaDecimal:
                    sb.AppendLine("Length=" + (raw_pattern_data_str.Length * 4).ToString());
                    break;
            }

            sb.AppendLine("Data=");
            sb.AppendLine(raw_pattern_data_str);

            return sb.ToString();
        }

        /// <summary>
        /// Uploads an alternating A/B pattern pair. Disconnected calls return silently. Whitespace
        /// is stripped from both patterns before the length comparison, so differences in spacing
        /// do not count, and unequal lengths throw before anything is sent. Folder resolution uses
        /// the backslash rule, not Path.IsPathRooted as in the single-pattern overload.
        /// </summary>
        public void SetPattern(string patternA, string patternB, string patternName, PatternFormatE format)
        {
            if (!Connected)
                return;

            // replace every white space (space, \n, \r, \t, \f or \v) character with the empty string
            patternA = Regex.Replace(patternA, @"\s", "", RegexOptions.None, Globals.DefaultRegexTimeout);
            patternB = Regex.Replace(patternB, @"\s", "", RegexOptions.None, Globals.DefaultRegexTimeout);

            // Compares character counts after whitespace removal. For example, "0101 1010" and
            // "01011010" are both 8 and pass.
            if (patternB.Length != patternA.Length)
                throw new Exception("Cannot set alternate pattern (\"" + patternName + "\") with different lengths for A (" + patternA.Length + "bit) and B (" + patternB.Length +" bit)");

            string tempPatternName = patternName;
            if (!tempPatternName.EndsWith(".ptrn"))
                tempPatternName += ".ptrn";
            if (tempPatternName.IndexOf("\\") < 0)
                tempPatternName = DefaultPatternFolder + tempPatternName;

            QueryString("*idn?"); // just a prequery that is not time critical due to the string length
            // ignore error that might come from the prequery which causes another time out during the load operation
            this.ClearErrorQueue();

            switch (format)
            {
                case PatternFormatE.Dual:
                    SendCommand(":SOUR1:PATT:FORM PACK, 1");
                    break;
                case PatternFormatE.HexaDecimal:
                    SendCommand(":SOUR1:PATT:FORM PACK, 4");
                    break;
            }

            //A and B versions of the pattern
            byte[] patternABytes = Encoding.GetEncoding(1252).GetBytes(patternA);
            // The command order is: write the A block, select the file for alternating use with
            // USE ... APAT, then write the B block. The file is therefore already in use when B
            // arrives.
            byte[] patternBBytes = Encoding.GetEncoding(1252).GetBytes(patternB);

            //write A data
            SendBlock(":SOUR1:PATT:UFIL:DATA A, \"" + tempPatternName + "\",", patternABytes);
            //activate
            SendCommand(":SOUR1:PATT:UFIL:USE \"" + tempPatternName + "\", APAT");
            //write B data
            SendBlock(":SOUR1:PATT:UFIL:DATA B, \"" + tempPatternName + "\",", patternBBytes);
        }

        /// <summary>
        /// Uploads an analyzer pattern by building an IEEE 488.2 definite-length block as text
        /// instead of calling SendBlock. Disconnected calls return before any processing. After the
        /// data is written, tracking is turned off and the file is selected, using the analyzer's
        /// own pack format setting.
        /// </summary>
        public void SetAnalyzerPattern(string pattern, string patternName, PatternFormatE format)
        {
            if (!Connected)
                return;

            //remove whitspace
            pattern = Regex.Replace(pattern, @"\s", "", RegexOptions.None, Globals.DefaultRegexTimeout);

            // The header is "#", then the number of digits in the length, then the length, then
            // the characters. A 128-character pattern gives "#3128" followed by the 128
            // characters, and a 9-character pattern gives "#19".
            string size = pattern.Length.ToString();
            string sizeDigits = size.Length.ToString();
            string sizeString = "#" + sizeDigits + size + pattern;

            string tempPatternName = patternName;
            if (!tempPatternName.EndsWith(".ptrn"))
                tempPatternName += ".ptrn";
            if (tempPatternName.IndexOf("\\") < 0)
                tempPatternName = DefaultPatternFolder + tempPatternName;

            QueryString("*idn?"); // just a prequery that is not time critical due to the string length
            // ignore error that might come from the prequery which causes another time out during the load operation
            this.ClearErrorQueue();

            switch (format)
            {
                case PatternFormatE.Dual:
                    SendCommand(":SENS1:PATT:FORM PACK, 1");
                    break;
                case PatternFormatE.HexaDecimal:
                    SendCommand(":SENS1:PATT:FORM PACK, 4");
                    break;
            }

            SendCommand(":SENS1:PATT:UFIL:DATA \"" + tempPatternName + "\", " + sizeString);
            SendCommand(":SENS1:PATT:TRAC 0");
            SendCommand(":SENS1:PATT:SEL FILENAME,\"" + tempPatternName + "\"");
        }
        #endregion

        #region pattern file
        ///<summary>format defaults to hexadecimal</summary>
        public void SetPattern(string pattern, string patternName)
        {
            SetPattern(pattern, patternName, PatternFormatE.HexaDecimal);
        }

        /// <summary>
        /// Disconnected calls return before the file is read. The pattern is uploaded under the
        /// file name only, with its directory stripped, so SetPattern places it in
        /// DefaultPatternFolder and not at the source location.
        /// </summary>
        public void LoadPatternFromFile(string filePath)
        {
            if (!Connected)
                return;

            string pattern;
            PatternFormatE format;

            GetPatternDataFromFile(filePath, out pattern, out format);

            string name = Path.GetFileName(filePath);

            SetPattern(pattern, name, format);
        }

        /// <summary>
        /// Reads the file as Windows-1252 text line by line until a line that starts with "data="
        /// after trimming and lowercasing. Everything after that line, including line breaks, is
        /// returned as the pattern; SetPattern strips the whitespace later. Reaching end of file
        /// first throws InvalidDataException. Without any recognised format line, the method logs a
        /// warning and reports hexadecimal.
        /// </summary>
        public static void GetPatternDataFromFile(string filePath, out string pattern, out PatternFormatE format)
        {
            format = PatternFormatE.HexaDecimal;
            bool formatDefinitionFound = false;

            using (StringReader sr = new StringReader(Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(filePath))))
            {
                string lineData;
                do
                {
                    //Read format information
                    lineData = sr.ReadLine();
                    if (lineData == null)
                        throw new InvalidDataException("No data section found in pattern file \"" + filePath + "\"");
                    lineData = lineData.Trim().ToLower();

                    // The format checks run in order: "dual" first, then "hex" or "text", then
                    // "bin" or "symbol". A line containing both "dual" and "hex" therefore counts
                    // as Dual. A later format line overrides an earlier one, and an unrecognised
                    // value such as "format=xyz" is ignored.
                    if (lineData.StartsWith("format="))
                    {
                        if (lineData.Contains("dual"))
                        {
                            formatDefinitionFound = true;
                            format = PatternFormatE.Dual;
                        }
                        else if (lineData.Contains("hex") || lineData.Contains("text"))
                        {
                            formatDefinitionFound = true;
                            format = PatternFormatE.HexaDecimal;
                        }
                        else if (lineData.Contains("bin") || lineData.Contains("symbol"))
                        {
                            // The reader is closed explicitly before the throw; the using block
                            // would also dispose it.
                            sr.Close();
                            throw new NotImplementedException("Cannot handle data format \"Symbol\" or \"ascii\" pattern file \"" + filePath + "\"");
                        }
                    }
                } while (!lineData.StartsWith("data="));

                // ReadToEnd returns the rest of the text without the trimming and lowercasing
                // applied to header lines, so hex letter case is preserved.
                pattern = sr.ReadToEnd();
            }

            if (!formatDefinitionFound)
                VFLogger.Instance.Warning("No valid data format definition found in pattern file \"" + filePath + "\", assuming hexadecimal data");
        }

        /// <summary>
        /// Scans for the first line containing "Length=", matched case-sensitively anywhere in the
        /// line, and parses the text after the first '='. GetPattern writes Length before Data, so
        /// the header value is found first. A file without such a line returns 0. Any exception,
        /// such as a missing file, a null line from an empty file, or a non-numeric value, is
        /// logged as critical and also returns 0.
        /// </summary>
        public int GetPatternLength(string filePath)
        {
            int patterLength = 0;

            try
            {
                using (StreamReader sr = new StreamReader(File.OpenRead(filePath)))
                {
                    do
                    {
                        string lineData = sr.ReadLine();
                        if (lineData.Contains("Length="))
                        {
                            int startIndex = lineData.IndexOf("=") + 1;
                            if (startIndex <= 0) break;
                            patterLength = Int32.Parse(lineData.Substring(startIndex));
                            break;
                        }
                    } while (!sr.EndOfStream);
                    sr.Close();
                }
            }
            catch (Exception e)
            {
                VFLogger.Instance.Critical(e);
                VFLogger.Instance.Critical("Cannot read pattern length out of pattern file " + filePath);
                patterLength = 0;
            }

            return patterLength;
        }
        #endregion
        #endregion

        #region Setter/Getter methods S T A T U S
        #region Start / Stop
        /// <summary>
        /// Sends a reset event and then a single ONCE event to the source 1 sequencer, in that
        /// order.
        /// </summary>
        public void Start()
        {
            SendCommand(":SOUR1:PATT:SEQ:EVEN RES");
            SendCommand(":SOUR1:PATT:SEQ:EVEN ONCE");
        }

        /// <summary>
        /// Sends the reset event only when connected and the sequence state query returns a
        /// positive number. Exceptions from either the query or the send are swallowed, so Stop
        /// does not throw for instrument errors.
        /// </summary>
        public void Stop()
        {
            if (Connected)
            {
                try
                {
                    if (GetSequenceState() > 0)
                    {
                        SendCommand(":SOUR1:PATT:SEQ:EVEN RES");
                    }
                }
                catch (Exception)
                {
                    //don't bother if the test is set to stop
                    //it leads to errors that are hard to avoid (probably due to thread shutdown that foes not inform the driver library)
                }
            }
        }

        /// <summary>
        /// Returns 1 offline, which callers read as an active sequence. Stop only calls this after
        /// its own Connected check.
        /// </summary>
        public int GetSequenceState()
        {
            if (Connected)
                return QueryInt("SequenceState", "SOURce1:PATTern:SEQuence:STATe?");
            return 1;
        }
        #endregion

        #region Generator Status
        /// <summary>
        /// Issues the reset, sleeps a fixed 3.5 s, then polls *OPC? for up to 60 s and ignores
        /// whether that wait succeeds. Afterwards it clears the error queue and drops the cached
        /// peaking preset, so later CDR writes do not re-apply a pre-reset value.
        /// </summary>
        public void Preset()
        {
            if (!Connected)
                return;

            Reset();
            Thread.Sleep(3500);
            WaitForOperationComplete(60000);

            // ignore errors that might occur
            this.ClearErrorQueue();

            // clear all buffered JBERT status parameters that would not be updated
            m_CdrPeaking = null;
        }

        /// <summary>
        /// Converts milliseconds to a TimeSpan, so 60000 becomes one minute.
        /// </summary>
        public virtual bool WaitForOperationComplete(int timeoutInMilliseconds)
        {
            return WaitForOperationComplete(TimeSpan.FromMilliseconds(timeoutInMilliseconds));
        }

        /// <summary>
        /// Temporarily sets the I/O timeout to the requested span so the blocking *OPC? query can
        /// wait that long. The previous timeout is restored in finally even when the query fails.
        /// Any exception, timeouts included, becomes false. Disconnected calls return true without
        /// waiting.
        /// </summary>
        public virtual bool WaitForOperationComplete(TimeSpan timeout)
        {
            if (!Connected)
                return true;

            TimeSpan oldtimeout = TimeOut;

            TimeOut = timeout;

            try
            {
                QueryInt("OPC? Command", "*OPC?");
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                TimeOut = oldtimeout;
            }


            return true;
        }

        /// <summary>
        /// Tests a single bit of a status condition register. The two clock-loss values select bit
        /// 0 (received clock) or bit 1 (other clock) in the clock-loss register. Every other enum
        /// value is used directly as the bit index into the questionable register; for example, a
        /// value of 5 tests mask 1&lt;&lt;5 = 32. Disconnected calls return false.
        /// </summary>
        public bool GetStatus(JBertStatusE status)
        {
            if (!Connected)
                return false;

            int functionStatus = 0;
            int stateRegister = 0;

            if (status == JBertStatusE.RecClockLoss ||

                status == JBertStatusE.OtherClockLoss)
            {
                if (status == JBertStatusE.RecClockLoss)
                    functionStatus = 0;
                else if (status == JBertStatusE.OtherClockLoss)
                    functionStatus = 1;

                stateRegister = QueryInt("Clock Loss Register", "STATus:CLOSs:CONDition?");
            }
            else
            {
                functionStatus = (int)status;
                stateRegister = QueryInt("Questionable Status Register", "STATus:QUEStionable:CONDition?");
            }

            return ((stateRegister & (1 << functionStatus)) > 0);
        }

        /// <summary>
        /// Returns the whole clock-loss register, or 0 offline. Use GetStatus to test a single bit.
        /// </summary>
        public int GetStatusClockLoss()
        {
            if (!Connected)
                return 0;
            return QueryInt("Clock Loss Register", "STATus:CLOSs:CONDition?");
        }

        public int GetStatusQuestionable()
        {
            if (!Connected)
                return 0;
            // mask out unused bits : 12/14/15 masked to 0, other bits dont have a meaning
            return QueryInt("Questionable Status Register", "STATus:QUEStionable:CONDition?") & 0x1DE1;
        }
        #endregion
        #endregion
        #endregion

        #region IVFJBert Analyzer Section
        #region Setter/Getter methods D A T A
        #region Synchronization
        /// <summary>
        /// true sends ON and false sends OFF. Synchronize issues a single one-shot sync instead.
        /// </summary>
        public void EnableSynchronizationAutoMode(bool enable)
        {
            SendCommand(":SENS1:SYNC " + (enable ? "ON" : "OFF"));
        }

        public void SetSynchronizationThreshold(double threshold)
        {
            SendCommand(":SENS1:SYNC:THR " + threshold.ToString());
        }

        public void Synchronize()
        {
            SendCommand(":SENS1:SYNC ONCE");
        }
        #endregion
        #endregion

        #region Setter/Getter methods S T A T U S
        #region BER
        /// <summary>
        /// Returns -1 offline, a value no real ratio can take, so callers can tell an offline
        /// result from a measured zero.
        /// </summary>
        public double GetAccumulatedBER()
        {
            double accumulatedBER = -1;
            if (Connected)
            {
                accumulatedBER = QueryDouble("Bit Error Rate", ":FETCh:ERATio?");
            }
            return accumulatedBER;
        }
        #endregion

        #region analyzer Sweep
        /// <summary>
        /// Both analyzer input getters return 0.0 offline. The threshold query reads sense channel
        /// 1.
        /// </summary>
        public double GetAnalyserSweepDelay()
        {
            if (!Connected)
                return 0.0;
            return QueryDouble("Input Delay", ":INP1:DEL?");
        }

        public double GetAnalyserVoltageThreshold()
        {
            if (!Connected)
                return 0.0;
            return QueryDouble("Voltage Threshold", "SENS1:VOLT:ZOTH?");
        }

        /// <summary>
        /// A reply containing NEG maps to Falling; any other reply, including unexpected text, maps
        /// to Rising. This reads the edge from sense channel 2, while the threshold getter uses
        /// channel 1.
        /// </summary>
        public JBertClockEdgeE GetAnalyserClockEdge()
        {
            if (!Connected)
                return JBertClockEdgeE.Rising;

            if (QueryString(":SENS2:VOLT:EDGE?").Contains("NEG"))
                return JBertClockEdgeE.Falling;

            return JBertClockEdgeE.Rising;
        }
        #endregion

        #region counter
        /// <summary>
        /// The offline defaults are 1e12 received bits and 0 errors. A ratio computed from them is
        /// zero, and the divisor is never zero.
        /// </summary>
        public void GetErrorCounters(out double receivedBits, out double errorBits)
        {
            receivedBits = 1e12;
            errorBits = 0;
            if (Connected)
            {
                receivedBits = QueryDouble("Bit Counter", ":FETCh:BCOunt?");
                errorBits = QueryDouble("Error Counter", ":FETCh:ECOunt?");
            }
        }

        /// <summary>
        /// Unlike GetAccumulatedBER, this method has no Connected check and always issues the delta
        /// query.
        /// </summary>
        public double GetCurrentBer()
        {
            return QueryDouble("Current Bit Error Ratio", ":FETCh:ERATio:DELTa?");
        }
        #endregion
        #endregion

        #region Setter/Getter methods Symbol and Frame E R R O R
        /// <summary>
        /// Returns -1 offline, like GetAccumulatedBER. The query reads the symbol/frame error ratio
        /// of sense channel 1.
        /// </summary>
        [InstrumentOptionAttribute("A02 SER / FER")]
        //after a specified measurement time (see Setter/Getter methods S T A T U S)
        public double GetAccumulatedSER()
        {
            double accumulatedSER = -1;
            if (Connected)
            {
                accumulatedSER = QueryDouble("Symbol Error Ratio", ":FETCh:SENSe1:SFERatio?");
            }

            return accumulatedSER;
        }

        /// <summary>
        /// There is no Connected check here, so the delta query is always issued.
        /// </summary>
        [InstrumentOptionAttribute("A02 SER / FER")]
        //CURRENT MEASUREMENT since last query
        public double GetCurrentSer()
        {
            return QueryDouble("Current Symbol Error Ratio", ":FETCh:SENSe1:SFERatio:DELTa?");
        }

        /// <summary>
        /// Uses the same offline defaults as GetErrorCounters (1e12 received, 0 errors), so a
        /// derived symbol error ratio is zero.
        /// </summary>
        [InstrumentOptionAttribute("A02 SER / FER")]
        public void GetSymbolCounters(out double receivedCounter, out double errorCounter)
        {
            receivedCounter = 1e12;
            errorCounter = 0;
            if (Connected)
            {
                receivedCounter = QueryDouble("Symbol Counter", ":FETCh:SENSe1:SFCount?");
                errorCounter = QueryDouble("Symbol Error Counter", ":FETCh:SENSe1:SFECount?");
            }
        }

        /// <summary>
        /// Returns -1 offline. Online, the frame error ratio comes from sense channel 1.
        /// </summary>
        [InstrumentOptionAttribute("A02 SER / FER")]
        public double GetAccumulatedFER()
        {
            double accumulatedFER = -1;
            if (Connected)
            {
                accumulatedFER = QueryDouble("Frame Error Rate", ":FETCh:SENSe1:FERatio?");
            }
            return accumulatedFER;
        }

        [InstrumentOptionAttribute("A02 SER / FER")]
        //CURRENT MEASUREMENT since last query
        public double GetCurrentFer()
        {
            return QueryDouble("Current Frame Error Ratio", ":FETCh:SENSe1:FERatio:DELTa?");
        }

        /// <summary>
        /// Uses the same offline defaults as the bit and symbol counters.
        /// </summary>
        [InstrumentOptionAttribute("A02 SER / FER")]
        public void GetFrameCounters(out double receivedCounter, out double errorCounter)
        {
            receivedCounter = 1e12;
            errorCounter = 0;
            if (Connected)
            {
                receivedCounter = QueryDouble("Frame Counter", ":FETCh:SENSe1:FCount?");
                errorCounter = QueryDouble("Frame Error Counter", ":FETCh:SENSe1:FECount?");
            }
        }
        #endregion

        #region Setter/Getter methods S T A T U S
        #region counter
        /// <summary>
        /// When enabling and accumulation is already on, manual gate mode returns at once
        /// unchanged. Any other gate mode is stopped, with logging, and then restarted in manual
        /// mode. The mode reply must equal "MAN" exactly to count as manual. Disabling always stops
        /// the gate and logging, and offline nothing is sent.
        /// </summary>
        public void EnableErrorCounter(bool enable)
        {
            if (Connected)
            {
                if (enable)
                {
                    if (QueryBool("Accumulation state", ":SENS1:GATE?") == true)
                    {
                        if (QueryString(":SENS1:GATE:MODE?") != "MAN")
                        {
                            SendCommand(":SENS1:GATE OFF");
                            SendCommand(":SENS1:LOGG OFF");
                        }
                        else
                            return; //already enabled
                    }

                    SendCommand(":SENS1:GATE:MODE MAN");
                    SendCommand(":SENS1:GATE ON");
                }
                else
                {
                    SendCommand(":SENS1:GATE OFF");
                    SendCommand(":SENS1:LOGG OFF");
                }
            }
        }

        /// <summary>
        /// Stops the gate and logging, then starts again in manual mode, unconditionally and
        /// without a Connected check. Any failure is rethrown wrapped with a reset-specific
        /// message.
        /// </summary>
        public void ResetErrorCounter()
        {
            try
            {
                SendCommand(":SENS1:GATE OFF");
                SendCommand(":SENS1:LOGG OFF");
                SendCommand(":SENS1:GATE:MODE MAN");
                SendCommand(":SENS1:GATE ON");
            }
            catch (Exception e)
            {
                throw new Exception("Could not reset error counters.", e);
            }
        }
        #endregion
        #endregion
        #endregion

        #region IVFJBert Jitter Section
        #region Setter/Getter methods D A T A
        #region Jitter Injection
        #region Common
        /// <summary>
        /// Queries the global jitter state first and sends only when it differs from the request.
        /// Disconnected calls return before the query.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void EnableJitter(bool enable)
        {
            if (!Connected)
                return;

            if (JitterEnabled() == enable)
                return; //already as requested

            if (enable)
                SendCommand(":SOUR8:GLOB 1");
            else
                SendCommand(":SOUR8:GLOB 0");
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so offline this returns false without querying.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public bool JitterEnabled()
        {
            return (Connected && QueryBool("", ":SOUR8:GLOB?"));
        }


        /// <summary>
        /// The enum member's name is sent as the distribution parameter.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetJitterDistributionMode(JBertJitterDistributionModeE mode)
        {
            SendCommand(":SOUR8:CONF:DIST " + mode.ToString());
        }
        #endregion

        #region Periodic & Residual Jitter
        /// <summary>
        /// Skips the write when the instrument already reports the requested line. The 200 ps value
        /// sends DL1, the 500 ps value sends DL2, and any other enum value also sends DL1.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPJDelayLine(JBertDelayLineE delayLine)
        {
            if (!Connected)
                return;

            if (GetPJDelayLine() == delayLine)
                return;

            if (delayLine == JBertDelayLineE.Delay200ps)
            {
                SendCommand(":SOUR8:CONF DL1");
            }
            else if (delayLine == JBertDelayLineE.Delay500ps)
            {
                SendCommand(":SOUR8:CONF DL2");
            }
            else
            {
                SendCommand(":SOUR8:CONF DL1");
            }
        }

        /// <summary>
        /// A reply containing DL1 or DL2 maps to the matching enum. Any other reply, or a
        /// disconnected instrument, reports the 200 ps line.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public JBertDelayLineE GetPJDelayLine()
        {
            if (Connected)
            {
                string tempStr = QueryString(":SOUR8:CONF?");

                if (tempStr.Contains("DL1"))
                    return JBertDelayLineE.Delay200ps;
                else if (tempStr.Contains("DL2"))
                    return JBertDelayLineE.Delay500ps;
            }
            return JBertDelayLineE.Delay200ps;
        }

        /// <summary>
        /// No Connected check; true sends 1 and false sends 0.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void EnablePeriodicJitter(bool enable)
        {
            if (enable)
                SendCommand(":SOUR8:PER 1");
            else
                SendCommand(":SOUR8:PER 0");
        }

        /// <summary>
        /// Returns false offline.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public bool PeriodicJitterEnabled()
        {
            if (!Connected)
                return false;
            return QueryBool("", ":SOUR8:PER?");
        }

        /// <summary>
        /// Clamps negative amplitudes to 0. The level is set to 0 before the frequency changes and
        /// the new level is written last, so the new frequency is never applied together with the
        /// previous amplitude. The amplitude is sent as given, in UI.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitterUI(double jitterValuePeakPeak, double frequency)
        {
            if (jitterValuePeakPeak < 0)
                jitterValuePeakPeak = 0;

            SendCommand(":SOUR8:PER:LEV 0.0");

            SendCommand(":SOUR8:PER:FREQ " + frequency);

            SendCommand(":SOUR8:PER:LEV " + jitterValuePeakPeak);
        }

        /// <summary>
        /// Converts a peak-to-peak time to UI by multiplying by the generator bitrate; for example,
        /// 20 ps at 10e9 b/s gives 0.2 UI. Offline the bitrate reads 0, so the level becomes 0.
        /// Unlike the UI variant, this writes the level before the frequency and does not zero it
        /// first.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter(double jitterValuePeakPeak, double frequency)
        {
            double jitterAmplitude = jitterValuePeakPeak * GetGeneratorBitrate();

            if (jitterAmplitude < 0)
                jitterAmplitude = 0;

            SendCommand(":SOUR8:PER:LEV " + jitterAmplitude);

            SendCommand(":SOUR8:PER:FREQ " + frequency);
        }

        /// <summary>
        /// Changes only the frequency; the current PJ level stays as it is.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitterFrequency(double frequency)
        {
            SendCommand(":SOUR8:PER:FREQ " + frequency);
        }

        /// <summary>
        /// Offline this returns 3.0, as noted. The other limit getters below return their own fixed
        /// constants offline instead of querying the instrument.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetMaxSinusoidalJitterUI()
        {
            if (Connected)
            {
                return QueryDouble("Max Sinusodial Jitter Level", ":SOUR8:SIN:LEV? MAX");
            }
            else
            {
                return 3.0; //UI
            }
        }

        /// <summary>
        /// The min and max sinusoidal frequency getters both return 3 offline.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetMinSinusoidalJitterFrequency()
        {
            if (Connected)
            {
                return QueryDouble("Min Sinusodial Jitter Frequency", ":SOUR8:SIN:FREQ? MIN");
            }
            return 3;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetMaxSinusoidalJitterFrequency()
        {
            if (Connected)
            {
                return QueryDouble("Max Sinusodial Jitter Frequency", ":SOUR8:SIN:FREQ? MAX");
            }
            return 3;
        }

        /// <summary>
        /// All periodic jitter limit getters, for both PJ channels, return 1 offline.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetMaxPeriodicJitterUI()
        {
            if (Connected)
            {
                return QueryDouble("Max Periodic Jitter Level", ":SOUR8:PER:LEV? MAX");
            }
            return 1;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetMinPeriodicJitterFrequency()
        {
            if (Connected)
            {
                return QueryDouble("Min Periodic Jitter Frequency", ":SOUR8:PER:FREQ? MIN");
            }
            return 1;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetMaxPeriodicJitterFrequency()
        {
            if (Connected)
            {
                return QueryDouble("Max Periodic Jitter Frequency", ":SOUR8:PER:FREQ? MAX");
            }
            return 1;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetMaxPeriodicJitter2UI()
        {
            if (Connected)
            {
                return QueryDouble("Max Periodic Jitter 2 Level", ":SOUR8:PER2:LEV? MAX");
            }
            return 1;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetMaxPeriodicJitter2Frequency()
        {
            if (Connected)
            {
                return QueryDouble("Max Periodic Jitter 2 Frequency", ":SOUR8:PER2:FREQ? MAX");
            }
            return 1;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetMinPeriodicJitter2Frequency()
        {
            if (Connected)
            {
                return QueryDouble("Min Periodic Jitter 2 Frequency", ":SOUR8:PER2:FREQ? MIN");
            }
            return 1;
        }

        /// <summary>
        /// Offline fallback is 1, like the periodic limits.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetMaxRandomJitterUI()
        {
            if (Connected)
            {
                return QueryDouble("Max Random Jitter Level", ":SOUR8:RAND:LEV? MAX");
            }
            return 1;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetMaxBoundedUncorrelatedJitterUI()
        {
            if (Connected)
            {
                return QueryDouble("Max Bounded Uncorrelated Jitter Level", ":SOUR8:BUNC:LEV? MAX");
            }
            return 1;
        }

        /// <summary>
        /// PjShapeEToString sends SQU or TRI for those shapes. Sine, and any value it does not
        /// list, becomes SIN.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitterFunction(PjShapeE function)
        {
            SendCommand(":SOUR8:PER:FUNC " + PjShapeEToString(function));
        }

        /// <summary>
        /// Offline, or when the reply starts with neither SQU nor TRI, the result is Sine.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public PjShapeE GetPeriodicJitterFunction()
        {
            if (Connected)
            {
                string tempStr = QueryString(":SOUR8:PER:FUNC?");
                return StringToPjShapeE(tempStr);
            }
            return PjShapeE.Sine;
        }

        /// <summary>
        /// Controls the second periodic jitter source with the same 1/0 encoding as the first.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void EnablePeriodicJitter2(bool enable)
        {
            if (enable)
                SendCommand(":SOUR8:PER2 1");
            else
                SendCommand(":SOUR8:PER2 0");
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public bool PeriodicJitter2Enabled()
        {
            if (!Connected)
                return false;
            return QueryBool("", ":SOUR8:PER2?");
        }

        /// <summary>
        /// Same zero-level, frequency, level sequence and negative clamp as SetPeriodicJitterUI,
        /// applied to the second periodic source.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter2UI(double jitterValuePeakPeak, double frequency)
        {
            if (jitterValuePeakPeak < 0)
                jitterValuePeakPeak = 0;

            SendCommand(":SOUR8:PER2:LEV 0.0");

            SendCommand(":SOUR8:PER2:FREQ " + frequency);

            SendCommand(":SOUR8:PER2:LEV " + jitterValuePeakPeak);
        }

        /// <summary>
        /// Same bitrate conversion as SetPeriodicJitter; for example, 10 ps at 5e9 b/s gives 0.05
        /// UI. Offline the level becomes 0.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter2(double jitterValuePeakPeak, double frequency)
        {
            double jitterAmplitude = jitterValuePeakPeak * GetGeneratorBitrate();

            if (jitterAmplitude < 0)
                jitterAmplitude = 0;

            SendCommand(":SOUR8:PER2:LEV " + jitterAmplitude);

            SendCommand(":SOUR8:PER2:FREQ " + frequency);
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter2Frequency(double frequency)
        {
            SendCommand(":SOUR8:PER2:FREQ " + frequency);
        }

        #region definition of modulation profile
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter2Function(PjShapeE function)
        {
            SendCommand(":SOUR8:PER2:FUNC " + PjShapeEToString(function));
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public PjShapeE GetPeriodicJitter2Function()
        {
            if (Connected)
            {
                string tempStr = QueryString(":SOUR8:PER2:FUNC?");
                return StringToPjShapeE(tempStr);
            }
            return PjShapeE.Sine;
        }

        /// <summary>
        /// These sweep commands have no leading colon, unlike most commands in this class. true
        /// sends START and false sends STOP.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void EnablePeriodicJitter2Sweep(bool enable)
        {
            if (enable)
                SendCommand("SOUR8:PER2:SWE START");
            else
                SendCommand("SOUR8:PER2:SWE STOP");
        }

        /// <summary>
        /// A reply starting with STAR, or exactly "1", counts as running. Any other reply, such as
        /// STOP or 0, counts as stopped. Offline returns false.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public bool PeriodicJitter2SweepEnabled()
        {
            if (!Connected)
                return false;

            string result = QueryString("SOUR8:PER2:SWE?");
            return (result.StartsWith("STAR") || result.Equals("1"));
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter2SweepStartFrequency(double frequency)
        {
            SendCommand("SOUR8:PER2:SWE:FREQ:STAR " + frequency);
        }

        /// <summary>
        /// Start and stop frequency both fall back to 33e3 offline.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetPeriodicJitter2SweepStartFrequency()
        {
            if (Connected)
                return QueryDouble("", "SOUR8:PER2:SWE:FREQ:STAR?");

            return 33e3;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter2SweepStopFrequency(double frequency)
        {
            SendCommand("SOUR8:PER2:SWE:FREQ:STOP " + frequency);
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetPeriodicJitter2SweepStopFrequency()
        {
            if (Connected)
                return QueryDouble("", "SOUR8:PER2:SWE:FREQ:STOP?");

            return 33e3;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter2SweepTime(double time)
        {
            SendCommand("SOUR8:PER2:SWE:TIME " + time);
        }

        /// <summary>
        /// Offline defaults are 5 for the sweep time and 10 for the step count.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetPeriodicJitter2SweepTime()
        {
            if (Connected)
                return QueryDouble("", "SOUR8:PER2:SWE:TIME?");

            return 5;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter2SweepNoSteps(int steps)
        {
            SendCommand("SOUR8:PER2:SWE:STEP " + steps);
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public int GetPeriodicJitter2SweepNoSteps()
        {
            if (Connected)
                return QueryInt("", "SOUR8:PER2:SWE:STEP?");

            return 10;
        }

        /// <summary>
        /// Sends the enum member's name, while the getter recognises the AUTO and EQU abbreviations
        /// in the reply.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter2SweepStepDistance(JitterSweepDistE dist)
        {
            SendCommand("SOUR8:PER2:SWE:STEP:DIST " + dist.ToString());
        }

        /// <summary>
        /// A reply containing AUTO maps to Automatic and one containing EQU maps to Equational. Any
        /// other reply, or offline, also gives Equational.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public JitterSweepDistE GetPeriodicJitter2SweepStepDistance()
        {
            if (Connected)
            {
                string tempStr = QueryString("SOUR8:PER2:SWE:STEP:DIST?");
                if (tempStr.Contains("AUTO"))
                    return JitterSweepDistE.Automatic;
                else if (tempStr.Contains("EQU"))
                    return JitterSweepDistE.Equational;
            }

            return JitterSweepDistE.Equational;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter2SweepLevel(JitterSweepLevelE level)
        {
            SendCommand("SOUR8:PER2:SWE:LEV " + level.ToString());
        }

        /// <summary>
        /// A reply containing CONS maps to Constant and one containing VAR to Variable. Anything
        /// else, or offline, gives Constant.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public JitterSweepLevelE GetPeriodicJitter2SweepLevel()
        {
            if (Connected)
            {
                string tempStr = QueryString("SOUR8:PER2:SWE:LEV?");
                if (tempStr.Contains("CONS"))
                    return JitterSweepLevelE.Constant;
                else if (tempStr.Contains("VAR"))
                    return JitterSweepLevelE.Variable;
            }

            return JitterSweepLevelE.Constant;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter2SweepStandard(JitterSweepStandardE stand)
        {
            SendCommand("SOUR8:PER2:SWE:STAN " + stand.ToString());
        }

        /// <summary>
        /// A reply containing USER maps to User and one containing PCI3 to PCI3. Any other reply,
        /// or offline, gives User.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public JitterSweepStandardE GetPeriodicJitter2SweepStandard()
        {
            if (Connected)
            {
                string tempStr = QueryString("SOUR8:PER2:SWE:STAN?");
                //"User" or "PCI3"
                if (tempStr.Contains("USER"))
                    return JitterSweepStandardE.User;
                else if (tempStr.Contains("PCI3"))
                    return JitterSweepStandardE.PCI3;
            }

            return JitterSweepStandardE.User;
        }

        /// <summary>
        /// Pairs frequencies[i] with levels[i] up to the length of the shorter array; extra entries
        /// in the longer array are dropped. Zero pairs throws ArgumentException before anything is
        /// sent. The result is one flat list, so {1e3, 2e3} with {0.5, 0.3} is sent as
        /// "(1000,0.5,2000,0.3)".
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetPeriodicJitter2SweepData(double[] frequencies, double[] levels)
        {
            int max_test_points = frequencies.Length;
            if (frequencies.Length > levels.Length)
                max_test_points = levels.Length;

            if (max_test_points == 0)
                throw new ArgumentException("Cannot generate swept jitter function with zero points");

            StringBuilder sb = new StringBuilder();
            sb.Append("(");
            sb.Append(frequencies[0].ToString() + "," + levels[0].ToString());
            for (int i = 1; i < max_test_points; ++i)
            {
                sb.Append(
                    "," +
                    frequencies[i].ToString() + "," +
                        levels[i].ToString());
            }
            sb.Append(")");

            SendCommand("SOUR8:PER2:SWE:DATA " + sb.ToString());
        }
        #endregion
        #endregion
        #endregion

        /// <summary>
        /// No Connected check; true sends 1 and false sends 0.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void EnableRandomJitter(bool enable)
        {
            if (enable)
                SendCommand(":SOUR8:RAND 1");
            else
                SendCommand(":SOUR8:RAND 0");
        }

        /// <summary>
        /// Offline returns false without a query. This reads the RAND? state.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public bool RandomJitterEnabled()
        {
            return (Connected && QueryBool("", ":SOUR8:RAND?"));
        }

        /// <summary>
        /// Reads RAND:STAT? and returns true offline, unlike RandomJitterEnabled.
        /// DelayLine200psMaxAmplitude uses this to decide whether to subtract random jitter.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public bool GetRandomJitterState()
        {
            if (!Connected)
                return true;

            return QueryBool("Random Jitter State", ":SOUR8:RAND:STAT?");
        }

        /// <summary>
        /// Converts peak-to-peak to RMS by dividing by 14; for example, 0.14 UI pp sends 0.01.
        /// DelayLine200psMaxAmplitude multiplies the read-back level by 14 to undo this.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetRandomJitter(double jitterValuePeakPeak)
        {
            double rms_23rd_order = jitterValuePeakPeak / 14.0;
            SetRandomJitterRMS(rms_23rd_order);
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetRandomJitterRMS(double jitterValueRMS)
        {
            // Sends the RMS level exactly as given, without clamping.
            SendCommand(":SOUR8:RAND:LEV " + jitterValueRMS);
        }

        /// <summary>
        /// The peak-to-peak level is sent unchanged, and DelayLine200psMaxAmplitude adds it
        /// directly to the jitter budget.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetBoundedUncorrelatedJitter(double jitterValuePeakPeak)
        {
            SendCommand(":SOUR8:BUNC:LEV " + jitterValuePeakPeak);
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetBoundedUncorrelatedJitterPRBS(JBertBUjPRBSTypeE prbsType)
        {
            SendCommand(":SOUR8:BUNC:PRBS:SEL " + prbsType.ToString());
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetBoundedUncorrelatedJitterPRBSDataRate(JBertBUjPRBSDataRateE prbsDataRate)
        {
            SendCommand(":SOUR8:BUNC:PRBS:DRAT " + prbsDataRate.ToString());
        }

        /// <summary>
        /// The filter type is selected only when enabling; the state command is always sent.
        /// Disabling leaves the previous selection in place.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void EnableRandomJitterLowPass(JBertRjLowPassE lowPassType, bool enable)
        {
            if (enable)
                SendCommand(":SOUR8:RAND:FILT:LPAS:SEL " + lowPassType.ToString());

            SendCommand(":SOUR8:RAND:FILT:LPAS:STAT " + (enable ? "1" : "0"));
        }

        /// <summary>
        /// Only selects the filter type; no state command is sent.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void EnableBoundedUncorrelatedJitterLowPass(JBertBUjLowPassE lowPassType)
        {
            SendCommand(":SOUR8:BUNC:FILT:SEL " + lowPassType.ToString());
        }

        /// <summary>
        /// Returns the RMS level as stored on the instrument, or 0.0 offline.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetRandomJitter()
        {
            if (!Connected)
                return 0.0;
            return QueryDouble("Random Jitter", ":SOUR8:RAND:LEV?");
        }


        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void EnableBoundedUncorrelatedJitter(bool enable)
        {
            SendCommand(":SOUR8:BUNC:STAT " + (enable ? "1" : "0"));
        }

        /// <summary>
        /// Toggles the generic filter state, which is a different path from the LPAS state used by
        /// EnableRandomJitterLowPass.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetRandomJitterLowPassState(bool state)
        {
            if (state)
                SendCommand(":SOUR8:RAND:FILT 1");
            else
                SendCommand(":SOUR8:RAND:FILT 0");
        }

        /// <summary>
        /// Only an exact reply of "1" counts as on. Offline returns true.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public bool GetRandomJitterLowPassState()
        {
            if (!Connected)
                return true;

            if (QueryString(":SOUR8:RAND:FILT?") == "1")
                return true;
            else
                return false;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetRandomJitterLowPassFreq(JBertRjLowPassE frequency)
        {
            SendCommand(":SOUR8:RAND:FILT:SEL " + frequency.ToString());
        }

        /// <summary>
        /// Only an exact match with the 125 Hz member's name returns that value. Any other reply
        /// maps to the 7 kHz member. Offline returns the 125 Hz member.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public JBertRjLowPassE GetRandomJitterLowPassFreq()
        {
            if (!Connected)
                return JBertRjLowPassE.Lpass125Hz;

            if (QueryString(":SOUR8:RAND:FILT:SEL?") == JBertRjLowPassE.Lpass125Hz.ToString())
                return JBertRjLowPassE.Lpass125Hz;
            else
                return JBertRjLowPassE.Lpass7kHz;
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetRandomJitterHighPassState(bool state)
        {
            if (state)
                SendCommand(":SOUR8:RAND:FILT:HPAS 1");
            else
                SendCommand(":SOUR8:RAND:FILT:HPAS 0");
        }

        /// <summary>
        /// Only an exact reply of "1" counts as on. Offline returns true.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public bool GetRandomJitterHighPassState()
        {
            if (!Connected)
                return true;

            if (QueryString(":SOUR8:RAND:FILT:HPAS?") == "1")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Offline returns true, so the delay-line budget includes the bounded jitter level, which
        /// itself reads 0.0 offline.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public bool GetBoundedUncorrelatedJitterState()
        {
            if (!Connected)
                return true;
            return QueryBool("Bounded Uncorrelated Jitter State", ":SOUR8:BUNC:STAT?");
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetBoundedUncorrelatedJitter()
        {
            if (!Connected)
                return 0.0;
            return QueryDouble("Bounded Uncorrelated Jitter", ":SOUR8:BUNC:LEV?");
        }

        /// <summary>
        /// No Connected check; true sends 1 and false sends 0. SetSinusoidalJitterToBestSource
        /// turns this off before using periodic jitter.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void EnableSinusoidalJitter(bool enable)
        {
            if (enable)
                SendCommand(":SOUR8:SIN 1");
            else
                SendCommand(":SOUR8:SIN 0");
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public bool SinusoidalJitterEnabled()
        {
            return (Connected && QueryBool("", ":SOUR8:SIN?"));
        }

        /// <summary>
        /// Zeroes the level, sets the frequency, then writes the requested level. As with PJ, the
        /// new frequency is never paired with the old amplitude. There is no negative clamp here.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetSinusoidalJitter(double jitterValuePeakPeak, double Frequency)
        {
            SendCommand(":SOUR8:SIN:LEV " + 0.ToString());

            SendCommand(":SOUR8:SIN:FREQ " + Frequency.ToString());

            SendCommand(":SOUR8:SIN:LEV " + jitterValuePeakPeak.ToString());
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public double GetSinusoidalJitterAmplitude()
        {
            if (!Connected)
                return 0.0;
            return QueryDouble("Sinusoidal Jitter Amplitude", ":SOUR8:SIN:LEV?");
        }

        /// <summary>
        /// One distribution setting is shared by sinusoidal jitter and SSC, and the enum name is
        /// sent as the parameter.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetSJandSscDistribution(JBertJitterDistributionModeE mode)
        {
            SendCommand(":SOUR8:SIN:DIST " + mode.ToString());
        }

        /// <summary>
        /// The reply is uppercased; a CL prefix maps to ClockOnly and DA to DataOnly. Anything
        /// else, or offline, gives BothClocks.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public JBertJitterDistributionModeE GetSinusoidalJitterDistribution()
        {
            if (!Connected)
                return JBertJitterDistributionModeE.BothClocks;

            string tempString = QueryString(":SOUR8:SIN:DIST?").ToUpper();
            if (tempString.StartsWith("CL"))
                return JBertJitterDistributionModeE.ClockOnly;
            else if (tempString.StartsWith("DA"))
                return JBertJitterDistributionModeE.DataOnly;

            return JBertJitterDistributionModeE.BothClocks;
        }

        /// <summary>
        /// Unlike its neighbours, this carries no option attribute. true sends 1 and false sends 0.
        /// </summary>
        public void EnableExternalJitter(bool enable)
        {
            if (enable)
                SendCommand(":SOUR8:EXT 1");
            else
                SendCommand(":SOUR8:EXT 0");
        }

        public bool ExternalJitterEnabled()
        {
            return (Connected && QueryBool("", ":SOUR8:EXT?"));
        }

        #endregion

        #region Residual SSC Control
        /// <summary>
        /// These residual SSC members are tagged with the U11 option, not U10.
        /// </summary>
        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public void EnableResidualSsc(bool enable)
        {
            if (enable)
                SendCommand(":SOUR8:RSSC 1");
            else
                SendCommand(":SOUR8:RSSC 0");
        }

        /// <summary>
        /// Returns false offline.
        /// </summary>
        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public bool ResidualSscEnabled()
        {
            if (!Connected)
                return false;

            return QueryBool("", ":SOUR8:RSSC?");
        }

        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public void SetResidualSscDistributionMode(JBertJitterDistributionModeE mode)
        {
            SendCommand(":SOUR8:RSSC:DIST " + mode.ToString());
        }

        /// <summary>
        /// Writes the level before the frequency, without zeroing first.
        /// </summary>
        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public void SetResidualSsc(double jitterValuePeakPeakUI, double frequency)
        {
            SendCommand(":SOUR8:RSSC:LEV " + jitterValuePeakPeakUI.ToString());

            SendCommand(":SOUR8:RSSC:FREQ " + frequency.ToString());
        }

        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public double GetResidualSscAmplitude()
        {
            if (!Connected)
                return 0.0;
            return QueryDouble("Residual SSC Amplitude", ":SOUR8:RSSC:LEV?");
        }
        #endregion

        #region SPEC
        /// <summary>
        /// No Connected check; true sends 1 and false sends 0.
        /// </summary>
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void EnableSpectralJitter(bool enable)
        {
            if (enable)
                SendCommand(":SOUR8:SPEC 1");
            else
                SendCommand(":SOUR8:SPEC 0");
        }

        //The frequency and amplitude lookup table is:
        //                       HF                    LF
        //Frequency 		7.3 kHz - 50 MHz      500 Hz - 50 MHz
        //Amplitude 		0 - 1 UI              0 - 30 kUI
        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void SetSpectralJitter(double amplitudeLF, double amplitudeHF)
        {
            // The low-frequency amplitude goes to level 2 and the high-frequency amplitude to
            // level 1, HF written second. Neither value is checked against the ranges in the table
            // above.
            SendCommand(":SOUR8:SPEC:LEV2 " + amplitudeLF.ToString());

            SendCommand(":SOUR8:SPEC:LEV1 " + amplitudeHF.ToString());
        }

        [InstrumentOptionAttribute("U10 Jitter Injection")]
        public void EnableSpectralJitterLowPassFilter(bool enable)
        {
            if (enable)
                SendCommand(":SOUR8:SPEC:FILT 1");
            else
                SendCommand(":SOUR8:SPEC:FILT 0");
        }
        #endregion

        #region Output Parameters
        /// <summary>
        /// Data, clock and subrate outputs map to sources 1, 2 and 5, and the trigger uses its own
        /// subsystem on source 3. The amplitude is always written before the offset, and unlisted
        /// outputs send nothing.
        /// </summary>
        public void SetVoltageAmplitudeAndOffset(JBertGeneratorOutputE output, double amplitude, double offset)
        {
            switch (output)
            {
                case JBertGeneratorOutputE.DataOut:
                    SendCommand(":SOUR1:VOLT " + amplitude);
                    SendCommand(":SOUR1:VOLT:OFFS " + offset);
                    break;
                case JBertGeneratorOutputE.ClockOut:
                    SendCommand(":SOUR2:VOLT " + amplitude);
                    SendCommand(":SOUR2:VOLT:OFFS " + offset);
                    break;
                case JBertGeneratorOutputE.SubrateClockOut:
                    SendCommand(":SOUR5:VOLT " + amplitude);
                    SendCommand(":SOUR5:VOLT:OFFS " + offset);
                    break;
                case JBertGeneratorOutputE.TriggerOut:
                    SendCommand(":SOUR3:TRIG:VOLT " + amplitude);
                    SendCommand(":SOUR3:TRIG:VOLT:OFFS " + offset);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Passes zero for both amplitude and offset to the routing above.
        /// </summary>
        public void SetVoltageAmplitudeAndOffsetToMinimum(JBertGeneratorOutputE output)
        {
            SetVoltageAmplitudeAndOffset(output, 0, 0);
        }

        /// <summary>
        /// Uses the same source mapping as the setter. Offline, or for an unlisted output, returns
        /// 0.
        /// </summary>
        public double GetVoltageAmplitude(JBertGeneratorOutputE output)
        {
            if (Connected)
            {
                switch (output)
                {
                    case JBertGeneratorOutputE.DataOut:
                        return QueryDouble("Amplitude DATA OUT", ":SOUR1:VOLT?");
                    case JBertGeneratorOutputE.ClockOut:
                        return QueryDouble("Amplitude CLOCK OUT", ":SOUR2:VOLT?");
                    case JBertGeneratorOutputE.SubrateClockOut:
                        return QueryDouble("Amplitude CLOCK OUT", ":SOUR5:VOLT?");
                    case JBertGeneratorOutputE.TriggerOut:
                        return QueryDouble("Amplitude TRIGGER OUT", ":SOUR3:TRIG:VOLT?");
                    default:
                        break;
                }
            }
            return 0;
        }

        /// <summary>
        /// Uses the same source mapping as the setter. Offline, or for an unlisted output, returns
        /// 0.
        /// </summary>
        public double GetVoltageOffset(JBertGeneratorOutputE output)
        {
            if (Connected)
            {
                switch (output)
                {
                    case JBertGeneratorOutputE.DataOut:
                        return QueryDouble("Offset DATA OUT", ":SOUR1:VOLT:OFFS?");
                    case JBertGeneratorOutputE.ClockOut:
                        return QueryDouble("Offset CLOCK OUT", ":SOUR2:VOLT:OFFS?");
                    case JBertGeneratorOutputE.SubrateClockOut:
                        return QueryDouble("Offset CLOCK OUT", ":SOUR5:VOLT:OFFS?");
                    case JBertGeneratorOutputE.TriggerOut:
                        return QueryDouble("Offset TRIGGER OUT", ":SOUR3:TRIG:VOLT:OFFS?");
                    default:
                        break;
                }
            }
            return 0;
        }


        /// <summary>
        /// Data, clock and subrate use OUTP1, OUTP2 and OUTP5; the trigger uses the TRIG:OUTP path
        /// on source 3. Unlisted outputs send nothing.
        /// </summary>
        public void SetCoupling(JBertGeneratorOutputE output, JBertCouplingE coupling)
        {
            switch (output)
            {
                case JBertGeneratorOutputE.DataOut:
                    SendCommand(":OUTP1:COUP " + coupling.ToString());
                    break;
                case JBertGeneratorOutputE.ClockOut:
                    SendCommand(":OUTP2:COUP " + coupling.ToString());
                    break;
                case JBertGeneratorOutputE.SubrateClockOut:
                    SendCommand(":OUTP5:COUP " + coupling.ToString());
                    break;
                case JBertGeneratorOutputE.TriggerOut:
                    SendCommand(":SOUR3:TRIG:OUTP:COUP " + coupling.ToString());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Uses the same connector mapping as SetCoupling. Unlisted outputs send nothing.
        /// </summary>
        public void SetTerminationVoltage(JBertGeneratorOutputE output, double voltage)
        {
            switch (output)
            {
                case JBertGeneratorOutputE.DataOut:
                    SendCommand(":OUTP1:TERM " + voltage);
                    break;
                case JBertGeneratorOutputE.ClockOut:
                    SendCommand(":OUTP2:TERM " + voltage);
                    break;
                case JBertGeneratorOutputE.SubrateClockOut:
                    SendCommand(":OUTP5:TERM " + voltage);
                    break;
                case JBertGeneratorOutputE.TriggerOut:
                    SendCommand(":SOUR3:TRIG:OUTP:TERM " + voltage);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the data output (1) and subrate output (5) are handled. Any other output sends
        /// nothing and raises no error.
        /// </summary>
        public void EnableEIDL(JBertGeneratorOutputE output, bool enable)
        {
            switch (output)
            {
                case JBertGeneratorOutputE.DataOut:
                    if (enable)
                        SendCommand(":OUTP1:EIDL 1");
                    else
                        SendCommand(":OUTP1:EIDL 0");
                    break;
                case JBertGeneratorOutputE.SubrateClockOut:
                    if (enable)
                        SendCommand(":OUTP5:EIDL 1");
                    else
                        SendCommand(":OUTP5:EIDL 0");
                    break;
            }
        }
        #endregion

        #region Input Parameters
        public void SetDataInputCoupling(JBertCouplingE coupling)
        {
            SendCommand(":INP1:COUP " + coupling.ToString());
        }

        public void SetAnalyserSweepDelay(double delay)
        {
            SendCommand(":INP1:DEL " + delay.ToString());
        }

        public void SetAnalyserVoltageTreshold(double threshold)
        {
            SendCommand("SENS1:VOLT:ZOTH " + threshold.ToString());
        }

        public void SetDataInputTerminationVoltage(double voltage)
        {
            SendCommand(":INP1:TERM " + voltage.ToString());
        }

        /// <summary>
        /// Sets the analyzer input polarity; SetPolarity below sets the generator data output
        /// instead.
        /// </summary>
        public void SetAnalyzerPolarity(JBertPolarityE polarity)
        {
            SendCommand(":INP1:POL " + polarity.ToString());
        }

        public void SetPolarity(JBertPolarityE polarity)
        {
            SendCommand(":OUTP1:POL " + polarity.ToString());
        }

        /// <summary>
        /// CONN or DISC is sent to the data output. Any exception is swallowed, so callers cannot
        /// detect a failure.
        /// </summary>
        public void EnableOutput(bool enable)
        {
            try
            {
                if (enable)
                    SendCommand(":OUTP1:CENT CONN");
                else
                    SendCommand(":OUTP1:CENT DISC");
            }
            catch
            {
            }
        }
        #endregion

        #region Clock
        /// <summary>
        /// Sends the enum member's name, while the getter parses abbreviated tokens.
        /// </summary>
        public void SetGeneratorClockSource(JBertGenClockSourceE clockSource)
        {
            SendCommand(":SENS6:MODE " + clockSource.ToString());
        }

        /// <summary>
        /// Tests the longer tokens first because the shorter ones are substrings of them. For
        /// example, EXTPLLMAN contains both EXTPLL and EXT, so checking EXT first would misclassify
        /// it. Any other reply, or offline, gives Internal.
        /// </summary>
        public JBertGenClockSourceE GetGeneratorClockSource()
        {
            if (Connected)
            {
                string tempString = QueryString(":SENS6:MODE?").ToUpper();

                if (tempString.Contains("EXTPLLMAN"))
                    return JBertGenClockSourceE.ExternalPllManual;
                else if (tempString.Contains("EXTPLL"))
                    return JBertGenClockSourceE.ExternalPll;
                else if (tempString.Contains("EXTMAN"))
                    return JBertGenClockSourceE.ExternalManual;
                else if (tempString.Contains("EXT"))
                    return JBertGenClockSourceE.External;
                else if (tempString.Contains("INT"))
                    return JBertGenClockSourceE.Internal;
                else if (tempString.Contains("REF"))
                    return JBertGenClockSourceE.Reference;
            }

            return JBertGenClockSourceE.Internal;
        }

        public void SetExternalGeneratorClockDivider(int divider)
        {
            SendCommand(":SENS6:EXT:DIV " + divider.ToString());
        }

        public void SetExternalGeneratorClockPllDivider(int divider)
        {
            SendCommand(":SENS6:EXT:PLL:DIV " + divider.ToString());
        }

        public void SetExternalGeneratorClockPllMultiplier(int multiplier)
        {
            SendCommand(":SENS6:EXT:PLL:MULT " + multiplier.ToString());
        }

        /// <summary>
        /// Reads the current rate and skips the write when VFMath.AlmostEqual reports a match.
        /// Offline the read gives 0, so only a target close to 0 is skipped.
        /// </summary>
        public void SetGeneratorBitrate(double bitRate)
        {
            if (VFMath.AlmostEqual(GetGeneratorBitrate(), bitRate))
                return;

            SendCommand(":SOUR9:FREQ " + bitRate.ToString());
        }

        public double GetGeneratorBitrate()
        {
            if (!Connected)
                return 0;
            return QueryDouble("Generator Frequency", ":SOUR9:FREQ?");
        }

        /// <summary>
        /// Runs an instrument-side program through SYST:EXEC with a NoGUI argument string.
        /// SelfExtern also appends the reference input and clock output in MHz, so 100e6 and 8e9
        /// add " 100 8000". Any other enum value throws InvalidOperationException.
        /// </summary>
        public void SetExternalClockmultiplierMode(JBertExtClkMultMode mode, double refClkIn, double clkOut)
        {
            switch (mode)
            {
                case JBertExtClkMultMode.Internal:
                case JBertExtClkMultMode.External:
                case JBertExtClkMultMode.SelfIntern:
                    SendCommand(":SYST:EXEC \"RCM\",\" NoGUI " + mode.ToString() + "\"");
                    break;

                case JBertExtClkMultMode.SelfExtern:
                    SendCommand(":SYST:EXEC \"RCM\",\" NoGUI " + mode.ToString() + " " + (refClkIn / 1e6).ToString() +
                                 " " + (clkOut / 1e6).ToString() + "\"");
                    break;

                default:
                    throw new InvalidOperationException("Unsupported external clock multiplier mode");
            }
        }

        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public void SetSSCDeviationType(JBertSscTypeE deviationType)
        {
            SendCommand(":SOUR9:SSCL:DEV:TYPE " + deviationType.ToString());
        }

        /// <summary>
        /// The reply is uppercased; CENT maps to CenterSpread, DOWN to Down and UPSP to UpSpread.
        /// Anything else, or offline, gives Down.
        /// </summary>
        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public JBertSscTypeE GetSSCDeviationType()
        {
            if (Connected)
            {
                string tempStr = QueryString(":SOUR9:SSCL:DEV:TYPE?").ToUpper();

                if (tempStr.Contains("CENT"))
                    return JBertSscTypeE.CenterSpread;
                else if (tempStr.Contains("DOWN"))
                    return JBertSscTypeE.Down;
                else if (tempStr.Contains("UPSP"))
                    return JBertSscTypeE.UpSpread;
            }

            return JBertSscTypeE.Down;
        }

        /// <summary>
        /// The reply is uppercased; BOTH, CLOC and DATA map to the three modes. Anything else, or
        /// offline, gives BothClocks.
        /// </summary>
        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public JBertJitterDistributionModeE GetSSCDistributuionMode()
        {
            if (Connected)
            {
                string tempStr = QueryString("SOUR9:SSCL:DIST?").ToUpper();

                if (tempStr.Contains("BOTH"))
                    return JBertJitterDistributionModeE.BothClocks;
                else if (tempStr.Contains("CLOC"))
                    return JBertJitterDistributionModeE.ClockOnly;
                else if (tempStr.Contains("DATA"))
                    return JBertJitterDistributionModeE.DataOnly;
            }

            return JBertJitterDistributionModeE.BothClocks;
        }

        /// <summary>
        /// The value goes out as given, without scaling, so the caller supplies it in the unit the
        /// parameter name states.
        /// </summary>
        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public void SetSSCDeviation(double deviationPerCent)
        {
            SendCommand("SOURce9:SSCLocking:DEViation " + deviationPerCent);
        }

        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public double GetSSCDeviation()
        {
            if (!Connected)
                return 0;
            return QueryDouble("SSC Deviation", "SOURce9:SSCLocking:DEViation?");
        }

        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public void SetSSCFrequency(double frequency)
        {
            SendCommand("SOURce9:SSCLocking:FREQuency " + frequency);
        }

        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public double GetSSCFrequency()
        {
            if (!Connected)
                return 0;
            return QueryDouble("SSC Frequency", "SOURce9:SSCLocking:FREQuency?");
        }

        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public void SetSSCProfile(JBertSscProfileE profile)
        {
            SendCommand(":SOUR9:SSCL:DEV:PROF " + profile.ToString());
        }

        /// <summary>
        /// Only an exact match with the Triangle member's name returns Triangle; any other reply
        /// gives Arbitrary. Offline returns Triangle.
        /// </summary>
        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public JBertSscProfileE GetSSCProfile()
        {
            if (!Connected)
                return JBertSscProfileE.Triangle;

            if (QueryString("SOUR9:SSCL:DEV:PROF?") == JBertSscProfileE.Triangle.ToString())
                return JBertSscProfileE.Triangle;

            return JBertSscProfileE.Arbitrary;
        }

        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public void SetSSCArbitraryShape(string sscShapeFilePath)
        {
            SendCommand(":SOUR9:SSCL:DEV:SHAP \"" + sscShapeFilePath + "\"");
        }

        /// <summary>
        /// Offline returns a fixed triangle center-spread profile path instead of querying.
        /// </summary>
        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public string GetSSCArbitraryShape()
        {
            string result = "C:\\N4903B\\SSClProfiles\\Triangle_CenterSpread.txt";
            if (Connected)
            {
                result = QueryString(":SOUR9:SSCL:DEV:SHAP?");
            }
            return result;
        }

        /// <summary>
        /// Queries first and sends only on change. Offline SSCEnabled is false, so a request to
        /// disable returns without sending.
        /// </summary>
        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public void EnableSSC(bool enable)
        {
            if (SSCEnabled() == enable)
                return;
            
            if (enable)
                SendCommand("SOURce9:SSCLocking 1");
            else
                SendCommand("SOURce9:SSCLocking 0");
        }

        [InstrumentOptionAttribute("U11 Jitter Injection")]
        public bool SSCEnabled()
        {
            return (Connected && QueryBool("SSC Enabled?", ":SOURce9:SSCLocking?"));
        }

        /// <summary>
        /// Writes the CDR rate, then re-sends the cached peaking preset when one exists, because
        /// the comment notes the rate write can shift it. Inside the branch the field is non-null,
        /// so the value passed is the cached preset.
        /// </summary>
        public void SetAnalyzerCdrBitrate(double targetBitRate)
        {
            SendCommand(":SENS1:FREQ " + targetBitRate.ToString());
            // due to CDR peaking the CDR frequency might be adjusted and changed after writing the CDR frequency
            if (m_CdrPeaking != null)
                SetCdrPeaking(m_CdrPeaking ?? JBertCdrPeakingE.Zero);
        }

        public double GetAnalyzerCdrBitrate()
        {
            if (!Connected)
                return 0;
            return QueryDouble("Analyser CDR Frequency", ":SENS1:FREQ?");
        }

        public double GetAnalyzerInternalBitrate()
        {
            if (!Connected)
                return 0.0;
            return QueryDouble("Internal Analyser Frequency", ":SENS2:FREQ?");
        }

        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public void EnableCDR(bool enable)
        {
            SendCommand("SENSe2:FREQuency:CDR " + (enable ? "ON" : "OFF"));
        }

        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public void SetCdrLoopBandwidth(double loopbandWidth)
        {
            SendCommand("SENSe2:FREQuency:CDR:LBANdwidth " + loopbandWidth);
        }

        /// <summary>
        /// Sends a raw peaking value and clears the cached preset, so later rate or SSC-tracking
        /// changes do not overwrite this numeric setting. Offline returns before clearing the
        /// cache.
        /// </summary>
        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public void SetCdrPeaking(double peaking)
        {
            if (!Connected)
                return;

            SendCommand("SENSe2:FREQuency:CDR:PEAKing " + peaking);

            m_CdrPeaking = null;
        }

        /// <summary>
        /// Maps the preset onto the allowed-values list by position: Zero takes the first entry,
        /// Small the entry at Count/2, and any other value the last. With the offline list {0.1,
        /// 0.4, 1.8}, Zero gives 0.1, Small gives index 1 (0.4) and others give 1.8. Positions
        /// follow the order the list arrives in, with no sorting. An empty list throws.
        /// </summary>
        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public double CdrPeakingEnumToDouble(JBertCdrPeakingE peaking)
        {
            IList<double> peak_values = GetCdrPeakingAllowedValues();
            if (peak_values.Count == 0)
                throw new Exception("Could not set J-BERT CDR peaking to "
                     + peaking.ToString() + " because the list of available "
                     + "peaking values is empty.");
            if (peaking == JBertCdrPeakingE.Zero)
                return peak_values[0];
            if (peaking == JBertCdrPeakingE.Small)
                return peak_values[peak_values.Count / 2];
            return peak_values[peak_values.Count - 1];
        }

        /// <summary>
        /// Converts the preset, sends it and caches the enum for later re-application. Offline
        /// nothing is sent and the cache is unchanged.
        /// </summary>
        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public void SetCdrPeaking(JBertCdrPeakingE peaking)
        {
            if (!Connected)
                return;

            double peak = CdrPeakingEnumToDouble(peaking);
            SendCommand("SENSe2:FREQuency:CDR:PEAKing " + peak);

            m_CdrPeaking = peaking;
        }

        /// <summary>
        /// Offline returns the fixed three-value list. Online it splits the reply on commas and
        /// spaces, dropping empty pieces, and parses each with the invariant culture so a dot
        /// decimal separator works in any locale. For example, "0.1, 0.4,1.8" gives [0.1, 0.4,
        /// 1.8], while a non-numeric piece throws FormatException.
        /// </summary>
        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public IList<double> GetCdrPeakingAllowedValues()
        {
            List<double> peak_values = new List<double>();
            if (!Connected)
            {
                peak_values.AddRange(new double[] { 0.1, 0.4, 1.8 });
                return peak_values;
            }
            string[] peak_values_array = QueryString(
                "SENSe2:FREQuency:CDR:PEAKing:AVAilable?")
                .Split(new char[]{',',' '}, StringSplitOptions.RemoveEmptyEntries);
            foreach (string peak_value in peak_values_array)
            {
                peak_values.Add(Double.Parse(
                    peak_value,
                    CultureInfo.InvariantCulture));
            }
            return peak_values;
        }

        /// <summary>
        /// Align sends 0 here when a received-clock loss is flagged, before starting an alignment.
        /// </summary>
        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public void SetCdrFineAdjust(double fineAdjust)
        {
            SendCommand("SENSe2:FREQuency:CDR:FADJust " + fineAdjust);
        }

        /// <summary>
        /// Offline nothing is sent. After the tracking change, the cached peaking preset is re-sent
        /// in the same way as after a CDR rate change.
        /// </summary>
        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public void EnableCdrSscTracking(bool enable)
        {
            if (!Connected)
                return;

            SendCommand("SENSe2:FREQuency:CDR:SSCLocking " + (enable ? "ON" : "OFF"));

            if (m_CdrPeaking != null)
                SetCdrPeaking(m_CdrPeaking ?? JBertCdrPeakingE.Zero);
        }

        /// <summary>
        /// Returns true offline.
        /// </summary>
        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public bool GetCdrSscTrackingState()
        {
            if (!Connected)
                return true;

            return QueryBool("CdrSscTrackingState", "SENSe2:FREQuency:CDR:SSCLocking?");
        }

        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public void SetCdrSscDeviation(double deviation)
        {
            SendCommand("SENSe2:FREQuency:CDR:SSCLocking:DEViation " + deviation);
        }

        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public double GetCdrSscDeviation()
        {
            if (!Connected)
                return 0.0;
            return QueryDouble("CDR SSC deviation", "SENSe2:FREQuency:CDR:SSCLocking:DEViation?");
        }

        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public void SetCdrSscDeviationType(JBertSscTypeE sscType)
        {
            SendCommand("SENSe2:FREQuency:CDR:SSCLocking:DEViation:TYPE " + sscType.ToString());
        }

        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public void SetCdrTransitionDensity(double transitionDensity)
        {
            SendCommand("SENSe2:FREQuency:CDR:TDENsity " + transitionDensity);
        }

        /// <summary>
        /// Returns 0.0 offline; otherwise reads the measured transition density.
        /// </summary>
        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public double MeasureCdrTransitionDensity()
        {
            if (!Connected)
                return 0.0;
            return QueryDouble("Measure CDR Transition Density", "SENSe2:FREQuency:CDR:TDENsity:MEASure?");
        }

        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public void EnableCdrThresholdAutoTracking(bool enable)
        {
            SendCommand("SENSe2:FREQuency:CDR:THReshold:AUTO " + (enable ? "ON" : "OFF"));
        }

        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public void SetCdrThreshold(double threshold)
        {
            SendCommand("SENSe2:FREQuency:CDR:THReshold " + threshold);
        }

        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public double MeasureCdrInputDcLevel()
        {
            if (!Connected)
                return 0.0;
            return QueryDouble("Measure CDR Input DC Level", "SENSe2:FREQuency:CDR:THReshold:MEASure?");
        }

        /// <summary>
        /// Triggers a single threshold measurement and then reads the threshold. GetCdrThreshold
        /// issues the same read without triggering.
        /// </summary>
        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public double MeasureCdrThreshold()
        {
            if (!Connected)
                return 0.0;
            SendCommand("SENSe2:FREQuency:CDR:THReshold:MEASure ONCE");
            return QueryDouble("Get CDR Threshold", "SENSe2:FREQuency:CDR:THReshold?");
        }

        [InstrumentOptionAttribute("CTR Tunable CDR")]
        public double GetCdrThreshold()
        {
            if (!Connected)
                return 0.0;
            return QueryDouble("Get CDR Threshold", "SENSe2:FREQuency:CDR:THReshold?");
        }
        #endregion

        #region Channel Setup
        #region Sub Rate Clock
        public void SetSubrateClockDivider(int divider)
        {
            SendCommand(":SOUR5:DIV " + divider.ToString());
        }
        #endregion

        #region Trigger
        /// <summary>
        /// Switches the generator to sequence patterns and the trigger output to sequence mode, in
        /// that order.
        /// </summary>
        public void SetTriggerSequence()
        {
            SendCommand(":SOURce1:PATTern:SELect SEQuence");
            SendCommand("SOURce3:TRIGger SEQuence");
        }

        /// <summary>
        /// Selects divided-clock trigger mode before writing the divider ratio.
        /// </summary>
        public void SetTriggerOutput(int divider)
        {
            SendCommand("SOURce3:TRIGger DCLock");
            SendCommand("SOURce3:TRIGger:DCDRatio " + divider.ToString());
        }

        /// <summary>
        /// The low level is written before the high level.
        /// </summary>
        public void SetTriggerLevels(double vil, double vih)
        {
            SendCommand(":SOURce3:TRIGger:VOLTage:LOW " + vil.ToString());
            SendCommand(":SOURce3:TRIGger:VOLTage:HIGH " + vih.ToString());
        }

        /// <summary>
        /// Selects pattern trigger mode, then sets the position within the pattern.
        /// </summary>
        public void SetTriggerPosition(int positionInPattern)
        {
            SendCommand("SOURce3:TRIGger PATTern");
            SendCommand("SOURce3:TRIGger:UPAT " + positionInPattern.ToString());
        }
        #endregion

        #region Error Addition
        public void ErrorAdd()
        {
            SendCommand(":PATTern:EADDition ONCE");
        }

        /// <summary>
        /// Appends the character '1' or '0' to the command text.
        /// </summary>
        public void SetErrorAdditionState(bool enable)
        {
            SendCommand(":PATTern:EADDition " + (enable ? '1' : '0'));
        }

        public void SetErrorAdditionChannel(JBertErrorAdditionChannelE channel)
        {
            SendCommand(":PATTern:EADDition:SELect " + channel.ToString());
        }

        public void SetErrorAdditionSource(JBertErrorAdditionSourceE source)
        {
            SendCommand(":PATTern:EADDition:SOURce " + source.ToString());
        }
        #endregion

        #region Data Output Auxiliary
        /// <summary>
        /// Subrate clock mode is sent inside a try that swallows failures, per the comment, while
        /// every other mode lets errors propagate. EnableDeEmphasis passes SUBRATE_CLK, a different
        /// member from SubrateClock, so its call takes the propagating branch and that caller
        /// catches the error.
        /// </summary>
        public void SetAuxDataMode(JBertAuxDataModeE mode)
        {
            //subrate clock mode does not work on all models
            if (mode == JBertAuxDataModeE.SubrateClock)
            {
                try
                {
                    SendCommand(":SOUR5:MODE " + mode.ToString());
                }
                catch
                {
                }
            }
            else
                SendCommand(":SOUR5:MODE " + mode.ToString());
        }

        /// <summary>
        /// Maps reply prefixes (SCH, MULT, DEEM, SUBR) to modes. Any other reply throws with the
        /// instrument name, and offline returns SubrateClock.
        /// </summary>
        public JBertAuxDataModeE GetAuxDataMode()
        {
            if (!Connected)
                return JBertAuxDataModeE.SubrateClock;
            string s = QueryString(":SOUR5:MODE?");
            if (s.StartsWith("SCH"))
                return JBertAuxDataModeE.SCHEDULED_ERR;
            if (s.StartsWith("MULT"))
                return JBertAuxDataModeE.MULTIPLEX;
            if (s.StartsWith("DEEM"))
                return JBertAuxDataModeE.DEEMPHASIS;
            if (s.StartsWith("SUBR"))
                return JBertAuxDataModeE.SubrateClock;

            throw new Exception(Name + ": Could not query Aux Data Mode: invalid answer \"" + s + "\"");
        }
        #endregion
        #endregion

        #region Interference
        /// <summary>
        /// Sends the enum member's name as the event. This and the two methods below use the
        /// unnumbered PATTern path, while Start and Stop address SOURce1.
        /// </summary>
        public void SequenceEvent(JBertSequenceEventE value)
        {
            SendCommand(":PATTern:SEQuence:EVENt " + value.ToString());
        }

        public void NextSequenceState()
        {
            SendCommand(":PATTern:SEQuence:EVENt ONCE");
        }

        public void ResetSequenceState()
        {
            SendCommand(":PATTern:SEQuence:EVENt RES");
        }

        /// <summary>
        /// Controls the plug-in's global state, which covers the sinusoidal and ISI interference
        /// settings below.
        /// </summary>
        [InstrumentOptionAttribute("J20 Interference Channel")]
        public void SetInterferenceState(bool state)
        {
            if (state)
                SendCommand(":PLUGin:GLOBal:STATE ON");
            else
                SendCommand(":PLUGin:GLOBal:STATE OFF");
        }

        [InstrumentOptionAttribute("J20 Interference Channel")]
        public void SetSinInterferenceState(bool state)
        {
            if (state)
                SendCommand("PLUGin:SINT:STATE ON");
            else
                SendCommand("PLUGin:SINT:STATE OFF");
        }

        [InstrumentOptionAttribute("J20 Interference Channel")]
        public void SetSinInterferenceVoltage(double voltage)
        {
            SendCommand("PLUGin:SINT:VOLTage " + voltage);
        }

        /// <summary>
        /// Returns 0.8 offline.
        /// </summary>
        [InstrumentOptionAttribute("J20 Interference Channel")]
        public double GetSinInterferenceVoltageMax()
        {
            if (Connected)
                return QueryDouble("Sinusoidal interference amplitude maximum", "PLUGin:SINT:VOLTage? MAX");

            return 0.8;
        }

        [InstrumentOptionAttribute("J20 Interference Channel")]
        public void SetSinInterferenceFrequency(double frequency)
        {
            SendCommand("PLUGin:SINT:FREQuency " + frequency);
        }

        [InstrumentOptionAttribute("J20 Interference Channel")]
        public void SetSinInterferenceMode(JBertSinInterferenceModeE mode)
        {
            SendCommand("PLUGin:SINT:MODE " + mode.ToString());
        }

        /// <summary>
        /// Disable turns off the plug-in's global state, which also disables sinusoidal
        /// interference. Any other value enables the global state and sends the enum's integer
        /// value as the trace number.
        /// </summary>
        [InstrumentOptionAttribute("J20 Interference Channel")]
        public void SelectInterSymbolInterferenceTrace(JBertIsiTraceE trace)
        {
            if (trace == JBertIsiTraceE.Disable)
            {
                SetInterferenceState(false);
            }
            else
            {
                SetInterferenceState(true);
                SendCommand("PLUGin:ISIN:TRAC " + (int)trace);
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Returns 2e-10 s, the 200 ps nominal length, both offline and when the query fails.
        /// </summary>
        public double GetShortDelayLineLength()
        {
            if (!Connected)
                return 2e-10;
            try
            {
                return QueryDouble("Short Delay Line Length", ":sour8:conf:dlin1?");
            }
            catch (Exception)
            {
                //catch old driver version timing errors
                return 2e-10; // return default value if delay line is not supported
            }
        }

        /// <summary>
        /// Returns 5e-10 s, the 500 ps nominal length, both offline and when the query fails.
        /// </summary>
        public double GetLongDelayLineLength()
        {
            if (!Connected)
                return 5e-10;
            try
            {
                return QueryDouble("Long Delay Line Length", ":sour8:conf:dlin2?");
            }
            catch (Exception)
            {
                //catch old driver version timing errors
                return 5e-10; // return default value if delay line is not supported
            }
        }

        /// <summary>
        /// Estimates the largest periodic jitter in UI on the short line, starting from line length
        /// × bitrate. Frequencies outside 1 kHz to 300 MHz give 0. The random and bounded jitter
        /// states are queried before the model branch, but only the final fallback subtracts them,
        /// using RMS × 14 plus the bounded level.
        /// </summary>
        public double DelayLine200psMaxAmplitude(double dataRate, double modulationFreq)
        {
            double short_delay_line_length = GetShortDelayLineLength();
            if (modulationFreq < 1000 || modulationFreq > 300e6)
                return 0; // only allowed from 1000 to 300 MHz
            double random_bounded_jitter_pp = 0;
            if (GetRandomJitterState() == true)
                random_bounded_jitter_pp = GetRandomJitter() * 14;
            if (GetBoundedUncorrelatedJitterState() == true)
                random_bounded_jitter_pp += GetBoundedUncorrelatedJitter();
            // On the B model at 8.1 Gb/s or more, the full length applies below 100 MHz; above
            // that the limit falls linearly. With R = 10e9 and L = 200 ps, L·R = 2, m = -1/200e6
            // and offset = 2.5, which gives 2.0 at 100 MHz, 1.5 at 200 MHz and 1.0 at 300 MHz.
            if (dataRate >= 8.1e9 && IsJBertB)
            {
                if (modulationFreq < 100e6)
                    return dataRate * short_delay_line_length;
                // calculate and return the amplitude value for the dedicated modulation frequency
                // formula : (WL * 2 - 1)/200Mhz * fMod + 0.5 - WL
                double m = -(dataRate * short_delay_line_length - 1) / 200e6;
                double offset = 1.5 * dataRate * short_delay_line_length - 0.5;
                return m * modulationFreq + offset;
            }
            return dataRate * short_delay_line_length - random_bounded_jitter_pp;
        }

        /// <summary>
        /// Estimates the largest periodic jitter on the long line. Both branches return 0 outside 1
        /// kHz to 300 MHz or above 3.375 Gb/s. On the B model, line length × bitrate applies below
        /// 80 MHz, capped at 1.1 UI from 80 to 250 MHz and at 0.5 UI from 250 MHz.
        /// </summary>
        public double DelayLine500psMaxAmplitude(double dataRate, double modulationFreq)
        {
            double long_delay_line_length = GetLongDelayLineLength();

            if (IsJBertB == true)
            {
                if (modulationFreq < 1000 || modulationFreq > 300e6 || dataRate > 3375e6)
                    return 0; // only allowed from 1000 to 300 MHz

                if (modulationFreq < 80e6)
                {
                    return dataRate * long_delay_line_length;
                }
                else if (modulationFreq >= 80e6 && modulationFreq < 250e6)
                {
                    if (dataRate * long_delay_line_length > 1.1)
                        return 1.1;
                    return dataRate * long_delay_line_length;
                }
                else if (modulationFreq >= 250e6)
                {
                    if (dataRate * long_delay_line_length > 0.5)
                        return 0.5;
                    return dataRate * long_delay_line_length;
                }
            }
            else
            {
                // For other models the edge amplitude A is the smaller of 1.1 and L·R. A applies
                // strictly between 1 kHz and 15 MHz, 0.1 applies above 60 MHz, and a straight line
                // through 0.1 at 60 MHz covers the range between.
                double delayEdgeEffectAmplitude = 1.1; // default value

                if (modulationFreq < 1000 || modulationFreq > 300e6 || dataRate > 3375e6)
                    return 0; // this is only allowed from 1000 to 300 MHz

                if (dataRate * long_delay_line_length < delayEdgeEffectAmplitude)
                    delayEdgeEffectAmplitude = dataRate * long_delay_line_length;

                if (modulationFreq > 1000 && modulationFreq < 15e6)
                {
                    return delayEdgeEffectAmplitude;
                }
                if (modulationFreq > 60e6)
                {
                    return 0.1;
                }
                // Worked example: with R = 2e9 and L = 500 ps, A = 1.0 and m = -0.4/45e6. At 30
                // MHz the result is 0.1 + 0.4·30/45 ≈ 0.367.
                double m = (0.1 - 0.5 * delayEdgeEffectAmplitude) / (45e6); // line auf periodic jitter spec
                return m * modulationFreq + 0.1 - 60e6 * m; // y = mx + b, where  m= slope, x  = modulation_freq, b = 0.1 - 60e6*m
            }
            throw new VFInstrumentException("Error in DelayLine500psMaxAmplitude()");
        }

        /// <summary>
        /// Returns 0 outside 100 Hz to 5 MHz, or when SSC is on, which costs an instrument query.
        /// The bitrate band sets a divisor of 1, 2, 4, 8 or 16, and rates above 12.5 Gb/s or at 630
        /// Mb/s and below return 0.
        /// </summary>
        public double ModulatedClockMaxAmplitude(double dataRate, double modulationFreq)
        {
            if (modulationFreq < 100 || modulationFreq > 5e6 || SSCEnabled() == true)
                return 0; // not allowed for SSC enabled, and only allowed from 100  5 MHz
            int bit_rate_factor = 0;

            if(dataRate > 6.75e9 && dataRate <= 12.5e9)
                bit_rate_factor = 1;
            else if (dataRate > 3.375e9 && dataRate <= 6.75e9)
                bit_rate_factor = 2;
            else if (dataRate > 1.6875e9 && dataRate <= 3.375e9)
                bit_rate_factor = 4;
            else if (dataRate > 843.75e6 && dataRate <= 1.6875e9)
                bit_rate_factor = 8;
            else if (dataRate > 630e6 && dataRate <= 843.75e6)
                bit_rate_factor = 16;
            else return 0;
            // Frequencies below 10 kHz are raised to 10 kHz before the division. At 5 Gb/s (factor
            // 2) and 1 MHz the result is 1e7/(2·1e6) = 5; at 1 kHz it is 1e7/(2·1e4) = 500.
            if (modulationFreq < 10000)
                modulationFreq = 10000; // limit the modulation frequency to be not smaller than 10000 Hz
            return 1e7 / (bit_rate_factor * modulationFreq);
        }

        /// <summary>
        /// Compares the two maximum amplitudes. A tie, including both being 0, picks the 500 ps
        /// line. Each estimate queries the instrument.
        /// </summary>
        public JBertDelayLineE FindOptimumDelayLine(double dataRate, double modulationFreq)
        {
            double amplitude_short = DelayLine200psMaxAmplitude(dataRate, modulationFreq);
            double amplitude_long = DelayLine500psMaxAmplitude(dataRate, modulationFreq);

            if (amplitude_short > amplitude_long)
                return JBertDelayLineE.Delay200ps;
            else
                return JBertDelayLineE.Delay500ps;
        }

        /// <summary>
        /// Returns true offline without changing anything. Otherwise it recomputes the chosen
        /// line's maximum and uses periodic jitter on that line when the maximum covers the
        /// request. For example, at 2 Gb/s, 30 MHz on a non-B model with random and bounded jitter
        /// off, the short line gives 0.4 and the long 0.367, so 0.3 UI goes to the 200 ps line.
        /// </summary>
        public bool SetSinusoidalJitterToBestSource(double jitterAmplitude, double jitterFrequency)
        {
            if (!Connected)
                return true;

            bool delay_line_allowed = true;
            double dataRate = this.GetGeneratorBitrate();

            JBertDelayLineE optDelayLine = FindOptimumDelayLine(dataRate, jitterFrequency);
            if (optDelayLine == JBertDelayLineE.Delay500ps)
            {
                double other_amplitude = DelayLine500psMaxAmplitude(dataRate, jitterFrequency);
                if (other_amplitude < jitterAmplitude)
                    delay_line_allowed = false;
            }
            else if (optDelayLine == JBertDelayLineE.Delay200ps)
            {
                double other_amplitude = DelayLine200psMaxAmplitude(dataRate, jitterFrequency);
                if (other_amplitude < jitterAmplitude)
                    delay_line_allowed = false;
            }

            // Periodic path order: sinusoidal jitter off, select the line, set level and
            // frequency, then enable PJ.
            if (delay_line_allowed == true)
            {
                // set the sinusoidal jitter off since on J-BERTR4903_BDAD inactive
                // sinusoidal jitter will influence active periodic jitter
                EnableSinusoidalJitter(false);

                SetPJDelayLine(optDelayLine);
                SetPeriodicJitterUI(jitterAmplitude, jitterFrequency);
                EnablePeriodicJitter(true);
            }
            else
            {
                // sinusoidal jitter supports all data rates only 500 ps dlines are limited
                // check if jitter amplitude is supported by modulated clock
                if (ModulatedClockMaxAmplitude(dataRate, jitterFrequency) < jitterAmplitude)
                    return false;   // not possible with J-BERT

                // disable periodic jitter to ensure modulated clock is on
                EnablePeriodicJitter(false);

                SetSinusoidalJitter(jitterAmplitude, jitterFrequency);
                EnableSinusoidalJitter(true);
            }

            return true;
        }

        public void SetInputState(bool state)
        {
            SendCommand("INPut:STATe " + (state ? "ON" : "OFF"));
        }

        public void SetInputMode(JBertInputModeE mode)
        {
            SendCommand("INPut:CMODe " + mode.ToString());
        }

        #endregion

        #region private static members
        /// <summary>
        /// Square maps to SQU and Triangle to TRI; Sine and any other value become SIN.
        /// </summary>
        private string PjShapeEToString(PjShapeE pjShape)
        {
            switch (pjShape)
            {
                case PjShapeE.Square:
                    return "SQU";
                case PjShapeE.Triangle:
                    return "TRI";
                case PjShapeE.Sine: //fallthrough
                default:
                    return "SIN";
            }
        }

        /// <summary>
        /// Matches uppercase prefixes, so "squ" and "SQUare" both give Square. Any reply that is
        /// not recognised gives Sine.
        /// </summary>
        private PjShapeE StringToPjShapeE(string pjShape)
        {
            if (pjShape.ToUpper().StartsWith("SQU"))
                return PjShapeE.Square;
            else if (pjShape.ToUpper().StartsWith("TRI"))
                return PjShapeE.Triangle;

            return PjShapeE.Sine;
        }
        #endregion
        #endregion

        #region IVFJBert N4916B de-emphasis signal converter

        public bool IsPatternAvailableInMemory(string patternPathInMemory, string patternName)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Only stores the channel; nothing is sent until a default-channel overload runs.
        /// </summary>
        public void SetDefaultDeEmphasisChannel(JBertDeemphasisOutputE channel)
        {
            m_DefaultDeEmphasisChannel = channel;
        }

        #region Common settings
        /// <summary>
        /// Connector 1 serves the data output and connector 5 any other enum value. Enabling raises
        /// a generator rate below 1.5 Gb/s to exactly 1.5e9 (1e9 becomes 1.5e9) and leaves higher
        /// rates alone. It then tries to set the aux mode, ignoring failure, and finally turns
        /// de-emphasis on. Disabling queries first and sends only when de-emphasis is currently on.
        /// </summary>
        public void EnableDeEmphasis(bool enable, JBertDeemphasisOutputE output)
        {
            //get the desired connector on the front panel
            //(works for N4903B+N4916B, N4903A+N4916A and N4903A+direct connect)
            string connector = output == JBertDeemphasisOutputE.DataOutput ? "1" : "5";

            if (enable)
            {
                double minDataRate = 1.5e9;
                if (GetGeneratorBitrate() < minDataRate)
                    SetGeneratorBitrate(minDataRate);
                //disable when using subrate clock:
                try
                {
                    SetAuxDataMode(JBertAuxDataModeE.SUBRATE_CLK);
                }
                catch
                {
                }

                //enable de-emphasis:
                SendCommand("OUTPut" + connector + ":DEEMphasis:ENABle 1");
            }
            else
            {
                if (GetDeEmphasisState(output) == true)
                {
                    SendCommand("OUTPut" + connector + ":DEEMphasis:ENABle 0");
                }
            }
        }

        /// <summary>
        /// Like every de-emphasis, pre-shoot and post-cursor overload without an output argument,
        /// this forwards m_DefaultDeEmphasisChannel.
        /// </summary>
        public void EnableDeEmphasis(bool enable)
        {
            EnableDeEmphasis(enable, m_DefaultDeEmphasisChannel);
        }

        /// <summary>
        /// Returns false offline; otherwise queries the enable flag on the selected connector.
        /// </summary>
        public bool GetDeEmphasisState(JBertDeemphasisOutputE output)
        {
            if (!Connected)
                return false;

            string connector = output == JBertDeemphasisOutputE.DataOutput ? "1" : "5";
            return QueryBool("De-Emphasis State", "OUTPut" + connector + ":DEEMphasis:ENABle?");
        }
        public bool GetDeEmphasisState()
        {
            return GetDeEmphasisState(m_DefaultDeEmphasisChannel);
        }

        /// <summary>
        /// The enum member's name is sent as the mode.
        /// </summary>
        public void SetDeEmphasisMode(JBertDeModeE mode, JBertDeemphasisOutputE output)
        {
            string connector = output == JBertDeemphasisOutputE.DataOutput ? "1" : "5";
            SendCommand("OUTPut" + connector + ":DEEMphasis:MODE " + mode.ToString());
        }

        public void SetDeEmphasisMode(JBertDeModeE mode)
        {
            SetDeEmphasisMode(mode, m_DefaultDeEmphasisChannel);
        }


        /// <summary>
        /// A reply containing the Absolute member's name, compared case-sensitively, maps to
        /// Absolute; anything else maps to Relative. Offline returns Absolute.
        /// </summary>
        public JBertDeModeE GetDeEmphasisMode(JBertDeemphasisOutputE output)
        {
            if (!Connected)
                return JBertDeModeE.Absolute;

            string connector = output == JBertDeemphasisOutputE.DataOutput ? "1" : "5";
            if (QueryString("OUTPut" + connector + ":DEEMphasis:MODE?").Contains(JBertDeModeE.Absolute.ToString()))
                return JBertDeModeE.Absolute;
            else
                return JBertDeModeE.Relative;
        }

        public JBertDeModeE GetDeEmphasisMode()
        {
            return GetDeEmphasisMode(m_DefaultDeEmphasisChannel);
        }

        /// <summary>
        /// Starts as true and becomes false only when de-emphasis is on and the converter's
        /// identity contains one specific converter model string. With de-emphasis off, it
        /// therefore reports inverted. Offline returns false.
        /// </summary>
        public bool IsDeEmphasisInverted(JBertDeemphasisOutputE output)
        {
            if (!Connected)
                return false;

            bool inverted = true;
            if (GetDeEmphasisState(output)
                && (GetDeEmphasisBoxIDN(output).Contains("N4916A")))
                inverted = false;

            return inverted;
        }
        public bool IsDeEmphasisInverted()
        {
            return IsDeEmphasisInverted(m_DefaultDeEmphasisChannel);
        }

        /// <summary>
        /// set the de-emphasis sign
        /// </summary>
        /// <param name="value">is a negative value</param>
        public void SetDeEmphasisValue(double value, JBertDeemphasisOutputE output)
        {
            // On the B model with an inverted converter, the value is transformed before sending:
            // relative mode sends 100 − value (20 becomes 80), absolute mode negates it (3.5
            // becomes -3.5). Otherwise it is sent unchanged. The check queries state and identity,
            // and the mode as well when the converter is inverted.
            string connector = output == JBertDeemphasisOutputE.DataOutput ? "1" : "5";
            if (IsJBertB && IsDeEmphasisInverted(output))
            {
                if (GetDeEmphasisMode(output) == JBertDeModeE.Relative)
                    value = 100.0 - value;
                else
                    value = value * -1.0;
            }
            SendCommand("OUTPut" + connector + ":DEEMphasis:VALue " + value);
        }

        public void SetDeEmphasisValue(double value)
        {
            SetDeEmphasisValue(value, m_DefaultDeEmphasisChannel);
        }

        /// <summary>
        /// Saves the mode, switches to relative, writes the value, then restores the mode.
        /// SetDeEmphasisValue reads the mode again and so applies the relative transform. If the
        /// write throws, the restore is skipped and the connector stays in relative mode.
        /// </summary>
        public void SetDeEmphasisValuePercent(double value, JBertDeemphasisOutputE output)
        {
            JBertDeModeE current_mode = GetDeEmphasisMode(output);
            SetDeEmphasisMode(JBertDeModeE.Relative, output);

            SetDeEmphasisValue(value, output);

            SetDeEmphasisMode(current_mode, output);
        }

        public void SetDeEmphasisValuePercent(double value)
        {   
            SetDeEmphasisValuePercent(value, m_DefaultDeEmphasisChannel);
        }

        /// <summary>
        /// Same save, switch, write, restore sequence in absolute mode, so the inversion negates
        /// the value.
        /// </summary>
        public void SetDeEmphasisValueDB(double value, JBertDeemphasisOutputE output)
        {   
            JBertDeModeE current_mode = GetDeEmphasisMode(output);
            SetDeEmphasisMode(JBertDeModeE.Absolute, output);

            SetDeEmphasisValue(value, output);

            SetDeEmphasisMode(current_mode, output);
        }

        public void SetDeEmphasisValueDB(double value)
        {
            SetDeEmphasisValueDB(value, m_DefaultDeEmphasisChannel);
        }
        #endregion

        #region Pre shoot settings
        /// <summary>
        /// Writes the pre-cursor directly, without the inversion logic of SetDeEmphasisValue.
        /// </summary>
        public void SetPreShootValue(double value, JBertDeemphasisOutputE output)
        {
            string connector = output == JBertDeemphasisOutputE.DataOutput ? "1" : "5";
            SendCommand("OUTPut" + connector + ":DEEMphasis:PRECursor " + value);
        }

        public void SetPreShootValue(double value)
        {
            SetPreShootValue(value, m_DefaultDeEmphasisChannel);
        }


        /// <summary>
        /// In relative mode the value is offset by 100, so 10 is sent as 110. The mode is restored
        /// afterwards.
        /// </summary>
        public void SetPreShootValuePercent(double value, JBertDeemphasisOutputE output)
        {
            JBertDeModeE current_mode = GetDeEmphasisMode(output);
            SetDeEmphasisMode(JBertDeModeE.Relative, output);

            SetPreShootValue(100 + value, output);

            SetDeEmphasisMode(current_mode, output);
        }

        public void SetPreShootValuePercent(double value)
        {
            SetPreShootValuePercent(value, m_DefaultDeEmphasisChannel);
        }
        /// <summary>
        /// In absolute mode the value is sent unchanged, and the mode is restored afterwards.
        /// </summary>
        public void SetPreShootValueDB(double value, JBertDeemphasisOutputE output)
        {   
            JBertDeModeE current_mode = GetDeEmphasisMode(output);
            SetDeEmphasisMode(JBertDeModeE.Absolute, output);

            SetPreShootValue(value, output);

            SetDeEmphasisMode(current_mode, output);
        }

        public void SetPreShootValueDB(double value)
        {
            SetPreShootValueDB(value, m_DefaultDeEmphasisChannel);
        }
        #endregion

        #region De-Emphasis 2 settings
        /// <summary>
        /// Writes post-cursor 2 directly, without the inversion check.
        /// </summary>
        public void SetDeEmphasis2Value(double value, JBertDeemphasisOutputE output)
        {   
            string connector = output == JBertDeemphasisOutputE.DataOutput ? "1" : "5";
            SendCommand("OUTPut" + connector + ":DEEMphasis:POSTcursor2 " + value);
        }

        public void SetDeEmphasis2Value(double value)
        {
            SetDeEmphasis2Value(value, m_DefaultDeEmphasisChannel);
        }
        /// <summary>
        /// In relative mode, 20 is sent as 80, and the previous mode is restored afterwards.
        /// </summary>
        public void SetDeEmphasis2ValuePercent(double value, JBertDeemphasisOutputE output)
        {
            JBertDeModeE current_mode = GetDeEmphasisMode(output);
            SetDeEmphasisMode(JBertDeModeE.Relative, output);

            //de emphasis value is negated in relative mode as post cursor is a loss mechanism (negative):
            SetDeEmphasis2Value(100 - value, output);

            SetDeEmphasisMode(current_mode, output);
        }

        public void SetDeEmphasis2ValuePercent(double value)
        {
            SetDeEmphasis2ValuePercent(value, m_DefaultDeEmphasisChannel);
        }
        /// <summary>
        /// In absolute mode, 6 is sent as -6, and the previous mode is restored afterwards.
        /// </summary>
        public void SetDeEmphasis2ValueDB(double value, JBertDeemphasisOutputE output)
        {
            JBertDeModeE current_mode = GetDeEmphasisMode(output);
            SetDeEmphasisMode(JBertDeModeE.Absolute, output);

            //de emphasis value is negated in absolute mode as post cursor is a loss mechanism:
            SetDeEmphasis2Value(-value, output);

            SetDeEmphasisMode(current_mode, output);
        }

        public void SetDeEmphasis2ValueDB(double value)
        {
            SetDeEmphasis2ValueDB(value, m_DefaultDeEmphasisChannel);
        }
        #endregion

        #region get methods (for calibration only)
        /// <summary>
        /// Reads the value in relative mode and then restores the previous mode. If the converter
        /// reports inverted, it returns 100 − reading, without the B-model check that
        /// SetDeEmphasisValue applies. Offline returns 0.0.
        /// </summary>
        public double GetDeEmphasisValuePercent(JBertDeemphasisOutputE output)
        {
            if (!Connected)
                return 0.0;

            JBertDeModeE current_mode = GetDeEmphasisMode(output);
            string connector = output == JBertDeemphasisOutputE.DataOutput ? "1" : "5";

            SetDeEmphasisMode(JBertDeModeE.Relative, output);
            double result = QueryDouble("Deemphasis Value", "OUTPut" + connector + ":DEEMphasis:VALue?");
            SetDeEmphasisMode(current_mode, output);

            if (IsDeEmphasisInverted(output))
                return 100.0 - result;
            else
                return result;
        }

        public double GetDeEmphasisValuePercent()
        {
            return GetDeEmphasisValuePercent(m_DefaultDeEmphasisChannel);
        }
        /// <summary>
        /// Reads in absolute mode, restores the mode, and negates the reading when the converter
        /// reports inverted. Offline returns 0.0.
        /// </summary>
        public double GetDeEmphasisValueDB(JBertDeemphasisOutputE output)
        {
            if (!Connected)
                return 0.0;

            JBertDeModeE current_mode = GetDeEmphasisMode(output);
            string connector = output == JBertDeemphasisOutputE.DataOutput ? "1" : "5";

            SetDeEmphasisMode(JBertDeModeE.Absolute, output);
            double result = QueryDouble("Deemphasis Value", "OUTPut" + connector + ":DEEMphasis:VALue?");
            SetDeEmphasisMode(current_mode, output);

            if (IsDeEmphasisInverted(output))
                return result * -1.0;
            else
                return result;
        }

        public double GetDeEmphasisValueDB()
        {
            return GetDeEmphasisValueDB(m_DefaultDeEmphasisChannel);
        }

        /// <summary>
        /// Returns the placeholder text "Not Connected" offline, without a query.
        /// </summary>
        public string GetDeEmphasisBoxIDN(JBertDeemphasisOutputE output)
        {
            if (!Connected)
                return "Not Connected";

            string connector = output == JBertDeemphasisOutputE.DataOutput ? "1" : "5";
            return QueryString("OUTPut" + connector + ":DEEMphasis:IDN?");
        }

        public string GetDeEmphasisBoxIDN()
        {
            return GetDeEmphasisBoxIDN(m_DefaultDeEmphasisChannel);
        }
        #endregion
        #endregion

        #region IVFJBert Auto Align
        /// <summary>
        /// A null abort callback becomes one that never aborts, and the full automatic alignment
        /// runs. TimeCenter and VoltageThresholdCenter below differ only in the alignment type they
        /// pass.
        /// </summary>
        public JBertAutoAlignStateE AutoAlign(TimeSpan timeout, Func<bool> abort = null)
        {
            if (abort == null)
            {
                abort = delegate { return false; };
            }

            return Align(timeout, abort, AlignType.Align);
        }

        public JBertAutoAlignStateE TimeCenter(TimeSpan timeout, Func<bool> abort = null)
        {
            if (abort == null)
            {
                abort = delegate { return false; };
            }

            return Align(timeout, abort, AlignType.CDR);
        }

        public JBertAutoAlignStateE VoltageThresholdCenter(TimeSpan timeout, Func<bool> abort = null)
        {
            if (abort == null)
            {
                abort = delegate { return false; };
            }

            return Align(timeout, abort, AlignType.Amplitude);
        }

        /// <summary>
        /// Returns "No Error" offline.
        /// </summary>
        public string GetAutoAlignMessage()
        {
            if (!Connected)
                return "No Error";
            return   
                QueryString("SENS:EYE:ALIGN:MESS?");
        }

        /// <summary>
        /// E1 through E9 send thresholds 1E-1 through 1E-9. Any other value sends nothing.
        /// </summary>
        public void SetAutoAlignBerThreshold(JBertAlignmentBerThresholdE threshold)
        {
            switch (threshold)
            {
                case JBertAlignmentBerThresholdE.E1:
                    SendCommand(":SENS1:EYE:THReshold 1E-1");
                    break;
                case JBertAlignmentBerThresholdE.E2:
                    SendCommand(":SENS1:EYE:THReshold 1E-2");
                    break;
                case JBertAlignmentBerThresholdE.E3:
                    SendCommand(":SENS1:EYE:THReshold 1E-3");
                    break;
                case JBertAlignmentBerThresholdE.E4:
                    SendCommand(":SENS1:EYE:THReshold 1E-4");
                    break;
                case JBertAlignmentBerThresholdE.E5:
                    SendCommand(":SENS1:EYE:THReshold 1E-5");
                    break;
                case JBertAlignmentBerThresholdE.E6:
                    SendCommand(":SENS1:EYE:THReshold 1E-6");
                    break;
                case JBertAlignmentBerThresholdE.E7:
                    SendCommand(":SENS1:EYE:THReshold 1E-7");
                    break;
                case JBertAlignmentBerThresholdE.E8:
                    SendCommand(":SENS1:EYE:THReshold 1E-8");
                    break;
                case JBertAlignmentBerThresholdE.E9:
                    SendCommand(":SENS1:EYE:THReshold 1E-9");
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region private members
        /// <summary>
        /// If a received-clock loss is flagged, resets the CDR fine adjust to 0 first. It fixes the
        /// deadline, starts alignment and checks the state before the first 100 ms sleep, so an
        /// immediate result returns at once. The abort callback must be non-null here; the public
        /// wrappers substitute one. Offline the state reads Successful, so the loop never runs.
        /// </summary>
        public JBertAutoAlignStateE Align(TimeSpan timeout, Func<bool> abort, AlignType alignType)
        {
            if (GetStatus(JBertStatusE.RecClockLoss))
                SetCdrFineAdjust(0);

            DateTime endTime = DateTime.Now + timeout;

            StartAlign(alignType);

            JBertAutoAlignStateE alignState = GetAlignState(alignType);

            while (alignState == JBertAutoAlignStateE.InProgress)
            {
                // On a timeout or an abort request it sends the stop command and returns Aborted,
                // whatever the state query after stopping reports.
                if (DateTime.Now > endTime || abort())
                {
                    StopAlign(alignType);
                    alignState = GetAlignState(alignType);
                    alignState = JBertAutoAlignStateE.Aborted;
                    break;
                }

                Thread.Sleep(100);
                alignState = GetAlignState(alignType);
            }

            return alignState;
        }

        /// <summary>
        /// CDR maps to TCEN and Amplitude to ACEN; Align and any other value start the full
        /// automatic alignment.
        /// </summary>
        public void StartAlign(AlignType alignType)
        {
            switch (alignType)
            {
                case AlignType.CDR:
                    SendCommand(":SENS1:EYE:TCEN 1");
                    break;
                case AlignType.Amplitude:
                    SendCommand(":SENS1:EYE:ACEN 1");
                    break;
                case AlignType.Align: //fallthrough
                default:
                    SendCommand(":SENS1:EYE:ALIGN:AUTO 1");
                    break;
            }
        }

        /// <summary>
        /// Uses the same command mapping as StartAlign with 0 instead of 1. Every exception is
        /// swallowed, so Align's abort path does not throw from here.
        /// </summary>
        public void StopAlign(AlignType alignType)
        {
            try
            {
                switch (alignType)
                {
                    case AlignType.CDR:
                        SendCommand(":SENS1:EYE:TCEN 0");
                        break;
                    case AlignType.Amplitude:
                        SendCommand(":SENS1:EYE:ACEN 0");
                        break;
                    case AlignType.Align: //fallthrough
                    default:
                        SendCommand(":SENS1:EYE:ALIGN:AUTO 0");
                        break;
                }
            }
            catch (Exception)
            {
                //don't bother if the test is set to stop
                //it leads to error -350 'Queue Overflow' that is hard to avoid (probably due to thread shutdown that does not inform the driver library)
            }
        }

        /// <summary>
        /// Matches the reply text exactly. The three INPROGRESS strings mean still running, and any
        /// unrecognised reply counts as Successful, which ends Align's polling loop. Offline
        /// returns Successful.
        /// </summary>
        public JBertAutoAlignStateE GetAlignState(AlignType alignType)
        {
            if(!Connected)
                return JBertAutoAlignStateE.Successful;

            string state;
            switch (alignType)
            {
                case AlignType.CDR:
                    state = QueryString(":SENS1:EYE:TCEN?");
                    break;
                case AlignType.Amplitude:
                    state = QueryString(":SENS1:EYE:ACEN?");
                    break;
                case AlignType.Align: //fallthrough
                default:
                    state = QueryString(":SENS1:EYE:ALIGN:AUTO?");
                    break;
            }
            switch (state)
            {
                case "CS_AUTO_ALIGN_INPROGRESS":
                case "CS_CLOCKTODATA_ALIGN_INPROGRESS":
                case "CS_01THRESHOLD_INPROGRESS":
                    return JBertAutoAlignStateE.InProgress;

                case "CS_ABORTED":
                    return JBertAutoAlignStateE.Aborted;

                case "CS_FAILED":
                    return JBertAutoAlignStateE.Failed;

                case "CS_SUCCESSFUL":
                default:
                    return JBertAutoAlignStateE.Successful;
            }

        }
        #endregion

        #region IVFJBert Eye Diagram
        /// <summary>
        /// Returns handle 1 offline; otherwise the instrument creates the handle.
        /// </summary>
        public int CreateEyeDiagramMeasurementHandle()
        {
            if(!Connected)
                return 1;

            return QueryInt("Eye Diagram Handle", "MEAS:EMAS:CRE?");
        }

        /// <summary>
        /// The eye-diagram object receives this instrument and the new handle, so its later
        /// commands go through this connection.
        /// </summary>
        public IVFAgEyeDiagram CreateEyeDiagramMeasurement()
        {
            return new VFAgEyeDiagram(this, CreateEyeDiagramMeasurementHandle());
        }

        public void EnableBitRecoveryMode()
        {
            //it automatically exits for pattern capture (independent of it this command is sent):
            SendCommand(":SENS1:PATTern BRM");
        }

        /// <summary>
        /// The file name is quoted and the length is appended as an integer after a comma.
        /// </summary>
        public void CapturePattern(string filename, int patternLength)
        {
            SendCommand(":SENS1:PATTern:CAPTure \"" + filename + "\", " + patternLength);
        }

        public string GetEDPatternName()
        {
            if(!Connected)
                return "";
            return QueryString(":SENS1:PATT:UFILe:NAME?");
        }

        /// <summary>
        /// Takes two round trips: it reads the current analyzer pattern name, then asks for that
        /// file's length. Offline returns 0.
        /// </summary>
        public int GetEDPatternLength()
        {
            if(!Connected)
                return 0;

            string name = GetEDPatternName();
            return QueryInt("Analyzer Pattern Length", "SENSe1:PATTern:UFILe:LENGth? \"" + name + "\"");
        }
        #endregion

        #region IAgN4916B
        /// <summary>
        /// Opens no separate connection. It requires the instrument to be connected, throwing
        /// otherwise, and enables de-emphasis on the default channel. DoNotConnect returns before
        /// any check.
        /// </summary>
        public void ConnectDeEmphasisSignalConverter(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            if (DoNotConnect)
                return;

            if (!Connected)
                throw new Exception("J-BERT must be connected to use the De-Emphasis-Box N4916B.");

            //use de-emphasis signal converter N4916A and N4916B
            EnableDeEmphasis(true);
        }

        /// <summary>
        /// Mirrors the connect method: DoNotConnect returns first, a disconnected instrument
        /// throws, and otherwise de-emphasis is disabled on the default channel.
        /// </summary>
        public void DisconnectDeEmphasisSignalConverter()
        {
            if (DoNotConnect)
                return;

            if (!Connected)
                throw new Exception("J-BERT must be connected to use the De-Emphasis-Box N4916B.");

            EnableDeEmphasis(false);
        }

        /// <summary>
        /// These three helpers forward to the per-output setters with the data output fixed.
        /// </summary>
        public void SetDataOutputAmplitudeAndOffset(double amplitude, double offset)
        {
            SetVoltageAmplitudeAndOffset(JBertGeneratorOutputE.DataOut, amplitude, offset);
        }

        public void SetDataOutputCouling(JBertCouplingE coupling)
        {
            SetCoupling(JBertGeneratorOutputE.DataOut, coupling);
        }

        public void SetDataOutputTerminationVoltage(double voltage)
        {
            SetTerminationVoltage(JBertGeneratorOutputE.DataOut, voltage);
        }

        public void SetDeEmphasisClockEdge(JBertPolarityE edge)
        {
        }

        public void SetDeEmphasisInputFrequency(double frequency)
        {
        }
        #endregion

        #region IVFJBert options detection
        /// <summary>
        /// With DoNotConnect set, every option reports installed. Otherwise the *OPT? reply is
        /// read. When it contains L0, a fixed table applies: seven options are true, the J20 check
        /// decides the 12 detector, and the rest are false. Without L0, each option is a substring
        /// test for its own code in the reply.
        /// </summary>
        public bool IsOptionInstalled(JBertOptionE option)
        {
            if (DoNotConnect)
                return true;

            string idn = QueryString("*OPT?");

            if (idn.Contains("L0"))
            {
                switch (option)
                {
                    case JBertOptionE.ErrorDetector_1:
                    case JBertOptionE.ErrorDetector_10_BERT_scan:
                    case JBertOptionE.ErrorDetector_10_BERT_scan2:
                    case JBertOptionE.CTR:
                    case JBertOptionE.JitterInjection:
                    case JBertOptionE.FrameErrorRatio:
                    case JBertOptionE.ResidualSSC:
                        return true;

                    case JBertOptionE.ErrorDetector_12:
                        return idn.Contains("J20");

                    case JBertOptionE.AUXDataOutput:
                    case JBertOptionE.SpectralJitterInjection:
                    case JBertOptionE.ErrorDetector_12Gbps:
                    case JBertOptionE.ErrorDetector_12Gbps_BERT_scan:
                        return false;

                    default:
                        return false;
                }
            }
            else
            {
                switch (option)
                {
                    case JBertOptionE.AUXDataOutput:
                        return idn.Contains("A01");
                    case JBertOptionE.FrameErrorRatio:
                        return idn.Contains("A02");

                    case JBertOptionE.ErrorDetector_1:
                        return idn.Contains("J10");
                    case JBertOptionE.ErrorDetector_10_BERT_scan:
                        return idn.Contains("J11");
                    case JBertOptionE.ErrorDetector_10_BERT_scan2:
                        return idn.Contains("J12");
                    case JBertOptionE.ErrorDetector_12:
                        return idn.Contains("J20");

                    case JBertOptionE.CTR:
                        return idn.Contains("CTR");

                    case JBertOptionE.JitterInjection:
                        return idn.Contains("002");
                    case JBertOptionE.SpectralJitterInjection:
                        return idn.Contains("003");
                    case JBertOptionE.ResidualSSC:
                        return idn.Contains("C07");

                    case JBertOptionE.ErrorDetector_12Gbps:
                        return idn.Contains("C13");
                    case JBertOptionE.ErrorDetector_12Gbps_BERT_scan:
                        return idn.Contains("D14");

                    default:
                        return false;
                }
            }
        }
        #endregion

        #region Saving and recalling state
        /// <summary>
        /// Sends a standard *SAV with the resolved absolute path in quotes.
        /// </summary>
        public void SaveCurrentState(string fileName)
        {
            // restrict the file to the .blz and the constant folder that can be loaded while opening JBertGUI
            SendCommand(string.Format("*SAV \"{0}\"", GetStateAbsolutePath(fileName)));
        }

        /// <summary>
        /// Sends a standard *RCL using the same path resolution as SaveCurrentState.
        /// </summary>
        public void RecallInstrumentState(string fileName)
        {
            SendCommand(string.Format("*RCL \"{0}\"", GetStateAbsolutePath(fileName)));
        }

        /// <summary>
        /// Always puts the name under the fixed settings folder and appends .blz, so callers pass a
        /// bare name; "setup" becomes setup.blz in that folder.
        /// </summary>
        string GetStateAbsolutePath(string fileName)
        {
            return "C:\\N4903B\\Settings\\" + fileName + ".blz";
        }
        #endregion
    }
}
