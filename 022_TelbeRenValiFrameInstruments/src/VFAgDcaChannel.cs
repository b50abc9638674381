/*
 * Holds the limits and settings for one instrument channel and derives usable amplitude limits
 * from them. A caller sets ModuleProductNumber and then calls Init. Init fills the voltage,
 * offset, range and frequency limits, plus a low-range and a high-range entry for each level spec,
 * chosen by that product number. Only five product numbers are recognized, and any other throws.
 * After Init, the level-spec getters pick array entry 0 or 1 from CurrentChannelBandwidth.
 * MinAmplitude and MaxAmplitude scale the stored limits by CurrentChannelAttenuation, so that
 * property must be assigned before either getter is read.
 */
using System;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public class VFAgDcaChannel : VFObject
	{
		public enum Type
		{
			Electrical = 0,
			Optical,
			UnknownChannel
		}
		/// <summary>
		/// Low maps to index 0 of the level-spec arrays; High, and any other value, maps to index
		/// 1.
		/// </summary>
		public enum ChannelBandwidthType
		{
			High = 0,
			Low
		}
		/// <summary>
		/// Init uses this only to name the channel in its failure message; the limits it chooses do
		/// not depend on it.
		/// </summary>
		public enum ChannelOrderInModule
		{
			First = 0,
			Second,
			Common
		}
		/// <summary>
		/// Is recommended to set <see cref="BandwidthThreshold"/> while initializing the channel.
		/// If not possible, you can set the <see cref="CanSetBandwidthThreshold"/> to false. In this case calculating
		/// of some parameters could not work properly.
		/// </summary>
        public bool CanSetBandwidthThreshold { get; set; } = true;
        /// <summary>
        /// Stays at -99 until Init sets it from the module's product number. An unrecognized
        /// product number throws before it is ever assigned.
        /// </summary>
        public double BandwidthThreshold { get; set; } = -99;

		/// <summary>
		/// Virtual with a -99 default; nothing in this class assigns it, so only callers or derived
		/// classes change it.
		/// </summary>
		public virtual double DeltaTemperatureToCalibration { get; set; } = -99;

		/// <summary>
		/// Each of these four arrays holds two specs: index 0 for the low bandwidth range and index
		/// 1 for the high one. Their entries stay null until Init fills them.
		/// </summary>
		private readonly VFValue[] m_levelSpecAbsolute = new VFValue[2];
		private readonly VFValue[] m_levelSpecRelativeToVerticalScale = new VFValue[2];
		private readonly VFValue[] m_levelSpecRelativeToOffset = new VFValue[2];
		private readonly VFValue[] m_levelSpecRelativeToTemperature = new VFValue[2];

		public VFAgDcaChannel()
		{
            
        }
        public string ModuleProductNumber { get; set; }
        public Type ChannelType { get; set; }
        /// <summary>
        /// Raw amplitude limits in volts, set by Init. MinAmplitude and MaxAmplitude scale them on
        /// every read instead of returning them directly.
        /// </summary>
        private VFValue m_minAmplitude;
        private VFValue m_maxAmplitude;
        private VFValue m_maxFrequency;
        public ChannelBandwidthType CurrentChannelBandwidth { get; set; }
        /// <summary>
        /// Both amplitude getters read this as a dB value. It has no default, so it must be
        /// assigned before either getter is used.
        /// </summary>
        public VFValue CurrentChannelAttenuation { get; set; } // dB
        public VFValue MinAmplitude
        {
            get
            {
                // Turns the dB attenuation into a voltage ratio, 10^(dB/20), and scales the stored
                // minimum. Example: with 8 mV from Init and 20 dB the ratio is 10, giving 80 mV
                // before the next step; at 0 dB the ratio is 1.
                double value = (double)m_minAmplitude.Value * Math.Pow(10, (double)CurrentChannelAttenuation.Value / 20);
                // Multiplies by 2.001, so the 80 mV example becomes 160.08 mV, and 8 mV at 0 dB
                // becomes 16.008 mV.
                value *= 2.001; //common amplitude double for each channel
                // A new VFValue is built on every read, so a later change to
                // CurrentChannelAttenuation shows up in the next result.
                return new VFValue("min. amplitude", value, m_minAmplitude.Unit, false) as VFValue;
            }
        }
        public VFValue MaxAmplitude
        {
            get
            {
                // Same dB-to-ratio scaling as MinAmplitude, but then divided by 1.001. For
                // example, 800 mV at 0 dB gives about 799.2 mV, and at 20 dB, 8 V becomes about
                // 7.992 V.
                double value = (double)m_maxAmplitude.Value * Math.Pow(10, (double)CurrentChannelAttenuation.Value / 20);
                value /= 1.001; //common amplitude double for each channel
                return new VFValue("max. amplitude", value, m_maxAmplitude.Unit, false) as VFValue;
            }
        }
        private VFValue m_verticalRange;
        private VFValue m_offset;
        /// <summary>
        /// Init fixes these at -500 mV and +500 mV for every module. They are assigned before the
        /// product-number check, so they exist even when Init then throws.
        /// </summary>
        public VFValue MinOffset { get; private set; }
        public VFValue MaxOffset { get; private set; }
		private VFValue m_verticalRangeAfterReset;


        public virtual VFValue MaxFrequency
		{
			get { return m_maxFrequency; }
		}
		/// <summary>
		/// The setter stores the value as given; nothing in this class compares it with any limit.
		/// </summary>
		public virtual VFValue VerticalRange
		{
			get
			{
				return m_verticalRange;
			}

			set
			{
				m_verticalRange = value;
			}
		}
		/// <summary>
		/// Stored as given; nothing here checks it against MinOffset or MaxOffset.
		/// </summary>
		public virtual VFValue Offset
		{
			get
			{
				return m_offset;
			}
			set
			{
				m_offset = value;
			}
		}
		/// <summary>
		/// Read-only; only Init sets it, to 80 mV, and Init also uses it as the starting
		/// VerticalRange.
		/// </summary>
		public virtual VFValue VerticalRangeAfterReset
		{
			get
			{
				return m_verticalRangeAfterReset;
			}
		}

		/// <summary>
		/// Returns the low-range entry when CurrentChannelBandwidth is Low and the high-range entry
		/// otherwise; both are null before Init. The three getters below choose their array entries
		/// the same way.
		/// </summary>
		public virtual VFValue LevelSpecAbsolute
		{
			get
			{
				if (CurrentChannelBandwidth == ChannelBandwidthType.Low)
				{
					return m_levelSpecAbsolute[0];
				}
				else
				{
					return m_levelSpecAbsolute[1];
				}
			}
		}

		public virtual VFValue LevelSpecRelativeToVerticalScale
		{
			get
			{
				if (CurrentChannelBandwidth == ChannelBandwidthType.Low)
				{
					return m_levelSpecRelativeToVerticalScale[0];
				}
				else
				{
					return m_levelSpecRelativeToVerticalScale[1];
				}
			}
		}

		public virtual VFValue LevelSpecRelativeToOffset
		{
			get
			{
				if (CurrentChannelBandwidth == ChannelBandwidthType.Low)
				{
					return m_levelSpecRelativeToOffset[0];
				}
				else
				{
					return m_levelSpecRelativeToOffset[1];
				}
			}
		}

		public virtual VFValue LevelSpecRelativeToTemperature
		{
			get
			{
				if (CurrentChannelBandwidth == ChannelBandwidthType.Low)
				{
					return m_levelSpecRelativeToTemperature[0];
				}
				else
				{
					return m_levelSpecRelativeToTemperature[1];
				}
			}
		}

		/// <summary>
		/// Wraps the serial number in a VFString that reads "Unknown" until a value is assigned.
		/// </summary>
		private readonly VFString m_serialNumber = new VFString("Serial Number", "Unknown");
		public virtual string SerialNumber
		{
			get
			{
				return m_serialNumber.Value;
			}
			set
			{
				m_serialNumber.Value = value;
			}
		}

        /// <summary>
        /// Resets the channel to its defaults and loads the limits for ModuleProductNumber, which
        /// must be set beforehand. The product number is compared exactly, so a difference in case
        /// or whitespace falls through to the exception. Calling Init again also overwrites
        /// VerticalRange and Offset with their reset values.
        /// </summary>
        public void Init(ChannelOrderInModule channelOrderInModule)
        {
            // ChannelType is reset to Electrical on every call, whatever the module.
            ChannelType = Type.Electrical;
            CanSetBandwidthThreshold = true;
            // These shared limits are assigned before the product-number branches, so an unknown
            // module still leaves them set when Init throws.
            m_minAmplitude = new VFValue("Min Amplitude", 8e-3, UnitType.Volt, false);
            m_maxAmplitude = new VFValue("Max Amplitude", 800e-3, UnitType.Volt, false);
            MinOffset = new VFValue("Min Offset", -500e-3, UnitType.Volt, false);
            MaxOffset = new VFValue("Max Offset", 500e-3, UnitType.Volt, false);
            m_verticalRangeAfterReset = new VFValue("Vertical Range After Reset", 8e-2, UnitType.Volt, false);
            // VerticalRange is constructed from the after-reset value, so a fresh Init starts the
            // channel at 80 mV.
            m_verticalRange = new VFValue(m_verticalRangeAfterReset);
            m_offset = new VFValue("Offset", 0, UnitType.Volt, false);
            // Each recognized product number sets the bandwidth threshold, the maximum frequency
            // and both entries of all four level specs. Index 0 is the low bandwidth range and
            // index 1 the high. Relative specs use UnitType.Percent and the absolute spec uses
            // volts.
            if (ModuleProductNumber == "83484A")
            {
                BandwidthThreshold = 26.5e9;
                
                m_maxFrequency = new VFValue("Max Frequency", 50E9, UnitType.Hertz, false);
				
				m_levelSpecAbsolute[0] = new VFValue("level spec absolute for low bandwidth range", 0.002, UnitType.Volt, false);
				m_levelSpecRelativeToVerticalScale[0] = new VFValue("level spec relative to vertical range for low bandwidth range", 0.4, UnitType.Percent, false);
				m_levelSpecRelativeToOffset[0] = new VFValue("level spec relative to offset for low bandwidth range", 1.2, UnitType.Percent, false);
				m_levelSpecRelativeToTemperature[0] = new VFValue("level spec relative to temperature for low bandwidth range", 2.0, UnitType.Percent, false);

				m_levelSpecAbsolute[1] = new VFValue("level spec absolute for high bandwidth range", 0.002, UnitType.Volt, false);
				m_levelSpecRelativeToVerticalScale[1] = new VFValue("level spec relative to vertical range for high bandwidth range", 0.4, UnitType.Percent, false);
				m_levelSpecRelativeToOffset[1] = new VFValue("level spec relative to offset for high bandwidth range", 2.0, UnitType.Percent, false);
				m_levelSpecRelativeToTemperature[1] = new VFValue("level spec relative to temperature for high bandwidth range", 2.0, UnitType.Percent, false);
			}
            else if (ModuleProductNumber == "86117A")
            {
                BandwidthThreshold = 30E9;

                m_maxFrequency = new VFValue("Max Frequency", 70E9, UnitType.Hertz, false);

                m_levelSpecAbsolute[0] = new VFValue("level spec absolute for low bandwidth range", 0.002, UnitType.Volt, false);
                m_levelSpecRelativeToVerticalScale[0] = new VFValue("level spec relative to vertical range for low bandwidth range", 0.4, UnitType.Percent, false);
                m_levelSpecRelativeToOffset[0] = new VFValue("level spec relative to offset for low bandwidth range", 1.2, UnitType.Percent, false);
                // In this branch and the three that follow, the temperature-related spec is 0
                // percent in both ranges.
                m_levelSpecRelativeToTemperature[0] = new VFValue("level spec relative to temperature for low bandwidth range", .0, UnitType.Percent, false);

                m_levelSpecAbsolute[1] = new VFValue("level spec absolute for high bandwidth range", 0.002, UnitType.Volt, false);
                m_levelSpecRelativeToVerticalScale[1] = new VFValue("level spec relative to vertical range for high bandwidth range", 0.4, UnitType.Percent, false);
                m_levelSpecRelativeToOffset[1] = new VFValue("level spec relative to offset for high bandwidth range", 2.0, UnitType.Percent, false);
                m_levelSpecRelativeToTemperature[1] = new VFValue("level spec relative to temperature for high bandwidth range", .0, UnitType.Percent, false);
            }
            else if (ModuleProductNumber == "86118A")
            {
                BandwidthThreshold = 50E9;
                
                m_maxFrequency = new VFValue("Max Frequency", 50E9, UnitType.Hertz, false);
				
				m_levelSpecAbsolute[0] = new VFValue("level spec absolute for low bandwidth range", 0.0015, UnitType.Volt, false);
				m_levelSpecRelativeToVerticalScale[0] = new VFValue("level spec relative to vertical range for low bandwidth range", 0.4, UnitType.Percent, false);
				m_levelSpecRelativeToOffset[0] = new VFValue("level spec relative to offset for low bandwidth range", 1.0, UnitType.Percent, false);
				m_levelSpecRelativeToTemperature[0] = new VFValue("level spec relative to temperature for low bandwidth range", .0, UnitType.Percent, false);

				m_levelSpecAbsolute[1] = new VFValue("level spec absolute for high bandwidth range", 0.0015, UnitType.Volt, false);
				m_levelSpecRelativeToVerticalScale[1] = new VFValue("level spec relative to vertical range for high bandwidth range", 0.4, UnitType.Percent, false);
				m_levelSpecRelativeToOffset[1] = new VFValue("level spec relative to offset for high bandwidth range", 3.0, UnitType.Percent, false);
				m_levelSpecRelativeToTemperature[1] = new VFValue("level spec relative to temperature for high bandwidth range", .0, UnitType.Percent, false);
			}
			else if (ModuleProductNumber == "54753A")
			{
                BandwidthThreshold = 18E9;

                m_maxFrequency = new VFValue("Max Frequency", 18E9, UnitType.Hertz, false);
			
				m_levelSpecAbsolute[0] = new VFValue("level spec absolute for low bandwidth range", 0.0015, UnitType.Volt, false);
				m_levelSpecRelativeToVerticalScale[0] = new VFValue("level spec relative to vertical range for low bandwidth range", 0.4, UnitType.Percent, false);
				m_levelSpecRelativeToOffset[0] = new VFValue("level spec relative to offset for low bandwidth range", 1.0, UnitType.Percent, false);
				m_levelSpecRelativeToTemperature[0] = new VFValue("level spec relative to temperature for low bandwidth range", .0, UnitType.Percent, false);

				m_levelSpecAbsolute[1] = new VFValue("level spec absolute for high bandwidth range", 0.0015, UnitType.Volt, false);
				m_levelSpecRelativeToVerticalScale[1] = new VFValue("level spec relative to vertical range for high bandwidth range", 0.4, UnitType.Percent, false);
				m_levelSpecRelativeToOffset[1] = new VFValue("level spec relative to offset for high bandwidth range", 3.0, UnitType.Percent, false);
				m_levelSpecRelativeToTemperature[1] = new VFValue("level spec relative to temperature for high bandwidth range", .0, UnitType.Percent, false);
			}
			else if (ModuleProductNumber == "54751A")
			{
                BandwidthThreshold = 20E9;

                m_maxFrequency = new VFValue("Max Frequency", 18E9, UnitType.Hertz, false);
				
				m_levelSpecAbsolute[0] = new VFValue("level spec absolute for low bandwidth range", 0.0015, UnitType.Volt, false);
				m_levelSpecRelativeToVerticalScale[0] = new VFValue("level spec relative to vertical range for low bandwidth range", 0.4, UnitType.Percent, false);
				m_levelSpecRelativeToOffset[0] = new VFValue("level spec relative to offset for low bandwidth range", 1.0, UnitType.Percent, false);
				m_levelSpecRelativeToTemperature[0] = new VFValue("level spec relative to temperature for low bandwidth range", .0, UnitType.Percent, false);
				
				m_levelSpecAbsolute[1] = new VFValue("level spec absolute for high bandwidth range", 0.0015, UnitType.Volt, false);
				m_levelSpecRelativeToVerticalScale[1] = new VFValue("level spec relative to vertical range for high bandwidth range", 0.4, UnitType.Percent, false);
				m_levelSpecRelativeToOffset[1] = new VFValue("level spec relative to offset for high bandwidth range", 3.0, UnitType.Percent, false);
				m_levelSpecRelativeToTemperature[1] = new VFValue("level spec relative to temperature for high bandwidth range", .0, UnitType.Percent, false);
			}
            else
            {
                // channelOrderInModule appears only in this message. The throw leaves
                // BandwidthThreshold, MaxFrequency and the level specs as they were before the
                // call.
                throw new Exception(string.Format("Failed to initialize '{0}' channel of module '{1}', channel specific parameter of module not yet implemented", channelOrderInModule.ToString(), ModuleProductNumber));
            }
        }
    }
}
