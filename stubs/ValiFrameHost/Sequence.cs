// Stand-in for the sequence model of the ValiFrame test executive (a host program that is not in the first commit):
// a station loaded from a *Station.dll, its product with procedures, their results and the results' XML form. It holds
// only what the ValiFrame API calls, and what a station needs to give its product and procedures.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Data;

namespace TelbeRen.ValiFrame.Sequence
{
    /// <summary> A test station: the class in a *Station.dll that the executive creates. It gives the product and the connections. </summary>
    public abstract class VFStation : VFObject
    {
        private VFProduct m_Product;

        protected VFStation(string name) : base(name)
        {
        }

        public VFProduct Product => m_Product ?? (m_Product = CreateProduct());

        /// <summary> The connections of the instruments, by name. </summary>
        public Dictionary<string, VFConnectionSetup> Connections { get; } = new Dictionary<string, VFConnectionSetup>();

        /// <summary> The name of the connection that is set up now. </summary>
        public string ActiveConnection { get; set; } = "";

        public bool SuppressViewer { get; set; }
        public IVFGraphTableViewerFactory ViewerFactory { get; set; }

        public VFConnectionSetup GetConnection(string name)
        {
            return name != null && Connections.TryGetValue(name, out VFConnectionSetup setup) ? setup : null;
        }

        protected abstract VFProduct CreateProduct();
    }

    /// <summary> The product's own settings beside its properties. </summary>
    public class VFProductInfo
    {
        public Dictionary<string, VFObject> ProductProperties { get; } = new Dictionary<string, VFObject>();
    }

    /// <summary> What a station tests: its settings and its procedures. </summary>
    public class VFProduct : VFObject
    {
        public VFProduct(string name, IEnumerable<VFProcedure> procedures) : base(name)
        {
            Procedures = procedures.ToList();
            Properties = new VFObjectListForPropertyGrid(name);
        }

        public VFObjectListForPropertyGrid Properties { get; }
        public VFProductInfo ProductInfo { get; } = new VFProductInfo();
        public List<VFProcedure> Procedures { get; }

        /// <summary> Writes the results of the procedures that have one, in the Version 2 result XML. </summary>
        public void SaveResultsAsWorkbook(string path)
        {
            File.WriteAllText(path, new VFProcedureResultXmlConverter().ConvertProcedureResultsToXml(
                Procedures.Where(procedure => procedure.Result != null).Select(procedure => procedure.Result).ToArray()));
        }
    }

    /// <summary> Whether a node of the sequence tree is checked, and the node. </summary>
    public class VFTreeNodeState
    {
        public VFTreeNodeState(TreeNode node)
        {
            Node = node;
        }

        public TreeNode Node { get; }

        public bool Checked
        {
            get { return Node.Checked; }
            set { Node.Checked = value; }
        }
    }

    /// <summary> A part of the sequence: it sits in a parent and has a node in the sequence tree once one is shown. </summary>
    public abstract class VFSequenceTarget : VFObject
    {
        protected VFSequenceTarget(string name) : base(name)
        {
        }

        public VFSequenceTarget SequenceParent { get; set; }
        public VFTreeNodeState TreeNodeState { get; set; }
    }

    /// <summary> A result that a procedure gave before. </summary>
    public class VFResultHistory
    {
        private readonly List<VFProcedureResult> m_Results = new List<VFProcedureResult>();

        public void Add(VFProcedureResult result)
        {
            m_Results.Add(result);
        }

        /// <summary> The earliest result; false where there is none. </summary>
        public bool GetFirst(out object result)
        {
            result = m_Results.FirstOrDefault();
            return result != null;
        }
    }

    /// <summary> One test of the product: its settings, the connection it needs, and what it measures. </summary>
    public abstract class VFProcedure : VFSequenceTarget
    {
        protected VFProcedure(int procedureId, string name, string connectionName) : base(name)
        {
            ProcedureID = procedureId;
            ConnectionName = connectionName;
        }

        public int ProcedureID { get; }
        public string ConnectionName { get; }
        public List<VFObject> Properties { get; } = new List<VFObject>();
        public List<VFObject> RelatedProperties { get; } = new List<VFObject>();
        public VFProcedureResult Result { get; private set; }
        public VFResultHistory ResultHistory { get; } = new VFResultHistory();

        /// <summary> Whether the procedure runs without its instruments. </summary>
        public bool Offline { get; set; }

        public string NameWithoutSpecialCharacters => new string(Name.Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray());

        public VFObject[] GetRelatedProperties() => RelatedProperties.ToArray();

        public string GetConnectionName() => ConnectionName;

        /// <summary> Runs the procedure; an exception ends it with the result "Error". </summary>
        public void Run()
        {
            if (Result != null)
                ResultHistory.Add(Result);
            var result = new VFProcedureResult(this);
            Result = result;
            try
            {
                result.Passed = Execute(result);
            }
            catch (Exception ex)
            {
                result.Error = ex.Message;
            }
            result.Duration = DateTime.Now - result.StartTime;
        }

        /// <summary> Writes the result in the Version 2 result XML. </summary>
        public void SaveToWorksheet(string path)
        {
            File.WriteAllText(path, new VFProcedureResultXmlConverter().ConvertProcedureResultToXml(Result));
        }

        /// <summary> Measures, adds the values to the result, and tells whether the product passed. </summary>
        protected abstract bool Execute(VFProcedureResult result);
    }

    /// <summary> What a run of a procedure gave: its values and whether they passed. </summary>
    public class VFProcedureResult
    {
        public VFProcedureResult(VFProcedure procedure)
        {
            ProcedureID = procedure.ProcedureID;
            ProcedureName = procedure.Name;
        }

        public int ProcedureID { get; }
        public string ProcedureName { get; }
        public DateTime StartTime { get; } = DateTime.Now;
        public TimeSpan Duration { get; set; }
        public bool Passed { get; set; }

        /// <summary> Why the procedure ended early; null where it ran through. </summary>
        public string Error { get; set; }

        public List<VFObject> Values { get; } = new List<VFObject>();

        public string Status => Error != null ? "Error" : Passed ? "Passed" : "Failed";
    }

    /// <summary>
    /// The XML form of results. Version 2 gives each value with name and value attributes; Version 1 (for clients of
    /// earlier versions) gives the values as element text, with name attributes only.
    /// </summary>
    public class VFProcedureResultXmlConverter
    {
        public string ConvertProcedureResultToXml(VFProcedureResult result)
        {
            return ToElement(result).ToString();
        }

        public string ConvertProcedureResultsToXml(VFProcedureResult[] results)
        {
            return new XElement("ProcedureResults", results.Select(ToElement)).ToString();
        }

        public string ConvertToVersion1ResultXml(string xml)
        {
            XElement root = XElement.Parse(xml);
            foreach (XElement element in root.DescendantsAndSelf().Where(element => element.Attribute("Value") != null).ToList())
            {
                element.Value = element.Attribute("Value").Value;
                element.Attribute("Value").Remove();
            }
            return root.ToString();
        }

        private static XElement ToElement(VFProcedureResult result)
        {
            return new XElement("ProcedureResult",
                new XAttribute("ProcedureID", result.ProcedureID),
                new XAttribute("Name", result.ProcedureName),
                new XAttribute("Status", result.Status),
                new XAttribute("StartTime", result.StartTime.ToString("s", CultureInfo.InvariantCulture)),
                new XAttribute("Duration", result.Duration.TotalSeconds.ToString(CultureInfo.InvariantCulture)),
                result.Error != null ? new XElement("Error", result.Error) : null,
                result.Values.Select(value => new XElement("Value", new XAttribute("Name", value.Name), new XAttribute("Value", value.ToString()))));
        }
    }

    /// <summary> Runs the procedures one after another; CurrentProcedure is the one that runs or ran last. </summary>
    public class VFSequencer
    {
        public VFProcedure CurrentProcedure { get; internal set; }
    }
}
