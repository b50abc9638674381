// Stand-in for the remote interface of the oscilloscope's automated test applications (a host program
// that can't be had here). It is not that framework: an application counts as running at an address once
// RemoteAteUtilities.Launch has put it there, as the scope does when it starts the application; the
// application runs the tests added to it with AddTest, keeps its configuration and project in memory and
// in a plain "name=value" project file, and tells the client that a run is complete through the event sink.
// Its switch matrix keeps the instruments it is connected to; a switch path is de-embedded (InfiniiSim or
// PrecisionProbe, on or off) where a set-up (SetUpPathDeEmbedding) made it so, and no other path is.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Keysight.DigitalTestApps.Framework.Remote.Advanced;
using Keysight.DigitalTestApps.Framework.Remote.Exceptions;

namespace Keysight.DigitalTestApps.Framework.Remote
{
    /// <summary>
    /// RemoteAteUtilities keeps a locked map from address to launched RemoteAte, and
    /// GetRemoteAteCustom hands out the one at options.IpAddress, or throws RemoteException when
    /// none was launched there. CreateAteEventSink attaches the sink that RunCustom raises its
    /// completion message through; the message reaches SimpleMessageEvent only when neither
    /// SuppressMessages nor SuppressSimpleMessages is set and RedirectMessagesToClient is on. Exit
    /// removes every address mapped to the application, so afterwards PingServer and the
    /// "Launched?" ARSL query report false and GetRemoteAteCustom throws. Launching again at an
    /// address replaces the earlier application there, with its tests, configuration and results.
    /// </summary>
    public enum CustomPromptAction { Abort, Ignore }

    public enum SwitchMatrixNormalizationMode { None, InfiniiSim, PrecisionProbe }

    public interface IRemoteAte
    {
        string ApplicationName { get; }
        Version ApplicationVersion { get; }
        bool Running { get; }
        int[] SelectedTests { get; set; }
        string StoreMode { get; set; }
        bool DebugMode { get; set; }
        bool SuppressMessages { get; set; }
        bool SuppressSimpleMessages { get; set; }
        bool SuppressDataInputMessages { get; set; }
        CustomPromptAction ConnectionPromptAction { get; set; }
        CustomPromptAction SignalCheckFailAction { get; set; }
        bool SwitchMatrixOn { get; set; }
        string ExecuteArsl(string command);
        void Run();
        void RunCustom(RunOptions options);
        void Stop();
        void Exit(bool discardUnsaved, bool force);
        void ClearAllResults();
        ResultContainer GetResults();
        ResultContainer GetResultsCustom(ResultOptions options);
        object GetAllOptions(string name);
        object GetCurrentOptions(string name);
        void SetConfig(string id, string value);
        string GetConfig(string id);
        void NewProject(bool discardUnsaved);
        void NewProjectCustom(NewProjectOptions options);
        void OpenProject(string fullPath);
        void OpenProjectCustom(OpenProjectOptions options);
        void SaveProject(string fullPath);
        void SaveProjectCustom(SaveProjectOptions options);
        FileStream GetRemoteFile(string fullPath);
        void SetInfiniiSimSettings(int channel, InfiniiSimOptions settings);
        void SwitchMatrixSelectModeAuto(string instrument);
        void SwitchMatrixConnectToInstrument(int number, string address);
        SwitchMatrixNormalizationMode SwitchMatrixGetPathNormMode(string port1, string port2);
        InfiniiSimOptions SwitchMatrixGetPathInfiniiSim(string port1, string port2);
        PrecisionProbeOptions SwitchMatrixGetPathPrecisionProbe(string port1, string port2);
    }

    public class GetRemoteAteOptions
    {
        public string IpAddress { get; set; }
        public long TimeoutInSeconds { get; set; }
        public bool UseCustomPort { get; set; }
        public bool CloseStartupMessageBoxes { get; set; }
    }

    public class RunOptions { public bool StopRunIfTestAborts { get; set; } }

    public class ResultOptions
    {
        public bool IncludeXmlData { get; set; }
        public int[] TestIds { get; set; }
    }

    public class NewProjectOptions
    {
        public bool DiscardUnsaved { get; set; }
        public bool PreserveAcqSetup { get; set; }
        public bool PreserveInfiniiSim { get; set; }
        public bool PreservePrecisionProbe { get; set; }
        public bool PreserveSwitchMatrix { get; set; }
    }

    public class OpenProjectOptions
    {
        public string FullPath { get; set; }
        public bool DiscardUnsaved { get; set; }
        public bool UseSavedTestSelection { get; set; }
    }

    public class SaveProjectOptions
    {
        public string BaseDirectory { get; set; }
        public string Name { get; set; }
        public bool OverwriteExisting { get; set; }
    }

    [Serializable]
    public class MeasurementResult
    {
        public int TestId { get; set; }
        public string ParameterName { get; set; }
        public double ActualValue { get; set; }
    }

    public class ResultContainer
    {
        public MeasurementResult[] ExtremeResults { get; set; }
        public string XmlResults { get; set; }
    }

    [Serializable]
    public class TestInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Reference { get; set; }
    }

    public class ConfigInfo
    {
        public string Variable { get; set; }
        public string Label { get; set; }
        public string[] Values { get; set; }
        public string Description { get; set; }
    }

    public class InfiniiSimOptions
    {
        public enum InfiniiSimState { Off, TwoPort, FourPort, FourPortOneChannel }

        public enum InfiniiSimPortExtraction { Ports_1_2, Ports_1_4, Ports_3_2, Ports_3_4, CommonMode, Differential }

        public enum InfiniiSimDelay { D0ps, D263ps, D364ps }

        public InfiniiSimState State { get; set; }
        public bool StateValid { get; set; }
        public InfiniiSimPortExtraction PortExtraction { get; set; }
        public string TransferFunctionFile { get; set; }
        public bool BandwidthLimitEnabled { get; set; }
        public double BandwidthLimit { get; set; }
        public double MaxTimeSpan { get; set; }
        public InfiniiSimDelay Delay { get; set; }
        public int ResponseCorrectionPercentage { get; set; }
    }

    public class PrecisionProbeOptions
    {
        public bool On { get; set; }
        public bool OnValid { get; set; }
    }

    public class MessageEventArgs : EventArgs
    {
        public string Message { get; set; } = "";
        public string Caption { get; set; } = "";
        public MessageBoxButtons Buttons { get; set; }
        public MessageBoxIcon Icon { get; set; }
        public MessageBoxDefaultButton DefaultButton { get; set; }
        public DialogResult Response { get; set; }
        public bool DataRequired { get; set; }
        public string Data { get; set; }
        public string Url { get; set; }
    }

    /// <summary> One application running on a scope, as the client reaches it. </summary>
    public class RemoteAte : IRemoteAte
    {
        private readonly List<TestInfo> m_Tests = new List<TestInfo>();
        private readonly Dictionary<int, KeyValuePair<string, Func<double>>> m_Measurements = new Dictionary<int, KeyValuePair<string, Func<double>>>();
        private readonly Dictionary<string, string> m_Configs = new Dictionary<string, string>();
        private readonly List<MeasurementResult> m_Results = new List<MeasurementResult>();
        private readonly Dictionary<int, InfiniiSimOptions> m_InfiniiSim = new Dictionary<int, InfiniiSimOptions>();
        private readonly Dictionary<int, string> m_SwitchMatrixInstruments = new Dictionary<int, string>();
        private readonly Dictionary<string, object> m_DeEmbeddedPaths = new Dictionary<string, object>();

        public RemoteAte(string applicationName, Version applicationVersion)
        {
            ApplicationName = applicationName;
            ApplicationVersion = applicationVersion;
        }

        internal AteEventSink EventSink { get; set; }
        public string ApplicationName { get; }
        public Version ApplicationVersion { get; }
        public bool Running { get; private set; }
        public int[] SelectedTests { get; set; } = new int[0];
        public string StoreMode { get; set; } = "All";
        public bool DebugMode { get; set; }
        public bool SuppressMessages { get; set; }
        public bool SuppressSimpleMessages { get; set; }
        public bool SuppressDataInputMessages { get; set; }
        public CustomPromptAction ConnectionPromptAction { get; set; }
        public CustomPromptAction SignalCheckFailAction { get; set; }
        public bool SwitchMatrixOn { get; set; }
        public IReadOnlyDictionary<int, InfiniiSimOptions> InfiniiSimSettings => m_InfiniiSim;

        /// <summary> Makes a test available: its run measures one value of the named parameter. </summary>
        public void AddTest(int id, string name, string parameterName, Func<double> measure)
        {
            m_Tests.Add(new TestInfo { ID = id, Name = name, Description = name, Reference = "" });
            m_Measurements[id] = new KeyValuePair<string, Func<double>>(parameterName, measure);
        }

        /// <summary>
        /// Only "Launched?" gets an answer in this stub, "True" or "False"; any other ARSL command
        /// gives an empty string, where the real application carries the command out and answers
        /// it.
        /// </summary>
        public string ExecuteArsl(string command)
        {
            return command == "Launched?" ? RemoteAteUtilities.IsLaunched(this).ToString() : "";
        }

        public void Run()
        {
            RunCustom(new RunOptions());
        }

        /// <summary> Runs the selected tests one after the other; the results of the run replace the earlier ones. </summary>
        public void RunCustom(RunOptions options)
        {
            var unknown = SelectedTests.Where(id => !m_Measurements.ContainsKey(id)).ToArray();
            if (unknown.Length > 0)
                throw new RemoteException("Test " + unknown[0] + " is not available in " + ApplicationName);
            Running = true;
            m_Results.Clear();
            foreach (int id in SelectedTests)
                m_Results.Add(new MeasurementResult { TestId = id, ParameterName = m_Measurements[id].Key, ActualValue = m_Measurements[id].Value() });
            Running = false;
            if (!SuppressMessages && !SuppressSimpleMessages)
                EventSink?.Raise(new MessageEventArgs { Message = "All selected tests complete.", Caption = ApplicationName, Buttons = MessageBoxButtons.OK });
        }

        public void Stop()
        {
            Running = false;
        }

        /// <summary>
        /// Both arguments are ignored here; the application is dropped from every address at once,
        /// unsaved project or not.
        /// </summary>
        public void Exit(bool discardUnsaved, bool force)
        {
            RemoteAteUtilities.Close(this);
        }

        public void ClearAllResults()
        {
            m_Results.Clear();
        }

        public ResultContainer GetResults()
        {
            return new ResultContainer { ExtremeResults = m_Results.ToArray() };
        }

        public ResultContainer GetResultsCustom(ResultOptions options)
        {
            var results = m_Results.Where(r => options.TestIds == null || options.TestIds.Contains(r.TestId)).ToArray();
            var xml = new StringBuilder("<Results>");
            foreach (var r in results)
                xml.AppendFormat("<Result TestId=\"{0}\" Parameter=\"{1}\" Value=\"{2:R}\" />", r.TestId, r.ParameterName, r.ActualValue);
            return new ResultContainer { ExtremeResults = results, XmlResults = options.IncludeXmlData ? xml.Append("</Results>").ToString() : null };
        }

        /// <summary> "ConfigsInfo" gives the configuration variables, "TestsInfo" the tests. </summary>
        public object GetAllOptions(string name)
        {
            if (name == "TestsInfo")
                return m_Tests.ToArray();
            return m_Configs.Select(c => new ConfigInfo { Variable = c.Key, Label = c.Key, Values = new[] { c.Value }, Description = "" }).ToArray();
        }

        public object GetCurrentOptions(string name)
        {
            return GetAllOptions(name);
        }

        public void SetConfig(string id, string value)
        {
            m_Configs[id] = value;
        }

        public string GetConfig(string id)
        {
            string value;
            if (!m_Configs.TryGetValue(id, out value))
                throw new RemoteException("Unknown config '" + id + "'");
            return value;
        }

        public void NewProject(bool discardUnsaved)
        {
            NewProjectCustom(new NewProjectOptions { DiscardUnsaved = discardUnsaved });
        }

        public void NewProjectCustom(NewProjectOptions options)
        {
            m_Configs.Clear();
            m_Results.Clear();
            if (!options.PreserveInfiniiSim)
                m_InfiniiSim.Clear();
            if (!options.PreserveSwitchMatrix)
                SwitchMatrixOn = false;
        }

        public void OpenProject(string fullPath)
        {
            OpenProjectCustom(new OpenProjectOptions { FullPath = fullPath });
        }

        /// <summary> A project file holds the configuration and the switch matrix state as "name=value" lines. </summary>
        public void OpenProjectCustom(OpenProjectOptions options)
        {
            m_Configs.Clear();
            foreach (string line in File.ReadAllLines(options.FullPath))
            {
                int split = line.IndexOf('=');
                if (line.StartsWith("SwitchMatrixOn="))
                    SwitchMatrixOn = bool.Parse(line.Substring(split + 1));
                else if (split > 0)
                    m_Configs[line.Substring(0, split)] = line.Substring(split + 1);
            }
        }

        public void SaveProject(string fullPath)
        {
            var lines = m_Configs.Select(c => c.Key + "=" + c.Value).ToList();
            lines.Add("SwitchMatrixOn=" + SwitchMatrixOn);
            File.WriteAllLines(fullPath, lines);
        }

        /// <summary> Saves to BaseDirectory\Name\Name.proj. </summary>
        public void SaveProjectCustom(SaveProjectOptions options)
        {
            string path = Path.Combine(options.BaseDirectory, options.Name, options.Name + ".proj");
            if (File.Exists(path) && !options.OverwriteExisting)
                throw new RemoteException("Project '" + path + "' exists already");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            SaveProject(path);
        }

        /// <summary>
        /// The path is opened on this machine, where the real interface reads the file from the
        /// scope's file system.
        /// </summary>
        public FileStream GetRemoteFile(string fullPath)
        {
            return File.OpenRead(fullPath);
        }

        public void SetInfiniiSimSettings(int channel, InfiniiSimOptions settings)
        {
            m_InfiniiSim[channel] = settings;
        }

        public void SwitchMatrixSelectModeAuto(string instrument)
        {
        }

        /// <summary> The instruments that the switch matrix was connected to, by their number. </summary>
        public IReadOnlyDictionary<int, string> SwitchMatrixInstruments => m_SwitchMatrixInstruments;

        public void SwitchMatrixConnectToInstrument(int number, string address)
        {
            m_SwitchMatrixInstruments[number] = address;
        }

        /// <summary> Set-up: the switch path from port1 to port2 is de-embedded with InfiniiSim. </summary>
        public void SetUpPathDeEmbedding(string port1, string port2, InfiniiSimOptions infiniiSim)
        {
            m_DeEmbeddedPaths[port1 + " to " + port2] = infiniiSim;
        }

        /// <summary> Set-up: the switch path from port1 to port2 is de-embedded with PrecisionProbe. </summary>
        public void SetUpPathDeEmbedding(string port1, string port2, PrecisionProbeOptions precisionProbe)
        {
            m_DeEmbeddedPaths[port1 + " to " + port2] = precisionProbe;
        }

        /// <summary> A path is de-embedded as a set-up made it; other paths are not. </summary>
        public SwitchMatrixNormalizationMode SwitchMatrixGetPathNormMode(string port1, string port2)
        {
            object deEmbedding = PathDeEmbedding(port1, port2);
            return deEmbedding is InfiniiSimOptions ? SwitchMatrixNormalizationMode.InfiniiSim
                : deEmbedding is PrecisionProbeOptions ? SwitchMatrixNormalizationMode.PrecisionProbe : SwitchMatrixNormalizationMode.None;
        }

        public InfiniiSimOptions SwitchMatrixGetPathInfiniiSim(string port1, string port2)
        {
            return PathDeEmbedding(port1, port2) as InfiniiSimOptions;
        }

        public PrecisionProbeOptions SwitchMatrixGetPathPrecisionProbe(string port1, string port2)
        {
            return PathDeEmbedding(port1, port2) as PrecisionProbeOptions;
        }

        // the de-embedding options that a set-up gave the path, or null
        private object PathDeEmbedding(string port1, string port2)
        {
            object deEmbedding;
            m_DeEmbeddedPaths.TryGetValue(port1 + " to " + port2, out deEmbedding);
            return deEmbedding;
        }
    }

    public static class RemoteAteUtilities
    {
        private static readonly Dictionary<string, RemoteAte> s_Launched = new Dictionary<string, RemoteAte>();

        /// <summary> What the scope does when it starts an application: from now on it answers at the address. </summary>
        public static RemoteAte Launch(string ipAddress, string applicationName, Version version)
        {
            lock (s_Launched)
                return s_Launched[ipAddress] = new RemoteAte(applicationName, version);
        }

        internal static bool IsLaunched(RemoteAte ate)
        {
            lock (s_Launched)
                return s_Launched.ContainsValue(ate);
        }

        internal static void Close(RemoteAte ate)
        {
            lock (s_Launched)
                foreach (var address in s_Launched.Where(a => a.Value == ate).Select(a => a.Key).ToList())
                    s_Launched.Remove(address);
        }

        public static IRemoteAte GetRemoteAteCustom(GetRemoteAteOptions options)
        {
            lock (s_Launched)
            {
                RemoteAte ate;
                if (!s_Launched.TryGetValue(options.IpAddress ?? "", out ate))
                    throw new RemoteException("No application answers at " + options.IpAddress);
                return ate;
            }
        }

        public static AteEventSink CreateAteEventSink(IRemoteAte remoteAte, object owner, string ipAddress, string name)
        {
            var ate = (RemoteAte)remoteAte;
            return ate.EventSink = new AteEventSink(ate);
        }
    }
}

namespace Keysight.DigitalTestApps.Framework.Remote.Advanced
{
    /// <summary> Receives the messages that the application would show on the scope. </summary>
    public class AteEventSink : IDisposable
    {
        private readonly RemoteAte m_Ate;

        internal AteEventSink(RemoteAte ate)
        {
            m_Ate = ate;
        }

        public event EventHandler<MessageEventArgs> SimpleMessageEvent;
        public event EventHandler<MessageEventArgs> DataInputMessageEvent;
        public bool RedirectMessagesToClient { get; set; }

        public bool PingServer(bool showError)
        {
            return RemoteAteUtilities.IsLaunched(m_Ate);
        }

        /// <summary>
        /// Only SimpleMessageEvent is ever raised in this stub, and only by RunCustom;
        /// DataInputMessageEvent never fires, so no data input prompt reaches the client.
        /// </summary>
        internal void Raise(MessageEventArgs args)
        {
            if (RedirectMessagesToClient)
                SimpleMessageEvent?.Invoke(m_Ate, args);
        }

        public void Dispose()
        {
            if (m_Ate.EventSink == this)
                m_Ate.EventSink = null;
        }
    }
}

namespace Keysight.DigitalTestApps.Framework.Remote.Exceptions
{
    public class RemoteException : Exception
    {
        public RemoteException(string message) : base(message)
        {
        }
    }

    public class TestCancelledException : RemoteException
    {
        public TestCancelledException(string message) : base(message)
        {
        }
    }
}
