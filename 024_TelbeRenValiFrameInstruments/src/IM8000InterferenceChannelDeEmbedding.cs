/*
 * Describes an interference channel with de-embedding. It joins the amplifier output, coupling and
 * transaction contracts and names its M819xAModule. It also exposes de-embedding on/off flags, a
 * standard-cable flag, a profile name and ranged input and output port numbers.
 */
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000InterferenceChannelDeEmbedding : IM8000AmplifierOutChannel, IM8000AmplifierOutWithoutCouplingChannel, ITransaction, IM8000CouplingChannel
    {
        M819xAModule AwgModule { get; }

        IInstrumentParameter<bool> DeEmbeddingState { get; }

        IInstrumentParameter<bool> DeEmbeddingChannelState { get; }

        IInstrumentParameter<bool> DeEmbeddingStandardCable { get; }

        IInstrumentParameter<string> DeEmbeddingProfile { get; }

        IInstrumentParameterWithRange<int> DeEmbeddingInputPort { get; }

        IInstrumentParameterWithRange<int> DeEmbeddingOutputPort { get; }
    }
}
