/*
 * Exposes one capture measurement on the instrument as SCPI parameters and commands under
 * :PLUG:CCAP. The constructor reads the catalog of existing measurements and creates one named
 * Identifier only if the catalog does not already contain it, so constructing twice with the same
 * identifier does not create a second measurement. Each property builds its parameter or command
 * object anew on every access. Most pass Identifier so the call targets this measurement, while
 * List, DeleteMeasurement and InstanceIdentifier address the capture plugin as a whole.
 */
using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8000CaptureScpiChannel : M8000ScpiWrapperGroup
    {
        public M8000CaptureScpiChannel(CyroDex system, string identifier)
            : base(system, identifier)
        {
            // List.Get() returns a string, so Contains is a substring test on the whole catalog
            // text, not a match on a single entry.
            if (!List.Get().Contains(Identifier))
                InstanceIdentifier.Set(Identifier);
        }

        public IInstrumentParameter<string> List => new ScpiParameter<string>(System, ":PLUG:CCAP:CAT");
        public Action<string> DeleteMeasurement => ScpiCommand.Create<string>(System, ":PLUG:CCAP:DEL");
        /// <summary>
        /// Setting this parameter creates a measurement with the given name, which is how the
        /// constructor registers Identifier.
        /// </summary>
        public IInstrumentParameter<string> InstanceIdentifier => new ScpiParameter<string>(System, ":PLUG:CCAP:NEW");
        public IInstrumentParameter<string> AcquisitionLocation => new ScpiParameterWithIdentifier<string>(System, Identifier, ":PLUG:CCAP:ACQ:ALOC");
        public IInstrumentParameter<M8000CaptureModeE> AcquisitionSource => new ScpiParameterWithIdentifier<M8000CaptureModeE>(System, Identifier, ":PLUG:CCAP:ACQ:SOUR", M8000CaptureModeE.IMM);
        public IInstrumentParameterWithRange<int> AcquisitionDepth => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":PLUG:CCAP:ACQ:DEPT");
        public IInstrumentParameterWithRange<int> AcquisitionHoldoff => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":PLUG:CCAP:ACQ:HOLD");
        public IInstrumentParameter<M8000PatternCaptureSlopeE> AcquisitionSlope => new ScpiParameterWithIdentifier<M8000PatternCaptureSlopeE>(System, Identifier, ":PLUG:CCAP:ACQ:SLOP", M8000PatternCaptureSlopeE.POS);
        public Action Start => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":PLUG:CCAP:STAR");
        public Action Stop => ScpiCommandWithIdentifier.GetInstance(System, Identifier, ":PLUG:CCAP:STOP");
        public IInstrumentParameter<int> RunStatus => new ScpiParameterWithRangeAndIdentifier<int>(System, Identifier, ":PLUG:CCAP:RUN:STAT");
        public Action<string /*fileName*/, string /*directory*/, bool /*IncludeFileExtention*/> Save => ScpiCommandWithIdentifier.GetInstance<string, string, bool>(System, Identifier, ":PLUG:CCAP:SAVE");
        /// <summary>
        /// The fetch queries return raw string arrays; no parsing into numbers or enums happens
        /// here.
        /// </summary>
        public IInstrumentParameter<string[]> CapturedErrorRate => new ScpiParameterWithIdentifier<string[]>(System, Identifier, ":PLUG:CCAP:FETC:ERR:COUN");
        public IInstrumentParameter<string[]> CapturedDepth => new ScpiParameterWithIdentifier<string[]>(System, Identifier, ":PLUG:CCAP:FETC:PATT:DEPT");
        public IInstrumentParameter<string[]> CaptureStatus => new ScpiParameterWithIdentifier<string[]>(System, Identifier, ":PLUG:CCAP:FETC:RUN:STAT");
        public IInstrumentParameter<string[]> CaptureFirstError => new ScpiParameterWithIdentifier<string[]>(System, Identifier, ":PLUG:CCAP:FETC:PATT:ERR:SYMB:FIRS");
        public IInstrumentParameter<string[]> CaptureLastError => new ScpiParameterWithIdentifier<string[]>(System, Identifier, ":PLUG:CCAP:FETC:PATT:ERR:SYMB:LAST");
    }
}
