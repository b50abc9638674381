using System;
using System.Collections.Generic;
using System.Linq;

using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    public class CyroDexChannel : VFVisaInstrumentChannel
    {
        #region Public ChannelSerialNumber

        /// <summary>
        /// Get the Channel Serial Number
        /// </summary>
        public string ChannelSerialNumber
        {
            get
            {
                return Module.GetChannelSerialNumber(Identifier);
            }
        }

        #endregion

        #region Constructor

        public CyroDexChannel(M8000Module module, string identifier): base(module.System, -1)
        {
            Module = module;
            Identifier = identifier;

            ModuleInformation = new Lazy<IEnumerable<M8000ModuleInformation>>(() => CombineModuleAndSubmoduleForChannel());
        }

        #endregion

        #region Public Methods

        public virtual void Connect()
        {
        }

        public override void Disconnect()
        {
        }

        public virtual void Preset()
        {
        }

        /// <summary>
        /// This function returns the current activation status of the specified option.
        /// </summary>
        /// <returns>The option's activation status; true if the option is installed and activated, false if not.</returns>
        public bool IsOptionInstalled(M8000OptionE option)
        {
            return this.Module.IsOptionInstalled(option);
        }

        #endregion

        #region Public Properties

        public new CyroDex System
        {
            get
            {
                return (CyroDex)this.m_Parent;
            }
        }

        #endregion

        #region Public Module Properties

        public M8000Module Module { get; }
        public string Identifier { get; }

        #endregion

        #region Public Identification Properties

        public override string Name
        {
            get
            {
                var identifier = System.RemoveModuleFromIdentifer(Identifier);
                return identifier;
            }

            set
            {
                base.Name = value;
            }
        }

        public override string Model
        {
            get
            {
                return CombineSubmoduleInformation(ModuleInformation.Value.Select(x => x.ProductNumber));
            }
        }

        public override string SerialNumber
        {
            get
            {
                return CombineSubmoduleInformation(ModuleInformation.Value.Select(x => x.SerialNumber));
            }
        }

        public override string Revision
        {
            get
            {
                return CombineSubmoduleInformation(ModuleInformation.Value.Select(x => x.SoftwareVersion));
            }
        }

        #endregion

        #region Private Properties

        private Lazy<IEnumerable<M8000ModuleInformation>> ModuleInformation { get; }

        #endregion

        #region Internal Methods

        /*
         * This function combines the module and submodule information of the channel.
         * e.g.: 2 submodules are inserted into M1
         * The combined list for serial nr is "1;2;3".
         */
        internal IEnumerable<M8000ModuleInformation> CombineModuleAndSubmoduleForChannel()
        {
            var module = Module.ModuleInformation;
            return module.Subcomponents.Where(subModule => subModule.Identifier == this.Identifier).Prepend(module);
        }

        #endregion

        #region Private Methods

        private string CombineSubmoduleInformation(IEnumerable<string> infos)
        {
            return CalDataInstrument.CombineModuleStrings(infos);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the current sequence block index
        /// </summary>
        /// <returns></returns>
        public int GetCurrentSequenceBlockNumber()
        {
            if (!Connected)
                return 1;

            return QueryInt("Current Sequence Block Number", string.Format(":DATA:SEQ:BLOC:IDEN? '{0}'", this.Identifier));
        }

        /// <summary>
        /// Only supported for sequence blocks configured with auto element switch.
        /// </summary>
        public bool CanRestartSequence => this.Module.BoundSequenceCanBeRestarted;

        /// <summary>
        /// Restarts running sequence. 
        /// Will only apply if sequence finished and EnableAutoRestart was configured.
        /// </summary>
        [Obsolete("Not actually obsolete, but dangerous. Using this can ruin the sequencer synchronization. If possible, restart on the sequence level, not the channel level.")]
        public void RestartSequence()
        {
            SendCommand(string.Format(":DATA:SEQ:REST:IDEN '{0}'", Identifier));
        }

        #endregion
    }
}
