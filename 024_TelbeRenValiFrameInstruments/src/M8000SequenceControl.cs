/*
 * Describes one routing from a control source signal to a sink output on location M1 or M2. ToXml
 * appends it as a "control" element to a sequence XML document.
 */
using System.Xml;

namespace TelbeRen.ValiFrame.Instruments
{
    public class M8000SequenceControl
    {
        public enum SequenceControlSourceE
        {
            Break,
            CtrlInA,
            CtrlInB,
            Error,
            LinkTrainingTrigger,
            SysInA,
            SysInB,
            Squelch
        }

        public enum SequenceControlTargetE
        {
            CtrlOutA
        }

        public enum SequenceControlTargetLocationE
        {
            M1,
            M2
        }

        private readonly SequenceControlTargetE m_Sink;
        private readonly SequenceControlSourceE m_Source;
        private readonly SequenceControlTargetLocationE m_SinkLocation;

        /// <summary>
        /// This form always uses M1 as the sink location.
        /// </summary>
        public M8000SequenceControl(SequenceControlTargetE sink, SequenceControlSourceE source)
            : this(sink, SequenceControlTargetLocationE.M1, source)
        {
        }

        public M8000SequenceControl(SequenceControlTargetE sink, SequenceControlTargetLocationE sinkLocation, SequenceControlSourceE source)
        {
            m_Sink = sink;
            m_SinkLocation = sinkLocation;
            m_Source = source;
        }

        public void ToXml(XmlDocument doc, XmlNode parentNode)
        {
            // The element takes the root element's namespace so it matches the rest of the
            // document, which means doc must already have a root element.
            XmlElement ctrlElement = doc.CreateElement("control", doc.DocumentElement.NamespaceURI);

            // Attribute values are the enum member names as written, for example "CtrlOutA", "M1"
            // and "Error".
            ctrlElement.SetAttribute("sink", m_Sink.ToString());
            ctrlElement.SetAttribute("sinkLocation", m_SinkLocation.ToString());
            ctrlElement.SetAttribute("source", m_Source.ToString());

            parentNode.AppendChild(ctrlElement);
        }
    }
}
