
/*
 * Extension methods that give an IM8000CdrCustomizable channel flat getters and setters for its
 * CDR settings, each one call forwarded to a parameter object on
 * channel.CdrCustomizableScpiChannel. No state is kept in this class and no method checks its
 * argument, so any range or mode validation is left to the parameter's own Set. Second-order
 * peaking is the only setting whose bounds are exposed here, through GetMin and GetMax.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public static class IM8000CdrCustomizableExtensions
    {
        /// <summary>
        /// Returns the lower bound reported by the peaking parameter's GetMin, not the current
        /// peaking value.
        /// </summary>
        public static double GetInputCdrPeakingMinimum(this IM8000CdrCustomizable channel)
        {
            return channel.CdrCustomizableScpiChannel.CdrSecondOrderPeaking.GetMin();
        }

        /// <summary>
        /// Returns the upper bound from GetMax; with the minimum it gives the range a caller can
        /// test a peaking value against.
        /// </summary>
        public static double GetInputCdrPeakingMaximum(this IM8000CdrCustomizable channel)
        {
            return channel.CdrCustomizableScpiChannel.CdrSecondOrderPeaking.GetMax();
        }

        /// <summary>
        /// The enum value goes through unchanged, and nothing here ties it to the first-order or
        /// second-order setters below, so callers choose which group to configure.
        /// </summary>
        public static void SetInputCdrLoopOrder(this IM8000CdrCustomizable channel, M8000CdrLoopOrderE cdrLoopOrder)
        {
            channel.CdrCustomizableScpiChannel.CdrLoopOrder.Set(cdrLoopOrder);
        }

        public static void SetInputCdrControl(this IM8000CdrCustomizable channel, M8000CdrControlE cdrControl)
        {
            channel.CdrCustomizableScpiChannel.CdrControl.Set(cdrControl);
        }

        /// <summary>
        /// Transition density and loop bandwidth each exist as separate first-order and
        /// second-order parameters; this setter and the next write only the first-order ones.
        /// </summary>
        public static void SetInputCdrFirstOrderTransitionDensity(this IM8000CdrCustomizable channel, double transitionDensity)
        {
            channel.CdrCustomizableScpiChannel.CdrFirstOrderTransitionTimeDensity.Set(transitionDensity);
        }

        public static void SetInputCdrFirstOrderLoopBandwidth(this IM8000CdrCustomizable channel, double loopbandWidth)
        {
            channel.CdrCustomizableScpiChannel.CdrFirstOrderLoopBandwidth.Set(loopbandWidth);
        }

        /// <summary>
        /// Second-order counterpart of the first-order density setter; it writes its own parameter
        /// object and no other.
        /// </summary>
        public static void SetInputCdrSecondOrderTransitionDensity(this IM8000CdrCustomizable channel, double transitionDensity)
        {
            channel.CdrCustomizableScpiChannel.CdrSecondOrderTransitionDensity.Set(transitionDensity);
        }

        public static void SetInputCdrSecondOrderLoopBandwidth(this IM8000CdrCustomizable channel, double loopBandwidth)
        {
            channel.CdrCustomizableScpiChannel.CdrSecondOrderLoopBandwidth.Set(loopBandwidth);
        }

        /// <summary>
        /// The parameter domain is an enum set apart from the second-order numeric values, and none
        /// of the setters checks one against the other.
        /// </summary>
        public static void SetInputCdrSecondOrderParameterDomain(this IM8000CdrCustomizable channel, M8000CdrParameterDomainE paramDomain)
        {
            channel.CdrCustomizableScpiChannel.CdrSecondOrderParameterDomain.Set(paramDomain);
        }

        /// <summary>
        /// Natural frequency and damping factor are passed through as given; unlike peaking, no
        /// bounds are read for them in this class.
        /// </summary>
        public static void SetInputCdrSecondOrderNaturalFrequency(this IM8000CdrCustomizable channel, double naturalFrequency)
        {
            channel.CdrCustomizableScpiChannel.CdrSecondOrderNaturalFrequency.Set(naturalFrequency);
        }

        public static void SetInputCdrSecondOrderDampingFactor(this IM8000CdrCustomizable channel, double dampingFactor)
        {
            channel.CdrCustomizableScpiChannel.CdrSecondOrderDampingFactor.Set(dampingFactor);
        }
    }
}
