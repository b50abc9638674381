// Stand-in for the ValiFrame test executive (a host program that is not in the first commit): it loads the station
// from a *Station.dll, configures its product, saves and loads the settings, and runs the checked procedures one after
// another on a thread of its own, telling its status as it goes and asking the user, through the dialog manager, to
// change the connection where a procedure needs another one. It holds only what the ValiFrame API calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.Sequence;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary> Where the executive finds its components and stations. </summary>
    public static class VFComponentLoader
    {
        /// <summary> The folder of the component DLLs; null for the folder of the executive itself. </summary>
        public static string DllFolder { get; set; }
    }
}

namespace TelbeRen.ValiFrame.UserInterface
{
    public enum ValiFrameStartParameterE
    {
        SuppressConfigurationDialog
    }

    /// <summary> Shows the procedures of a station as a checked tree. </summary>
    public class VFSequenceTreeView
    {
        public VFSequenceTreeView(TreeView treeView)
        {
            TreeView = treeView;
        }

        public TreeView TreeView { get; }
    }

    /// <summary> The test executive. </summary>
    public sealed class ValiFrame : IDisposable
    {
        private readonly object m_PauseLock = new object();
        private bool m_Paused;
        private volatile bool m_AbortRequested;

        private ValiFrame()
        {
        }

        public static ValiFrame Instance { get; } = new ValiFrame();

        /// <summary> Raised with each step of a run: "Running", "Procedure NAME Running", "Procedure NAME Complete", "Station NAME Complete", "Complete". </summary>
        public event EventHandler<string> StatusChanged;

        public string XmlSettingFilePath { get; set; } = "";

        /// <summary> The file name of the station to load, in VFComponentLoader.DllFolder. </summary>
        public string ExplicitStationDll { get; set; }

        public Dictionary<ValiFrameStartParameterE, bool> StartParameter { get; } = new Dictionary<ValiFrameStartParameterE, bool>();
        public VFStation Station { get; private set; }
        public VFProduct Product => Station?.Product;
        public VFSequencer Sequencer { get; } = new VFSequencer();
        public bool VirtualRun { get; private set; }

        /// <summary> Loads the station: the first class of the station DLL that is a VFStation. </summary>
        public void InitializeComponents()
        {
            string folder = VFComponentLoader.DllFolder ?? Path.GetDirectoryName(typeof(ValiFrame).Assembly.Location);
            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, ExplicitStationDll));
            Type stationType = assembly.GetTypes().FirstOrDefault(type => typeof(VFStation).IsAssignableFrom(type) && !type.IsAbstract)
                ?? throw new VFException("No station in " + ExplicitStationDll);
            Station = (VFStation)Activator.CreateInstance(stationType);
            if (File.Exists(XmlSettingFilePath))
                LoadConfigurationOrProjectFile(XmlSettingFilePath, Product);
        }

        /// <summary> Puts a checked node for each procedure into the tree. </summary>
        public void SetSequencTreeView(VFSequenceTreeView treeView, VFStation station)
        {
            treeView.TreeView.CheckBoxes = true;
            treeView.TreeView.Nodes.Clear();
            foreach (VFProcedure procedure in station.Product.Procedures)
            {
                var node = new TreeNode(procedure.Name) { Checked = true, Tag = procedure };
                treeView.TreeView.Nodes.Add(node);
                procedure.TreeNodeState = new VFTreeNodeState(node);
            }
        }

        public void StartVirtualRun()
        {
            VirtualRun = true;
        }

        public void EndVirtualRun()
        {
            VirtualRun = false;
        }

        public bool ConfigureProduct(VFProduct product)
        {
            return ConfigureProductWithoutDialog(product);
        }

        /// <summary> Saves the product's settings into the configuration file, where one is set. </summary>
        public bool ConfigureProductWithoutDialog(VFProduct product)
        {
            if (!string.IsNullOrEmpty(XmlSettingFilePath))
                SaveConfiguration(XmlSettingFilePath, product);
            return true;
        }

        /// <summary> Writes the product's settings as "name=value" lines. </summary>
        public void SaveConfiguration(string fileName, VFProduct product)
        {
            File.WriteAllLines(fileName, Settings(product, false).Select(setting => setting.Key + "=" + setting.Value));
        }

        /// <summary> Writes the product's settings and those of its procedures ("procedure.name=value"). </summary>
        public void SaveProjectFile(string fileName, VFProduct product)
        {
            File.WriteAllLines(fileName, Settings(product, true).Select(setting => setting.Key + "=" + setting.Value));
        }

        /// <summary> Takes back the settings of a configuration or project file; a setting it doesn't know is left out. </summary>
        public void LoadConfigurationOrProjectFile(string fileName, VFProduct product)
        {
            List<KeyValuePair<string, VFObject>> settings = Settings(product, true).ToList();
            foreach (string line in File.ReadAllLines(fileName))
            {
                int separator = line.IndexOf('=');
                if (separator < 0)
                    continue;
                string name = line.Substring(0, separator);
                settings.FirstOrDefault(setting => setting.Key == name).Value?.FromString(line.Substring(separator + 1));
            }
        }

        /// <summary> Runs the checked procedures on a thread of its own. </summary>
        public void Start()
        {
            m_AbortRequested = false;
            OnStatusChanged("Running");
            new Thread(RunSequence) { Name = "Sequencer", IsBackground = true }.Start();
        }

        public void Abort()
        {
            m_AbortRequested = true;
            PauseOff();
        }

        public void PauseOn()
        {
            lock (m_PauseLock)
                m_Paused = true;
        }

        public void PauseOff()
        {
            lock (m_PauseLock)
            {
                m_Paused = false;
                Monitor.PulseAll(m_PauseLock);
            }
        }

        public void Dispose()
        {
            Abort();
        }

        private void RunSequence()
        {
            foreach (VFProcedure procedure in Product.Procedures.Where(procedure => procedure.TreeNodeState == null || procedure.TreeNodeState.Checked).ToList())
            {
                lock (m_PauseLock)
                {
                    while (m_Paused)
                        Monitor.Wait(m_PauseLock);
                }
                if (m_AbortRequested || !SetUpConnection(procedure))
                    break;
                Sequencer.CurrentProcedure = procedure;
                VFLogger.Instance.ProcedureStartTime = DateTime.Now;
                OnStatusChanged("Procedure " + procedure.Name + " Running");
                procedure.Run();
                OnStatusChanged("Procedure " + procedure.Name + " Complete");
            }
            OnStatusChanged("Station " + Station.Name + " Complete");
            OnStatusChanged("Complete");
        }

        /// <summary> Asks the user to change to the connection that the procedure needs; false where the user gives up. </summary>
        private bool SetUpConnection(VFProcedure procedure)
        {
            VFConnectionSetup setup = Station.GetConnection(procedure.GetConnectionName());
            if (setup == null || procedure.GetConnectionName() == Station.ActiveConnection)
                return true;
            using (var dialog = new ConnectionSetupDialog(setup))
            {
                VFDialogManager.GetInstance().ShowDialog(this, dialog, true);
                if (dialog.DialogResult == DialogResult.Cancel || dialog.DialogResult == DialogResult.Abort)
                    return false;
            }
            Station.ActiveConnection = procedure.GetConnectionName();
            return true;
        }

        /// <summary> The product's settings by name, and with procedures, theirs by "procedure.name". </summary>
        private static IEnumerable<KeyValuePair<string, VFObject>> Settings(VFProduct product, bool withProcedures)
        {
            IEnumerable<KeyValuePair<string, VFObject>> settings = product.Properties.ToArray().Concat(product.ProductInfo.ProductProperties.Values)
                .Select(setting => new KeyValuePair<string, VFObject>(setting.Name, setting));
            return !withProcedures ? settings : settings.Concat(product.Procedures.SelectMany(procedure => procedure.Properties.Concat(procedure.RelatedProperties)
                .Select(setting => new KeyValuePair<string, VFObject>(procedure.Name + "." + setting.Name, setting))));
        }

        private void OnStatusChanged(string description)
        {
            StatusChanged?.Invoke(this, description);
        }
    }
}
