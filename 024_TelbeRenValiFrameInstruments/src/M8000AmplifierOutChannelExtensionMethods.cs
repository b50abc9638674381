/*
 * Extension methods that give any IM8000AmplifierOutChannel flat get and set calls for its output
 * settings. Each call is forwarded to the matching parameter object on channel.AmplifierChannel.
 * Scalar settings such as amplitude, offset and termination voltage also expose their GetMin and
 * GetMax limits, so a caller can bound a value before writing it. The SetLevels overloads write
 * several of these parameters in a fixed sequence. The VFLevels overload first maps the
 * framework's termination mode onto the instrument's termination model through a private helper.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public static class M8000AmplifierOutChannelExtensionMethods
    {
        public static M8000CouplingE GetCoupling(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.OutputCoupling.Get();
        }

        public static void SetCoupling(this IM8000AmplifierOutChannel channel, M8000CouplingE coupling)
        {
            channel.AmplifierChannel.OutputCoupling.Set(coupling);
        }

        public static M8000PolarityE GetPolarity(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.OutputPolarity.Get();
        }

        public static void SetPolarity(this IM8000AmplifierOutChannel channel, M8000PolarityE polarity)
        {
            channel.AmplifierChannel.OutputPolarity.Set(polarity);
        }

        /// <summary>
        /// Setter and the GetTerminationModel getter below act on the same TerminationModel
        /// parameter, which SetLevels(VFLevels) also writes.
        /// </summary>
        public static void SetOutputTerminationModel(this IM8000AmplifierOutChannel channel, M8000TerminationModelE model)
        {
            channel.AmplifierChannel.TerminationModel.Set(model);
        }

        public static M8000TerminationModelE GetTerminationModel(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.TerminationModel.Get();
        }

        public static void SetAmplitude(this IM8000AmplifierOutChannel channel, double amplitude)
        {
            channel.AmplifierChannel.Amplitude.Set(amplitude);
        }

        /// <summary>
        /// Upper limit of the Amplitude parameter; pair it with GetMinAmplitude to bound a value
        /// before SetAmplitude or SetLevels.
        /// </summary>
        public static double GetMaxAmplitude(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.Amplitude.GetMax();
        }

        public static double GetMinAmplitude(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.Amplitude.GetMin();
        }

        public static double GetAmplitude(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.Amplitude.Get();
        }

        public static void SetOffset(this IM8000AmplifierOutChannel channel, double offset)
        {
            channel.AmplifierChannel.Offset.Set(offset);
        }

        public static double GetOffset(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.Offset.Get();
        }

        public static double GetMaxOffset(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.Offset.GetMax();
        }

        public static double GetMinOffset(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.Offset.GetMin();
        }

        public static void SetOutput(this IM8000AmplifierOutChannel channel, bool enable)
        {
            channel.AmplifierChannel.OutputState.Set(enable);
        }

        public static bool GetOutput(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.OutputState.Get();
        }

        /// <summary>
        /// Reads the TerminationVoltage parameter, the same one written by the three-argument and
        /// VFLevels overloads of SetLevels.
        /// </summary>
        public static double GetTerminationVoltage(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.TerminationVoltage.Get();
        }

        public static double GetMaxTerminationVoltage(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.TerminationVoltage.GetMax();
        }

        public static double GetMinTerminationVoltage(this IM8000AmplifierOutChannel channel)
        {
            return channel.AmplifierChannel.TerminationVoltage.GetMin();
        }

        public static void SetTerminationVoltage(this IM8000AmplifierOutChannel channel, double dcTermAmplitude)
        {
            channel.AmplifierChannel.TerminationVoltage.Set(dcTermAmplitude);
        }

        /// <summary>
        /// Writes offset before amplitude, the reverse of the three-argument overload, and leaves
        /// the termination model and voltage as they are.
        /// </summary>
        public static void SetLevels(this IM8000AmplifierOutChannel channel, double amplitude, double offset)
        {
            channel.AmplifierChannel.Offset.Set(offset);
            channel.AmplifierChannel.Amplitude.Set(amplitude);
        }

        /// <summary>
        /// Writes amplitude, then offset, then termination voltage as three separate writes; if one
        /// of them throws, the writes before it have already been applied.
        /// </summary>
        public static void SetLevels(this IM8000AmplifierOutChannel channel, double amplitude, double offset, double termination)
        {
            channel.AmplifierChannel.Amplitude.Set(amplitude);
            channel.AmplifierChannel.Offset.Set(offset);
            channel.AmplifierChannel.TerminationVoltage.Set(termination);
        }

        /// <summary>
        /// The termination mode is converted before any write, so an unsupported mode such as
        /// IntoOpen throws NotSupportedException with nothing on the channel changed. Otherwise the
        /// writes go in this order: model, amplitude from OutDifferentialAmplitude, offset from
        /// OutOffset, then termination voltage.
        /// </summary>
        public static void SetLevels(this IM8000AmplifierOutChannel channel, VFLevels level)
        {
            M8000TerminationModelE terminationModel = GetM8000TerminationModelFromTerminationMode(level.TerminationMode);
            channel.AmplifierChannel.TerminationModel.Set(terminationModel);
            channel.AmplifierChannel.Amplitude.Set(level.OutDifferentialAmplitude);
            channel.AmplifierChannel.Offset.Set(level.OutOffset);
            channel.AmplifierChannel.TerminationVoltage.Set(level.TerminationVoltage);
        }

        /// <summary>
        /// Single maps to UNBalanced and Interleaved maps to BALanced; IntoOpen, and any value
        /// without its own case, throws NotSupportedException.
        /// </summary>
        private static M8000TerminationModelE GetM8000TerminationModelFromTerminationMode(TerminationModeE terminationMode)
        {
            switch (terminationMode)
            {
                case TerminationModeE.IntoOpen:
                    throw new NotSupportedException("Termination mode Into Open is not supported.");
                case TerminationModeE.Single:
                    return M8000TerminationModelE.UNBalanced;
                case TerminationModeE.Interleaved:
                    return M8000TerminationModelE.BALanced;
                default:
                    throw new NotSupportedException("Termination mode Into Open is not supported.");
            }            
        }
    }
}
