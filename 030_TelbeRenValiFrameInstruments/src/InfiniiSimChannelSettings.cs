using System.Collections.Generic;
using Keysight.DigitalTestApps.Framework.Remote;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Interfaces;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// The InfiniiSim de-embedding of one scope channel as the scope application applies it: the channel's
    /// own settings and the partner channel two channels away that shares a four-port setup with it.
    /// </summary>
    public class InfiniiSimChannelSettings
    {
        /// <summary> In the order of InfiniiSimOptions.InfiniiSimState. </summary>
        public enum StateE { Off, _2_Port, _4_Port, _4_Port_1_Channel }

        /// <summary> In the order of InfiniiSimOptions.InfiniiSimPortExtraction. </summary>
        public enum PortExtractionE { Ports_1_2, Ports_1_4, Ports_3_2, Ports_3_4, Common_Mode, Differential }

        private readonly VFDvdFramework m_Framework;

        public InfiniiSimChannelSettings(VFDvdFramework framework, int channelIndex)
        {
            m_Framework = framework;
            ChannelIndex = channelIndex;
            string prefix = "InfiniiSim channel " + (channelIndex + 1) + " ";
            State = new VFParameter<StateE>(prefix + "state", StateE.Off);
            PortExtraction = new VFParameter<PortExtractionE>(prefix + "port extraction", PortExtractionE.Differential);
            TransferFunctionFilePath = new VFString(prefix + "transfer function file", "");
            BandwidthLimitEnabled = new VFBoolean(prefix + "bandwidth limit enabled", false);
            BandwidthLimit = new VFParameter<double>(prefix + "bandwidth limit", 12e9);
            MaxTimeSpan = new VFParameter<double>(prefix + "max time span", 10e-9);
            Delay = new VFParameter<InfiniiSimOptions.InfiniiSimDelay>(prefix + "delay", InfiniiSimOptions.InfiniiSimDelay.D0ps);
            ResponseCorrectionPercentage = new VFInteger(prefix + "response correction", 0, 0, 100);
            foreach (VFParameter parameter in GetAllSettings())
                parameter.Category = "InfiniiSim";
        }

        /// <summary> 0 to 3 for scope channels 1 to 4. </summary>
        public int ChannelIndex { get; }
        public InfiniiSimChannelSettings LinkedChannel { get; private set; }
        public VFParameter<StateE> State { get; }
        public VFParameter<PortExtractionE> PortExtraction { get; }
        public VFString TransferFunctionFilePath { get; }
        public VFBoolean BandwidthLimitEnabled { get; }
        /// <summary> In Hz. </summary>
        public VFParameter<double> BandwidthLimit { get; }
        /// <summary> In seconds. </summary>
        public VFParameter<double> MaxTimeSpan { get; }
        public VFParameter<InfiniiSimOptions.InfiniiSimDelay> Delay { get; }
        public VFInteger ResponseCorrectionPercentage { get; }

        /// <summary> The channel that shares a four-port setup with this one. </summary>
        public void SetLinkedChannel(InfiniiSimChannelSettings linkedChannel)
        {
            LinkedChannel = linkedChannel;
        }

        /// <summary> Applies the settings to the scope channel through the application. </summary>
        public void Setup()
        {
            m_Framework.SetInfiniiSimSettings(ChannelIndex + 1, new InfiniiSimOptions
            {
                State = (InfiniiSimOptions.InfiniiSimState)State.Value,
                StateValid = true,
                PortExtraction = (InfiniiSimOptions.InfiniiSimPortExtraction)PortExtraction.Value,
                TransferFunctionFile = TransferFunctionFilePath.Value,
                BandwidthLimitEnabled = BandwidthLimitEnabled.Value,
                BandwidthLimit = BandwidthLimit.Value,
                MaxTimeSpan = MaxTimeSpan.Value,
                Delay = Delay.Value,
                ResponseCorrectionPercentage = ResponseCorrectionPercentage.Value
            });
        }

        public List<IVFParameter> GetAllSettings()
        {
            return new List<IVFParameter> { State, PortExtraction, TransferFunctionFilePath, BandwidthLimitEnabled, BandwidthLimit, MaxTimeSpan, Delay, ResponseCorrectionPercentage };
        }
    }
}
