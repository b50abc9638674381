/*
 * Exposes a module's multiplexer configuration through the ":CONF:MINT" header in two forms.
 */
using TelbeRen.ValiFrame.Visa;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Both members use Identifier plus ".MuxMode", so they address the same setting.
    /// </summary>
    internal class M8062AScpiModule :
        //
        // From M8000
        //
        M8000ScpiWrapperGroup
    {
        #region Constructors

        /// <inheritdoc/>
        public M8062AScpiModule(CyroDex system, string identifier)
            : base(system, identifier)
        {
        }

        #endregion

        /// <inheritdoc/>
        public IInstrumentParameter<M8000MuxModeE> MuxMode => new ScpiParameterWithIdentifier<M8000MuxModeE>(
            System, Identifier + ".MuxMode",
            ":CONF:MINT", M8000MuxModeE.NONe);

        /// <summary>
        /// MuxState reads the same header as MuxMode but as raw text, so the comma-separated value
        /// is not parsed into M8000MuxModeE.
        /// </summary>
        public IInstrumentParameter<string> MuxState => new ScpiParameterWithIdentifier<string>(
            System, Identifier + ".MuxMode",
            ":CONF:MINT", "NON,\"\",\"\"");
    }
}
