/*
 * Exposes the clock-generator settings of one instrument channel as wrapper objects, so callers
 * read or write through them instead of sending SCPI text themselves. Each getter builds its
 * wrapper from three things: the system cast to VFVisaInstrument, the channel Identifier and a
 * bare command header. All getters except DetectClkMultiplierFrequency construct a new object with
 * new on each access; that one comes from ScpiCommandWithIdentifier.GetInstance. The class
 * declares no fields of its own, so nothing here enforces an order between calls.
 */
using System;
using TelbeRen.ValiFrame.VisaInstrument;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// M8045AClkGenScpiChannel derives from this class and adds nothing, so any header changed here
    /// also changes that type.
    /// </summary>
    public class M8000ClkGenScpiChannel : M8000ScpiWrapperGroup
    {
        /// <summary>
        /// Both arguments go straight to the base class, and the getters below read them back as
        /// System and Identifier.
        /// </summary>
        public M8000ClkGenScpiChannel(CyroDex system, string identifier)
            : base(system, identifier) { }

        public IInstrumentParameter<M8000ClockSourceE> Source
        {
            get
            {
                // The cast needs the base's System to be a VFVisaInstrument at run time; otherwise
                // each getter throws InvalidCastException. INTernal is the one trailing value
                // passed after the header, the same pattern the other enum and bool properties
                // follow.
                return new ScpiParameterWithIdentifier<M8000ClockSourceE>((VFVisaInstrument)System, Identifier, ":TRIG:SOUR", M8000ClockSourceE.INTernal);
            }
        }

        public IInstrumentParameterWithRange<double> Frequency
        {
            get
            {
                // This range wrapper gets no extra values after the header, unlike the enum and
                // bool properties above and below, which each pass one.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:FREQ");
            }
        }

        public IInstrumentParameter<RefClkFrequencyE> RefClockFrequency
        {
            get
            {
                return new ScpiParameterWithIdentifier<RefClkFrequencyE>((VFVisaInstrument)System, Identifier, ":TRIG:REF:FREQ", RefClkFrequencyE.REF100);
            }
        }

        public IInstrumentParameterWithRange<double> ClockMultiplierRefClockFrequency
        {
            get
            {
                // The frequency, divider and multiplier headers share the :TRIG:CMUL:FREQ prefix.
                // The divider and multiplier are typed int, while the frequency is double.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":TRIG:CMUL:FREQ");
            }
        }

        public IInstrumentParameterWithRange<int> ClockMultiplierFrequencyDivider
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<int>((VFVisaInstrument)System, Identifier, ":TRIG:CMUL:FREQ:DIV");
            }
        }

        public IInstrumentParameterWithRange<int> ClockMultiplierFrequencyMultiplier
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<int>((VFVisaInstrument)System, Identifier, ":TRIG:CMUL:FREQ:MULT");
            }
        }

        public IInstrumentParameter<M8000ClkMultLoopBandwidthE> ClockMultiplierLoopBandwidth
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000ClkMultLoopBandwidthE>((VFVisaInstrument)System, Identifier, ":TRIG:CMUL:LBW", M8000ClkMultLoopBandwidthE.BW100);
            }
        }


        public Action DetectClkMultiplierFrequency
        {
            get
            {
                // This is the only member obtained through GetInstance, and it is returned as an
                // Action for the caller to invoke rather than a parameter to read or set.
                return ScpiCommandWithIdentifier.GetInstance((VFVisaInstrument)System, Identifier, ":TRIG:CMUL:FREQ:DET");
            }
        }

        public IInstrumentParameter<bool> SscState
        {
            get
            {
                return new ScpiParameterWithIdentifier<bool>((VFVisaInstrument)System, Identifier, ":SOUR:SSCL:STAT", false);
            }
        }

        public IInstrumentParameterWithRange<double> SscDeviation
        {
            get
            {
                // The overall, downward and upward deviations are three separate headers, all
                // double range wrappers with no extra values. Nothing in this class keeps them
                // consistent with each other or with SscType.
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:SSCL:DEV");
            }
        }

        public IInstrumentParameterWithRange<double> SscDownDeviation
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:SSCL:DEV:DOWN");
            }
        }

        public IInstrumentParameterWithRange<double> SscUpDeviation
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:SSCL:DEV:UP");
            }
        }

        public IInstrumentParameterWithRange<double> SscFrequency
        {
            get
            {
                return new ScpiParameterWithRangeAndIdentifier<double>((VFVisaInstrument)System, Identifier, ":SOUR:SSCL:FREQ");
            }
        }


        public IInstrumentParameter<M8000SscTypeE> SscType
        {
            get
            {
                // DOWNspread here and TRIangular below are the trailing values for the two
                // spread-spectrum enum wrappers.
                return new ScpiParameterWithIdentifier<M8000SscTypeE>((VFVisaInstrument)System, Identifier, ":SOUR:SSCL:TYPE", M8000SscTypeE.DOWNspread);
            }
        }

        public IInstrumentParameter<M8000SscProfileE> SscProfile
        {
            get
            {
                return new ScpiParameterWithIdentifier<M8000SscProfileE>((VFVisaInstrument)System, Identifier, ":SOUR:SSCL:PROF", M8000SscProfileE.TRIangular);
            }
        }

        public IInstrumentParameter<string> SscArbitraryShape
        {
            get
            {
                // This is a string parameter whose trailing value is the verbatim path
                // Factory/Triangular.txt, passed to the wrapper as written.
                return new ScpiParameterWithIdentifier<string>((VFVisaInstrument)System, Identifier, ":SOUR:SSCL:SHAP", @"Factory/Triangular.txt");
            }
        }
    }
}
