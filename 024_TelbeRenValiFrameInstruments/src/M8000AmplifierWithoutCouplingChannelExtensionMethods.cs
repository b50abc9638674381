
/*
 * Extension methods that read and write the level settings of an amplifier output channel without
 * coupling: amplitude, offset, termination voltage and output state, plus the bounds each numeric
 * value reports through GetMin and GetMax. Single-value methods forward one call to the matching
 * parameter on AmplifierWithoutCouplingChannel. The two SetLevels overloads wrap several Sets
 * between BeginTransaction and ExecuteTransaction, so that the values are gathered and sent
 * together rather than one by one.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    //============================================================================

    // Extensions

    //============================================================================

    public static class M8000AmplifierWithoutCouplingChannelExtensionMethods
    {
        //============================================================================

        public static void SetAmplitude(this IM8000AmplifierOutWithoutCouplingChannel channel, double amplitude)
        {
            ((IInstrumentParameter<double>)channel.AmplifierWithoutCouplingChannel.Amplitude).Set( amplitude );
        }

        /// <summary>
        /// Bounds come straight from the parameter's GetMax and GetMin, without the
        /// IInstrumentParameter&lt;double&gt; cast that the value Get and Set use; callers can test
        /// an amplitude against them before SetAmplitude.
        /// </summary>
        public static double GetMaxAmplitude(this IM8000AmplifierOutWithoutCouplingChannel channel)
        {
            return channel.AmplifierWithoutCouplingChannel.Amplitude.GetMax();
        }

        /// <summary>
        /// Lower amplitude bound, read the same way as the maximum.
        /// </summary>
        public static double GetMinAmplitude(this IM8000AmplifierOutWithoutCouplingChannel channel)
        {
            return channel.AmplifierWithoutCouplingChannel.Amplitude.GetMin();
        }

        /// <summary>
        /// Reads the value through the IInstrumentParameter&lt;double&gt; cast, matching the
        /// setter, so the double Get is the one called.
        /// </summary>
        public static double GetAmplitude(this IM8000AmplifierOutWithoutCouplingChannel channel)
        {
            return ((IInstrumentParameter<double>)channel.AmplifierWithoutCouplingChannel.Amplitude).Get();

        }

        //----------------------

        public static void SetOffset(this IM8000AmplifierOutWithoutCouplingChannel channel, double offset)
        {
            ((IInstrumentParameter<double>)channel.AmplifierWithoutCouplingChannel.Offset).Set(offset);
        }

        /// <summary>
        /// Same cast pattern as amplitude: the value goes through
        /// IInstrumentParameter&lt;double&gt; and the bounds through the parameter's own type.
        /// </summary>
        public static double GetOffset(this IM8000AmplifierOutWithoutCouplingChannel channel)
        {
            return ((IInstrumentParameter<double>)channel.AmplifierWithoutCouplingChannel.Offset).Get();
        }

        /// <summary>
        /// Upper offset bound for checking a value before SetOffset or SetLevels.
        /// </summary>
        public static double GetMaxOffset(this IM8000AmplifierOutWithoutCouplingChannel channel)
        {
            return channel.AmplifierWithoutCouplingChannel.Offset.GetMax();
        }

        /// <summary>
        /// Lower offset bound; together with the maximum it gives the range an offset should fall
        /// in.
        /// </summary>
        public static double GetMinOffset(this IM8000AmplifierOutWithoutCouplingChannel channel)
        {
            return channel.AmplifierWithoutCouplingChannel.Offset.GetMin();
        }

        //----------------------

        public static void SetOutput(this IM8000AmplifierOutWithoutCouplingChannel channel, bool enable)
        {
            // The output flag is a plain boolean parameter and is set without any cast.
            channel.AmplifierWithoutCouplingChannel.OutputState.Set(enable);
        }

        /// <summary>
        /// Reads the output flag back from the parameter; nothing is cached here.
        /// </summary>
        public static bool GetOutput(this IM8000AmplifierOutWithoutCouplingChannel channel)
        {
            return channel.AmplifierWithoutCouplingChannel.OutputState.Get();
        }

        //----------------------

        public static double GetTerminationVoltage(this IM8000AmplifierOutWithoutCouplingChannel channel)
        {
            // Termination voltage is the third level value; only the VFLevels overload of
            // SetLevels writes it together with the others.
            return ((IInstrumentParameter<double>)channel.AmplifierWithoutCouplingChannel.TerminationVoltage).Get();
        }

        /// <summary>
        /// Upper termination voltage bound.
        /// </summary>
        public static double GetMaxTerminationVoltage(this IM8000AmplifierOutWithoutCouplingChannel channel)
        {
            return channel.AmplifierWithoutCouplingChannel.TerminationVoltage.GetMax();
        }

        /// <summary>
        /// Lower termination voltage bound.
        /// </summary>
        public static double GetMinTerminationVoltage(this IM8000AmplifierOutWithoutCouplingChannel channel)
        {
            return channel.AmplifierWithoutCouplingChannel.TerminationVoltage.GetMin();
        }

        /// <summary>
        /// Writes the termination voltage alone, outside any transaction.
        /// </summary>
        public static void SetTerminationVoltage(this IM8000AmplifierOutWithoutCouplingChannel channel, double dcTermAmplitude)
        {
            ((IInstrumentParameter<double>)channel.AmplifierWithoutCouplingChannel.TerminationVoltage).Set(dcTermAmplitude);
        }


        /// <summary>
        /// Set the amplitude and offset of the amplifier.
        /// This uses a transaction to do this in a single SCPI write.
        /// </summary>
        /// <param name="amplitude"></param>
        /// <param name="offset"></param>
        public static void SetLevels(this IM8000AmplifierOutWithoutCouplingChannel channel, double amplitude, double offset)
        {
            // Opens the transaction that collects the offset and amplitude writes; here offset is
            // set before amplitude.
            channel.BeginTransaction();
            ((IInstrumentParameter<double>)channel.AmplifierWithoutCouplingChannel.Offset).Set(offset);
            ((IInstrumentParameter<double>)channel.AmplifierWithoutCouplingChannel.Amplitude).Set(amplitude);
            // Sends the collected writes. If either Set throws first, this call is not reached,
            // since no try/finally surrounds the pair.
            channel.ExecuteTransaction();
        }

        /// <summary>
        /// Set the amplitude, offset and DCTermAmplitude of the amplifier.
        /// This uses a transaction to do this in a single SCPI write.
        /// </summary>
        /// <param name="level"></param>
        public static void SetLevels(this IM8000AmplifierOutWithoutCouplingChannel channel, VFLevels level)
        {
            // Opens the transaction for three values taken from VFLevels, e.g.
            // OutDifferentialAmplitude 0.8, OutOffset 0.1 and TerminationVoltage 0 become three
            // Sets in amplitude, offset, termination order.
            channel.BeginTransaction();
            ((IInstrumentParameter<double>)channel.AmplifierWithoutCouplingChannel.Amplitude).Set(level.OutDifferentialAmplitude);
            ((IInstrumentParameter<double>)channel.AmplifierWithoutCouplingChannel.Offset).Set(level.OutOffset);
            ((IInstrumentParameter<double>)channel.AmplifierWithoutCouplingChannel.TerminationVoltage).Set(level.TerminationVoltage);
            // Sends all three values together; as in the two-value overload, an exception from any
            // Set leaves this call unreached.
            channel.ExecuteTransaction();
        }
    }
}
