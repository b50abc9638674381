using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VFGlobals;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Generates M8000 sequence XML from a pattern sequence definition
    /// </summary>
    public class M8000SequenceGenerator
    {
        private const string BlockSquelchQualifiedName = "blockSquelch";

        private const int m_BitsPerByte = 8;

        /// <summary>
        /// A template to use when forming file names for sequence blocks. $N, $C, $I and $E are placeholders for block name,
        /// channel, block index and encoding, $$ to place a $ char in the file name.
        /// </summary>
        public string FilenameFormatString { get; set; }

        public int SourceChannelNumber { get; set; }

        public IList<string> ChannelIdentifiers { get; set; }

        public string TriggerInputChannelIdentifier { get; set; }

        /// <summary>
        /// Block length granularity in bits; determines the M8000 symbol width written to the sequence
        /// </summary>
        public int BlockLengthGranularity { get; set; }

        /// <summary>
        /// Defines the trigger edge in loop conditions. Currently only used for loop until trigger in M8000SequenceGenerator
        /// </summary>
        public TriggerTypeE TriggerType { get; set; }

        private int GetRawdataLength(MultiblockContainerDescription multiblockDescr, int channelNumber)
        {
            if (multiblockDescr.Channels.Count <= SourceChannelNumber + channelNumber)
                throw new ArgumentOutOfRangeException(string.Format("No data defined for channel {0}",SourceChannelNumber+channelNumber));

            return (from rd in multiblockDescr.Channels[SourceChannelNumber + channelNumber].Descriptions.OfType<RawdataDescription>()
                    select rd.LengthInBits).Sum();
        }

        public M8000SequenceGenerator()
		{
			string productName = ProgramInformation.ProductGroup.ToString();

			FilenameFormatString = "current:" + productName + "/$N_$C_$E";
            SourceChannelNumber = 0;
			ChannelIdentifiers = new List<string>(1){ "M1.DataOut1"};
			TriggerInputChannelIdentifier = "SysInA";
			BlockLengthGranularity = 64;
            TriggerType = TriggerTypeE.PositiveEdge;
        }

        /// <summary>
        /// Converts a pattern sequence into an M8000 sequence definition XML and collects the pattern blocks
        /// whose data has to be provided as pattern files.
        /// </summary>
        /// <param name="output">a string writer to receive the XML text</param>
        /// <param name="sequence">the sequence to convert</param>
        /// <param name="encoding">the encoding scheme to assume for the sequence</param>
        /// <param name="xmlNamespace">the namespace for the output XML</param>
        /// <param name="linkTrainingConfig">Link Training Configuration (PCIe linkup sequences)</param>
        /// <param name="sequenceControl">Additional M8000 Sequence Controls</param>
        /// <param name="fecSetting">Additional (AgM8) FEC and PreDecode Control Configuration</param>
        /// <returns>An array of pattern blocks referenced by the sequence</returns>
        public PatternBlock[] GenerateSequenceData(
            TextWriter output,
            PatternSequence sequence,
            M8000SequenceTypeE sequenceType,
            PatternEncodingE encoding,
            JBertSymbolFramePresetE symbolPreset,
            string xmlNamespace,
            M8000PhyProtocol phyProtocol,
            ILtssmConfiguration linkTrainingConfig = null,
            M8000SequenceControl sequenceControl = null,
            M8000FecSettings fecSetting = null)
        {
            List<PatternBlock> blockList = new List<PatternBlock>();
            XmlDocument xmlDocument = new XmlDocument();

            XmlElement rootNode = xmlDocument.CreateElement("sequenceDefinition");
			rootNode.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
			rootNode.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            rootNode.SetAttribute("xmlns", xmlNamespace);

			xmlDocument.AppendChild(rootNode);
            xmlDocument.InsertBefore(xmlDocument.CreateXmlDeclaration("1.0", output.Encoding.BodyName, null),rootNode);

            XmlNode versionNode = xmlDocument.CreateElement("version", xmlDocument.DocumentElement.NamespaceURI);
			versionNode.InnerText = "1.0.0";
			rootNode.AppendChild(versionNode);

            XmlNode descriptionNode = xmlDocument.CreateElement("description", xmlDocument.DocumentElement.NamespaceURI);
            descriptionNode.InnerText = "Automatically Generated M8000 " + sequenceType.ToString() + " Sequence";
            rootNode.AppendChild(descriptionNode);

            if (sequenceType == M8000SequenceTypeE.Analyzer || linkTrainingConfig != null)
            {
                if (phyProtocol != M8000PhyProtocol.None)
                {
	                var phyProtocolNode = xmlDocument.CreateElement("phyProtocol", xmlDocument.DocumentElement.NamespaceURI);
                    phyProtocolNode.SetAttribute("name", $"{phyProtocol}".Replace("_", " "));
	                rootNode.AppendChild(phyProtocolNode);
                }
            }

            // Link Training Configuration
            if (linkTrainingConfig != null && linkTrainingConfig.ShallAddLtssmConfigToSequence(sequenceType))
            {
                XmlNode ltssmConfigConfigurationsNode = xmlDocument.CreateElement("linkTrainingConfigurations", xmlDocument.DocumentElement.NamespaceURI);
				XmlElement ltssmConfigConfigurationNode = xmlDocument.CreateElement(linkTrainingConfig.ElementName, xmlDocument.DocumentElement.NamespaceURI);
				linkTrainingConfig.SetAttributes(ltssmConfigConfigurationNode, sequenceType);
				ltssmConfigConfigurationsNode.AppendChild(ltssmConfigConfigurationNode);
				rootNode.AppendChild(ltssmConfigConfigurationsNode);
			}

			AddCodingConfiguration(xmlDocument, rootNode, encoding, symbolPreset, sequence.ScramblerSeed, fecSetting);

            // M8000 symbol width for pattern generator command / analyzer search string definition:
            XmlNode symbolWidthNode = xmlDocument.CreateElement( "symbolWidth", xmlDocument.DocumentElement.NamespaceURI);
			switch (BlockLengthGranularity)
            {
                case 64:
                    symbolWidthNode.InnerText = "1";
                    break;
                case 512:
                    symbolWidthNode.InnerText = "1";
                    break;
                case 66:
                    symbolWidthNode.InnerText = "66";
                    break;
                case 80:
                    symbolWidthNode.InnerText = "10";
                    break;
                case 130:
                    symbolWidthNode.InnerText = "130";
                    break;
                case 132:
                    symbolWidthNode.InnerText = "132";
                    break;
                default:
                    throw new ArgumentException("Invalid granularity for M8000: " + BlockLengthGranularity + " bit");
            }
            if (symbolWidthNode.InnerText!="1")
			    rootNode.AppendChild(symbolWidthNode);

			if (sequenceControl != null)
			{
				XmlNode controlsNode = xmlDocument.CreateElement("controls", xmlDocument.DocumentElement.NamespaceURI);
				sequenceControl.ToXml(xmlDocument, controlsNode);
				rootNode.AppendChild(controlsNode);
			}

			XmlNode sequenceNode = xmlDocument.CreateElement("sequence", xmlDocument.DocumentElement.NamespaceURI);
            rootNode.AppendChild(sequenceNode);

            if (sequenceType == M8000SequenceTypeE.Generator)
            {
	            EmitSequence(xmlDocument, sequenceNode, sequence, sequence.Sequence, blockList, 4, sequenceType, false);
            }
            else
            {
	            var analyzerSequence = sequence.GetAnalyzerSequence();
	            var sync = !SequenceContainsSync(analyzerSequence);
	            EmitSequence(xmlDocument, sequenceNode, sequence, analyzerSequence, blockList, 4, sequenceType, sync);
            }

            using (XmlTextWriter xmlTextWriter = new XmlTextWriter(output))
            {
                xmlTextWriter.Formatting = Formatting.Indented;
                xmlTextWriter.Indentation = 2;
                xmlDocument.WriteTo(xmlTextWriter);
                xmlTextWriter.Flush();
            }

            return blockList.ToArray();
        }

        private bool SequenceContainsSync(IEnumerable<SequenceStep> sequenceSteps)
        {
	        var sync = false;
	        foreach (var sequenceStep in sequenceSteps)
	        {
		        if(sequenceStep is PatternSequenceStep && ((PatternSequenceStep)sequenceStep).Sync)
			        sync = true;

		        if (sequenceStep is LoopSequenceStep && SequenceContainsSync(((LoopSequenceStep)sequenceStep).SubSequence))
			        sync = true;
	        }

	        return sync;
		}

		/// <summary>
		/// Updates only the code configuration part of an existing pattern sequence XML program
		/// </summary>
		/// <param name="sequence">an existing sequence XML program</param>
		/// <returns>the updated program</returns>
		public string UpdateSequenceCodingConfiguration(string sequence, JBertSymbolFramePresetE symbolPreset, string xmlNamespace)
        {
            XmlDocument sequenceDocument = new XmlDocument();
            sequenceDocument.LoadXml(sequence);

            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(sequenceDocument.NameTable);
            xmlNamespaceManager.AddNamespace("m8ds", xmlNamespace);

            XmlNode sequenceDefinitionNode = sequenceDocument.SelectSingleNode("/m8ds:sequenceDefinition", xmlNamespaceManager);
            XmlNode codingConfigurationsNode = sequenceDefinitionNode.SelectSingleNode("./m8ds:codingConfigurations", xmlNamespaceManager);
            PatternEncodingE encoding = PatternEncodingE.NRZ;
            uint? seed = null;
            if (codingConfigurationsNode != null)
            {
                encoding = GetEncodingFromCodingConfiguration(codingConfigurationsNode);
                seed = GetScramblerSeedFromCodingConfiguration(codingConfigurationsNode);
                if (encoding != PatternEncodingE.NRZ)
                    codingConfigurationsNode.ParentNode.RemoveChild(codingConfigurationsNode);

            }
            AddCodingConfiguration(sequenceDocument, sequenceDefinitionNode, encoding, symbolPreset, seed);

            StringWriter stringWriter = new StringWriter();
            using (XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter))
            {
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 2;
                sequenceDocument.WriteTo(xmlWriter);
                xmlWriter.Flush();
            }
            return stringWriter.ToString();
        }

        /// <summary>
        /// Generates pattern data for a given block
        /// </summary>
        /// <param name="output">target binary writer where to write the data</param>
        /// <param name="block">block to write</param>
        /// <param name="encoding">pattern encoding. The block can appear in other encodings; these are just default 
        /// parameters for M8000-specific codes</param>
        /// <param name="channel">0-based channel index</param>
        /// <param name="format">returns the format of the block output</param>
        /// <returns>the number of symbols written</returns>
        public long GenerateBlockData(BinaryWriter output, PatternBlock block, PatternEncodingE encoding, int channel, out PatternFormatE format)
        {
            long nOSymbols = 0;

            format = PatternFormatE.Text;

            if (block.Descriptions.Count != 1)
                throw new Exception("Invalid block definition for \"" + block.Name + "\"");

            PatternBlockDescription description = block.Descriptions[0];
            if (description.GetType() == typeof(HardwarePrbsDescription) 
                || description.GetType() == typeof(HardwarePatternDescription) 
                || description is SquelchDescription
                || description.GetType() == typeof(ILTDescription))
            {
                // The block is a hardware pattern, do nothing
            }
            else if (description.GetType() == typeof(MultiblockContainerDescription))
            {
                MultiblockContainerDescription multiblockContainerDescription = (MultiblockContainerDescription)description;

                int rawdataLength = GetRawdataLength(multiblockContainerDescription, 0);
                if (rawdataLength <= 0)
                    throw new Exception("Invalid block in the sequence (\"" + block.Name + "\" contains no data)");

                if (multiblockContainerDescription.Channels.Count < ChannelIdentifiers.Count)
                    throw new Exception("Invalid block in the sequence (\"" + block.Name + "\" has too few channels defined)");

                StringBuilder carry = new StringBuilder();

                M8000Params m8000Params = new M8000Params();

	            foreach (var pbd in multiblockContainerDescription.Channels[channel].Descriptions)
	            {
		            if (pbd is MacroDescription)
					    UpdateM8000Params(ref m8000Params, (MacroDescription)pbd);
		            else if (pbd is RawdataDescription)
		            {
			            RawdataDescription rd = (RawdataDescription)pbd;
			            if (encoding == PatternEncodingE.NRZ)
			            {
				            if ((rawdataLength % m_BitsPerByte) == 0)
				            {
					            nOSymbols = GetDataAsHexPattern(output, nOSymbols, m8000Params, rd, carry);
				            }
				            else
				            {
					            format = PatternFormatE.Binary;
					            nOSymbols = GetDataAsBitPattern(output, nOSymbols, m8000Params, rd);
				            }
			            }
			            else if (encoding == PatternEncodingE.B8b10b)
			            {
				            nOSymbols = GetDataAs8b10bPattern(output, nOSymbols, m8000Params, rd);
			            }
			            else if (encoding == PatternEncodingE.B128b130b)
			            {
				            nOSymbols = GetDataAs128b130bPattern(output, nOSymbols, m8000Params, rd);
			            }
			            else if (encoding == PatternEncodingE.B128b132b)
			            {
				            nOSymbols = GetDataAs128b132bPattern(output, nOSymbols, m8000Params, rd);
			            }
			            else
			            {
				            throw new Exception("Encoding scheme \"" + encoding.ToString() + "\" is not supported by the M8000");
			            }
		            }
		            else
		            {
			            throw new Exception("Invalid block in M8000 data block");
		            }
	            }
            }
            else
            {
                throw new Exception("Invalid block in the sequence (\"" + block.Name + "\" doesn't contain PRBS or raw data)");
            }
            return nOSymbols;
        }

        /// <summary>
        /// Converts NRZ-encoded raw data into M8000 format and writes them to output: for each data bit
        /// three bytes are written, the data bit followed by the MASK and SQU flags
        /// (mask: ignore the expected value and match any, squelch: force transmit "0").
        /// </summary>
        /// <param name="output">target output</param>
        /// <param name="nOSymbols">the contents of output as the 1-bit sybol index</param>
        /// <param name="parameters">the parameter values</param>
        /// <param name="rawData">the input NRZ rawdata</param>
        /// <returns>the new 1-bit symbol index</returns>
		private static long GetDataAsBitPattern(BinaryWriter output, long nOSymbols, M8000Params parameters, RawdataDescription rawData)
		{
			int rawdataLength = rawData.LengthInBits;
			nOSymbols += rawdataLength;

			string binData = rawData.GetBinData();

			for (int i = 0; i < binData.Length; i++)
			{
				bool bit = (binData[i] == '0') ? false : true;

				output.Write(bit);
				output.Write(parameters.Mask);
				output.Write(parameters.Squelch);
			}

            return nOSymbols;
        }

        /// <summary>
        /// Converts NRZ-encoded raw data into M8000 format and writes them to output, where each data bit
        /// is followed by two control bits (MSB first): MASK, SQU
        /// (mask: ignore the expected value and match any, squelch: force transmit "0").
        /// Eight data bits with their control bits are packed into three output bytes.
        /// </summary>
        /// <param name="output">target output</param>
        /// <param name="nOSymbols">the contents of output as the raw symbol index</param>
        /// <param name="parameters">the parameter values</param>
        /// <param name="rawData">the input NRZ rawdata</param>
        /// <param name="carry">string builder that carries leftover non-byte continuation bytes</param>
        /// <returns>the new symbol index</returns>
        private static long GetDataAsHexPattern(BinaryWriter output, long nOSymbols, M8000Params parameters, RawdataDescription rawData, StringBuilder carry)
        {
            int rawdataLength = rawData.LengthInBits;
            nOSymbols += rawdataLength;

            string binData = rawData.GetBinData();
            string ctrlBits = (parameters.Mask ? "1" : "0") + (parameters.Squelch ? "1" : "0");
            StringBuilder stringBuilder = new StringBuilder(24); //Worst case is 8 bits and control -> 8*3 = 24

            int startIndex = 0;
            int carried = carry.Length / 3;
            if (carried > 0) //There were bits left from the last data turn
            {
                startIndex = m_BitsPerByte - carried;
                stringBuilder.Append(carry);//use carry bits first
                CovertToBitString(stringBuilder, ctrlBits, binData, 0, startIndex);
                CombineBitsToBytes(output, stringBuilder);//and write them out as soon as we have a byte
                carry.Clear();
                stringBuilder.Clear();
            }

            int end = startIndex;
            for (int i = startIndex; i <= rawdataLength - m_BitsPerByte; i += m_BitsPerByte)
            {//one turn for each byte
                CovertToBitString(stringBuilder, ctrlBits, binData, i, m_BitsPerByte);
                CombineBitsToBytes(output, stringBuilder);//and write them out
                stringBuilder.Clear();
                end = i + m_BitsPerByte;//store current end of write position to find out if there are leftover bits
            }
            if (end < rawdataLength)//there are leftover bits -> store them for next data turn
            {
                CovertToBitString(stringBuilder, ctrlBits, binData, end, rawdataLength - end);
                carry.Append(stringBuilder);
                stringBuilder.Clear();
            }
            else //last byte is on the limit ->clear carry for safety
                carry.Clear();

            return nOSymbols;
        }

        /// <summary>
        /// Takes a 24 character bit string (eight data bits, each followed by its control bits), converts it into
        /// three bytes and writes them to output using the BinaryWriter.
        /// </summary>
        /// <param name="output">The BinaryWriter</param>
        /// <param name="dataAndCtrlWord">The StringBuilder containing the data to write</param>
        private static void CombineBitsToBytes(BinaryWriter output, StringBuilder dataAndCtrlWord)
        {
            if (dataAndCtrlWord.Length != 24)
                throw new ArgumentException("Expect three bytes.");

            byte[] buffer = new byte[3];
            for (int i = 0; i < 3; i++)
            {
                buffer[i] = Convert.ToByte(dataAndCtrlWord.ToString().Substring(i * 8, 8),2);
            }
            
            output.Write(buffer);
        }

        /// <summary>
        /// Converts the binary data string into a string with an alternating structure of 
        /// one bit from binary data and ctrlBits until numberOfBits bits are written.
        /// </summary>
        /// <param name="result">allows to control string building</param>
        /// <param name="ctrlBits">control bits which are always appended</param>
        /// <param name="rawBinData">the binary data</param>
        /// <param name="startIndex">from which part of rawBinData to start</param>
        /// <param name="numberOfBits">the number of zeros and ones</param>
        private static void CovertToBitString(StringBuilder result, string ctrlBits, string rawBinData, int startIndex, int numberOfBits)
        {
            for (int i = 0; i < numberOfBits; i++)
            {
                result.Append(rawBinData.Substring(startIndex + i, 1));
                result.Append(ctrlBits);
            }
        }

        /// <summary>
        /// Converts 8b10b-encoded raw data into M8000 format and writes them to output, where each 10b symbol
		/// is written as two bytes: the bit-reversed 8b data (or control symbol) byte followed by a control byte
		/// (control symbol flag, MASK, SQUELCH, scrambler flags and start of frame). With SQUELCH set, the
		/// data byte is 0x00.
        /// </summary>
        /// <param name="output">target output</param>
        /// <param name="nOSymbols">the contents of output as the 10-bit symbol index</param>
        /// <param name="parameters">the parameter values</param>
        /// <param name="rawData">the input 8b10b encoded Rawdata</param>
        /// <returns>the new 10-bit symbol index</returns>
		private static long GetDataAs8b10bPattern(BinaryWriter output, long nOSymbols, M8000Params parameters, RawdataDescription rawData)
		{
			int rawdataLength = rawData.LengthInBits;

			if (rawdataLength % 10 != 0)
				throw new Exception("Data not given in 10b granularity (note that M8000 parameters can only be changed at 130b boundaries as well)");

			string binData = rawData.GetBinData();

			nOSymbols += rawdataLength / 10;

			string block;
			byte[] data = new byte[2];

            if (parameters.Mask)
                data[1] |= 0x20;
            if (parameters.Squelch)
                data[1] |= 0x10;
            if (!parameters.BypassScrambler)
                data[1] |= 0x08;
            if (parameters.PauseScrambler)
                data[1] |= 0x04;
            if (parameters.ResetScrambler)
                data[1] |= 0x02;

            if (parameters.BypassByte0Scrambler || parameters.DcBalancing || parameters.ResetDcBalance || parameters.SendScramblerState || parameters.ResetParity || parameters.PauseParity)
                throw new InvalidOperationException("Invalid M8000 pattern parameters for 8b10b-encoding");

			if (parameters.StartOfFrame)
				data[1] |= 0x01;

            for (int j = 0; j < rawdataLength; j += 10)
            {
                if (parameters.Squelch)
                {
                    data[0] = 0x00;
                    data[1] &= 0x7f;
                }
                else
                {
                    block = binData.Substring(j, 10);

                    string K = null;
                    int D = default(int), bitCount = default(int);
                    if (CodingTable8b10b.Get8bSymbol(block, ref K, ref D, ref bitCount))
                    {
                        if (K.StartsWith("K"))
                        {
                            int k;
                            if (K == CodingTable8b10b.KCodeNames[0])
                                k = 0x1c;
                            else if (K == CodingTable8b10b.KCodeNames[1])
                                k = 0x3c;
                            else if (K == CodingTable8b10b.KCodeNames[2])
                                k = 0x5c;
                            else if (K == CodingTable8b10b.KCodeNames[3])
                                k = 0x7c;
                            else if (K == CodingTable8b10b.KCodeNames[4])
                                k = 0x9c;
                            else if (K == CodingTable8b10b.KCodeNames[5])
                                k = 0xbc;
                            else if (K == CodingTable8b10b.KCodeNames[6])
                                k = 0xdc;
                            else if (K == CodingTable8b10b.KCodeNames[7])
                                k = 0xfc;
                            else if (K == CodingTable8b10b.KCodeNames[8])
                                k = 0xf7;
                            else if (K == CodingTable8b10b.KCodeNames[9])
                                k = 0xfb;
                            else if (K == CodingTable8b10b.KCodeNames[10])
                                k = 0xfd;
                            else if (K == CodingTable8b10b.KCodeNames[11])
                                k = 0xfe;
                            else
                                throw new InvalidOperationException("Invalid 10b symbol: \"" + block + "\"");

                            data[0] = (byte) VFMath.Revert((uint)k, m_BitsPerByte);
                            data[1] |= 0x80;
                        }
                        else
                        {
                            data[0] = (byte) VFMath.Revert((uint)D, m_BitsPerByte);
                            data[1] &= 0x7f;
                        }
                    }
                    else
                        throw new InvalidOperationException("Invalid 10b symbol: \"" + block + "\"");
                }
                output.Write(data);
            }
            return nOSymbols;
        }

        /// <summary>
        /// Converts 128b130b-encoded raw data into M8000 format and writes them to output, where each 18 byte output block
        /// contains 128 bits of data, the 2 bit block sync header, and the following flags and options:
	    /// SQU		squelch, Force Idle Symbols (IDL0/IDL1), bit inversion
	    /// RESET	used EIEOS/IDL0/IDL1 to reset M8000's pattern scrambler
	    /// PAUSE	pause pattern scrambler
	    /// BYPASS0	Bypass for Byte 0 pattern scrambler
	    /// BYPASS	Gen. "Bypass Pattern scrambler"; Anal.: "No Descrambling"
	    /// DCBAL	Insert dc-balancing algorithem stop/start symbols
	    /// RESETDCBAL	Reset decode state
	    /// SENDSCRAMBLSTATUS	send syncing symbol/loopback with scrambling state
	    /// RESETPARITY		Reset Parity Calculation
	    /// PAUSEPARITY		Pause Parity Calculation
	    /// SOF	Start of Frame symbol
        /// </summary>
        /// <param name="output">target output</param>
        /// <param name="nOSymbols">the contents of output as the 128b130b symbol index</param>
        /// <param name="parameters">the parameter values</param>
        /// <param name="rawData">the input 128b130b encoded Rawdata</param>
        /// <returns>the new 128b130b symbol index</returns>
        private static long GetDataAs128b130bPattern(BinaryWriter output, long nOSymbols, M8000Params parameters, RawdataDescription rawData)
		{
			int rawdataLength = rawData.LengthInBits;

			if (rawdataLength % 130 != 0)
				throw new Exception("Data not given in 130b granularity (note that M8000 parameters can only be changed at 130b boundaries as well)");

			string binData = rawData.GetBinData();

			nOSymbols += rawdataLength / 130;

	        string block;
	        byte[] data = new byte[18];

	        data[16] = 0;
	        data[17] = 0;
            if (parameters.Mask)
                data[16] |= 0x20;
            if (parameters.Squelch)
                data[16] |= 0x10;
            if (parameters.ResetScrambler)
                data[16] |= 0x08;
            if (parameters.PauseScrambler)
                data[16] |= 0x04;
            if (parameters.BypassScrambler)
                data[16] |= 0x02;
            if (parameters.BypassByte0Scrambler)
                data[16] |= 0x01;
            if (parameters.DcBalancing)
                data[17] |= 0x80;
            if (parameters.ResetDcBalance)
                data[17] |= 0x40;
            if (parameters.SendScramblerState)
                data[17] |= 0x20;
            if (parameters.ResetParity)
                data[17] |= 0x10;
            if (parameters.PauseParity)
                data[17] |= 0x08;
            if (parameters.StartOfFrame)
                data[17] |= 0x04;

			for (int j = 0; j < rawdataLength; j += 130)
			{
				block = binData.Substring(j, 130);

				for (int k = 0; k < 16; k++)
				{
					data[k] = Convert.ToByte(block.Substring(k * 8, 8), 2);
				}

				data[16] = (byte)((data[16] & 0x3F) | (Convert.ToByte(block.Substring(128, 2), 2) << 6));

				output.Write(data);
			}
            return nOSymbols;
        }

        /// <summary>
        /// Converts 128b132b-encoded raw data into M8000 format and writes them to output, where each 18 byte output block
	    /// contains 128 bits of data, the 4 bit block sync header, and the following flags and options:
	    /// SQU		squelch, send sync header, bit inversion
	    /// RESET	used EIEOS/IDL0/IDL1 to reset M8000's pattern scrambler
	    /// PAUSE	pause pattern scrambler
	    /// BYPASS	Bypass Pattern scrambler
	    /// BYPASS0	not used
	    /// DCBAL	Insert dc-balancing algorithem stop/start symbols
	    /// RESETDCBAL	Reset decode state
	    /// SENDSCRAMBLSTATUS	send syncing symbol/loopback with scrambling state
	    /// RESETPARITY		Reset Parity Calculation
	    /// PAUSEPARITY		Pause Parity Calculation
	    /// SOF	Start of Frame symbol
        /// </summary>
        /// <param name="output">target output</param>
        /// <param name="nOSymbols">the contents of output as the 128b132b symbol index</param>
        /// <param name="parameters">the parameter values</param>
        /// <param name="rawData">the input 128b132b encoded Rawdata</param>
        /// <returns>the new 128b132b symbol index</returns>
        private static long GetDataAs128b132bPattern(BinaryWriter output, long nOSymbols, M8000Params parameters, RawdataDescription rawData)
		{
			int rawdataLength = rawData.LengthInBits;

			if (rawdataLength % 132 != 0)
				throw new Exception("Data not given in 132b granularity (note that M8000 parameters can only be changed at 132b boundaries as well)");

			string binData = rawData.GetBinData();

			nOSymbols += rawdataLength / 132;

			string block;
			byte[] data = new byte[18];

			data[16] = 0;
			data[17] = 0;
			if (parameters.Mask)
				data[16] |= 0x08;
			if (parameters.Squelch)
				data[16] |= 0x04;
			if (parameters.ResetScrambler)
				data[16] |= 0x02;
			if (parameters.PauseScrambler)
				data[16] |= 0x01;
			if (parameters.BypassScrambler)
				data[17] |= 0x80;
			if (parameters.BypassByte0Scrambler)
				data[17] |= 0x40;
			if (parameters.DcBalancing)
				data[17] |= 0x20;
			if (parameters.ResetDcBalance)
				data[17] |= 0x10;
			if (parameters.SendScramblerState)
				data[17] |= 0x08;
			if (parameters.ResetParity)
				data[17] |= 0x04;
			if (parameters.PauseParity)
				data[17] |= 0x02;
			if (parameters.StartOfFrame)
				data[17] |= 0x01;

			for (int j = 0; j < rawdataLength; j += 132)
			{
				block = binData.Substring(j, 132);

				for (int k = 0; k < 16; k++)
				{
					data[k] = Convert.ToByte(block.Substring(k * 8, 8), 2);
				}

				data[16] = (byte)((data[16] & 0x0F) | (Convert.ToByte(block.Substring(128, 4), 2) << 4));

				output.Write(data);
			}
            return nOSymbols;
        }

        /// <summary>
        /// Generates pattern data for a given block
        /// </summary>
        /// <param name="output">target stringbuilder where to generate the data</param>
        /// <param name="block">block to write</param>
        /// <param name="channel">0-based channel index</param>
        /// <param name="format">returns the format of the block output</param>
        /// <param name="encoding">The encoding to use</param>
        /// <returns>the number of symbols written</returns>
        public long GenerateBlockData(StringBuilder output, PatternBlock block, int channel, out PatternFormatE format, PatternEncodingE encoding = PatternEncodingE.NRZ)
        {
            long nOSymbols;
            using (BinaryWriter binWriter = new BinaryWriter(new MemoryStream()))
            {
                nOSymbols = GenerateBlockData(binWriter, block, encoding, channel, out format);
                binWriter.BaseStream.Position = 0;
                while (binWriter.BaseStream.Position < binWriter.BaseStream.Length)
                {
                    if (format == PatternFormatE.Text)
                        output.Append(binWriter.BaseStream.ReadByte().ToString("X2"));
                    else if (format == PatternFormatE.Binary)
                        output.Append(Convert.ToString(binWriter.BaseStream.ReadByte(), 2));
                    else throw new NotImplementedException();
                }
            }

            return nOSymbols;
        }

        /// <summary>
        /// For a given pattern block, generates a name for the data file to be used to generate M8000 data
        /// </summary>
        /// <param name="sequence">a pattern sequence containing the block</param>
        /// <param name="block">a pattern block</param>
        /// <param name="channelIdentifier">M8000 channel identifier</param>
        /// <param name="encoding">a pattern encoding</param>
        /// <returns>a file name</returns>
        public string GenerateBlockFilename(PatternSequence sequence, PatternBlock block, string channelIdentifier, PatternEncodingE encoding)
        {
            if (sequence == null || block == null)
                return ProcessFilenameFormatString(FilenameFormatString, "empty", "0", 0, encoding);
            else
                return ProcessFilenameFormatString(FilenameFormatString, block.Name, channelIdentifier, GetBlockNumber(sequence, block), encoding);
        }

        private PatternEncodingE GetEncodingFromCodingConfiguration(XmlNode codingConfigurationNode)
        {
            foreach (XmlNode node in codingConfigurationNode.ChildNodes)
            {
                if (node.Name == "b128b130")
                    return PatternEncodingE.B128b130b;
                else if (node.Name == "b8b10")
                    return PatternEncodingE.B8b10b;
            }
            return PatternEncodingE.NRZ;
        }

        private uint? GetScramblerSeedFromCodingConfiguration(XmlNode codingConfigurationNode)
        {
            foreach (XmlNode node in codingConfigurationNode.ChildNodes)
            {
                if (node.Name == "b128b130")
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name == "scrambler")
                        {
                            uint value;
                            if (uint.TryParse(child.Attributes.GetNamedItem("resetValue").Value, out value))
                                return value;
                            else
                                return null;
                        }
                    }
                }
            }
            return null;
        }

        private void AddCodingConfiguration(XmlDocument xmlDocument, XmlNode rootNode, PatternEncodingE encoding, JBertSymbolFramePresetE symbolPreset, uint? scramblerSeed, M8000FecSettings fecSetting = null)
        {
            var codingConfigurationsNode = xmlDocument.CreateElement("codingConfigurations", xmlDocument.DocumentElement.NamespaceURI);
            if (encoding == PatternEncodingE.B8b10b)
            {
                Add8b10bNode(xmlDocument, codingConfigurationsNode, symbolPreset);
            }
            else if (encoding == PatternEncodingE.B128b130b)
            {
                Add128b130bNode(xmlDocument, codingConfigurationsNode, symbolPreset, scramblerSeed);
            }
            else if (encoding == PatternEncodingE.NRZ && fecSetting != null)
            {
				Add1b1bNode(xmlDocument, codingConfigurationsNode, fecSetting);
            }

            // Nothing to add
            if (!codingConfigurationsNode.HasChildNodes)
                return;

            // Insert before symbolWidth and everything after that
            foreach (XmlNode node in rootNode.ChildNodes)
            {
                if (node.Name == "symbolWidth" || node.Name == "controls" || node.Name == "sequence")
                {
                    rootNode.InsertBefore(codingConfigurationsNode, node);
                    return;
                }
            }

            // Fall back to the end
            rootNode.AppendChild(codingConfigurationsNode);
        }


        private void Add1b1bNode(XmlDocument xmlDocument, XmlElement configNode, M8000FecSettings fecSetting)
		{
			var node1b1b = xmlDocument.CreateElement("b1b1", xmlDocument.DocumentElement.NamespaceURI);
			node1b1b.SetAttribute("fecDecoding", fecSetting.UseFecDecoding.ToString().ToLower());
			node1b1b.SetAttribute("inversePreCoding", fecSetting.UseInversePreCoding.ToString().ToLower());
			configNode.AppendChild(node1b1b);
		}

        private void Add8b10bNode(XmlDocument xmlDocument, XmlElement configNode, JBertSymbolFramePresetE symbolPreset)
        {
            XmlNode node8b10b;
            if (symbolPreset == JBertSymbolFramePresetE.None)
            {
                node8b10b = Create8b10bNode(xmlDocument);
            }
            else if (symbolPreset == JBertSymbolFramePresetE.PCIe_Training)
            {
                node8b10b = Create8b10bNode(xmlDocument, "K28.5");
                AddFillerSymbols(xmlDocument, node8b10b, new[] { "K28.1", "K28.1" });
                Add8b10bScramblerNode(xmlDocument, node8b10b, "USB/PCIe", null, new[] { "K28.5" });
            }
            else if (symbolPreset == JBertSymbolFramePresetE.PCIe_Idle)
            {
                node8b10b = Create8b10bNode(xmlDocument, "K28.1");
                AddFillerSymbols(xmlDocument, node8b10b, new[] { "K28.1" });
                Add8b10bScramblerNode(xmlDocument, node8b10b, "USB/PCIe", null, new[] { "K28.5" });
            }
            else if (symbolPreset == JBertSymbolFramePresetE.SATA || symbolPreset == JBertSymbolFramePresetE.SATA_NP)
            {
                node8b10b = Create8b10bNode(xmlDocument, "K28.5");
                AddFillerSymbols(xmlDocument, node8b10b, new[] { "K28.5", "D10.2", "D10.2", "D27.3" });
                if (symbolPreset == JBertSymbolFramePresetE.SATA_NP)
                {
                    AddFillerSymbols(xmlDocument, node8b10b, new[] { "K28.3", "*", "*", "*" });
                    AddFillerSymbols(xmlDocument, node8b10b, new[] { "D12.2", "D12.2", "D12.2", "D12.2" });
                }
                Add8b10bScramblerNode(xmlDocument, node8b10b, "SATA", null, new[] { "K28.3", "D21.5", "D23.1", "D23.1" }, new[] { "K28.3", "*", "*", "*" }, new[] { "K28.3", "D10.5", "D25.4", "D25.4" }, new[] { "K28.3", "*", "*", "*" });
            }
            else if (symbolPreset == JBertSymbolFramePresetE.SATA_Drop_Out_Only)
            {
                node8b10b = Create8b10bNode(xmlDocument, "K28.5");
                AddFillerSymbols(xmlDocument, node8b10b, new[] { "K28.1" });
            }
            else if (symbolPreset == JBertSymbolFramePresetE.Align_Only)
            {
                node8b10b = Create8b10bNode(xmlDocument, "K28.5");
            }
            else if (symbolPreset == JBertSymbolFramePresetE.IEEE8023_Start_Sequence)
            {
	            node8b10b = Create8b10bNode(xmlDocument, "K28.5");
	            AddFillerSymbols(xmlDocument, node8b10b, new[] { "K28.5", "D10.2", "D10.2", "D27.3" });
	            AddFillerSymbols(xmlDocument, node8b10b, new[] { "K28.5", "D7.0", "D7.0", "D7.0" });
	            AddFillerSymbols(xmlDocument, node8b10b, new[] { "K28.5", "D1.3", "D1.3", "D1.3" });
	            AddFillerSymbols(xmlDocument, node8b10b, new[] { "K28.5", "D27.3", "D27.3", "D27.3" });
            }
            else if (symbolPreset == JBertSymbolFramePresetE.USB_Training)
            {
                node8b10b = Create8b10bNode(xmlDocument, "K28.5");
                AddFillerSymbols(xmlDocument, node8b10b, new[] { "K28.5", "K28.0" });
                AddFillerSymbols(xmlDocument, node8b10b, new[] { "K28.0" });
                Add8b10bScramblerNode(xmlDocument, node8b10b, "USB/PCIe", null, new[] { "K28.5" });
            }
            else
                throw new NotImplementedException("Coding configuration not yet supported by M8000: " + symbolPreset.ToString().Replace("_", " "));

            configNode.AppendChild(node8b10b);
        }

        private void Add128b130bNode(XmlDocument xmlDocument, XmlElement configNode, JBertSymbolFramePresetE symbolPreset, uint? scramblerSeed)
        {
            var node128b130b = xmlDocument.CreateElement("b128b130", xmlDocument.DocumentElement.NamespaceURI);
            configNode.AppendChild(node128b130b);
            if (symbolPreset == JBertSymbolFramePresetE.PCIeGen3_Training)
                node128b130b.SetAttribute("eieos", "PCIe3");
            else if (symbolPreset == JBertSymbolFramePresetE.PCIeGen4_Training)
                node128b130b.SetAttribute("eieos", "PCIe4");
            if (scramblerSeed.HasValue)
            {
                var n128b130bScrambler = xmlDocument.CreateElement("scrambler", xmlDocument.DocumentElement.NamespaceURI);
				node128b130b.AppendChild(n128b130bScrambler);
                n128b130bScrambler.SetAttribute("resetValue", scramblerSeed.ToString());
            }
        }

        private XmlNode Create8b10bNode(XmlDocument xmlDocument, string alignSymbol = null, string substitutionSymbol = null)
        {
            var b8b10Node = xmlDocument.CreateElement("b8b10", xmlDocument.DocumentElement.NamespaceURI);
            if (alignSymbol != null)
                b8b10Node.SetAttribute("align", alignSymbol);
            if (substitutionSymbol != null)
                b8b10Node.SetAttribute("substitution", substitutionSymbol);
            return b8b10Node;
        }

        private void AddFillerSymbols(XmlDocument xmlDocument, XmlNode b8b10Node, string[] symbols)
        {
            AddPrimitiveNode(xmlDocument, b8b10Node, "fillerPrimitive", symbols);
        }

        private void Add8b10bScramblerNode(XmlDocument xmlDocument, XmlNode b8b10Node, string polynomial = null, bool? resetAfterFillerRemove = null, string[] resetPrimitive = null, string[] holdPrimitive = null, string[] pauseStartPrimitive = null, string[] pauseEndPrimitive = null)
        {
            var n8b10bScramblerNode = xmlDocument.CreateElement("scrambler", xmlDocument.DocumentElement.NamespaceURI);
            if (polynomial != null)
                n8b10bScramblerNode.SetAttribute("polynomial", polynomial);
            if (resetAfterFillerRemove != null)
                n8b10bScramblerNode.SetAttribute("resetAfterFillerRemove", resetAfterFillerRemove.Value ? "true" : "false");
            if (resetPrimitive != null)
                AddPrimitiveNode(xmlDocument, n8b10bScramblerNode, "resetPrimitive", resetPrimitive);
            if (holdPrimitive != null)
                AddPrimitiveNode(xmlDocument, n8b10bScramblerNode, "holdPrimitive", holdPrimitive);
            if (pauseStartPrimitive != null)
                AddPrimitiveNode(xmlDocument, n8b10bScramblerNode, "pauseStartPrimitive", pauseStartPrimitive);
            if (pauseEndPrimitive != null)
                AddPrimitiveNode(xmlDocument, n8b10bScramblerNode, "pauseEndPrimitive", pauseEndPrimitive);

            b8b10Node.AppendChild(n8b10bScramblerNode);
        }

        private void AddPrimitiveNode(XmlDocument xmlDocument, XmlNode parentNode, string name, string[] symbols)
        {
            if (symbols.Length > 4)
                throw new ArgumentException();
            var xmlNode = xmlDocument.CreateElement(name, xmlDocument.DocumentElement.NamespaceURI);
            for (int i = 0; i < symbols.Length; i++)
                xmlNode.SetAttribute("symbol" + (i + 1), symbols[i]);
            parentNode.AppendChild(xmlNode);
        }

        private void EmitSequence(XmlDocument xmlDocument, XmlNode sequenceNode, PatternSequence patternSequence, SequenceStep[] sequence, List<PatternBlock> blockList, int loopLevel, M8000SequenceTypeE sequenceType, bool sync)
        {
	        if (IsSyncAndLoopBlockSequence(sequenceType, sequence))
	        {
		        EmitSequenceSyncAndLoopBlock(xmlDocument, sequenceNode, patternSequence, sequence[0], blockList, sequenceType);
		        return;
	        }

	        if (IsCdrControlledSyncAndLoopBlockSequence(sequenceType, sequence))
	        {
		        EmitSequenceCdrOffBlock(xmlDocument, sequenceNode, patternSequence, sequence[0], blockList, sequenceType);
		        EmitSequenceSyncAndLoopBlock(xmlDocument, sequenceNode, patternSequence, sequence[1], blockList, sequenceType);
		        return;
	        }

	        // Default case
			EmitSubSequence(xmlDocument, sequenceNode, patternSequence, sequence, blockList, loopLevel, sequenceType, ref sync);
        }

		private bool IsSyncAndLoopBlockSequence(M8000SequenceTypeE sequenceType, SequenceStep[] sequence)
		{
			if (sequenceType != M8000SequenceTypeE.Analyzer)
				return false;

			if (sequence.Length != 1)
				return false;

			if (sequence[0] is PatternSequenceStep)
				return true;

			var loopStep = (LoopSequenceStep) sequence[0];
			if(loopStep.SubSequence.Length != 1)
				return false;

			return loopStep.SubSequence[0] is PatternSequenceStep;
		}

		private bool IsCdrControlledSyncAndLoopBlockSequence(M8000SequenceTypeE sequenceType, SequenceStep[] sequence)
		{
			if (sequenceType != M8000SequenceTypeE.Analyzer)
				return false;

			if (sequence.Length != 2)
				return false;

			SequenceStep firstStep = sequence[0];
			SequenceStep secondStep = sequence[1];
			if (firstStep is PatternSequenceStep && secondStep is LoopSequenceStep)
			{
				var firstPatternStep = (PatternSequenceStep) firstStep;
				if (firstPatternStep.BranchCondition == "until LinkTrainingDone")
					return true;
			}
			else if (firstStep is LoopSequenceStep && secondStep is LoopSequenceStep)
			{
				if (((LoopSequenceStep)firstStep).LoopType == SequenceStepLoopE.Infinite)
					return true;
			}

			return false;
		}

		private void EmitSubSequence(XmlDocument xmlDocument, XmlNode sequenceNode, PatternSequence patternSequence, SequenceStep[] sequence, List<PatternBlock> blockList, int loopLevel, M8000SequenceTypeE sequenceType, ref bool sync)
		{
			for (int i = 0; i < sequence.Length; i++)
			{
				SequenceStep step = sequence[i];
				if (step is PatternSequenceStep)
				{
					if (((PatternSequenceStep) step).BranchCondition == "until LinkTrainingDone")
						EmitSequenceCdrOffBlock(xmlDocument, sequenceNode, patternSequence, (PatternSequenceStep)step, blockList, sequenceType);
					else
						EmitSequenceBlock(xmlDocument, sequenceNode, patternSequence, (PatternSequenceStep)step, blockList, loopLevel, sequenceType, ref sync);
				}
				else if (step is LoopSequenceStep)
					EmitSequenceLoop(xmlDocument, sequenceNode, patternSequence, (LoopSequenceStep)step, blockList, loopLevel, sequenceType, ref sync);
				else
					throw new Exception("Internal error: invalid sequence element");
			}
		}

		private void EmitSequenceLoop(XmlDocument xmlDocument, XmlNode sequenceNode, PatternSequence patternSequence, LoopSequenceStep loop, List<PatternBlock> blockList, int loopLevel, M8000SequenceTypeE sequenceType, ref bool sync)
		{
            if (loopLevel < 1)
                throw new Exception("Loop nesting level too deep for M8000");

            XmlComment comment;
            XmlElement loopNode = xmlDocument.CreateElement("loop", xmlDocument.DocumentElement.NamespaceURI);
            string countAttrib = "";
            if (loop.LoopType == SequenceStepLoopE.Counted)
            {
				comment = xmlDocument.CreateComment("counted sequence loop " + loop.LoopCount + "x");
                countAttrib = loop.LoopCount.ToString();
            }
            else if (loop.LoopType == SequenceStepLoopE.Infinite)
            {
                comment = xmlDocument.CreateComment("infinite sequence loop");
            }
            else if (loop.LoopType == SequenceStepLoopE.Until_Stop)
            {
                comment = xmlDocument.CreateComment("sequence loop until software trigger");
                countAttrib = "manual";
            }
            else if (loop.LoopType == SequenceStepLoopE.Until_ExtTrigger)
            {
                comment = xmlDocument.CreateComment("sequence loop until external trigger");
                countAttrib = "trigger";
            }
            else if (loop.LoopType == SequenceStepLoopE.Conditional_Until)
                throw new NotSupportedException("Conditional Breaks can only be done in Blocks, not in loops.");
            else
                throw new NotImplementedException();

            if (loop.LoopType != SequenceStepLoopE.Infinite && loop.LoopType != SequenceStepLoopE.Until_Stop)
                loopNode.SetAttribute("count", countAttrib);

            sequenceNode.AppendChild(comment);
            sequenceNode.AppendChild(loopNode);

            int loopLevelForNext = loopLevel;
            if (loop.LoopType != SequenceStepLoopE.Infinite) //Infinite loops don't nest
                loopLevelForNext--; //nested loops deeper in the hierarchy 

            EmitSubSequence(xmlDocument, loopNode, patternSequence, loop.SubSequence, blockList, loopLevelForNext, sequenceType, ref sync);

		}

        private void EmitSequenceBlock(XmlDocument xmlDocument, XmlNode sequenceNode, PatternSequence patternSequence, PatternSequenceStep patternStep, List<PatternBlock> blockList, int loopLevel, M8000SequenceTypeE sequenceType, ref bool sync)
        {
	        bool mbcAdded = false;
	        var encoding = sequenceType == M8000SequenceTypeE.Generator
		        ? patternSequence.GeneratorBlocksEncoding
		        : patternSequence.AnalyzerBlocksEncoding;

            XmlElement stepNode = xmlDocument.CreateElement("block", xmlDocument.DocumentElement.NamespaceURI);

			/*count attribute: The number of times this node is played, before the sequencer moves on to
			the next node. If case this node has the last compatible software revision, this
			attribute count can only take the value 1, “infinite”, “trigger”, or“manual”. If the
			node implements a conditional break, the count parameter must be “conditional”. If
			the node implements a CErr Rate Control break, the count parameter must be set to
			“cerr-rate-control”.*/
            XmlElement loop = xmlDocument.CreateElement("loop", xmlDocument.DocumentElement.NamespaceURI);
            bool loopNeeded = ((patternStep.LoopType != SequenceStepLoopE.Counted) || (patternStep.LoopCount != 1)
                                   || patternStep.LoopType == SequenceStepLoopE.Until_Stop
                                   || patternStep.LoopType == SequenceStepLoopE.Infinite
                                   || patternStep.LoopType == SequenceStepLoopE.Until_ExtTrigger);
            
            if (loopNeeded)
            {
                if (loopLevel < 1)
                    throw new Exception("Loop nesting level too deep for M8000");

                if (patternStep.LoopCount != 1)
                {
                    XmlComment comment = xmlDocument.CreateComment("counted block loop " + patternStep.LoopCount + "x");
                    sequenceNode.AppendChild(comment);
                }

                if (patternStep.LoopType == SequenceStepLoopE.Counted)
                    loop.SetAttribute("count", patternStep.LoopCount.ToString());
            }
            /*end count attribute*/


			//The pattern sequence block:
			/* 
			 * length Mandatory. Block length in 1-bit symbols (not in bytes!).  
			 * pattern Either source or type and polynomial must be specified. 
			 * For pseudo-random patterns, the sequence of the bits of a byte are switched.
			 * If no rate or benchmark parameter is set, 100% line rate is used. */

			PatternBlock patternBlock = patternSequence.Blocks[patternStep.BlockIndex];
            PatternBlockDescription patternBlockDescription = patternBlock.Descriptions[0];

            int length;

            if (patternBlockDescription.GetType() == typeof(HardwarePrbsDescription))
            {
                length = ((HardwarePrbsDescription)patternBlockDescription).Length;
            }
            else if (patternBlockDescription.GetType() == typeof(HardwarePrtsDescription))
            {
                length = ((HardwarePrtsDescription)patternBlockDescription).Length;
            }
            else if (patternBlockDescription.GetType() == typeof(HardwareClockDescription))
            {
                length = ((HardwareClockDescription)patternBlockDescription).Length;
            }
            else if (patternBlockDescription.GetType() == typeof(ILTDescription))
            {
                length = ((ILTDescription)patternBlockDescription).Length;
            }
            else if (patternBlockDescription.GetType() == typeof(MultiblockContainerDescription))
            {
                length = GetRawdataLength((MultiblockContainerDescription)patternBlockDescription, 0);
				mbcAdded = true;
            }
            else if (patternBlockDescription.GetType() == typeof(HardwarePatternDescription))
            {
                length = ((HardwarePatternDescription)patternBlockDescription).Length;
            }
            else if (patternBlockDescription is SquelchDescription)
            {
	            length = ((SquelchDescription) patternBlockDescription).Length;
            }
			else
            	throw new Exception("Invalid block in the sequence (\"" + patternBlock.Name + "\" doesn't contain PRBS or raw data)");

            stepNode.SetAttribute("length", length.ToString());

            if (patternBlockDescription.Precoder)
                stepNode.SetAttribute("precoder",  "true");              
            

            // start sequencer after this block
            if ((patternStep.Sync || sync))
            {
				sync = false;
                stepNode.SetAttribute("sync", "true");
                if (encoding != PatternEncodingE.NRZ)
                    stepNode.SetAttribute("startWordAlign", "true");
            }

            if (patternStep.TriggerOut)
            {
                XmlNode triggerNode = xmlDocument.CreateElement("trigger", xmlDocument.DocumentElement.NamespaceURI);
                XmlNode pulseNode = xmlDocument.CreateElement("pulse", xmlDocument.DocumentElement.NamespaceURI);
                triggerNode.AppendChild(pulseNode);

                stepNode.AppendChild(triggerNode);
            }

            //pattern:
            if (patternBlockDescription.GetType() == typeof(HardwarePrbsDescription))
            {
                XmlElement prbsNode = xmlDocument.CreateElement("prbs", xmlDocument.DocumentElement.NamespaceURI);
                prbsNode.SetAttribute("polynomial", "2^" + ((HardwarePrbsDescription)patternBlockDescription).Order + "-1");
                prbsNode.SetAttribute("invert", ((HardwarePrbsDescription)patternBlockDescription).Invert.ToString().ToLowerInvariant());
                stepNode.AppendChild(prbsNode);
            }
            else if (patternBlockDescription.GetType() == typeof(HardwarePrtsDescription))
            {
                XmlElement prbsNode = xmlDocument.CreateElement("prbs", xmlDocument.DocumentElement.NamespaceURI);
                prbsNode.SetAttribute("polynomial", "3^" + ((HardwarePrtsDescription)patternBlockDescription).Order + "-1");
                prbsNode.SetAttribute("invert", ((HardwarePrtsDescription)patternBlockDescription).Invert.ToString().ToLowerInvariant());

                if (((HardwarePrtsDescription)patternBlockDescription).Seed.HasValue)
                    prbsNode.SetAttribute("seed", ((HardwarePrtsDescription)patternBlockDescription).Seed.Value.ToString());

                stepNode.AppendChild(prbsNode);
            }
            else if (patternBlockDescription.GetType() == typeof(HardwareClockDescription))
            {
                XmlElement clockNode = xmlDocument.CreateElement("clock", xmlDocument.DocumentElement.NamespaceURI);
                clockNode.SetAttribute("divider", ((HardwareClockDescription)patternBlockDescription).Divider.ToString());

                stepNode.AppendChild(clockNode);
            }
            else if (patternBlockDescription.GetType() == typeof(HardwarePatternDescription))
            {
                XmlElement patternNode = xmlDocument.CreateElement("pattern", xmlDocument.DocumentElement.NamespaceURI);
                string rootNodeName = ((HardwarePatternDescription)patternBlockDescription).RootNode.ToString().ToLower();
                string patternName = ((HardwarePatternDescription)patternBlockDescription).PatternName;
                patternNode.SetAttribute("source", rootNodeName + ":" + patternName);

                stepNode.AppendChild(patternNode);
				AddManualBreakIfNeccessary(xmlDocument, patternStep, stepNode);
			}
			else if (patternBlockDescription is SquelchDescription)
			{
				XmlElement squelchBlockNode = xmlDocument.CreateElement(BlockSquelchQualifiedName, xmlDocument.DocumentElement.NamespaceURI);
				stepNode.AppendChild(squelchBlockNode);
				AddManualBreakIfNeccessary(xmlDocument, patternStep, stepNode);
			}
			else if (patternBlockDescription.GetType() == typeof(ILTDescription))
            {
                var direction = ((ILTDescription)patternBlockDescription).Direction.ToString().ToLower();
	            stepNode.SetAttribute("name", "Link " + direction);
                XmlElement ltNode = xmlDocument.CreateElement("linkTraining", xmlDocument.DocumentElement.NamespaceURI);
                ltNode.SetAttribute("direction", direction);
                stepNode.AppendChild(ltNode);

                XmlElement ltSupportNode = xmlDocument.CreateElement("if", xmlDocument.DocumentElement.NamespaceURI);
                var source = "LinkTraining" + ((ILTDescription)patternBlockDescription).Source;
                ltSupportNode.SetAttribute("source", source);
                ltSupportNode.SetAttribute("event", "high");
                stepNode.AppendChild(ltSupportNode);

                if (direction == "up")
                {
                    XmlElement ltTimeoutNode = xmlDocument.CreateElement("if", xmlDocument.DocumentElement.NamespaceURI);
                    var timeoutSource = "LinkTraining" + ILTDescription.LinkTrainingBranchSourceE.Timeout;
                    ltTimeoutNode.SetAttribute("source", timeoutSource);
                    ltTimeoutNode.SetAttribute("event", "high");
                    ltTimeoutNode.SetAttribute("goto", "Link down");
                    stepNode.AppendChild(ltTimeoutNode);
                }
            }
            else if (patternBlockDescription is MultiblockContainerDescription)
            {
	            if (patternStep.BranchCondition != null && patternStep.LoopType != SequenceStepLoopE.Conditional_Until)
		            throw new Exception("Sequence branching without Conditional Loop is not supported on M8000");

                foreach (string channelNo in ChannelIdentifiers)
                {
                    string datafileName = GenerateBlockFilename(patternSequence, patternBlock, channelNo, encoding);

                    XmlElement patternNode = xmlDocument.CreateElement("pattern", xmlDocument.DocumentElement.NamespaceURI);
                    patternNode.SetAttribute("source", datafileName);

                    // With single target channel, no "target" node is needed (default target is already A)
                    if (ChannelIdentifiers.Count == 1)
                    {
                        stepNode.AppendChild(patternNode);
                    }
                    else
                    {
                        // For multiple channels several target nodes are needed
                        XmlElement targetNode = xmlDocument.CreateElement("target", xmlDocument.DocumentElement.NamespaceURI);
                        targetNode.SetAttribute("location", channelNo);

                        stepNode.AppendChild(targetNode);
                        targetNode.AppendChild(patternNode);
                    }
                }

				AddManualBreakIfNeccessary(xmlDocument, patternStep, stepNode);

	            if (patternStep.LoopType == SequenceStepLoopE.Until_ExtTrigger)
				{
					var ltSupportNode = xmlDocument.CreateElement("if", xmlDocument.DocumentElement.NamespaceURI);
					var evt = TriggerType == TriggerTypeE.PositiveEdge ? "positiveEdge" : (TriggerType == TriggerTypeE.NegativeEdge ? "negativeEdge" : (TriggerType == TriggerTypeE.HighLevel ? "high" : "low"));
					ltSupportNode.SetAttribute("source", TriggerInputChannelIdentifier);
					ltSupportNode.SetAttribute("event", evt);
					stepNode.AppendChild(ltSupportNode);
				}

				if (patternStep.LoopType == SequenceStepLoopE.Conditional_Until)
				{
					var breakNode = xmlDocument.CreateElement("if", xmlDocument.DocumentElement.NamespaceURI);

					var branchEventName = patternStep.BranchCondition.Replace("until", "").Replace("while", "").TrimStart();
					var ev = patternSequence.Events.Where(x => x.Name == branchEventName).FirstOrDefault();
					if (ev == null)
						throw new ArgumentException("Did not specify event " + branchEventName);
					
					breakNode.SetAttribute("source", ev.EventDetail.Arguments[0].ArgumentValue);
					breakNode.SetAttribute("event", ev.EventDetail.Arguments[1].ArgumentValue);
					stepNode.AppendChild(breakNode);
				}

				if (patternStep.BlockControlTarget != SequenceBlockControlTargetE.None)
				{
					var controlNode = xmlDocument.CreateElement("control", xmlDocument.DocumentElement.NamespaceURI);

					switch (patternStep.BlockControlTarget)
					{
						case SequenceBlockControlTargetE.CtrlOutA:
							controlNode.SetAttribute("sink", "CtrlOutA");
							break;
						case SequenceBlockControlTargetE.SysOutA:
							controlNode.SetAttribute("sink", "SysOutA");
							break;
						case SequenceBlockControlTargetE.SysOutB:
							controlNode.SetAttribute("sink", "SysOutB");
							break;
					}

					stepNode.AppendChild(controlNode);
				}
			}

            XmlComment xmlComment = xmlDocument.CreateComment("sequence step " + patternStep.OriginalStepNumber);
            sequenceNode.AppendChild(xmlComment);

			if (mbcAdded)
			{
				if(!blockList.Contains(patternBlock))
					blockList.Add(patternBlock);
			}

            if (loopNeeded)
            {
                loop.AppendChild(stepNode);
                sequenceNode.AppendChild(loop);
            }
            else
                sequenceNode.AppendChild(stepNode);
        }

		private void EmitSequenceSyncAndLoopBlock(XmlDocument xmlDocument, XmlNode sequenceNode, PatternSequence patternSequence, SequenceStep step, List<PatternBlock> blockList, M8000SequenceTypeE sequenceType)
		{
			var encoding = sequenceType == M8000SequenceTypeE.Generator
				? patternSequence.GeneratorBlocksEncoding
				: patternSequence.AnalyzerBlocksEncoding;
			bool mbcAdded = false;

            PatternSequenceStep patternStep;
			if (step.GetType() == typeof(PatternSequenceStep))
			{
				patternStep = (PatternSequenceStep)step;
			}
			else if (step.GetType() == typeof(LoopSequenceStep))
			{
				patternStep = (PatternSequenceStep)((LoopSequenceStep)step).SubSequence[0];
			}
			else
				throw new Exception("Internal error: invalid sequence element");

			var stepNode = xmlDocument.CreateElement("syncAndLoopBlock", xmlDocument.DocumentElement.NamespaceURI);

			/*
			 * length Mandatory. Block length in 1-bit symbols (not in bytes!).
			 * pattern Either source or type and polynomial must be specified.
			 * For pseudo-random patterns, the sequence of the bits of a byte are switched.
			 * If no rate or benchmark parameter is set, 100% line rate is used. */

			PatternBlock patternBlock = patternSequence.Blocks[patternStep.BlockIndex];
			PatternBlockDescription patternBlockDescription = patternBlock.Descriptions[0];

			int length;
			if (patternBlockDescription.GetType() == typeof(HardwarePrbsDescription))
			{
				length = ((HardwarePrbsDescription)patternBlockDescription).Length;
			}
			else if (patternBlockDescription.GetType() == typeof(MultiblockContainerDescription))
			{
				length = GetRawdataLength((MultiblockContainerDescription) patternBlockDescription, 0);
				mbcAdded = true;
			}
			else if (patternBlockDescription.GetType() == typeof(HardwarePatternDescription))
			{
				length = ((HardwarePatternDescription)patternBlockDescription).Length;
			}
			else if (patternBlockDescription is SquelchDescription)
			{
				length = ((SquelchDescription)patternBlockDescription).Length;
			}
			else
				throw new Exception("Invalid block in the sequence (\"" + patternBlock.Name + "\" doesn't contain PRBS or raw data)");

			stepNode.SetAttribute("length", length.ToString());

			if (encoding != PatternEncodingE.NRZ)
				stepNode.SetAttribute("startWordAlign", "true");

			//pattern:
			if (patternBlockDescription.GetType() == typeof(HardwarePrbsDescription))
			{
				var prbsNode = xmlDocument.CreateElement("prbs", xmlDocument.DocumentElement.NamespaceURI);
				prbsNode.SetAttribute("polynomial", "2^" + ((HardwarePrbsDescription)patternBlockDescription).Order + "-1");
				stepNode.AppendChild(prbsNode);
			}
			else if (patternBlockDescription.GetType() == typeof(HardwarePrtsDescription))
			{
				var prbsNode = xmlDocument.CreateElement("prbs", xmlDocument.DocumentElement.NamespaceURI);
				prbsNode.SetAttribute("polynomial", "3^" + ((HardwarePrtsDescription)patternBlockDescription).Order + "-1");
				stepNode.AppendChild(prbsNode);
			}
			else if (patternBlockDescription.GetType() == typeof(HardwarePatternDescription))
			{
				var patternNode = xmlDocument.CreateElement("pattern", xmlDocument.DocumentElement.NamespaceURI);
				string rootNodeName = ((HardwarePatternDescription)patternBlockDescription).RootNode.ToString().ToLower();
				string patternName = ((HardwarePatternDescription)patternBlockDescription).PatternName;
				patternNode.SetAttribute("source", rootNodeName + ":" + patternName);

				stepNode.AppendChild(patternNode);
			}
			else if (patternBlockDescription.GetType() == typeof(MultiblockContainerDescription))
			{
				if (patternStep.BranchCondition != null)
					throw new NotImplementedException("Sequence branching is not implemented for M8000");

				if (ChannelIdentifiers == null)
				{
					throw new NotSupportedException("No Input Module Found. Check installed modules and licenses of the M8040.");
				}

				foreach (string channelNo in ChannelIdentifiers)
				{
					string datafileName = GenerateBlockFilename(patternSequence, patternBlock, channelNo, encoding);

					var patternNode = xmlDocument.CreateElement("pattern", xmlDocument.DocumentElement.NamespaceURI);
					patternNode.SetAttribute("source", datafileName);

					// With single target channel, no "target" node is needed (default target is already A)
					if (ChannelIdentifiers.Count == 1)
					{
						stepNode.AppendChild(patternNode);
					}
					else
					{
						// For multiple channels several target nodes are needed
						var targetNode = xmlDocument.CreateElement("target", xmlDocument.DocumentElement.NamespaceURI);
						targetNode.SetAttribute("location", channelNo);
						stepNode.AppendChild(targetNode);
						targetNode.AppendChild(patternNode);
					}

					// start sequencer after this block
					if (patternStep.Sync)
						patternNode.SetAttribute("sync", "true");
				}
			}
			else
				throw new NotSupportedException("Invalid block in the sequence (\"" + patternBlock.Name + "\" doesn't contain PRBS or raw data)");

			XmlComment xmlComment = xmlDocument.CreateComment("sequence step " + patternStep.OriginalStepNumber);
			sequenceNode.AppendChild(xmlComment);

			if (mbcAdded)
			{
				if (!blockList.Contains(patternBlock))
					blockList.Add(patternBlock);
			}
			sequenceNode.AppendChild(stepNode);
        }

		private void EmitSequenceCdrOffBlock(XmlDocument xmlDocument, XmlNode sequenceNode, PatternSequence patternSequence, SequenceStep step, List<PatternBlock> blockList, M8000SequenceTypeE sequenceType)
		{
			var encoding = sequenceType == M8000SequenceTypeE.Generator
				? patternSequence.GeneratorBlocksEncoding
				: patternSequence.AnalyzerBlocksEncoding;
			bool mbcAdded = false;

            PatternSequenceStep patternStep;
			if (step is PatternSequenceStep)
			{
				patternStep = (PatternSequenceStep)step;
			}
			else if (step is LoopSequenceStep)
			{
				patternStep = (PatternSequenceStep)((LoopSequenceStep)step).SubSequence[0];
			}
			else
				throw new Exception("Internal error: invalid sequence element");

            var stepNode = xmlDocument.CreateElement("block", xmlDocument.DocumentElement.NamespaceURI);
            var loop = xmlDocument.CreateElement("loop", xmlDocument.DocumentElement.NamespaceURI);

			PatternBlock patternBlock = patternSequence.Blocks[patternStep.BlockIndex];
			PatternBlockDescription patternBlockDescription = patternBlock.Descriptions[0];

			int length;
			if (patternBlockDescription.GetType() == typeof(HardwarePrbsDescription))
			{
				length = ((HardwarePrbsDescription)patternBlockDescription).Length;
			}
			else if (patternBlockDescription.GetType() == typeof(HardwarePatternDescription))
			{
				length = ((HardwarePatternDescription)patternBlockDescription).Length;
			}
			else if (patternBlockDescription is SquelchDescription)
			{
				length = ((SquelchDescription)patternBlockDescription).Length;
			}
			else if (patternBlockDescription.GetType() == typeof(MultiblockContainerDescription))
			{
				length = GetRawdataLength((MultiblockContainerDescription)patternBlockDescription, 0);
				mbcAdded = true;
			}
			else
				throw new NotSupportedException("Invalid block in the sequence (\"" + patternBlock.Name + "\" doesn't contain PRBS or raw data)");

			stepNode.SetAttribute("length", length.ToString());
			stepNode.SetAttribute("cdr", "false");

            //pattern:
            if (patternBlockDescription.GetType() == typeof(HardwarePrbsDescription))
            {
                XmlElement prbsNode = xmlDocument.CreateElement("prbs", xmlDocument.DocumentElement.NamespaceURI);
                prbsNode.SetAttribute("polynomial", "2^" + ((HardwarePrbsDescription)patternBlockDescription).Order + "-1");
                stepNode.AppendChild(prbsNode);
            }
            else if (patternBlockDescription.GetType() == typeof(HardwarePrtsDescription))
            {
                XmlElement prbsNode = xmlDocument.CreateElement("prbs", xmlDocument.DocumentElement.NamespaceURI);
                prbsNode.SetAttribute("polynomial", "3^" + ((HardwarePrtsDescription)patternBlockDescription).Order + "-1");
                stepNode.AppendChild(prbsNode);
            }
            else if (patternBlockDescription.GetType() == typeof(HardwarePatternDescription))
            {
                XmlElement patternNode = xmlDocument.CreateElement("pattern", xmlDocument.DocumentElement.NamespaceURI);
                string rootNodeName = ((HardwarePatternDescription)patternBlockDescription).RootNode.ToString().ToLower();
                string patternName = ((HardwarePatternDescription)patternBlockDescription).PatternName;
                patternNode.SetAttribute("source", rootNodeName + ":" + patternName);

                stepNode.AppendChild(patternNode);
            }
			else if (patternBlockDescription is SquelchDescription)
			{
				XmlElement squelchBlockNode = xmlDocument.CreateElement(BlockSquelchQualifiedName, xmlDocument.DocumentElement.NamespaceURI);
				stepNode.AppendChild(squelchBlockNode);
			}
			else if (patternBlockDescription.GetType() == typeof(MultiblockContainerDescription))
			{
				stepNode.SetAttribute("startWordAlign", "false");
				stepNode.SetAttribute("sync", "false");

				if (patternStep.BranchCondition != null && patternStep.LoopType != SequenceStepLoopE.Conditional_Until)
					throw new Exception("Sequence branching without Conditional Loop is not supported on M8000");

				foreach (string channelNo in ChannelIdentifiers)
				{
					string datafileName = GenerateBlockFilename(patternSequence, patternBlock, channelNo, encoding);

					var patternNode = xmlDocument.CreateElement("pattern", xmlDocument.DocumentElement.NamespaceURI);
					patternNode.SetAttribute("source", datafileName);

					// With single target channel, no "target" node is needed (default target is already A)
					if (ChannelIdentifiers.Count == 1)
					{
						stepNode.AppendChild(patternNode);
					}
					else
					{
						// For multiple channels several target nodes are needed
						var targetNode = xmlDocument.CreateElement("target", xmlDocument.DocumentElement.NamespaceURI);
						targetNode.SetAttribute("location", channelNo);
						stepNode.AppendChild(targetNode);
						targetNode.AppendChild(patternNode);
					}
				}

				if (patternStep.LoopType == SequenceStepLoopE.Conditional_Until)
				{
					var breakNode = xmlDocument.CreateElement("if", xmlDocument.DocumentElement.NamespaceURI);

					var branchEventName = patternStep.BranchCondition.Replace("until", "").Replace("while", "").TrimStart();
					var ev = patternSequence.Events.Where(x => x.Name == branchEventName).FirstOrDefault();
					if (ev == null)
						throw new ArgumentException("Did not specify event " + branchEventName);

					breakNode.SetAttribute("source", ev.EventDetail.Arguments[0].ArgumentValue);
					breakNode.SetAttribute("event", ev.EventDetail.Arguments[1].ArgumentValue);
					stepNode.AppendChild(breakNode);
				}
			}
			else
				throw new NotSupportedException("Invalid block in the sequence (\"" + patternBlock.Name + "\" doesn't contain PRBS or raw data)");


            XmlComment xmlComment = xmlDocument.CreateComment("sequence step " + patternStep.OriginalStepNumber);
            sequenceNode.AppendChild(xmlComment);

			if (mbcAdded)
			{
				if (!blockList.Contains(patternBlock))
					blockList.Add(patternBlock);
			}
			loop.AppendChild(stepNode);
            sequenceNode.AppendChild(loop);
        }

		private void AddManualBreakIfNeccessary(XmlDocument xmlDocument, PatternSequenceStep patternStep, XmlElement blockNode)
		{
			if (patternStep.LoopType == SequenceStepLoopE.Until_Stop)
			{
				var breakNode = xmlDocument.CreateElement("if", xmlDocument.DocumentElement.NamespaceURI);
				breakNode.SetAttribute("source", "Break");
				blockNode.AppendChild(breakNode);
			}
		}

		private string GetNextStepName(SequenceStep[] sequence, int startIndex = 0)
		{
			for (int stepIndex = startIndex; stepIndex < sequence.Length; stepIndex++)
			{
				if (sequence[stepIndex] is PatternSequenceStep)
					return "Step" + ((PatternSequenceStep)sequence[stepIndex]).OriginalStepNumber;

				if (sequence[stepIndex] is LoopSequenceStep)
				{
					string nextStep = GetNextStepName(((LoopSequenceStep)sequence[stepIndex]).SubSequence);
					if (nextStep != "")
						return nextStep;
				}

			}
			return "";
		}

		private void UpdateM8000Params(ref M8000Params m8000Params, MacroDescription macroDescription)
        {
            if (macroDescription.MacroName == "SetM8000Param")
            {
                foreach (MacroArgumentDescription arg in macroDescription.Arguments)
                {
                    bool newValue = arg.ArgumentValue == "true";
                    switch (arg.ArgumentName)
                    {
                        case "Mask":
                            m8000Params.Mask = newValue;
                            break;
                        case "Squelch":
                            m8000Params.Squelch = newValue;
                            break;
                        case "ResetScrambler":
                            m8000Params.ResetScrambler = newValue;
                            break;
                        case "PauseScrambler":
                            m8000Params.PauseScrambler = newValue;
                            break;
                        case "BypassScrambler":
                            m8000Params.BypassScrambler = newValue;
                            break;
                        case "BypassByte0Scrambler":
                            m8000Params.BypassByte0Scrambler = newValue;
                            break;
                        case "DcBalancing":
                            m8000Params.DcBalancing = newValue;
                            break;
                        case "ResetDcBalance":
                            m8000Params.ResetDcBalance = newValue;
                            break;
                        case "SendScramblerState":
                            m8000Params.SendScramblerState = newValue;
                            break;
                        case "ResetParity":
                            m8000Params.ResetParity = newValue;
                            break;
                        case "PauseParity":
                            m8000Params.PauseParity = newValue;
                            break;
                        case "StartOfFrame":
                            m8000Params.StartOfFrame = newValue;
                            break;
                        case "Default":
                            m8000Params = new M8000Params();
                            break;
						case "Default0":
		                    m8000Params = new M8000Params();
		                    m8000Params.BypassScrambler = false;
		                    break;
						default:
                            throw new ArgumentException("Invalid argument for SetM8000Param(): \"" + arg.ArgumentName + "\"");
                    }
                }
            }
            else
                throw new Exception("Invalid macro in M8000 data block: \"" + macroDescription.MacroName + "\"");

        }
        
        private string ProcessFilenameFormatString(string formatString, string blockName, string channelIdentifier, int? index, PatternEncodingE encoding)
        {
            string indexString = "";
            if (index != null)
                indexString = index.ToString();

            string encodingString = encoding.ToString();

			const string pattern1 = "(?<!\\$)\\$N";
			const string pattern2 = "(?<!\\$)\\$C";
            const string pattern3 = "(?<!\\$)\\$I";
            const string pattern4 = "(?<!\\$)\\$E";
            const string pattern5 = "\\$\\$";

            formatString = Regex.Replace(formatString, pattern1, blockName, RegexOptions.None, Globals.DefaultRegexTimeout);
            formatString = Regex.Replace(formatString, pattern2, channelIdentifier, RegexOptions.None, Globals.DefaultRegexTimeout);
            formatString = Regex.Replace(formatString, pattern3, indexString, RegexOptions.None, Globals.DefaultRegexTimeout);
            formatString = Regex.Replace(formatString, pattern4, encodingString, RegexOptions.None, Globals.DefaultRegexTimeout);
            formatString = Regex.Replace(formatString, pattern5, "$", RegexOptions.None, Globals.DefaultRegexTimeout);

            return formatString;
        }

        private int? GetBlockNumber(PatternSequence sequence, PatternBlock block)
        {
            for (int i = 0; i < sequence.Blocks.Length; i++)
            {
                if (sequence.Blocks[i].Name == block.Name)
                    return i + 1;
            }
            return null;
        }

        /// <summary>
        /// Metadata added to the pattern data depending on encoding scheme
        /// </summary>
        public class M8000Params
        {
            /// <summary>
            /// "Masked pattern analyzer mode": Pattern with pattern generator bit masks and analyzer ignoring all bits. 
            /// And, the M8000 Analyzer detects "different symbol at this bit position" (earlier in the TSW) but not "pattern neither found nor not found"
            /// </summary>
            public bool Mask;
            /// <summary>
            /// gen.: send low or squelch symbol (e.g. squelch "blank" or K270.7 for K0x is transmitted, LSB is always sent = bit inversion possible) 
            /// </summary>
            public bool Squelch;
            /// <summary>
            /// gen.: reset scrambler some Idle symbols later than written to block
            /// anal.: reset descrambler
            /// </summary>
            public bool ResetScrambler;
            /// <summary>
            /// gen.: not supported -> put in an empty block (minding SATA transmitter {D, K, Drop} symbol time base)
            /// anal.: no effect on M8000 (but we could start the Analyzer this later)
            /// </summary>
            public bool PauseScrambler;
            /// <summary>
            /// gen.: activate dc-balancing block coding algorithm -> stop/start only possible with empty cycles
            /// anal.: no effect on M8000
            /// </summary>
            public bool BypassByte0Scrambler;
            /// <summary>
            /// gen.: activate dc-balancing block coding algorithm -> stop/start only possible with empty cycles
            /// anal.: no effect on M8000
            /// </summary>
            public bool DcBalancing;
            /// <summary>
            /// gen.: replaces the block symbol by the DC-Balancing implied IDL0 or IDL1 symbol
            /// anal.: no effect on M8000
            /// </summary>
            public bool ResetDcBalance;
            /// <summary>
            /// gen.: generate loopback symbol e.g. SKP or IDL1, the scrambler state 
            /// anal.: no effect on M8000
            /// </summary>
            public bool SendScramblerState;
            /// <summary>
            /// gen.: clear odd parity encoder
            /// anal.: clear odd parity decoder
            /// </summary>
            public bool ResetParity;
            /// <summary>
            /// gen.: generate an empty block 
            /// anal.: skip calculating odd parity for a symbol
            /// </summary>
            public bool PauseParity;
            /// <summary>
            /// gen.: transmit a start-of-frame symbol before the block and do not reset the odd encoder
            /// anal.: Wait for an extended sync head (SDS) before processing the first block. Effectively, this removes a 
            /// randomly inserted byte from the pattern sequence. Then, always reset the odd decoder before the first
            /// processed block.
            /// </summary>
            public bool StartOfFrame;
            /// <summary>
            /// gen.: bypass scrambling by _byte0/byte1 of 64b66b_ but not SATA
            /// anal.: turn off any descrambler symbol by symbol
            /// </summary>
            public bool BypassScrambler = true;
            public M8000Params() { }

            public M8000Params(M8000Params source)
            {
                Mask = source.Mask;
                Squelch = source.Squelch;
                ResetScrambler = source.ResetScrambler;
                PauseScrambler = source.PauseScrambler;
                BypassScrambler = source.BypassScrambler;
                BypassByte0Scrambler = source.BypassByte0Scrambler;
                DcBalancing = source.DcBalancing;
                ResetDcBalance = source.ResetDcBalance;
                SendScramblerState = source.SendScramblerState;
                ResetParity = source.ResetParity;
                PauseParity = source.PauseParity;
                StartOfFrame = source.StartOfFrame;
            }
        }
    }
}
