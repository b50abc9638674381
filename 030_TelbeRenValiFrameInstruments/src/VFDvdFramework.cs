/*
 * Drives an automated test application on an oscilloscope through .NET Remoting, on top of the
 * VISA connection from the base class. ConnectSpecific opens the VISA link under a lock shared
 * with VFAgDso. It then gets a remote ATE proxy, and if the application is missing or is the wrong
 * one it launches it through scope menu commands. It also attaches an event sink so prompts from
 * the scope reach OnUserMessage. Most public members depend on that proxy (m_RemoteTester): they
 * run tests and read results, read and set configs, manage projects, and handle the switch matrix
 * and InfiniiSim de-embedding. m_TestIsRunning, guarded by m_LockObject, lets Abort stop only a
 * test that RunTest has started. Disconnect must undo the channel registration and waits until the
 * local callback ports are no longer listening, so a later connect can register them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Interfaces;
using TelbeRen.ValiFrame.Base.UserInteraction;
using TelbeRen.ValiFrame.Exceptions;
using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.UserInterface;
using TelbeRen.ValiFrame.VisaInstrument;
using Keysight.DigitalTestApps.Framework.Remote;
using Environment = System.Environment;

namespace TelbeRen.ValiFrame.Instruments
{
  public class VFDvdFramework : VFVisaInstrument
  {
    /// <summary>
    /// Local TCP port of the callback channel named ATECallbackTCP; Disconnect waits until nothing
    /// is listening on it any more.
    /// </summary>
    private const int ATECallbackTCPport = 9945;
    /// <summary>
    /// Local TCP port of the callback channel named AppCallbackTCP; Disconnect waits on it the same
    /// way.
    /// </summary>
    private const int AppCallbackTCPport = 9946;
    /// <summary>
    /// Receives prompts raised by the scope application and routes them to OnUserMessage; created
    /// in ConnectSpecific, disposed and cleared in Disconnect.
    /// </summary>
    private Keysight.DigitalTestApps.Framework.Remote.Advanced.AteEventSink m_EventSink;
    /// <summary>
    /// Remote proxy to the scope application; null means no usable connection, and most members
    /// then return early or return a placeholder value.
    /// </summary>
    private IRemoteAte m_RemoteTester;
    /// <summary>
    /// Nesting depth of StartVirtualRun/EndVirtualRun pairs; commands go to the scope only when it
    /// moves from 0 to 1 and from 1 back to 0.
    /// </summary>
    private int m_VirtualRunEnableCounter;
    private VFMeasurementStatSummary m_StatSummary;
    /// <summary>
    /// True while RunTest is between selecting and finishing a test; read by Abort under
    /// m_LockObject.
    /// </summary>
    private bool m_TestIsRunning;
    /// <summary>
    /// XML results fetched at the end of the last RunTest that got that far; returned by
    /// GetResultXml.
    /// </summary>
    private string m_XmlResult;
    private string m_CancelingMessage;
    /// <summary>
    /// Set when the address carries the NOCHECK prefix; IsCorrectAppRunning then accepts whatever
    /// application answers.
    /// </summary>
    private bool m_NoNameCheck;
    /// <summary>
    /// Host part of the VISA address, e.g. "TCPIP0::scope1::inst0::INSTR" gives "scope1"; used for
    /// the remoting connection and the event sink.
    /// </summary>
    private string m_IPAddress;
    /// <summary>
    /// Keeps ConfigureDotNetRemoting from registering the callback channels twice; Disconnect
    /// clears it after unregistering them.
    /// </summary>
    private bool m_ChannelsRegistered;
    /// <summary>
    /// True only while ConnectSpecific is trying to reach the application, so the delayed log
    /// thread stays silent once the attempt has ended.
    /// </summary>
    private bool m_WaitingForConnection;
    /// <summary>
    /// Description passed to the last RunTest; reused by RunTestRepeated and shown in the
    /// connection dialog.
    /// </summary>
    private string m_AdditionalDescription = "";
    /// <summary>
    /// Lowest firmware revision that supports the :SYSTem:MENU? query; as a Version, "5.50.0033"
    /// compares as major 5, minor 50, build 33.
    /// </summary>
    protected Version m_minScopeFirmwareVersionForGetAppName = new Version("5.50.0033");
    /// <summary>
    /// Guards m_TestIsRunning so that Abort reads the flag and calls Stop as one step.
    /// </summary>
    private readonly object m_LockObject = new object();

    /// <summary>
    /// VISA address given to ConnectToSwitch, reset to empty by DisconnectSwitch.
    /// </summary>
    public string SwitchAddress { get; private set; } = "";
    /// <summary>
    /// Base directory under which Tx switch calibration projects are saved and loaded, one
    /// subfolder per file name.
    /// </summary>
    public string TxSwitchCalPath { get; set; } = "C:\\TelbeRen\\ValiFrame\\Settings";

    /// <summary>
    /// Text that derived classes supply to find their application among the scope's menu entries
    /// when it must be launched.
    /// </summary>
    protected virtual string ApplicationNameForStartCommand => "";

    /// <summary>
    /// Application name the running remote application must report, compared case-insensitively,
    /// before an existing connection is kept.
    /// </summary>
    protected virtual string ApplicationNameExpectedRemoteResponse => "";

    /// <summary>
    /// Finds the launchable name by searching the Automated Test Apps menu first and the Unlicensed
    /// Apps menu second. The first entry containing the search text wins, and the result is
    /// trimmed. It throws if the firmware is older than m_minScopeFirmwareVersionForGetAppName or
    /// if neither menu contains a match.
    /// </summary>
    protected virtual string GetApplicationStartNameFromScope(string applicationSearchString)
    {
      if (new Version(m_Revision.Value) < m_minScopeFirmwareVersionForGetAppName)
        throw new VFInstrumentCommandNotSupportedException("Scope Firmware Version '" + m_minScopeFirmwareVersionForGetAppName + "' or higher is required for GetApplicationStartName!");
      string scopeMenuForString = SearchScopeMenuForString("Analyze\\Automated Test Apps", applicationSearchString);
      if (string.IsNullOrEmpty(scopeMenuForString))
        scopeMenuForString = SearchScopeMenuForString("Analyze\\Unlicensed Apps", applicationSearchString);
      if (string.IsNullOrEmpty(scopeMenuForString))
        throw new VFInstrumentCommandNotSupportedException("The Scope Application containing '" + applicationSearchString + "' could not be found on the Scope.");
      return scopeMenuForString.Trim();
    }

    /// <summary>
    /// Splits the comma-separated menu query response, dropping empty pieces, and returns the first
    /// piece containing searchText, or null when none does. For example, the response "Foo,  Bar
    /// Test App" searched with "Bar" returns "  Bar Test App", and the caller trims it.
    /// </summary>
    private string SearchScopeMenuForString(string menuText, string searchText)
    {
      List<string> list = new List<string>(QueryString(":SYStem:MENU? '" + menuText + "'").Split(new string[1]
      {
        ","
      }, StringSplitOptions.RemoveEmptyEntries));
      return list.Find((Predicate<string>) (x => x.Contains(searchText)));
    }

    public event EventHandler<MessageEventArgs> ScopeCompleteEventHandler;

    public event EventHandler<MessageEventArgs> ScopeAdditionalEventHandler;

    /// <summary>
    /// One settings object per scope channel, four in all, filled and paired in the constructor.
    /// </summary>
    public InfiniiSimChannelSettings[] InfiniiSimChannelSettings { get; } = new InfiniiSimChannelSettings[4];

    public VFDvdFramework(string name)
      : base(name)
    {
      // Connection checks for this instrument must run one after another rather than in parallel
      // with others.
      m_ConnectionCheckSequentialRequired = true;
      m_model.Value = "DVD Framework";
      ErrorQueryString = "SYST:ERR? STR";
      m_company.Value = "Keysight Technologies";
      InitializeInfiniiSimChannelSettings();
    }

    /// <summary>
    /// Creates every channel object before linking, because each link points to an index two ahead
    /// that must already exist. With four channels the modulo wraps the links to 0→2, 1→3, 2→0,
    /// 3→1.
    /// </summary>
    private void InitializeInfiniiSimChannelSettings()
    {
      int length = InfiniiSimChannelSettings.Length;
      for (int index = 0; index < length; ++index)
        InfiniiSimChannelSettings[index] = new InfiniiSimChannelSettings(this, index);
      for (int index = 0; index < length; ++index)
        InfiniiSimChannelSettings[index].SetLinkedChannel(InfiniiSimChannelSettings[(index + 2) % length]);
    }

    /// <summary>
    /// Reading this property tries a full reconnect when there is no proxy, so it can block and
    /// even launch the application; it is true only if a proxy exists afterwards.
    /// </summary>
    public bool IsRemoteTesterAvailable
    {
      get
      {
        if (m_RemoteTester == null)
          Connect(Address, TimeOut, true, true);
        return m_RemoteTester != null;
      }
    }

    /// <summary>
    /// Appends " Test" unless the name already ends in "Test", "Test App" or "Test Application",
    /// e.g. "Foo App" becomes "Foo App Test" while "Foo Test App" is unchanged. After launching it
    /// sleeps 7 s to give the application time to start before the remoting polls begin.
    /// </summary>
    private void StartApplication()
    {
      string name = GetApplicationStartNameFromScope(ApplicationNameForStartCommand);
      if (!name.EndsWith("Test") && !name.EndsWith("Test App") && !name.EndsWith("Test Application"))
        name += " Test";
      Log.Progress("Starting '" + name + "'");
      SendCommand(":SYSTEM:LAUNCH '" + name + "'");
      Thread.Sleep(7000);
    }

    /// <summary>
    /// Normalises the address and opens the VISA session under the shared connect lock. It then
    /// makes sure the right application is running, connects to it over remoting, and wires the
    /// event sink. Any failure after the VISA step marks the instrument as not connected and
    /// rethrows.
    /// </summary>
    protected override void ConnectSpecific(
      string address,
      TimeSpan timeOut,
      bool queryIdentity,
      bool performReset)
    {
      if (DoNotConnect)
        return;
      if (string.IsNullOrEmpty(address))
        throw new VFInstrumentConnectionException("Cannot connect to transmitter application on scope because no address was set.");
      // The NOCHECK prefix is stripped before the address is used and only switches off the
      // application name check.
      if (address.StartsWith("NOCHECK"))
      {
        address = address.Replace("NOCHECK", "");
        m_NoNameCheck = true;
      }
      // A bare host such as "scope1" becomes "TCPIP0::scope1::inst0::INSTR"; the prefix check
      // ignores case.
      if (!address.ToUpper().StartsWith("TCPIP"))
        address = "TCPIP0::" + address + "::inst0::INSTR";
      Address = address;
      // After splitting on "::", element 1 is the host in every TCPIP form, e.g.
      // "TCPIP0::scope1::inst0::INSTR" yields "scope1".
      m_IPAddress = Address.Split(new string[1]{ "::" }, StringSplitOptions.RemoveEmptyEntries)[1];
      m_timeOut.Value = timeOut;
      bool lockTaken = false;
      try
      {
        // The lock is static on VFAgDso, so this connection and scope connections made there never
        // overlap; waiting longer than timeOut throws instead.
        Monitor.TryEnter(VFAgDso.m_ConnectLocker, timeOut, ref lockTaken);
        if (!lockTaken)
          throw new TimeoutException("Scope Application: Timeout while waiting for scope connection lock.");
        base.ConnectSpecific(address, timeOut, queryIdentity, performReset);
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(VFAgDso.m_ConnectLocker);
      }
      m_company.Value = "Keysight Technologies";
      // A background thread logs a progress line if connecting is still underway after 10 s.
      Thread thread = new Thread(new ThreadStart(LogWaitForAppConnection));
      thread.Start();
      try
      {
        m_WaitingForConnection = true;
        // Three cases: no remoting answer leads to a launch; a running but different application
        // is exited and replaced; the expected application is kept as it is.
        if (!TryConnectDotNetRemoting())
        {
          m_RemoteTester = null;
          m_EventSink = null;
          StartApplication();
        }
        else if (!IsCorrectAppRunning())
        {
          m_RemoteTester.Exit(true, true);
          StartApplication();
        }
        // Polls until the application answers, with each attempt bounded by the 10 s remoting
        // timeout, and gives up once timeOut has passed since the launch.
        DateTime start = DateTime.Now;
        while (!TryConnectDotNetRemoting())
        {
          if (DateTime.Now - start > timeOut)
            throw new VFInstrumentConnectionException("Trying to connect to transmitter application on scope timed out.");
        }
        try
        {
          Log.Internal("Opening connection");
          // Signal check failures on the scope abort the test instead of waiting for someone at
          // the scope.
          m_RemoteTester.SignalCheckFailAction = CustomPromptAction.Abort;
          m_RemoteTester.ClearAllResults();
          m_StatSummary = new VFMeasurementStatSummary();
          m_Connected = true;
          // A sink that no longer reaches its server is disposed and cleared by Disconnect, so the
          // next step creates a fresh one.
          if (m_EventSink != null && !m_EventSink.PingServer(false))
            Disconnect();
          if (m_EventSink == null)
            m_EventSink = RemoteAteUtilities.CreateAteEventSink(m_RemoteTester, null, m_IPAddress, "");
          // Removing the handlers before adding them keeps OnUserMessage attached only once when
          // ConnectSpecific runs again on the same sink.
          m_EventSink.SimpleMessageEvent -= new EventHandler<MessageEventArgs>(OnUserMessage);
          m_EventSink.DataInputMessageEvent -= new EventHandler<MessageEventArgs>(OnUserMessage);
          m_EventSink.SimpleMessageEvent += new EventHandler<MessageEventArgs>(OnUserMessage);
          m_EventSink.DataInputMessageEvent += new EventHandler<MessageEventArgs>(OnUserMessage);
          // Prompts are sent to this client through the sink instead of being shown on the scope.
          m_EventSink.RedirectMessagesToClient = true;
          SuppressMessages(false);
        }
        catch (Exception ex)
        {
          // Any failure while wiring the session is replaced by one message that tells the user
          // how to start the application on the scope.
          throw new Exception("Could not open connection to the automated test application running on the scope. Make sure you have started this application on the scope, by clicking Analyze > Automated Test App > " + Name);
        }
        // Stops any run still in progress so later commands start from an idle application.
        if (m_RemoteTester.Running)
          m_RemoteTester.Stop();
      }
      catch
      {
        m_Connected = false;
        throw;
      }
      finally
      {
        m_WaitingForConnection = false;
      }
    }

    /// <summary>
    /// Runs on its own thread; it only logs when the connection attempt is still going after 10 s,
    /// which keeps quick connects quiet.
    /// </summary>
    private void LogWaitForAppConnection()
    {
      Thread.Sleep(10000);
      if (!m_WaitingForConnection)
        return;
      Log.Info("Trying to connect to '" + Name + "'");
    }

    /// <summary>
    /// Registers both callback channels once per connected state and sets the process-wide remoting
    /// application name only if none is set yet. Errors are logged and not thrown, so
    /// TryConnectDotNetRemoting still goes on to try the connection. AddressAlreadyInUse means the
    /// callback ports are already held, hence the one-connection message.
    /// </summary>
    private void ConfigureDotNetRemoting()
    {
      try
      {
        if (!m_ChannelsRegistered)
        {
          RegisterTcpChannel("ATECallbackTCP", 9945);
          RegisterTcpChannel("AppCallbackTCP", 9946);
          m_ChannelsRegistered = true;
        }
        if (!string.IsNullOrEmpty(RemotingConfiguration.ApplicationName))
          return;
        RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;
        RemotingConfiguration.ApplicationName = "ValiFrame";
      }
      catch (System.Net.Sockets.SocketException ex)
      {
        Log.Critical(ex);
        if (ex.SocketErrorCode == System.Net.Sockets.SocketError.AddressAlreadyInUse)
          Log.Critical("Only one connection to a scope application at " + m_address + " at the same time allowed.");
        else
          Log.Critical("Connection error to '" + m_address + "'.");
      }
      catch (Exception ex)
      {
        Log.Critical(ex);
        Log.Critical("Could not open connection to the automated test application running on the scope. Make sure you have started this application on the scope, by clicking Analyze > Automated Test App > [Your Application].");
      }
    }

    /// <summary>
    /// Removes any channel with the same name before registering, so re-registering after a partial
    /// disconnect does not fail on a duplicate name. TypeFilterLevel.Full is the level .NET
    /// Remoting requires to deserialize object references and delegates, which the event callbacks
    /// from the scope depend on.
    /// </summary>
    private void RegisterTcpChannel(string channelName, int port)
    {
      foreach (IChannel registeredChannel in ChannelServices.RegisteredChannels)
      {
        if (registeredChannel.ChannelName == channelName)
          ChannelServices.UnregisterChannel(registeredChannel);
      }
      BinaryServerFormatterSinkProvider serverSinkProvider = new BinaryServerFormatterSinkProvider();
      serverSinkProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;
      BinaryClientFormatterSinkProvider clientSinkProvider = new BinaryClientFormatterSinkProvider();
      ChannelServices.RegisterChannel(new System.Runtime.Remoting.Channels.Tcp.TcpChannel(new Hashtable(3)
      {
        {
          "name",
          channelName
        },
        {
          "port",
          port
        },
        {
          "machineName",
          Environment.MachineName
        }
      }, clientSinkProvider, serverSinkProvider), false);
    }

    private void UnregisterTcpChannel(string channelName)
    {
      foreach (IChannel registeredChannel in ChannelServices.RegisteredChannels)
      {
        if (registeredChannel.ChannelName == channelName)
          ChannelServices.UnregisterChannel(registeredChannel);
      }
    }

    /// <summary>
    /// Scans the active TCP listeners of the local machine for the port; any failure while reading
    /// them is turned into a general exception.
    /// </summary>
    public static bool PortInUse(int port)
    {
      try
      {
        bool inUse = false;
        foreach (System.Net.IPEndPoint activeTcpListener in IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners())
        {
          if (activeTcpListener.Port == port)
          {
            inUse = true;
            break;
          }
        }
        return inUse;
      }
      catch (Exception ex)
      {
        throw new Exception("Could not check for available ports");
      }
    }

    /// <summary>
    /// The counter is raised before the commands are sent, so it stays raised even when they fail
    /// and only a warning is logged. For example, Start, Start, End, End sends the start commands
    /// on the first call and VirtualRunEnded on the last.
    /// </summary>
    public void StartVirtualRun()
    {
      try
      {
        if (m_VirtualRunEnableCounter++ != 0)
          return;
        m_RemoteTester.ExecuteArsl("VirtualRunEnabled True");
        m_RemoteTester.ExecuteArsl("VirtualRunStarting");
      }
      catch (Exception ex)
      {
        Log.Warning("No Virtual Runs Available.");
      }
    }

    /// <summary>
    /// Lowers the counter first and sends VirtualRunEnded only when it reaches 0. A socket error
    /// drops the proxy and sink; other errors are ignored.
    /// </summary>
    public void EndVirtualRun()
    {
      --m_VirtualRunEnableCounter;
      try
      {
        if (m_VirtualRunEnableCounter != 0)
          return;
        m_RemoteTester.ExecuteArsl("VirtualRunEnded");
      }
      catch (System.Net.Sockets.SocketException ex)
      {
        m_RemoteTester = null;
        m_EventSink = null;
      }
      catch
      {
      }
    }

    /// <summary>
    /// Reuses the existing proxy only if the application answers "Launched?" with a parsable true;
    /// otherwise it builds a new proxy with a 10 s timeout on the default port. Any exception,
    /// including a non-boolean reply, leaves the proxy null and returns false, which
    /// ConnectSpecific treats as "application not running".
    /// </summary>
    protected virtual bool TryConnectDotNetRemoting()
    {
      ConfigureDotNetRemoting();
      try
      {
        if (m_RemoteTester != null && !bool.Parse(m_RemoteTester.ExecuteArsl("Launched?")))
          m_RemoteTester = null;
        if (m_RemoteTester == null)
        {
          GetRemoteAteOptions options = new GetRemoteAteOptions();
          options.IpAddress = m_IPAddress;
          options.TimeoutInSeconds = 10L;
          options.UseCustomPort = false;
          options.CloseStartupMessageBoxes = false;
          m_RemoteTester = RemoteAteUtilities.GetRemoteAteCustom(options);
          // Connection prompts from the new proxy abort by default; SuppressAllConnectionPrompts
          // can switch this to Ignore.
          m_RemoteTester.ConnectionPromptAction = CustomPromptAction.Abort;
        }
      }
      catch (Exception ex)
      {
        Log.Internal("No connection to the DVD Framework. This is expected when we try to connect to the scope app while it's not running.", ex);
        m_RemoteTester = null;
        return false;
      }
      return true;
    }

    /// <summary>
    /// With NOCHECK any application passes; otherwise the reported name must equal
    /// ApplicationNameExpectedRemoteResponse regardless of case.
    /// </summary>
    private bool IsCorrectAppRunning()
    {
      if (m_NoNameCheck)
        return true;
      return string.Equals(m_RemoteTester.ApplicationName, ApplicationNameExpectedRemoteResponse, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Closes the VISA side first, then detaches and disposes the sink and unregisters both
    /// callback channels. It then waits up to 30 s for ports 9945 and 9946 to stop listening so a
    /// reconnect can bind them. A socket error just drops the proxy and sink, and any other error
    /// is rethrown.
    /// </summary>
    public override void Disconnect()
    {
      base.Disconnect();
      if (DoNotConnect || m_EventSink == null || m_RemoteTester == null)
        return;
      try
      {
        m_EventSink.SimpleMessageEvent -= new EventHandler<MessageEventArgs>(OnUserMessage);
        m_EventSink.DataInputMessageEvent -= new EventHandler<MessageEventArgs>(OnUserMessage);
        m_EventSink.RedirectMessagesToClient = false;
        m_EventSink.Dispose();
        m_EventSink = null;
        UnregisterTcpChannel("ATECallbackTCP");
        UnregisterTcpChannel("AppCallbackTCP");
        m_ChannelsRegistered = false;
        DateTime now = DateTime.Now;
        TimeSpan timeSpan = TimeSpan.FromSeconds(30.0);
        do
        {
          if (DateTime.Now - now > timeSpan)
            throw new VFInstrumentConnectionException("Trying to unregister scope application channels timed out.");
        }
        while (PortInUse(9945) || PortInUse(9946));
      }
      catch (System.Net.Sockets.SocketException ex)
      {
        m_RemoteTester = null;
        m_EventSink = null;
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    /// <summary>
    /// Going through IsRemoteTesterAvailable may reconnect first. Stop is sent only while RunTest
    /// has a test in progress, and all errors are swallowed so aborting never throws.
    /// </summary>
    public void Abort()
    {
      try
      {
        if (!IsRemoteTesterAvailable)
          return;
        lock (m_LockObject)
        {
          if (m_RemoteTester == null || !m_TestIsRunning)
            return;
          m_RemoteTester.Stop();
        }
      }
      catch (Exception ex)
      {
      }
    }

    public void Start()
    {
      if (m_RemoteTester == null)
        return;
      m_RemoteTester.Run();
    }

    public void Stop()
    {
      if (m_RemoteTester == null)
        return;
      m_RemoteTester.Stop();
    }

    /// <summary>
    /// A socket error means the link is gone, so the proxy and sink are dropped and the next
    /// availability check reconnects.
    /// </summary>
    public void ClearAllResults()
    {
      if (m_RemoteTester == null)
        return;
      try
      {
        m_RemoteTester.ClearAllResults();
      }
      catch (System.Net.Sockets.SocketException ex)
      {
        m_RemoteTester = null;
        m_EventSink = null;
      }
    }

    /// <summary>
    /// Like IsRemoteTesterAvailable, this can trigger a reconnect; without a proxy afterwards it
    /// reports false.
    /// </summary>
    public bool Running
    {
      get
      {
        bool running;
        if (IsRemoteTesterAvailable)
        {
          running = m_RemoteTester.Running == true;
        }
        else
          running = false;
        return running;
      }
    }

    /// <summary>
    /// Reads false and ignores writes while there is no proxy.
    /// </summary>
    public bool SwitchMatrixOn
    {
      get
      {
        return m_RemoteTester != null && m_RemoteTester.SwitchMatrixOn;
      }
      set
      {
        if (m_RemoteTester == null)
          return;
        m_RemoteTester.SwitchMatrixOn = value;
      }
    }

    /// <summary>
    /// Unlike most members, this and the next two switch-matrix queries use the proxy directly and
    /// so need a live connection.
    /// </summary>
    public SwitchMatrixNormalizationMode SwitchMatrixGetPathNormMode(
      string port1,
      string port2)
    {
      return m_RemoteTester.SwitchMatrixGetPathNormMode(port1, port2);
    }

    public PrecisionProbeOptions SwitchMatrixGetPathPrecisionProbe(
      string port1,
      string port2)
    {
      return m_RemoteTester.SwitchMatrixGetPathPrecisionProbe(port1, port2);
    }

    public InfiniiSimOptions SwitchMatrixGetPathInfiniiSim(string port1, string port2)
    {
      return m_RemoteTester.SwitchMatrixGetPathInfiniiSim(port1, port2);
    }

    /// <summary>
    /// Sets the general, simple-message and data-input suppression flags together, so all prompt
    /// types are either delivered or held back.
    /// </summary>
    public void SuppressMessages(bool val)
    {
      if (m_RemoteTester == null)
        return;
      m_RemoteTester.SuppressMessages = val;
      m_RemoteTester.SuppressSimpleMessages = val;
      m_RemoteTester.SuppressDataInputMessages = val;
    }

    /// <summary>
    /// true makes connection prompts be ignored; false restores the abort behaviour set when the
    /// proxy is created.
    /// </summary>
    public void SuppressAllConnectionPrompts(bool val)
    {
      if (m_RemoteTester == null)
        return;
      m_RemoteTester.ConnectionPromptAction = val ? CustomPromptAction.Ignore : CustomPromptAction.Abort;
    }

    /// <summary>
    /// Tries to reconnect when there is no proxy and returns silently if that still fails. A socket
    /// error while setting clears the proxy and is rethrown; other errors are logged with the id
    /// and rethrown.
    /// </summary>
    public virtual void SetConfig(string id, string val)
    {
      if (!IsRemoteTesterAvailable)
        Connect(m_address.Value, m_timeOut.Value, true, true);
      if (!IsRemoteTesterAvailable)
        return;
      try
      {
        m_RemoteTester.SetConfig(id, val);
      }
      catch (System.Net.Sockets.SocketException ex)
      {
        Log.Critical(Name + ": connection error", ex);
        m_RemoteTester = null;
        throw ex;
      }
      catch (Exception ex)
      {
        Log.Critical(Name + ": Could not set config id '" + id, ex);
        throw;
      }
    }

    /// <summary>
    /// Returns "Not connected" without a proxy and an empty string if the query fails; it does not
    /// throw.
    /// </summary>
    public string GetConfig(string id)
    {
      try
      {
        return m_RemoteTester == null ? "Not connected" : m_RemoteTester.GetConfig(id);
      }
      catch
      {
        Log.Critical(Name + ": Could not get config with id '" + id + "'");
        return "";
      }
    }

    /// <summary>
    /// Produces one line per config, e.g. a variable with values a and b gives "Var; a, b, "
    /// followed by CRLF.
    /// </summary>
    public string GetAllConfigs()
    {
      if (m_RemoteTester == null)
        return "";
      ConfigInfo[] allOptions = (ConfigInfo[]) m_RemoteTester.GetAllOptions("ConfigsInfo");
      StringBuilder stringBuilder = new StringBuilder();
      foreach (ConfigInfo configInfo in allOptions)
      {
        stringBuilder.Append(configInfo.Variable + "; ");
        foreach (string str in configInfo.Values)
          stringBuilder.Append(str + ", ");
        stringBuilder.Append("\r\n");
      }
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Lists each test as ID, Name, Description and Reference lines followed by a blank line.
    /// </summary>
    public string GetAllTestInfos()
    {
      if (m_RemoteTester == null)
        return "";
      TestInfo[] currentOptions = (TestInfo[]) m_RemoteTester.GetCurrentOptions("TestsInfo");
      VFUtilities.XmlSerializeToString(currentOptions);
      StringBuilder stringBuilder = new StringBuilder();
      foreach (TestInfo testInfo in currentOptions)
      {
        stringBuilder.AppendLine(string.Format("ID: {0}", testInfo.ID));
        stringBuilder.AppendLine("Name: " + testInfo.Name);
        stringBuilder.AppendLine("Description: " + testInfo.Description);
        stringBuilder.AppendLine("Reference: " + testInfo.Reference);
        stringBuilder.AppendLine();
      }
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Without a proxy this falls back to "3.10" instead of querying the application.
    /// </summary>
    public string GetFrameworkVersion()
    {
      return m_RemoteTester == null ? "3.10" : m_RemoteTester.ApplicationVersion.ToString();
    }

    /// <summary>
    /// True only if the framework version is strictly higher. Version compares numerically, so
    /// "3.9" against the fallback "3.10" gives true, and "3.10" against "3.10" gives false.
    /// </summary>
    public bool IsFrameworkVersionGreaterThan(string compareVersionString)
    {
      return new Version(compareVersionString) < new Version(GetFrameworkVersion());
    }

    /// <summary>
    /// Failures are logged and not passed on.
    /// </summary>
    public void SetDebugMode(bool val)
    {
      if (m_RemoteTester == null)
        return;
      try
      {
        m_RemoteTester.DebugMode = val;
      }
      catch (Exception ex)
      {
        Log.Critical(ex);
      }
    }

    /// <summary>
    /// Applies the stored settings of every channel object in index order.
    /// </summary>
    public void SetupInfiniiSim()
    {
      for (int index = 0; index < InfiniiSimChannelSettings.Length; ++index)
        InfiniiSimChannelSettings[index].Setup();
    }

    /// <summary>
    /// Flattens the settings of channels 0 to 3, in that order, into one new list on each read.
    /// </summary>
    public IList<IVFParameter> InfiniiSimSettings
    {
      get
      {
        List<IVFParameter> ivfParameterList = new List<IVFParameter>();
        for (int index = 0; index < 4; ++index)
          ivfParameterList.AddRange(InfiniiSimChannelSettings[index].GetAllSettings());
        return ivfParameterList;
      }
    }

    public void SetInfiniiSimSettings(int scopeChannel, InfiniiSimOptions settings)
    {
      m_RemoteTester.SetInfiniiSimSettings(scopeChannel, settings);
    }

    /// <summary>
    /// Runs the test count times, reusing the description from the last RunTest, and stops at the
    /// first failed run. In that case it returns false with the results collected so far. A count
    /// of 0 returns true with an empty summary.
    /// </summary>
    public bool RunTestRepeated(
      int id,
      int count,
      out VFMeasurementStatSummary result)
    {
      result = new VFMeasurementStatSummary();
      for (int index = 0; index < count; ++index)
      {
        MeasurementResult result1;
        if (!RunTest(id, m_AdditionalDescription, out result1, Array.Empty<int>()))
          return false;
        result.AddResult(id, result1);
      }
      return true;
    }

    public void LoadSetting(string filename)
    {
      if (m_RemoteTester == null)
        return;
      m_RemoteTester.OpenProject(filename);
    }

    public void SaveSetting(string filename)
    {
      if (m_RemoteTester == null)
        return;
      m_RemoteTester.SaveProject(filename);
    }

    /// <summary>
    /// Starts a new project and discards unsaved changes; does nothing without a proxy.
    /// </summary>
    public override void Reset()
    {
      if (m_RemoteTester == null)
        return;
      m_RemoteTester.NewProject(true);
    }

    /// <summary>
    /// Starts a new project and drops unsaved changes and the acquisition setup, but keeps
    /// InfiniiSim, PrecisionProbe and switch matrix settings. It returns true whether or not a
    /// proxy exists.
    /// </summary>
    public bool ResetPreserveSwitch()
    {
      if (m_RemoteTester != null)
      {
        NewProjectOptions options = new NewProjectOptions();
        options.DiscardUnsaved = true;
        options.PreserveAcqSetup = false;
        options.PreserveInfiniiSim = true;
        options.PreservePrecisionProbe = true;
        options.PreserveSwitchMatrix = true;
        m_RemoteTester.NewProjectCustom(options);
      }
      return true;
    }

    /// <summary>
    /// Selects only test id, keeps the worst result per measurement, and runs with stop-on-abort,
    /// blocking until the run returns. It then checks the worst-case ("extreme") results and
    /// fetches their XML. Cancelled tests and remote errors are logged and give false with a null
    /// result.
    /// </summary>
    public bool RunTest(
      int id,
      string additionalDescription,
      out MeasurementResult result,
      params int[] expectedResultIds)
    {
      try
      {
        if (m_RemoteTester != null)
        {
          // The flag is set under the lock so that Abort, which checks it under the same lock,
          // only stops runs started here.
          lock (m_LockObject)
            m_TestIsRunning = true;
          m_AdditionalDescription = additionalDescription;
          m_RemoteTester.SelectedTests = new int[1]{ id };
          m_RemoteTester.StoreMode = "Worst";
          m_RemoteTester.RunCustom(new RunOptions()
          {
            StopRunIfTestAborts = true
          });
          ResultContainer resultContainer = m_RemoteTester.GetResults();
          // No extreme results means the run produced nothing usable, so the call fails.
          if (resultContainer == null || resultContainer.ExtremeResults == null || resultContainer.ExtremeResults.Length == 0)
          {
            result = null;
            return false;
          }
          if (expectedResultIds == null || expectedResultIds.Length == 0)
          {
            // Without expected ids the last extreme result must belong to the test run. For id 5
            // and results [3, 5] the result is the 5 entry; for [5, 3] the call fails.
            result = resultContainer.ExtremeResults[resultContainer.ExtremeResults.Length - 1];
            if (result.TestId != id)
            {
              Log.Internal("Ran test with id " + id + " but returned id is " + result.TestId);
              result = null;
              return false;
            }
          }
          else
          {
            // With expected ids, every extreme result must carry one of them, and the last one is
            // returned. For expected {5, 6}, [5, 6] returns the 6 entry, while [5, 7] fails at 7.
            foreach (MeasurementResult extremeResult in resultContainer.ExtremeResults)
            {
              bool expected = false;
              foreach (int expectedResultId in expectedResultIds)
              {
                if (extremeResult.TestId == expectedResultId)
                  expected = true;
              }
              if (!expected)
              {
                Log.Internal("No worst-case result found");
                result = null;
                return false;
              }
            }
            result = resultContainer.ExtremeResults[resultContainer.ExtremeResults.Length - 1];
          }
          // A second request for the same selected tests, this time with XML data, stores the full
          // report for GetResultXml.
          ResultOptions options = new ResultOptions();
          options.IncludeXmlData = true;
          options.TestIds = m_RemoteTester.SelectedTests;
          resultContainer = m_RemoteTester.GetResultsCustom(options);
          m_XmlResult = resultContainer.XmlResults;
        }
        else
          result = null;
      }
      catch (Keysight.DigitalTestApps.Framework.Remote.Exceptions.TestCancelledException ex)
      {
        Log.Critical("Exception from Scope: " + ex.Message);
        result = null;
        return false;
      }
      catch (Keysight.DigitalTestApps.Framework.Remote.Exceptions.RemoteException ex)
      {
        Log.Critical("Connection Exception from Scope: " + ex.Message);
        result = null;
        return false;
      }
      finally
      {
        // Cleared on every exit path, including exceptions, so Abort never stops a run this method
        // no longer owns.
        lock (m_LockObject)
          m_TestIsRunning = false;
      }
      return true;
    }

    /// <summary>
    /// Writes a "Configs:" section (variable; label; first value; description) and a "TestIds:"
    /// section (id; name; description), both semicolon separated.
    /// </summary>
    public void DumpTestIds(string filename)
    {
      using (StreamWriter streamWriter = File.CreateText(filename))
      {
        ConfigInfo[] configs = (ConfigInfo[]) m_RemoteTester.GetAllOptions("ConfigsInfo");
        streamWriter.WriteLine("Configs:");
        for (int index = 0; index < configs.Length; ++index)
          streamWriter.WriteLine(configs[index].Variable + ";" + configs[index].Label + ";" + configs[index].Values[0] + ";" + configs[index].Description);
        TestInfo[] tests = (TestInfo[]) m_RemoteTester.GetCurrentOptions("TestsInfo");
        streamWriter.WriteLine("TestIds:");
        for (int index = 0; index < tests.Length; ++index)
          streamWriter.WriteLine(tests[index].ID.ToString() + ";" + tests[index].Name + ";" + tests[index].Description);
        streamWriter.Close();
      }
    }

    /// <summary>
    /// Retries once after 5 s; if the second try also fails the error is logged and null is
    /// returned.
    /// </summary>
    public FileStream GetRemoteFile(string filename)
    {
      try
      {
        return m_RemoteTester.GetRemoteFile(filename);
      }
      catch
      {
        try
        {
          Thread.Sleep(5000);
          return m_RemoteTester.GetRemoteFile(filename);
        }
        catch (Exception ex)
        {
          Log.Critical(ex);
        }
      }
      return null;
    }

    /// <summary>
    /// Returns an empty Version (0.0) while there is no proxy.
    /// </summary>
    public Version ScopeAppVersion
    {
      get
      {
        return m_RemoteTester != null ? m_RemoteTester.ApplicationVersion : new Version();
      }
    }

    /// <summary>
    /// Reports the application version instead of an instrument revision, or "offline" while there
    /// is no proxy.
    /// </summary>
    public override string Revision
    {
      get
      {
        return m_RemoteTester != null ? m_RemoteTester.ApplicationVersion.ToString() : "offline";
      }
    }

    public string GetResultXml() => m_XmlResult;

    /// <summary>
    /// A socket error while listing tests disconnects and reports false; any other error is
    /// rethrown. Otherwise it is true only if some listed test has this id.
    /// </summary>
    public bool IsTestAvailable(int testID)
    {
      if (m_RemoteTester == null)
        return false;
      TestInfo[] source;
      try
      {
        source = (TestInfo[]) m_RemoteTester.GetCurrentOptions("TestsInfo");
      }
      catch (System.Net.Sockets.SocketException ex)
      {
        Log.Critical(ex);
        Disconnect();
        return false;
      }
      catch (Exception ex)
      {
        throw ex;
      }
      foreach (TestInfo testInfo in source)
      {
        if (testInfo.ID == testID)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Called by the event sink for every prompt. Connection-related texts are handled directly on
    /// the calling thread, and everything else is handled on an STA thread, which the WinForms
    /// dialogs shown later need. Exceptions are logged so they never go back to the scope
    /// application.
    /// </summary>
    public virtual void OnUserMessage(object src, MessageEventArgs args)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();
      try
      {
        if (args.Message.Contains("Could not connect to device") || args.Message.Contains("Failed to connect to instrument") || (args.Message.Contains("Successfully Connected to Device") || args.Message.Contains("reconnect to instruments")) || args.Message.Contains("Warning: If you continue, the following actions will occur:"))
          OnUserMessageImplementation(src, args);
        else
          VFApartmentStateControl.EnforceSTA(() => OnUserMessageImplementation(src, args));
      }
      catch (Exception ex)
      {
        Log.Critical("Exception occurred during VFDvdFramework.OnUserMessage().", ex);
      }
    }

    /// <summary>
    /// Checks run in order and the first match decides the answer. A subscribed
    /// ScopeCompleteEventHandler takes every message. Completion, result deletion, cancel, test
    /// information and warning prompts are answered automatically. Connection changes get a dialog,
    /// and input requests get an input dialog. Anything left goes to ScopeAdditionalEventHandler
    /// or, without one, to the user.
    /// </summary>
    protected virtual void OnUserMessageImplementation(object src, MessageEventArgs args)
    {
      if (ScopeCompleteEventHandler != null)
        ScopeCompleteEventHandler(src, args);
      else if (Regex.IsMatch(args.Message, "all( selected)? tests complete", RegexOptions.IgnoreCase, VFGlobals.Globals.DefaultRegexTimeout))
        args.Response = DialogResult.OK;
      else if (args.Caption.Contains("HDMI Connection Diagram Changes") || args.Message.Contains("A change in the physical connection"))
        args.Response = ProcessScopeConnectionPrompt(args);
      else if (args.Caption.Contains("Continue and Delete Results?"))
        args.Response = DialogResult.Yes;
      else if (args.Message.Contains("Cancelling test"))
        args.Response = DialogResult.OK;
      else if (args.Caption.Contains("[Remote]HDMI Test Information"))
        args.Response = DialogResult.OK;
      else if (args.Message.Contains("Warning: If you continue, the following actions will occur:"))
        args.Response = DialogResult.OK;
      else if (args.DataRequired)
      {
        // The "[Remote]" marker is removed from the caption before it is shown; the entered text
        // is sent back to the scope with the response.
        VFScopeDataInputDialog dataInputDialog = new VFScopeDataInputDialog(args.Caption.Replace("[Remote]", ""), args.Message);
        args.Response = dataInputDialog.ShowDialog();
        args.Data = dataInputDialog.InputData;
      }
      else if (ScopeAdditionalEventHandler != null)
        ScopeAdditionalEventHandler(src, args);
      else
      {
        // Keeps the text of the last message passed through to the user.
        m_CancelingMessage = args.Message;
        ForwardMessageToUser(args);
      }
    }

    /// <summary>
    /// A physical connection change shows the connection dialog only when the prompt offers
    /// OK/Cancel or Abort/Retry/Ignore; other button sets go to the user unchanged. The SATA II
    /// setup prompt is answered with Retry at once. All other connection prompts show the ValiFrame
    /// connection setup and answer OK.
    /// </summary>
    private DialogResult ProcessScopeConnectionPrompt(MessageEventArgs args)
    {
      if (args.Message.Contains("A change in the physical connection"))
      {
        if (args.Buttons != MessageBoxButtons.OKCancel && args.Buttons != MessageBoxButtons.AbortRetryIgnore)
        {
          ForwardMessageToUser(args);
          return args.Response;
        }
        VFScopeConnectionDialog connectionDialog = new VFScopeConnectionDialog();
        connectionDialog.AdditionalText = m_AdditionalDescription;
        connectionDialog.Url = args.Url;
        return connectionDialog.ShowDialog();
      }
      if (args.Caption.Contains("SATA II Test: Change Physical Connection/Setup"))
        return DialogResult.Retry;
      ShowValiFrameConnectionPrompt();
      return DialogResult.OK;
    }

    /// <summary>
    /// Converts the WinForms buttons, icon and default button to the user interaction service's
    /// enums, shows the message with "[Remote]" removed from the caption, and writes the choice
    /// back as a DialogResult.
    /// </summary>
    public void ForwardMessageToUser(MessageEventArgs args)
    {
      ResultE resultE = Services.UserInteraction.ShowMessage(args.Message, args.Caption.Replace("[Remote]", ""), OptionsConverter.ToOptionsE(args.Buttons), IconConverter.ToIconE(args.Icon), DefaultOptionConverter.ToDefaultOptionE(args.DefaultButton));
      args.Response = ResultConverter.ToDialogResult(resultE);
    }

    /// <summary>
    /// Only a Cancel answer aborts; it logs the cancellation and stops any running test.
    /// </summary>
    protected void ShowValiFrameConnectionPrompt()
    {
      VFConnectionSetup view = new VFConnectionSetup("Scope Test", "You can read the description how to connect the scope to the DUT here!", "NoImage.png");
      if (view == null || Services.UserInteraction.ShowConnection(view, null, "Connection Setup for " + Name) != ResultE.Cancel)
        return;
      Log.Critical("Procedure aborted by user.");
      Abort();
    }

    public bool ConnectedToSwitch { get; private set; }

    /// <summary>
    /// Requires a connected framework. With DoNotConnect only the local state is recorded.
    /// Otherwise the matrix is enabled, switched to automatic mode for the named model, and
    /// instrument slot 1 is given the address converted to SICL form.
    /// </summary>
    public void ConnectToSwitch(string address)
    {
      if (!Connected)
        throw new InvalidOperationException("Cannot connect switch matrix while DVD framework is not connected");
      if (!DoNotConnect)
      {
        string siclAddress = ConvertVisaAddressToSicl(address);
        m_RemoteTester.SwitchMatrixOn = true;
        m_RemoteTester.SwitchMatrixSelectModeAuto("TelbeRen BIT2100");
        m_RemoteTester.SwitchMatrixConnectToInstrument(1, siclAddress);
      }
      ConnectedToSwitch = true;
      SwitchAddress = address;
    }

    /// <summary>
    /// Requires a connected framework; with DoNotConnect it only resets the recorded state and
    /// address.
    /// </summary>
    public void DisconnectSwitch()
    {
      if (!Connected)
        throw new InvalidOperationException("Cannot disconnect switch matrix while DVD framework is not connected");
      if (!DoNotConnect)
        m_RemoteTester.SwitchMatrixOn = false;
      ConnectedToSwitch = false;
      SwitchAddress = "";
    }

    /// <summary>
    /// Repeats the instruction prompt until the switch setup passes CheckSwitchSetup, putting the
    /// previous error description in front of each repeat. It returns false as soon as the user
    /// does not press OK. On success it saves the project into
    /// TxSwitchCalPath\fileName\fileName.proj, overwriting any existing one, e.g. fileName "cal1"
    /// gives Settings\cal1\cal1.proj.
    /// </summary>
    public bool RunTxSwitchConfigCal(
      string fileName,
      string instructionMessage,
      string[,] testPointsToDeEmbed)
    {
      if (string.IsNullOrEmpty(TxSwitchCalPath))
        throw new InvalidOperationException("No cal data directory defined");
      if (DoNotConnect)
        return true;
      string description = "";
      ResultE resultE;
      bool switchIsConfigured;
      bool deEmbeddingOk;
      do
      {
        string message = "";
        if (!string.IsNullOrEmpty(description))
          message = message + "ERROR: " + description + Environment.NewLine + Environment.NewLine;
        if (!string.IsNullOrEmpty(instructionMessage))
        {
          message += instructionMessage;
        }
        else
        {
          message += "Please configure the switch matrix in the oscilloscope application";
          if (testPointsToDeEmbed != null && testPointsToDeEmbed.GetLength(0) > 0)
            message += ", with de-embedding on all available paths";
          message += "; do not modify any other settings.";
        }
        string text = message + Environment.NewLine + Environment.NewLine + "When you're done, click OK.";
        resultE = Services.UserInteraction.ShowMessage(text, "Tx Switch Calibration", OptionsE.OkCancel, IconE.Information, DefaultOptionE.Button1);
        if (resultE != ResultE.OK)
          return false;
        CheckSwitchSetup(testPointsToDeEmbed, out switchIsConfigured, out deEmbeddingOk, out description);
      }
      while (!switchIsConfigured || !deEmbeddingOk);
      SaveProjectOptions options = new SaveProjectOptions();
      options.BaseDirectory = TxSwitchCalPath;
      options.Name = fileName;
      options.OverwriteExisting = true;
      m_RemoteTester.SaveProjectCustom(options);
      string str = Path.Combine(TxSwitchCalPath, fileName, fileName + ".proj");
      Log.Info("Saved oscilloscope application project to \"" + str + "\"");
      return true;
    }

    /// <summary>
    /// Opens the project from the same path that RunTxSwitchConfigCal saves to, discarding unsaved
    /// changes and ignoring the saved test selection. It then throws if the loaded switch setup
    /// fails the same checks.
    /// </summary>
    public void LoadTxSwitchConfig(string fileName, string[,] testPointsToDeEmbed)
    {
      if (string.IsNullOrEmpty(TxSwitchCalPath))
        throw new InvalidOperationException("No cal data directory defined");
      if (DoNotConnect)
        return;
      string str = Path.Combine(TxSwitchCalPath, fileName, fileName + ".proj");
      try
      {
        Log.Internal("Loading oscilloscope application project from \"" + str + "\"");
        OpenProjectOptions options = new OpenProjectOptions();
        options.FullPath = str;
        options.DiscardUnsaved = true;
        options.UseSavedTestSelection = false;
        m_RemoteTester.OpenProjectCustom(options);
      }
      catch (Exception ex)
      {
        throw new Exception("Could not load oscilloscope application project file \"" + str + "\"", ex);
      }
      bool switchIsConfigured;
      bool deEmbeddingOk;
      string errorDescription;
      CheckSwitchSetup(testPointsToDeEmbed, out switchIsConfigured, out deEmbeddingOk, out errorDescription);
      if (!switchIsConfigured || !deEmbeddingOk)
        throw new Exception("Loaded oscilloscope application project is not valid: " + errorDescription);
    }

    /// <summary>
    /// Rows of testPointsToDeEmbed are paths, with the two ports in columns 0 and 1. The switch
    /// must be enabled, and each path must use InfiniiSim or PrecisionProbe de-embedding that is
    /// switched on and reported valid. Checking stops at the first failing path, and the outputs
    /// say which kind of failure it was. A 0-row array only checks that the switch is enabled.
    /// </summary>
    private void CheckSwitchSetup(
      string[,] testPointsToDeEmbed,
      out bool switchIsConfigured,
      out bool deEmbeddingOk,
      out string errorDescription)
    {
      // && binds tighter than ||, so this rejects a null array, or an array with rows but fewer
      // than two columns.
      if (testPointsToDeEmbed == null || testPointsToDeEmbed.GetLength(0) > 0 && testPointsToDeEmbed.GetLength(1) < 2)
        throw new ArgumentException();
      switchIsConfigured = true;
      deEmbeddingOk = true;
      errorDescription = "";
      if (!m_RemoteTester.SwitchMatrixOn)
      {
        errorDescription = "Switch is not enabled";
        switchIsConfigured = false;
      }
      if (!switchIsConfigured)
        return;
      for (int index = 0; index < testPointsToDeEmbed.GetLength(0); ++index)
      {
        string str = testPointsToDeEmbed[index, 0] + " to " + testPointsToDeEmbed[index, 1];
        switch (m_RemoteTester.SwitchMatrixGetPathNormMode(testPointsToDeEmbed[index, 0], testPointsToDeEmbed[index, 1]))
        {
          case SwitchMatrixNormalizationMode.InfiniiSim:
            InfiniiSimOptions matrixGetPathInfiniiSim = m_RemoteTester.SwitchMatrixGetPathInfiniiSim(testPointsToDeEmbed[index, 0], testPointsToDeEmbed[index, 1]);
            if (matrixGetPathInfiniiSim == null || matrixGetPathInfiniiSim.State == InfiniiSimOptions.InfiniiSimState.Off || !matrixGetPathInfiniiSim.StateValid)
            {
              errorDescription = "Not all available switch paths are de-embedded (InfiniiSim on path " + str + " is turned off)";
              deEmbeddingOk = false;
              return;
            }
            continue;
          case SwitchMatrixNormalizationMode.PrecisionProbe:
            PrecisionProbeOptions matrixGetPathPrecisionProbe = m_RemoteTester.SwitchMatrixGetPathPrecisionProbe(testPointsToDeEmbed[index, 0], testPointsToDeEmbed[index, 1]);
            if (matrixGetPathPrecisionProbe == null || !matrixGetPathPrecisionProbe.On || !matrixGetPathPrecisionProbe.OnValid)
            {
              errorDescription = "Not all available switch paths are de-embedded (PrecisionProbe/Cable on path " + str + " is turned off)";
              deEmbeddingOk = false;
              return;
            }
            continue;
          default:
            errorDescription = "Not all available switch paths are de-embedded (no de-embedding on path " + str + ")";
            deEmbeddingOk = false;
            return;
        }
      }
    }

    /// <summary>
    /// Rewrites common VISA resource strings to SICL form, dropping a board number of 0 except for
    /// GPIB. For example, "TCPIP0::scope1::5025::SOCKET" gives "lan,5025[scope1]",
    /// "TCPIP1::scope1::INST0::INSTR" gives "lan1[scope1]:inst0", "GPIB0::7::INSTR" gives
    /// "gpib0,7", "VXI0::3::INSTR" gives "vxi,3" and "ASRL2::INSTR" gives "COM2,488". Unrecognised
    /// strings come back unchanged.
    /// </summary>
    private static string ConvertVisaAddressToSicl(string visaAddress)
    {
      Match match1 = Regex.Match(visaAddress, "^TCPIP(\\d+)::([\\w\\d\\.\\-]+)::(\\d+)::SOCKET$", RegexOptions.IgnoreCase | RegexOptions.Singleline, VFGlobals.Globals.DefaultRegexTimeout);
      if (match1.Success && match1.Groups.Count >= 4)
      {
        string board = match1.Groups[1].Value == "0" ? "" : match1.Groups[1].Value;
        string host = match1.Groups[2].Value;
        string port = match1.Groups[3].Value;
        return string.Format("lan{0},{2}[{1}]", board, host, port);
      }
      Match match2 = Regex.Match(visaAddress, "^TCPIP(\\d+)::([\\w\\d\\.\\-]+)::([\\w]+[\\d,]*)::INSTR$", RegexOptions.IgnoreCase | RegexOptions.Singleline, VFGlobals.Globals.DefaultRegexTimeout);
      if (match2.Success && match2.Groups.Count >= 4)
      {
        string board = match2.Groups[1].Value == "0" ? "" : match2.Groups[1].Value;
        string host = match2.Groups[2].Value;
        string device = match2.Groups[3].Value.ToLower();
        return string.Format("lan{0}[{1}]:{2}", board, host, device);
      }
      Match match3 = Regex.Match(visaAddress, "^GPIB(\\d+)::(\\d+)::INSTR$", RegexOptions.IgnoreCase | RegexOptions.Singleline, VFGlobals.Globals.DefaultRegexTimeout);
      if (match3.Success && match3.Groups.Count >= 3)
      {
        string board = match3.Groups[1].Value;
        string address = match3.Groups[2].Value;
        return string.Format("gpib{0},{1}", board, address);
      }
      Match match4 = Regex.Match(visaAddress, "^VXI(\\d+)::(\\d+)::INSTR$", RegexOptions.IgnoreCase | RegexOptions.Singleline, VFGlobals.Globals.DefaultRegexTimeout);
      if (match4.Success && match4.Groups.Count >= 3)
      {
        string board = match4.Groups[1].Value == "0" ? "" : match4.Groups[1].Value;
        string address = match4.Groups[2].Value;
        return string.Format("vxi{0},{1}", board, address);
      }
      Match match5 = Regex.Match(visaAddress, "^ASRL(\\d+)::INSTR$", RegexOptions.IgnoreCase | RegexOptions.Singleline, VFGlobals.Globals.DefaultRegexTimeout);
      if (match5.Success && match5.Groups.Count >= 2)
      {
        string port = match5.Groups[1].Value;
        return string.Format("COM{0},488", port);
      }
      // Addresses already written in one of the SICL forms above are passed through as they are.
      string siclAddress = visaAddress;
      if (Regex.IsMatch(siclAddress, "^lan(\\d*)\\[([\\w\\d\\.\\-]+)\\]:([\\w]+[\\d,]*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline, VFGlobals.Globals.DefaultRegexTimeout) || Regex.IsMatch(siclAddress, "^lan(\\d*),(\\d+)\\[([\\w\\d\\.\\-]+)\\]$", RegexOptions.IgnoreCase | RegexOptions.Singleline, VFGlobals.Globals.DefaultRegexTimeout) || Regex.IsMatch(siclAddress, "^gpib(\\d+),(\\d+)$", RegexOptions.IgnoreCase | RegexOptions.Singleline, VFGlobals.Globals.DefaultRegexTimeout) || Regex.IsMatch(siclAddress, "^vxi(\\d*),(\\d+)$", RegexOptions.IgnoreCase | RegexOptions.Singleline, VFGlobals.Globals.DefaultRegexTimeout) || Regex.IsMatch(siclAddress, "^COM(\\d+),\\d+$", RegexOptions.IgnoreCase | RegexOptions.Singleline, VFGlobals.Globals.DefaultRegexTimeout))
        return siclAddress;
      return visaAddress;
    }
  }
}
