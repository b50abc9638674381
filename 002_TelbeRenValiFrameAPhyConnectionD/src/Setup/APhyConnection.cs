using System;
using System.Collections.Generic;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Instruments;
using TelbeRen.ValiFrame.Base.Drawing;
using TelbeRen.ValiFrame.APhyPatternGenerator;

namespace TelbeRen.ValiFrame.APhyConnectionDiagrams.Setup
{
    /// <summary>
    /// Provides the connection setups of the APhy instrument system.
    /// </summary>
    public class APhyConnection : IVFConnectionProvider
    {
        private readonly SetupCreator m_SetupCreator;

        public APhyConnection(string instrumentFilesFolder)
        {
            m_SetupCreator = new SetupCreator(instrumentFilesFolder);
        }

        /// <inheritdoc />
        public VFConnectionSetup CreateConnectionSetup(string connection)
        {
            return m_SetupCreator.CreateConnectionSetup(SetupConfig.FromString(connection));
        }
    }

    /// <summary>
    /// Defines all the parameters relevant for the connection. This class also be used to store instances of <see cref="VFDrawingInstrument"/>
    /// </summary>
    public class SetupConfig
    {
        /// <summary>Gets or sets if this setup will play a single- or dual channel signal.</summary>
        public AwgChannelModeE ChannelMode { get; set; }

        /// <summary>Gets or sets if this setup will use port C or port D.</summary>
        public Port Port { get; set; }

        /// <summary>Gets or sets if this setup will be used for calibration.</summary>
        public bool Calibration { get; set; }

        /// <summary>Gets or sets if this setup will use an external clock.</summary>
        public bool HasExternalClock { get; set; }

        /// <summary>
        /// [Don't serialize] Dictionary that stores a series of <see cref="VFDrawingInstrument"/>.
        /// </summary>
        [NonSerialized]
        internal readonly Dictionary<string, VFDrawingInstrument> VFDrawingInstruments;

        /// <summary>
        /// [Don't serialize] Stores the drawing objects which would be added for the current config
        /// </summary>
        [NonSerialized]
        internal readonly VFDrawingObjectList m_DrawingObjects;

        /// <summary>
        /// Creates an instance of <see cref="SetupConfig"/> class.
        /// </summary>
        public SetupConfig() {
            VFDrawingInstruments = new Dictionary<string, VFDrawingInstrument>();
            m_DrawingObjects = new VFDrawingObjectList();
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            var other = (SetupConfig)obj;
            return ChannelMode == other.ChannelMode
                   && Port == other.Port
                   && Calibration == other.Calibration
                   && HasExternalClock == other.HasExternalClock;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            int hash = 41;

            hash = unchecked(hash * 59 + ChannelMode.GetHashCode());
            hash = unchecked(hash * 59 + Port.GetHashCode());
            hash = unchecked(hash * 59 + Calibration.GetHashCode());
            hash = unchecked(hash * 59 + HasExternalClock.GetHashCode());
            return hash;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return VFUtilities.XmlSerializeToString(this);
        }

        /// <summary>
        /// Deserialize the given string into an instance of <see cref="SetupConfig"/>.
        /// </summary>
        /// <param name="connectionName">The string to be de-serialized.</param>
        /// <exception cref="SerializationException">
        ///  Thrown if the string is not serialized properly.
        ///  <para>
        /// This may happen because the connection string was altered or because the deserialization failed.
        /// </para>
        /// </exception>
        public static SetupConfig FromString(string connectionName)
        {
            try
            {
                return VFUtilities.XmlDeserializeFromString<SetupConfig>(connectionName);
            }
            catch
            {
                throw new System.Runtime.Serialization.SerializationException(
                    "Connection name could not be de-serialized (probably because the connection string was altered).");
            }

        }

        /// <summary>
        /// Add <see cref="VFDrawingInstrument"/> to the connection for the given name.
        /// </summary>
        /// <param name="name"> Name of the drawing instrument to be assigned. </param>
        /// <param name="drawingInstrument"> Drawing instrument to be added.</param>
        /// <returns> A <see cref="SetupConfig"/> instance representing the configuration </returns>
        public SetupConfig AddVfDrawingInstrument(string name, VFDrawingInstrument drawingInstrument)
        {
            VFDrawingInstruments[name] = drawingInstrument;

            return this;
        }

        /// <summary>
        /// Returns the <see cref="VFDrawingInstrument"/> for the given <param name="name"></param>.
        /// </summary>
        /// <param name="name">Name of the <see cref="VFDrawingInstrument" /> </param>
        /// <typeparam name="T">VFDrawingInstrument</typeparam>
        /// <returns>The VFDrawingInstrument instance</returns>
        public T GetVFDrawingInstrument<T>(string name) where T : VFDrawingInstrument
        {
            return (T)VFDrawingInstruments[name];
        }
    }
}
