using System;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using System.IO;
using TelbeRen.ValiFrame.Base;
using System.Diagnostics;
using Agilent.TMFramework.InstrumentDriverInterop;

namespace TelbeRen.ValiFrame.Instruments
{
	public class VFAg81200 : VFBaseInstrument, IVFBert
	{
		/// <summary>
		/// Instrument Constructor.
		/// </summary>
		public VFAg81200()
			: base("81250 ParBERT")
		{
			m_company.Value = "Agilent Technologies";
		}

		/// <summary>
		/// Instrument Constructor.
		/// </summary>
		public VFAg81200(string name) : base(name)
		{
		}

		private string m_ServerName = "localhost";
		private string m_ServerPort = "2203";
		private string m_Resource = "VXI0";
		private string m_Application = "DSR";

		private string m_SystemName;

		private string m_ActiveSetting = null;
		private BertSpeedClassE m_SpeedClass = BertSpeedClassE.ThirteenFiveHundred;
		private string m_Model = "ParBERT Clock System";

		private bool m_WaitForStart = true;


		protected Agilent.TMFramework.InstrumentDriverInterop.VxipnpWrappers.Hp81200 m_PnP;

		private List<BertConnectorInfo> m_ConnectorList = new List<BertConnectorInfo>();
		private double m_DelayOffsetDriver;
		static bool m_Mutex = false;

		private DateTime m_StartTime;

		public string SystemName { 
			get { return m_SystemName; }
			set { m_SystemName = value; }
		}
		public string ServerName { 
			get { return m_ServerName; }
			set { m_ServerName = value; }
		}
		public string ServerPort {
			get { return m_ServerPort; }
			set { m_ServerPort = value; }
		}
		public string Resource { 
			get { return m_Resource; }
			set { m_Resource = value; }
		} 
		public string Application { 
			get { return m_Application; }
			set { m_Application = value; }
		}
		/// <summary>
		/// The name of the active setting (e.g. UNTITLED...)
		/// </summary>
		public string ActiveSetting { 
			get { 
				if(m_ActiveSetting == null)
				{
					StringBuilder SettingCurrentName = new StringBuilder(1000);
					m_PnP.SettingCurrentNameQ(SettingCurrentName);
					m_ActiveSetting = SettingCurrentName.ToString();
				}
				return m_ActiveSetting;
			}
			set { m_ActiveSetting = value; }
		}

		public BertSpeedClassE SpeedClass
		{
			get { return m_SpeedClass; }
		}

		public double DelayOffsetDriver
		{
			get { return m_DelayOffsetDriver; }
			set { m_DelayOffsetDriver = value; }
		}

		public List<BertConnectorInfo> ConnectorList
		{
			get { return m_ConnectorList; }
		}
		/// <summary>
		/// Determines if ParBERT is currently connected to the ParBERT server.
		/// </summary>
		public override bool Connected
		{
			get { 
				if(m_PnP == null)
					return false;
				else
					return true;
			}
		}
		/// <summary>
		/// Should a start of the instrument be awaited before doing more internal or not?
		/// This should be disabled, should the insturment need much time between start and running.
		/// </summary>
		public bool WaitForStart
		{
			get
			{
				return m_WaitForStart;
			}
			set
			{
				m_WaitForStart = value;
			}
		}
		/// <summary>
		/// Connect to ParBERT server.
		/// </summary>
		/// <param name="server">ParBERT server address</param>
		/// <param name="system">ParBERT system identifier</param>
		public void Connect(string server, string system)
		{
			ServerName = server;
			SystemName = system;
			Address = server + ":" + system;

			Connect();
		}
		/// <summary>
		/// Connect to ParBERT server using current server and system name.
		/// </summary>
		public void Connect()
		{
			string traceStr = "";
            if(m_Mutex)
                while(m_Mutex)
                    Thread.Sleep(200);
            m_Mutex = true;
			try 
			{
				// First, check if the firmware server is started
				// If not, start it.
				if(!FirmwareServerRunning())
				{
					string tasPath = Environment.GetEnvironmentVariable("DVTDSRBASEDIR") +"\\"+ Environment.GetEnvironmentVariable("DVTDSRBINDIR") +"\\startup200.exe";
					StartFirmwareServer(tasPath, "-bs");
				}
				// Create an instance of the PnP Driver class.

				m_PnP = new Agilent.TMFramework.InstrumentDriverInterop.VxipnpWrappers.Hp81200("VXI::0::INSTR", false, false);
				traceStr += "PnP Driver Created.";

				// Now do a connect
				m_PnP.Connect(ServerName, ServerPort);
				traceStr += "Connected to " + ServerName + " at Port " + ServerPort + ".";

				// Select a System
				m_PnP.SystemSelect(SystemName, Application);
				traceStr += "Selected System " + SystemName + " as Application " + Application + ".";

				InitSystemInfo();
				traceStr += "Got SystemInfo.";

				Address = ServerName + ":" + SystemName;
				m_Connected = true;
				m_DoNotConnect.Value = false;
			} 
			catch (Exception ex) 
			{
				// the driver's error text must be read before the driver is closed
				string message = GetDetailedErrorMessage("Could not connect to ParBERT system. "+traceStr+ex.Message, ex);
				try { Disconnect(); }
				catch (ApplicationException) { m_PnP = null; }
                throw new ApplicationException(message, ex);
			}
			finally
			{
				m_Mutex = false;
			}
		}

		private void InitSystemInfo() 
		{
			string Command = string.Format(":DIAG:VXI \"{0}\"", Resource.ToLower());
			m_PnP.Call1(Command);
			
			StringBuilder Info = new StringBuilder(10000); 
			m_PnP.SystemInfoQ("SHOR", 10000, Info);

			string mod = Info.ToString(); 
			m_Model = "ParBERT " + mod;

			m_PnP.SystemInfoQ("DET", 10000, Info);
			m_serialNumber.Value = Info.ToString();

			int NofModules = 0; 
			int NofCons = 0;

			m_PnP.NrOfModulesQ(1, ref NofModules);
			m_PnP.NrOfConnectorsQ(1, 2, ref NofCons);

			//find speed class for instrument
			Info.ToString();
			if (mod.Contains("13500"))
			{
				m_SpeedClass = BertSpeedClassE.ThirteenFiveHundred;
			}
			else if (mod.Contains("7000"))
			{
				m_SpeedClass = BertSpeedClassE.Seventy;
			}
			else if (mod.Contains("2640"))
			{
				m_SpeedClass = BertSpeedClassE.TwentySixFourty;
			}
            else if (mod.Contains("3300"))
            {
                m_SpeedClass = BertSpeedClassE.ThirtyThreeHundred;
            }
            else
            {
                m_SpeedClass = BertSpeedClassE.EightHundredFourty;
            }

			// build Connector list
			// starts with module ID 2 since the first card is for the clock generation
			m_ConnectorList.Clear();
			for (int i = 2; i <= NofModules; i++) 
			{
				m_PnP.NrOfConnectorsQ(1, i, ref NofCons);
				for (int j = 1; j <= NofCons; j++) 
				{
					// get info for each connectors
					m_PnP.ConnectorInfoQ(1, i, j, "SHOR", 10000, Info);

					//parse info into single tokens
					m_ConnectorList.Add(BuildConnectorInfo(Info.ToString(), 1, i, j));					
				}
			}		
		}

		/// <summary>
		/// Builds connector info from connector info string and additional information
		/// </summary>
		/// <param name="connectorInfo">Shortened connector info string e.g. FOITO7000 12 - PPG#1 1#10h</param>
		/// <param name="clockGroupNo">Clock Group No.</param>
		/// <param name="moduleNo">module slot No.</param>
		/// <param name="connectorNo">connector on module No.</param>
		/// <returns>Connector Info Structure</returns>
		private BertConnectorInfo BuildConnectorInfo(string connectorInfo, int clockGroupNo, int moduleNo, int connectorNo)
		{

			BertConnectorInfo connectorDescription = new BertConnectorInfo();

			//check if connector is not connected
			if (connectorInfo.IndexOf(",") < 0)
			{
				connectorDescription.ClockGroupNo = clockGroupNo;
				connectorDescription.ConnectorOfModule = connectorNo;
				connectorDescription.ConnectorString = "";
				connectorDescription.ModelNo = "unknown";
				connectorDescription.ModuleNo = moduleNo;
				connectorDescription.SpeedClass = BertSpeedClassE.ThirteenFiveHundred;
				connectorDescription.Type = BertConnectorTypeE.Generator;

				return connectorDescription;
			}
			connectorDescription.ModelNo = connectorInfo.Substring(1, connectorInfo.IndexOf(',') - 1);

			if (connectorInfo.Contains("13500"))
			{
				connectorDescription.SpeedClass = BertSpeedClassE.ThirteenFiveHundred;
			}
			else if (connectorInfo.Contains("7000"))
			{
				connectorDescription.SpeedClass = BertSpeedClassE.Seventy;
			}
            else if (connectorInfo.Contains("3300"))
            {
                connectorDescription.SpeedClass = BertSpeedClassE.ThirtyThreeHundred;
            }
            else if (connectorInfo.Contains("2640"))
            {
                connectorDescription.SpeedClass = BertSpeedClassE.TwentySixFourty;
            }
            else
            {
                connectorDescription.SpeedClass = BertSpeedClassE.EightHundredFourty;
            }
            //find type of connector
			if (connectorInfo.Contains("ANALYZER"))
			{
				connectorDescription.Type = BertConnectorTypeE.Analyser;
			}
			else if (connectorInfo.Contains("GENERATOR"))
			{
				connectorDescription.Type = BertConnectorTypeE.Generator;
			}

			//compile string identifying the connector
			connectorDescription.ConnectorString = String.Format("{0:D2}{1:D2}{2:D3}", clockGroupNo, moduleNo, connectorNo);

			connectorDescription.ClockGroupNo = clockGroupNo;
			connectorDescription.ModuleNo = moduleNo;
			connectorDescription.ConnectorOfModule = connectorNo;


			return connectorDescription;
		}
		/// <summary>
		/// Closes the PnP instance.
		/// </summary>
		public override void Disconnect()
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.Close();
				m_Connected = false;
				m_PnP = null;
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not disconnect from ParBERT system.", ex), ex);
			}
		}
		/// <summary>
		/// Starts the ParBERT firmware server
		/// </summary>
		/// <param name="startupFilePath">path to DecagonServer (e.g."D:\\program files\\Agilent\\ParBert_5\\Bin\\DecagonServer.exe")</param>
		/// <param name="commandLineOptions">starts with "-" e.g. "-bp 3"</param>
		/// <returns></returns>
		public bool StartFirmwareServer(string startupFilePath, string commandLineOptions)
		{
			try 
			{
				if(!FirmwareServerRunning())
					Process.Start(startupFilePath, commandLineOptions);
				
				// this has to be a loop two make sure, that the module update after
				// first startup is finished (new firmware installed)
				int watchdog = 0;
				int watchdogMax = 10;
				do 
				{
					if(watchdog == watchdogMax)
						throw new ApplicationException(String.Format("Firmware server startup failed."));

					Thread.Sleep(500);

					//dump server is started automatically,
					// performing a module update in case of new hardware detected. To
					// prevent deadlocks all this is observed here

					// wait until module update is finished

					// but maximum 120 seconds
					int TimeOut = 120;
					int Count=0;

					while (ModuleUpdateProcessRunning()) 
					{	
						if(Count == TimeOut)
				
							throw new ApplicationException("Deadlock timeout reached while waiting for end of module update");

						Thread.Sleep(1000);
						Count++;
					}
					
					// wait for the firmware to become ready
					watchdog++;

				} while (!FirmwareServerRunning());//the server is not running
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not start the ParBERT firmware server.", ex), ex);
			}

			return true;
		}
		private bool FirmwareServerRunning() 
		{
			int timeout = 5000;
            
            // we cannot start locally if we want to connect to a remote system
            // so we just return the connection status
            if (ServerName != "localhost")
                return true;
            
            string machineName = (ServerName == "localhost" ? ".":ServerName);
			Process[] myProcesses ; 
			myProcesses = Process.GetProcessesByName("dvtsserv", machineName);
			
			// check if process list is not empty on the server
			try
			{
				if(myProcesses.Length == 0)
				{
					return false;
				}
				else
				{
					// check if process is terminating, in this case we try to start it
					if(myProcesses[0].HasExited)
						return false;

					if(!myProcesses[0].WaitForInputIdle(timeout))
						return false;
				}
			}
            // in case of win32 exceptions, the process is running obviously, 
            // for security and usual behavior return true then
			catch(System.ComponentModel.Win32Exception)
			{
                return true;
			}
			return true;
		}
		private bool ModuleUpdateProcessRunning() 
		{
			string machineName = (ServerName == "localhost" ? ".":ServerName);
			Process[] myProcesses ; 
			myProcesses = Process.GetProcessesByName("modupdate200", machineName);
			
			// check if process list is not empty on the server
			if(myProcesses.Length > 0)
			{
				// check if process is terminating, in this case we return false
				if(myProcesses[0].HasExited)
					return false;
			}
			else
				return false;
			return true;
		}
		#region Fundamental instrument functions
		/// <summary>
		/// Set ParBERT to RUN.
		/// </summary>
		public void Start()
		{
			Start(m_WaitForStart);	
		}
		/// <summary>
		/// Set ParBERT to RUN.
		/// </summary>
		/// <param name="waitForRun">if true then the ParBERT object will wait until the ParBERT indicates being in RUN state.</param>
		public void Start(bool waitForRun)
		{
			if(!Connected)
				return;
			try 
			{
				if(m_PnP != null)
					m_PnP.SystemStart();
				m_StartTime = DateTime.Now;
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not start ParBERT system.", ex), ex);
			}
			if(waitForRun)
			{
				WaitForRun();
			}
		}
		/// <summary>
		/// waits until instrument is in RUN state.
		/// </summary>
		public void WaitForRun()
		{
			TimeSpan maxWaitingPeriod = TimeSpan.FromSeconds(20);
			DateTime lastTime = DateTime.Now;
			double nrOfTimeouts = 0;
			string state = "";
			
			try 
			{
				do
				{
					Thread.Sleep(100);
					if(m_PnP != null)
					{
						StringBuilder stateString = new StringBuilder(1024);
						m_PnP.SystemExpandedStateQ(stateString);
						state = stateString.ToString().Substring(0,3);
					}
                    else
                        state = "FIN";
					if(DateTime.Now - lastTime > maxWaitingPeriod)
					{
						lastTime = DateTime.Now;
						nrOfTimeouts++;
						if(nrOfTimeouts > 3)
						{
							throw(new ApplicationException(String.Format("Timeout occurred after {0} trials to start ParBERT system", nrOfTimeouts)));
						}
					}
                    // occurs that the instrument starts, runs and the time in between one query is too long
                    // that the instrument already stopped, so we need to wait for "FIN" as well
				} while(state != "RUN" && state != "FIN");
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not start ParBERT system.", ex), ex);
			}
		}
		/// <summary>
		/// Stop instrument.
		/// </summary>
		public void Stop()
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.SystemStop();
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not stop ParBERT system.", ex), ex);
			}
		}
		/// <summary>
		/// Get/set the starting mode.
		/// </summary>
		public BertStartModeE StartMode
		{
			get
			{	
				if(!Connected)
					return BertStartModeE.Star;

				StringBuilder triggerMode = new StringBuilder(100);
				m_PnP.SystemTriggerInputSourceQ(triggerMode);

				switch(triggerMode.ToString())
				{
					case "IMM":
						return BertStartModeE.Imm;
					case "STAR":
						return BertStartModeE.Star;
					default:
						return BertStartModeE.Imm;
				}
			}
			set
			{
				if(!Connected)
					return;
				try 
				{
					switch(value)
					{
						case BertStartModeE.Imm:
							m_PnP.SystemTriggerInputSource("IMM");
							break;						
						case BertStartModeE.Star:
							m_PnP.SystemTriggerInputSource("STAR");
							break;
					}
				} 
				catch (Exception ex) 
				{
					throw new ApplicationException(GetDetailedErrorMessage("Could not set ParBert Start Mode.", ex), ex);
				}								
			}
		}
		/// <summary>
		/// Get the instrument state.
		/// </summary>
		/// <returns>instrument state</returns>
		/// <exception cref="ApplicationException">General exception thrown if connection could not be established.</exception>
		public BertSystemStateE GetState()
		{
			BertSystemStateE retState = BertSystemStateE.FINISHED;
			if(!Connected)
				return retState;

			try 
			{
				StringBuilder state = new StringBuilder(20);
				m_PnP.SystemExpandedStateQ(state);
				if (state.ToString().Contains("FIN")) 
					retState = BertSystemStateE.FINISHED;
				else if (state.ToString().Contains("RUNN"))
					retState = BertSystemStateE.RUNNING;
				else if (state.ToString().Contains("HALT")) 
					retState = BertSystemStateE.HALT ;
				else if (state.ToString().Contains("PROG"))
					retState = BertSystemStateE.PROGRAMMED ;
				else if (state.ToString().Contains("SAB"))
					retState =  BertSystemStateE.SYSERROR ;
                else if (state.ToString().Contains("SYNC"))
                    retState  = BertSystemStateE.SYNCWAIT;
				return retState;
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not get ParBERT state.", ex), ex);
			}
		}
		/// <summary>
		/// Gets the state of the Phase Locked Loop
		/// </summary>
		/// <returns>true if PLL is locked</returns>
		public bool GetPllLocked()
		{
			if(!Connected)
				return false;
			try 
			{
				StringBuilder pllState = new StringBuilder(10);
				m_PnP.SystemPllStateQ(pllState);

				if(pllState.ToString() == "LOCK")
					return true;
				else
					return false;
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not get PLL lock state.", ex), ex);
			}
		}
		#endregion

		#region Connectors

		/// <summary>
		/// Get the number of connector with certain type and speed class available on the instrument.
		/// </summary>
		/// <param name="connectorType">type of the connector</param>
		/// <param name="speedClass">speed class of the connector</param>
		/// <returns>number of available connectors</returns>
		public int GetNoOfConnectors(BertConnectorTypeE connectorType, BertSpeedClassE speedClass)
		{
			if(!Connected)
				return 1;
			int noOfConnectors = 0;
			foreach (BertConnectorInfo connector in this.m_ConnectorList)
			{
				if (connector.Type == connectorType && 
					connector.SpeedClass == speedClass)
					noOfConnectors++;
			}
			return noOfConnectors;
		}
		/// <summary>
		/// Gets a list of connector descriptions with certain type and speed class available on the instrument.
		/// </summary>
		/// <param name="connectorType">type of connector</param>
		/// <param name="speedClass">speed class of connector</param>
		/// <returns>a list of connector descriptions with certain type and speed class </returns>
		public List<BertConnectorInfo> GetConnectorList(BertConnectorTypeE connectorType, BertSpeedClassE speedClass)
		{
			List<BertConnectorInfo> retList = new List<BertConnectorInfo>();
			if(!Connected)
			{
				BertConnectorInfo iBertConnectorInfo1 = new BertConnectorInfo();
				iBertConnectorInfo1.ConnectorString = "0102001";
				BertConnectorInfo iBertConnectorInfo2 = new BertConnectorInfo();
				iBertConnectorInfo2.ConnectorString = "0102002";
				retList.Add(iBertConnectorInfo1);
				retList.Add(iBertConnectorInfo2);
				return retList;
			}

			foreach (BertConnectorInfo connector in this.m_ConnectorList)
			{
				if (connector.Type == connectorType && 
					connector.SpeedClass == speedClass)
					retList.Add(connector);
			}
			return retList;
		}
        /// <summary>
        /// Gets a list of connector descriptions available on the instrument.
        /// </summary>
        /// <returns>a list of connector descriptions </returns>
        public BertConnectorInfo[] GetConnectorList()
        {
            if(m_ConnectorList == null)
            {
                return null;
            }
            return m_ConnectorList.ToArray();
        }
		#endregion

		#region Ports and Terminals
		/// <summary>
		/// Create a new port.
		/// </summary>
		/// <param name="terminals">number of terminals in the port</param>
		/// <param name="isOutput">type of port. true=output. false=input</param>
		/// <returns></returns>
		public bool CreatePort(int terminals, bool isOutput)
		{
			return this.CreatePort(terminals, isOutput, "Data");
		}
		/// <summary>
		/// Create a new port.
		/// </summary>
		/// <param name="terminals">number of terminals in the port</param>
		/// <param name="isOutput">type of port. true=output. false=input</param>
		/// <param name="name">Name of the port</param>
		/// <returns></returns>
		public bool CreatePort(int terminals, bool isOutput, string name)
		{
			if(!Connected)
				return true;
			try 
			{
				if(isOutput)
					m_PnP.PortCreation("DATA", "INPUT_PORT", (int)terminals, name);
				else
				{
					// Create Output Ports
					m_PnP.PortCreation("DATA", "OUTPUT_PORT", (int)terminals, name);
				}
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not create port.", ex), ex);
			}
			return true;
		}
		/// <summary>
		/// Delete a port.
		/// </summary>
		/// <param name="port">port number</param>
		/// <returns></returns>
		public bool DeletePort(int port)
		{
			if(!Connected)
				return true;
			try 
			{
				m_PnP.PortDelete("DATA", port);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not delete port "+port.ToString()+".", ex), ex);
			}	
			return true;
		}
		/// <summary>
		/// Connects a connector to a data terminal in a port.
		/// </summary>
		/// <param name="connector">connector string e.g. "0102002"</param>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <returns>true if succeeded</returns>
		public bool ConnectModuleConnectorToDataTerminal(string connector, int port, int terminal)
		{
			if(!Connected)
				return true;
			try 
			{
				m_PnP.TerminalConnect("DATA", (int)port, (int)terminal, "(@"+connector+")");
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not connect module connector to data Terminal .", ex), ex);
			}	
			return true;
		}
		

		public bool SetChannelAddMode(int moduleNo, int ConnectorNo, ChannelAddModeE channelAddMode )
		{
			if(!Connected)
				return true;
			try 
			{
				m_PnP.ConnectorChannelAddMode(1, moduleNo, ConnectorNo , channelAddMode.ToString());
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not connect module connector to data Terminal .", ex), ex);
			}	
			return true;
		}


		/// <summary>
		/// Disconnects a data terminal in a port from a connected physical connector module
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <returns>true if succeeded</returns>
		public bool DisconnectModuleConnectorFromDataTerminal(int port, int terminal)
		{
			if(!Connected)
				return true;
			try 
			{
				m_PnP.TerminalDisconnect("DATA", (int)port, (int)terminal);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not connect module connector to data Terminal .", ex), ex);
			}	
			return true;
		}
		/// <summary>
		/// Delete a terminal in a port.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <returns>true if succeeded</returns>
		public bool DeleteDataTerminal(int port, int terminal)
		{
			if(!Connected)
				return true;
			try 
			{
				m_PnP.TerminalDelete("DATA", (int)port, (int)terminal);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not delete data terminal.", ex), ex);
			}	
			return true;
		}
		/// <summary>
		/// Deletes all data terminals in a port.
		/// </summary>
		/// <param name="port">port number</param>
		/// <returns>true if succeded</returns>
		public bool DeleteAllDataTerminals(int port)
		{
			if(!Connected)
				return true;
			try 
			{
				int NrOfTerm = 0;
				m_PnP.NrOfTerminalsQ( "DATA", (int)port, ref NrOfTerm );
				
				for (int i =1; i <=NrOfTerm; i++) 
				{
					m_PnP.TerminalDelete("DATA",(int)port,(int)1);
				}
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not delete all data terminals.", ex), ex);
			}	
			return true;
		}

		public bool DelayAutoCalibration()
		{
			if(!Connected)
				return true;
			try 
			{
				m_PnP.Call1(":SGEN:GLOB:CAL:SELF DEL" );
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not start Delay Auto Calibration.", ex), ex);
			}	
			return true;
		}
		/// <summary>
		/// Disconnects all data terminals in a port from their connected physical connectors
		/// </summary>
		/// <param name="port">port number</param>
		/// <returns>true if succeded</returns>
		public bool DisconnectAllDataTerminals(int port)
		{
			if(!Connected)
				return true;
			try 
			{
				m_PnP.TerminalDisconnectAll( "DATA", (int)port );
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not disconnect all data terminal.", ex), ex);
			}	
			return true;
		}
		/// <summary>
		/// Create a new data terminal.
		/// </summary>
		/// <param name="port">new terminal will be placed in port #</param>
		/// <param name="terminal">number of the new terminal</param>
		/// <returns></returns>
		public bool CreateDataTerminal(int port, int terminal)
		{
			if(!Connected)
				return true;
			try 
			{
				m_PnP.TerminalCreation("DATA", (int)port, "Data" + (terminal-1).ToString(), (int)terminal);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not create data terminal.", ex), ex);
			}			
			return true;
		}
		/// <summary>
		/// Checks if a physical terminal is connected to a certain terminal in a certain port.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <returns>true if terminal is connected</returns>
		public bool IsTerminalConnected(int port, int terminal)
		{
			if(!Connected)
				return true;
			try 
			{
				StringBuilder builder = new StringBuilder(1000);
				m_PnP.TerminalConnectNameQ("DATA", (int)port, (int)terminal, builder);
				
				if(builder.ToString() == "(@)")
					return false;
				else
					return true;
			} 
			catch (Exception )
			{
				return false;
			}	
		}
		#endregion

		#region In/Output
		/// <summary>
		/// Switches the input state ON or OFF.
		/// </summary>
		/// <param name="port">Port number.</param>
		/// <param name="state">true=ON, false=OFF</param>
		public void SetInputState(int port, bool state)
		{
			if(!Connected)
				return;
			string state_str;
			if(state == true)
				state_str = "ON";
			else 
				state_str = "OFF";
			try 
			{
				m_PnP.PortInputState((int)port, state_str);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set input state.", ex), ex);
			}
		}
        /// <summary>
        /// Switches the input state ON or OFF.
        /// </summary>
        /// <param name="port">Port number.</param>
        /// <param name="state">true=ON, false=OFF</param>
        public void SetInputState(int port, int terminal, bool state)
        {
            if (!Connected)
                return;
            string state_str;
            if (state == true)
                state_str = "ON";
            else
                state_str = "OFF";
            try
            {
                m_PnP.TerminalInputState(port, terminal, state_str);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(GetDetailedErrorMessage("Could not set input state.", ex), ex);
            }
        }
		/// <summary>
		/// Set the input termination mode
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="termination">mode</param>
		public void SetInputTermination(int port, TerminationE termination)
		{
			if(!Connected)
				return;
			try 
			{
				if(termination == TerminationE.SingleEnded)
					m_PnP.PortInputTermConfig(port, "VOLT");
				else
					// differential mode has been chosen
					m_PnP.PortInputTermConfig(port, "DIFF");
				
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set port termination mode.", ex), ex);
			}
		}
		/// <summary>
		/// Set the input termination mode
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <param name="termination">mode</param>
		public void SetInputTermination(int port, int terminal, TerminationE termination)
		{
			if(!Connected)
				return;
			try 
			{
				if(termination == TerminationE.SingleEnded)
					m_PnP.TerminalInputTermConfig(port, terminal, "VOLT");
				else
					// differential mode has been chosen
					m_PnP.TerminalInputTermConfig(port, terminal, "DIFF");
				
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set terminal termination mode.", ex), ex);
			}
		}
		/// <summary>
		/// Switches the output state ON or OFF.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="state">true=ON, false=OFF</param>
		public void SetOutputState(int port, bool state)
		{
			if(!Connected)
				return;
			string state_str;
			string portType = "DATA";
			if(state == true)
				state_str = "ON";
			else 
				state_str = "OFF";
			try 
			{
				m_PnP.PortOutputState(portType, (int)port, state_str);
				m_PnP.PortOutputCompState(portType, (int)port, state_str);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set output state.", ex), ex);
			}
		}
		/// <summary>
		/// Switches the output state ON or OFF.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <param name="state">true=ON, false=OFF</param>
		public void SetOutputState(int port, int terminal, ConnectorE connector, bool state)
		{
			if(!Connected)
				return;
			string state_str;
			string portType = "DATA";
			if(state == true)
				state_str = "ON";
			else 
				state_str = "OFF";
			try 
			{
				if (connector == ConnectorE.Normal)
				{
					m_PnP.TerminalOutputState(portType, (int)port, (int)terminal, state_str);
				}
				else if (connector == ConnectorE.Complement)
				{
					m_PnP.TerminalOutputCompState(portType, (int)port, (int)terminal, state_str);
				}
				else
				{
					m_PnP.TerminalOutputState(portType, (int)port, (int)terminal, state_str);
					m_PnP.TerminalOutputCompState(portType, (int)port, (int)terminal, state_str);
				}
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set output state.", ex), ex);
			}
		}
		/// <summary>
		/// Switches the output state ON or OFF.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <param name="state">true=ON, false=OFF</param>
		public void SetOutputState(int port, int terminal, bool state)
		{
			if(!Connected)
				return;
			string state_str;
			string portType = "DATA";
			if(state == true)
				state_str = "ON";
			else 
				state_str = "OFF";
			try 
			{
				m_PnP.TerminalOutputState(portType, (int)port, (int)terminal, state_str);
				m_PnP.TerminalOutputCompState(portType, (int)port, (int)terminal, state_str);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set output state.", ex), ex);
			}
		}
		/// <summary>
		/// Switches the output state ON or OFF.
		/// </summary>
		/// <param name="clockGroupNumber">clock group number</param>
		/// <param name="moduleNumber">module number</param>
		/// <param name="connectorNumber">connector number</param>
		/// <param name="state">true=ON, false=OFF</param>
		public void SetOutputStateConnector(int clockGroupNumber, int moduleNumber, int connectorNumber, ConnectorE connector, bool state)
		{
			if(!Connected)
				return;
			string state_str;
			if(state == true)
				state_str = "ON";
			else 
				state_str = "OFF";
			try 
			{
				if (connector == ConnectorE.Normal)
				{

					m_PnP.ConnectorOutputState(clockGroupNumber, (int)moduleNumber, (int)connectorNumber,  state_str);
				}
				else if(connector == ConnectorE.Complement)
				{
					m_PnP.ConnectorOutputCompState(clockGroupNumber, (int)moduleNumber, (int)connectorNumber,  state_str);
				}
				else
				{
					m_PnP.ConnectorOutputState(clockGroupNumber, (int)moduleNumber, (int)connectorNumber,  state_str);
					m_PnP.ConnectorOutputCompState(clockGroupNumber, (int)moduleNumber, (int)connectorNumber,  state_str);
				}
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set output state.", ex), ex);
			}
		}
		/// <summary>
		/// Sets the signal format 
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="format">signal format type</param>
		public void SetSignalFormat(int port, SignalFormatE format)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.PortSignalFormat( (int)port, format.ToString());
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set signal format.", ex), ex);
			}
		}
		/// <summary>
		/// Sets the signal format 
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <param name="format">signal format type</param>
		public void SetSignalFormat(int port, int terminal, SignalFormatE format)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.TerminalSignalFormat( (int)port, (int)terminal, format.ToString());
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set signal format.", ex), ex);
			}
		}
		/// <summary>
		/// Switches the output to normal or inverted polarity.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="normal">true=normal, false=inverted</param>
		public void SetOutputPolarity(int port, bool normal)
		{
			if(!Connected)
				return;
			string state_str;
			string portType = "DATA";
			if(normal == true)
				state_str = "NORM";
			else 
				state_str = "INV";
			try 
			{
				m_PnP.PortOutputPolarity(portType, (int)port, state_str);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set output state.", ex), ex);
			}
		}
		/// <summary>
		/// Switches the output to normal or inverted polarity.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <param name="normal">true=normal, false=inverted</param>
		public void SetOutputPolarity(int port, int terminal, bool normal)
		{
			if(!Connected)
				return;
			string state_str;
			string portType = "DATA";
			if(normal == true)
				state_str = "NORM";
			else 
				state_str = "INV";
			try 
			{
				m_PnP.TerminalOutputPolarity(portType, (int)port, (int)terminal, state_str);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set output state.", ex), ex);
			}
		}
		/// <summary>
		/// Switches the output to normal or inverted polarity.
		/// </summary>
		/// <param name="clockGroupNumber">clock group number</param>
		/// <param name="moduleNumber">module number</param>
		/// <param name="connectorNumber">connector number</param>
		/// <param name="normal">true=normal, false=inverted</param>
		public void SetOutputPolarityConnector(int clockGroupNumber, int moduleNumber, int connectorNumber, bool normal)
		{
			if(!Connected)
				return;
			string state_str;
			if(normal == true)
				state_str = "NORM";
			else 
				state_str = "INV";
			try 
			{
				m_PnP.ConnectorOutputPolarity(clockGroupNumber, moduleNumber, connectorNumber, state_str);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set output state.", ex), ex);
			}
		}
		/// <summary>
		/// Switches the ParBERT systems switch on or off. If system switch is off then the ParBERT is offline.
		/// </summary>
		/// <param name="state">true=on, false=off</param>
		public void SetSystemSwitch(bool state)
		{
			if(!Connected)
				return;
			string state_str;
			if(state == true)
				state_str = "ON";
			else 
				state_str = "OFF";
			try 
			{
				m_PnP.SystemSwitch(state_str);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set system switch state.", ex), ex);
			}
		}

		/// <summary>
		/// The delay between the instrument and a physical terminal.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <returns>delay in seconds</returns>
		public double GetCableDelay(int port, int terminal)
		{
			try 
			{
				if(!Connected)
					return 0;
				double oValue=0;
				m_PnP.TerminalCableDelayQ("DATA", port, terminal, ref oValue);
				return oValue;
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not measure Cable delay.", ex), ex);
			}
		}
		/// <summary>
		/// The delay between the instrument and a physical terminal.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <param name="cableDelay">delay in seconds</param>
		public void SetCableDelay(int port, int terminal, double cableDelay)
		{
			try 
			{
				if(!Connected)
					return;
				m_PnP.TerminalCableDelay("DATA", port, terminal, cableDelay);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not measure Cable delay.", ex), ex);
			}
		}
		/// <summary>
		/// The delay between the instrument and a physical connector.
		/// </summary>
		/// <param name="clockgroup">clock group</param>
		/// <param name="module">module number</param>
		/// <param name="connector">connector number</param>
		/// <returns>delay in seconds</returns>
		public double GetCableDelayConnector(int clockgroup, int module, int connector)
		{
			if(!Connected)
				return 0;
			double oValue=0;
			m_PnP.ConnectorCableDelayQ(clockgroup, module, connector, ref oValue);
			return oValue;
		}
		/// <summary>
		/// The delay between the instrument and a physical connector.
		/// </summary>
		/// <param name="clockgroup">clock group</param>
		/// <param name="module">module number</param>
		/// <param name="connector">connector number</param>
		/// <param name="cableDelay">delay in seconds</param>
		public void SetCableDelayConnector(int clockgroup, int module, int connector, double cableDelay)
		{
			if(!Connected)
				return;
			m_PnP.ConnectorCableDelay(clockgroup, module, connector, cableDelay);
		}
		/// <summary>
		/// Measure Cable Delay for module and connector.
		/// </summary>
		/// <param name="module">module number</param>
		/// <param name="connector">connector number</param>
		public void MeasCableDelay(int module, int connector)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.Call1(":MODule"+module.ToString()+":CONNector"+connector.ToString()+":CALibration:CDELay:MEASure");
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not measure Cable delay.", ex), ex);
			}
		}
		/// <summary>
		/// Applies trigger output signal high and low level.
		/// </summary>
		/// <param name="highLevel">high level voltage</param>
		/// <param name="lowLevel">low level voltage</param>
		public void SetTriggerVoltage(double highLevel, double lowLevel)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.SystemTriggerOutLevel(1, highLevel, lowLevel, 0, 50);
			} 
				catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set trigger voltage.", ex), ex);
			}
		}
		/// <summary>
		/// Sets the trigger delay in terms of pattern cycles.
		/// </summary>
		/// <param name="delay">number of cycles</param>
		public void SetTriggerDelay (double delay)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.SystemTriggerOutDelay(1, delay);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set trigger delay.", ex), ex);
			}
		}
		/// <summary>
		/// TriggerOutModeE.SEQUENCER sets a burst of falling edges on the trigger output when the sequence starts. 
		/// TriggerOutModeE.CLOCK produces a squarewave at the output like a clock.
		/// </summary>
		public void SetTriggerMode(TriggerOutModeE mode)
		{
			if(!Connected)
				return;
			try 
			{
				if(mode == TriggerOutModeE.Clock)
				{
					m_PnP.SystemTriggerOutSource(1, "CGEN");
				}
				else
				{
					m_PnP.SystemTriggerOutSource(1, "SEQ");
				}
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set trigger mode.", ex), ex);
			}
		}
		public TriggerOutModeE GetTriggerMode()
		{
			if(!Connected)
				return TriggerOutModeE.Sequencer;

			try 
			{
				StringBuilder mode = new StringBuilder(20);
				m_PnP.SystemTriggerOutSourceQ(1, mode);
				if(mode.ToString().Contains("CGEN"))
				{
					return TriggerOutModeE.Clock;
				}
				else
				{
					return TriggerOutModeE.Sequencer;
				}
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not get trigger mode.", ex), ex);
			}
		}
		/// <summary>
		/// Sets the trigger pulse divider.
		/// </summary>
		/// <param name="divider">divider factor</param>
		public void SetTriggerDivider(int divider)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.SystemTriggerOutMux(1, 1.0 / divider);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set trigger divider " + divider.ToString() +".", ex), ex);
			}
		}
		/// <summary>
		/// Read the trigger divider.
		/// </summary>
		/// <returns>divider factor</returns>
		public int GetTriggerDivider()
		{
			if(!Connected)
				return 32;
			try 
			{
				double divider = 0;
				m_PnP.SystemTriggerOutMuxQ(1, ref divider);
				return (int)(1/divider);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not get trigger divider", ex), ex);
			}
		}
		/// <summary>
		/// Sets the input threshold on the trigger input.
		/// </summary>
		/// <param name="threshold">threshold. default=0.0.</param>
		public void SetTriggerInputThreshold(double threshold)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.SystemTriggerInputThreshold(threshold);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set trigger input threshold "+ threshold.ToString() + ".", ex), ex);
			}
		}
		/// <summary>
		/// Sets the amplitude and offset of a port. Terminations are 50 Ohm and to ground.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="amplitudeLevel">output voltage amplitude</param>
		/// <param name="offsetLevel">output voltage offset</param>
		public void SetVoltageAmplitudeAndOffset(int port, double amplitudeLevel, double offsetLevel)
		{
			if(!Connected)
				return;
			string type = "DATA";
			double cTerminationVoltage = 0.0;
			double cTerminationResistance = 50;
			try 
			{
					m_PnP.PortAmplOffsLevel(type, (int)port, amplitudeLevel, offsetLevel, cTerminationVoltage, cTerminationResistance);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set voltage amplitude.", ex), ex);
			}
		}
		/// <summary>
		/// Sets the amplitude and offset of a terminal. Terminations are 50 Ohm and to ground.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <param name="amplitudeLevel">output voltage amplitude</param>
		/// <param name="offsetLevel">output voltage offset</param>
		public void SetVoltageAmplitudeAndOffset(int port, int terminal, double amplitudeLevel, double offsetLevel)
		{
			if(!Connected)
				return;
			string portType = "DATA";
			double cTerminationVoltage = 0.0;
			double cTerminationResistance = 50;
			try 
			{
				m_PnP.TerminalAmplOffsLevel(portType, (int)port, (int)terminal, amplitudeLevel, offsetLevel, cTerminationVoltage, cTerminationResistance);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set voltage amplitude.", ex), ex);
			}
		}
		/// <summary>
		/// Sets the amplitude and offset of a port. Termination is 50 Ohm and fixed to a given level.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="amplitudeLevel">output voltage amplitude</param>
		/// <param name="offsetLevel">output voltage offset</param>
		/// <param name="terminationVoltage">termination voltage</param>
		public void SetVoltageAmplitudeAndOffset(int port, double amplitudeLevel, double offsetLevel, double terminationVoltage)
		{
			if(!Connected)
				return;
			string type = "DATA";
			double cTerminationResistance = 50;
			try 
			{
				m_PnP.PortAmplOffsLevel(type, port, amplitudeLevel, offsetLevel, terminationVoltage, cTerminationResistance);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set voltage amplitude.", ex), ex);
			}
		}
		/// <summary>
		/// Sets the amplitude and offset of a terminal. Termination is 50 Ohm and fixed to a given level.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <param name="amplitudeLevel">output voltage amplitude</param>
		/// <param name="offsetLevel">output voltage offset</param>
		/// <param name="terminationVoltage">termination voltage</param>
		public void SetVoltageAmplitudeAndOffset(int port, int terminal, double amplitudeLevel, double offsetLevel, double terminationVoltage)
		{
			if(!Connected)
				return;
			string type = "DATA";
			double cTerminationResistance = 50;
			try 
			{
				m_PnP.TerminalAmplOffsLevel(type, port, terminal, amplitudeLevel, offsetLevel, terminationVoltage, cTerminationResistance);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set voltage amplitude.", ex), ex);
			}
		}
		/// <summary>
		/// Set the output amplitude and offset voltage on the connector.
		/// </summary>
		/// <param name="clockGroupNumber">clock group number</param>
		/// <param name="moduleNumber">module number</param>
		/// <param name="connectorNumber">connector number</param>
		/// <param name="amplitude">amplitude voltage</param>
		/// <param name="offsetLevel">offset voltage</param>
		public void SetVoltageAmplitudeAndOffsetConnector(int clockGroupNumber, int moduleNumber, int connectorNumber , double amplitude, double offsetLevel)
		{
			if(!Connected)
				return;
			double cTerminationVoltage = 0.0;
			double cTerminationResistance = 50;
			try
			{
				m_PnP.ConnectorAmplOffsLevel(clockGroupNumber, moduleNumber, connectorNumber, amplitude, offsetLevel, cTerminationVoltage, cTerminationResistance);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set voltage amplitude.", ex), ex);
			}
		}
		/// <summary>
		/// Set the output amplitude, offset and termination voltages on the connector.
		/// </summary>
		/// <param name="clockGroupNumber">clock group number</param>
		/// <param name="moduleNumber">module number</param>
		/// <param name="connectorNumber">connector number</param>
		/// <param name="amplitude">amplitude voltage</param>
		/// <param name="offsetLevel">offset voltage</param>
        /// <param name="terminationVoltage">termination voltage</param>
		public void SetVoltageAmplitudeAndOffsetConnector(int clockGroupNumber, int moduleNumber, int connectorNumber , double amplitude, double offsetLevel, double terminationVoltage)
		{
			if(!Connected)
				return;
			double cTerminationResistance = 50;
			try 
			{
				m_PnP.ConnectorAmplOffsLevel(clockGroupNumber, moduleNumber, connectorNumber, amplitude, offsetLevel, terminationVoltage, cTerminationResistance);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set voltage amplitude.", ex), ex);
			}
		}
		
		/// <summary>
		///Sets the timing parameter and voltages of a channel add signal for a given port.
		/// </summary>
		/// <param name="port">port number.</param>
		/// <param name="highLevel">the voltage of the high-level for the selected port</param>
		/// <param name="lowLevel">the voltage of the low-level for the selected port.</param>
		/// <param name="lowLevel2">the voltage of the second low-level for the selected port.</param>
		public void SetChannelAddVoltage(int port, double highLevel, double lowLevel, double lowLevel2)
		{
			if(!Connected)
				return;
			try 
			{
				string type = "DATA";
				double cOffsetLevel = 0.0;
				double cTerminationResistance = 50;

				m_PnP.BeginTransaction();
				m_PnP.PortChaAddLowLevel(type, (int)port, lowLevel2);
				m_PnP.PortHighLowLevel(type, (int)port, highLevel, lowLevel, cOffsetLevel, cTerminationResistance);
				return;
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set channel add voltage levels.", ex), ex);
			}
			finally
			{
				EndTransaction();
			}
		}
			/// <summary>
		///Sets the timing parameter and voltages of a channel add signal for a given port.
		/// </summary>
		/// <param name="port">port number.</param>
		/// <param name="terminal">terminal number within the port</param>
		/// <param name="highLevel">the voltage of the high-level for the selected port</param>
		/// <param name="lowLevel">the voltage of the low-level for the selected port.</param>
		/// <param name="lowLevel2">the voltage of the second low-level for the selected port.</param>
		public void SetChannelAddVoltage(int port, int terminal, double highLevel, double lowLevel, double lowLevel2)
		{
			if(!Connected)
				return;
			try 
			{
				string type = "DATA";
				double cOffsetLevel = 0.0;
				double cTerminationResistance = 50;

				m_PnP.BeginTransaction();
				m_PnP.TerminalChaAddLowLevel(type, (int)port, (int)terminal, lowLevel2);
				m_PnP.TerminalHighLowLevel(type, (int)port, (int)terminal, highLevel, lowLevel, cOffsetLevel, cTerminationResistance);
				m_PnP.EndTransaction();
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set channel add voltage levels.", ex), ex);
			}
		}
		/// <summary>
		/// Set the output termination mode
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="termination">mode</param>
		public void SetOutputTermination(int port, TerminationE termination)
		{
			if(!Connected)
				return;
			string portType = "DATA";
			try 
			{
				if(termination == TerminationE.SingleEnded)
					m_PnP.PortOutputTermConfig(portType, port, "VOLT");
				else
					// differential mode has been chosen
					m_PnP.PortOutputTermConfig(portType, port, "DIFF");
				
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set port termination mode.", ex), ex);
			}
		}
		/// <summary>
		/// Set the output termination mode
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <param name="termination">mode</param>
		public void SetOutputTermination(int port, int terminal, TerminationE termination)
		{
			if(!Connected)
				return;
			string portType = "DATA";
			try 
			{
				if(termination == TerminationE.SingleEnded)
					m_PnP.TerminalOutputTermConfig(portType, port, terminal, "VOLT");
				else
					// differential mode has been chosen
					m_PnP.TerminalOutputTermConfig(portType, port, terminal, "DIFF");
				
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set terminal termination mode.", ex), ex);
			}
		}
		/// <summary>
		/// Set the delay of a port.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="cycles">number of cycles of delay</param>
		/// <param name="offset">delay offset in seconds</param>
		public void SetDelay(int port, double cycles, double offset)
		{
			if(!Connected)
				return;
			try 
			{
				StringBuilder portType = new StringBuilder(100);
				m_PnP.PortTypeQ("DATA", port, portType);
				if(portType.ToString() == "OUTPUT_PORT")
				{
					m_PnP.PortSamplEdgeCycles(port, cycles, (offset + DelayOffsetDriver) );
				}
				else
				{
					m_PnP.PortDelayCycles( "DATA", port, cycles, offset + DelayOffsetDriver);
				}
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set delay.", ex), ex);
			}
		}
        public void SetAnalyserSweepDelay(int port, double sweepDelay)
        {
            if (!Connected)
                return;
            try
            {
                m_PnP.PortInputSweepDelay(port, sweepDelay);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(GetDetailedErrorMessage("Could not set analyser sweep delay.", ex), ex);
            }
        }
		/// <summary>
		/// Set the delay of a terminal.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <param name="cycles">number of cycles of delay</param>
		/// <param name="offset">delay offset in seconds</param>
		public void SetDelay(int port, int terminal, double cycles, double offset)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.TerminalDelayCycles( "DATA", port, terminal, cycles, offset + DelayOffsetDriver);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set delay.", ex), ex);
			}
		}
		/// <summary>
		/// Get the delay of a port.
		/// </summary>
		/// <param name="port">port number</param>
		/// <returns>delay in seconds</returns>
		public double GetDelay(int port)
		{
			double oDelay=0;
			if(!Connected)
				return oDelay;
			try 
			{
				m_PnP.PortDelayQ( "DATA", port, ref oDelay);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not get delay.", ex), ex);
			}
			return oDelay - DelayOffsetDriver;
		}
		/// <summary>
		/// Gets the delay of a port.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <returns>delay in seconds</returns>
		public double GetDelay(int port, int terminal)
		{
			double oDelay=0;
			if(!Connected)
				return oDelay;
			try 
			{
				m_PnP.TerminalDelayQ( "DATA", port, terminal, ref oDelay); 
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not get delay.", ex), ex);
			}
			return oDelay  - DelayOffsetDriver;
		}
		/// <summary>
		/// Sets the rise time of the terminals in the port.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="riseTime">rise time (20-80%) in seconds</param>
		public void SetRiseTime(int port, double riseTime)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.PortLeadTraEdges( "DATA", port, riseTime, riseTime);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set Rise Time.", ex), ex);
			}
		}
		/// <summary>
		/// Sets the rise time of the terminal in the port.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <param name="riseTime">rise time (20-80%) in seconds</param>
		public void SetRiseTime(int port, int terminal, double riseTime )
		{
			if(!Connected)
				return;
			try 
			{
			
				m_PnP.TerminalLeadTraEdges( "DATA", port, terminal, riseTime, riseTime);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set Rise Time.", ex), ex);
			}
		}
		/// <summary>
		/// Sets the rise time of the channel add in the port.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="riseTime">rise time (20-80%) in seconds</param>
		public void SetChannelAddRiseTime(int port, double riseTime)
		{
			if (!Connected)
				return;
			try
			{
				m_PnP.Call1(":syst:chec off");
				m_PnP.PortChaAddLeadTraEdges("DATA", port, riseTime, riseTime);
				m_PnP.PortLeadTraEdges("DATA", port, riseTime, riseTime); // workaround for amplitude-variation problem
				m_PnP.Call1(":syst:chec on");
			}
			catch (Exception ex)
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set Rise Time.", ex), ex);
			}
		}
		/// <summary>
		/// Sets the channeladd rise time of the terminal in the port.
		/// </summary>
		/// <param name="port">port number</param>
		/// <param name="terminal">terminal number</param>
		/// <param name="riseTime">rise time (20-80%) in seconds</param>
		public void SetChannelAddRiseTime(int port, int terminal, double riseTime)
		{
			if(!Connected)
				return;
			try 
			{
			
				m_PnP.TerminalChaAddLeadTraEdges( "DATA", (int)port, (int)terminal, riseTime, riseTime);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set Rise Time.", ex), ex);
			}
		}
		#endregion

		#region System Clock
		public void SetFrequency(double frequency)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.SystemFrequency( frequency );
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set frequency.", ex), ex);
			}
		}
		public double GetFrequency()
		{
			if(!Connected)
				return 0;
			try 
			{
				double frequ = 0;
				m_PnP.SystemFrequencyQ( ref frequ );
				return frequ;
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not get frequency.", ex), ex);
			}
		}
		public void SetClockSource(BertClockSourceE clockSource)
		{
			if(!Connected)
				return;
			try 
			{
				switch (clockSource)
				{
					case BertClockSourceE.InternalClock:
						m_PnP.SystemClkSource("INT10");
						break;
					case BertClockSourceE.VXIClock:
						m_PnP.SystemClkSource("VXI10");
						break;
					case BertClockSourceE.ExernalClock1x:
						m_PnP.SystemClkSource("EXT1");
						break;
					case BertClockSourceE.ExernalClock2x:
						m_PnP.SystemClkSource("EXT2");
						break;
					case BertClockSourceE.ExernalClock5x:
						m_PnP.SystemClkSource("EXT5");
						break;
					case BertClockSourceE.ExernalClock10x:
						m_PnP.SystemClkSource("EXT10");
						break;
					case BertClockSourceE.ExernalPlusMultiplier:
						m_PnP.SystemClkSource("EXT");
						break;
					case BertClockSourceE.ExernalTimesDivider:
						m_PnP.SystemClkSource("EXTD");
						break;
				}
			} 
			catch (Exception ex) 
			{
                throw new ApplicationException(GetDetailedErrorMessage("Could not set clock source.", ex), ex);
			}
		}
		public BertClockSourceE GetClockSource()
		{
			if(!Connected)
				return BertClockSourceE.InternalClock;
			StringBuilder cs = new StringBuilder(100);
			try 
			{
				m_PnP.SystemClkSourceQ(cs);
				switch (cs.ToString() )
				{
					case "INT10":
						return BertClockSourceE.InternalClock;
					case "VXI10":
						return BertClockSourceE.VXIClock;
					case "EXT":
						return BertClockSourceE.ExernalPlusMultiplier;
					case "EXT1":
						return BertClockSourceE.ExernalClock1x;
					case "EXT2":
						return BertClockSourceE.ExernalClock2x;
					case "EXT5":
						return BertClockSourceE.ExernalClock5x;
					case "EXT10":
						return BertClockSourceE.ExernalClock10x;
					case "EXTD":
						return BertClockSourceE.ExernalTimesDivider;
				}
				return BertClockSourceE.InternalClock;
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not read clock source.", ex), ex);
			}
		}
		/// <summary>
		/// Set the external clock multiplier
		/// </summary>
		/// <param name="multiplier">multiplication factor of external clock.
		/// PULSE generator will perform clock recovery and generate a clock with twice the frequency
		/// of the data rate provided from the ParBERT itself. To operate correctly, the accually fed in
		/// data rate has to be specified here  as factor of the specified data rate. e.g. 1.25 means that
		/// there should be a external clock which is 125% or the internal data rate</param>
		public void SetExternalClockMultiplier(double multiplier)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.SystemExternClkMultiplier( multiplier );
			} 
			catch (Exception ex) 
			{
				if(Address.EndsWith("_OFF"))
					return;
				throw new ApplicationException(GetDetailedErrorMessage("Could not set ParBERT external clock multiplier.", ex), ex);
			}
		}
		/// <summary>
		/// Set the external clock divider
		/// </summary>
		/// <param name="divider">divider factor of external clock.
		/// PULSE generator will perform clock recovery and generate a clock with twice the frequency
		/// of the data rate provided from the ParBERT itself. To operate correctly, the accually fed in
		/// data rate has to be specified here  as factor of the specified data rate. e.g. 1.25 means that
		/// there should be a external clock which is 125% or the internal data rate</param>
		public void SetExternalClockDivider(double divider)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.SystemExternClkDivider( divider );
			} 
			catch (Exception ex) 
			{
				if(m_address.Value.EndsWith("_OFF"))
					GetDetailedErrorMessage("Could not set ParBERT external clock divider.", ex);
				else
					throw new ApplicationException(GetDetailedErrorMessage("Could not set ParBERT external clock divider.", ex), ex);
			}
		}
		/// <summary>
		/// Measure the external clock's frequency
		/// </summary>
		/// <returns>frequency of the external clock</returns>
		public double MeasureExternalClock()
		{
			if(!Connected)
				return 0;
			double frequ = 0;
			try 
			{
				m_PnP.SystemExternClkDetectQ(ref frequ);
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not measure ParBERT external clock frequecny.", ex), ex);
			}
			return frequ;
		}
		#endregion

		#region Settings

		/// <summary>
		/// loads a setting, set up the ParBERT with that setting
		/// </summary>
		/// <param name="setting">name of the setting</param>
		public void LoadSetting(string setting)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.SettingLoad(setting);
				ActiveSetting = setting;
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not load ParBERT setting "+setting+".", ex), ex);
			}
		}
		/// <summary>
		/// Saves a new setting, creates a setting
		/// </summary>
		/// <param name="setting">name of the setting</param>
		public void SaveSetting(string setting)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.SettingSave(setting);
				ActiveSetting = setting;
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not save ParBERT setting "+setting+".", ex), ex);
			}
		}
		/// <summary>
		/// Loads a ParBERT setting file from disk, initializes the the ParBERT with that setting.
		/// </summary>
		/// <param name="fileName">filename of setting file</param>
		public void LoadSettingFromFile(string fileName)
		{
			if(!Connected)
				return;
			try 
			{
				// Load locally on the same machine 
				// (file will be loaded directly into VXIpnp server
				// which often gives better performance)								
				if (m_ServerName.ToLower() == "localhost")
				{
                    m_PnP.Reset();
                    m_PnP.SettingImportFromFile(fileName);
				}
				else
				{
					// if connection to a server different from localhost is established
					// prepare a tuple containing all commands of setting file
					// one by one and transfer and load this tuple

                    string SettingDataContent = "(";

					StreamReader fileReader = File.OpenText(fileName);
					try
					{
                        string SettingLine;
						while((SettingLine = fileReader.ReadLine()) != null) 
						{
                            while (SettingLine.EndsWith(";"))
                            {
                                string tmp = fileReader.ReadLine();
                                if (tmp == null)
                                    break;
                                if (tmp.StartsWith(":"))
                                    SettingLine += tmp;
                            }
                            if (SettingLine.StartsWith(":") && !SettingLine.StartsWith(":CONF:CSET:PROF:EXPR"))
                                SettingDataContent = SettingDataContent + "(\"" + SettingLine.Replace('"', '\'') + "\"),";
						}
						fileReader.Close();

						// eleminate last comma, tuple element passed is syntactically not correct
						SettingDataContent = SettingDataContent.Substring(0, SettingDataContent.Length -1);

						// adding terminal tuple embrace
						SettingDataContent = SettingDataContent + ")";
					} 
					catch (Exception ex) 
					{
						throw new ApplicationException("Could not read file " + fileName + ".", ex);
					}

					m_PnP.Reset();
					m_PnP.SettingImportFromBuffer(SettingDataContent);
				}
				
				ActiveSetting = "UNTITLED";

			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not load ParBERT setting from " + fileName + ".", ex), ex);
			}
		}
		/// <summary>
		/// Loads a string, interprets this string being a setting and initializes the ParBERT with that setting.
		/// </summary>
		/// <param name="setting">the setting</param>
		public void SetSetting(string setting)
		{
			if(!Connected)
				return;
			try 
			{
				// Load ParBERT setting
				m_PnP.SettingImportFromBuffer(setting);
				ActiveSetting = "UNTITLED";
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set new setting.", ex), ex);
			}
		}
		#endregion

		#region Sequence
		/// <summary>
		/// Loads a sequence to the ParBert.
		/// </summary>
		/// <param name="sequence">the sequence contents.</param>
		public void SetSequence(string sequence)
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.Sequence(sequence);
			}
			catch(Exception ex)
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set new sequence data.", ex), ex);
			}
		}
		/// <summary>
		/// Uploads the current sequence and returns it.
		/// </summary>
		/// <returns></returns>
		public string GetSequence()
		{
			if(!Connected)
				return "";
			try 
			{
				StringBuilder sequence = new StringBuilder(100000);
				m_PnP.SequenceQ(sequence.Capacity, sequence);
				return sequence.ToString();
			}
			catch(Exception ex)
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not get sequence data.", ex), ex);
			}
		}
		#endregion

		#region Sequence Pattern
		/// <summary>
		/// Loads a segment from a text file
		/// Loading the segment locally means loading the segment within the VXIpnp driver.
		/// </summary>
		/// <param name="fileName">Name of file that contains segment data</param>
		public void LoadSegmentFromFile(string fileName)
		{
			if(!Connected)
				return;
			try 
			{
				// Load locally on the same machine (file will be loaded directly into VXIpnp driver which solves network traffic)								
				if (m_ServerName.ToLower() == "localhost")
				{
					m_PnP.SegmentLoadFromFile(fileName, "ON", ActiveSetting);
				}
				else
				{
					// read the segment definition
					string SegmentDataContent = "";
					StreamReader fileReader = File.OpenText(fileName);
					try
					{
						SegmentDataContent = "(" + fileReader.ReadToEnd() + ")";
						fileReader.Close();
					} 
					catch (Exception ex) 
					{
						throw new ApplicationException("Could not read file " + fileName + ".", ex);
					}

					// transfer to the segment server 
					SetSegment(SegmentDataContent);
				}
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not load new segment data from " + fileName + ".", ex), ex);
			}
		}
		/// <summary>
		/// Loads segment data definition into specified block name and writes the segment data to ParBERT.
		/// </summary>
		/// <param name="blockName">name of block</param>
		/// <param name="vectors">number of bit vectors</param>
		/// <param name="data">segment data - assumes that data is a string containing '0' and '1'.</param>
		public string SetData(string blockName, int vectors, string data)
		{
			TextWriter segmentWriter;
            // string formatting of sequence text section
            string result = "";
    
			// writing segment section
			segmentWriter = new StringWriter(new StringBuilder(data.Length + 1000));
	      
			segmentWriter.Write("(");
			try 
			{
				segmentWriter.WriteLine(":vectorVariablesDefinitions:");
				segmentWriter.WriteLine("{");
				segmentWriter.WriteLine("  :paraPatternVar:");
				segmentWriter.WriteLine("  {");
				segmentWriter.WriteLine("    :name: " + blockName);
				segmentWriter.WriteLine("    :statePar: {  {A \"01\"}  }");
				segmentWriter.WriteLine("    :stateSet: A");
				segmentWriter.WriteLine("    :vectorWidth: " + vectors.ToString());
				segmentWriter.WriteLine("    :vectors:");
				segmentWriter.WriteLine("    {");

				// the actual data
				string vectorLine;
				for (int i = 0; i < data.Length; i += vectors) 
				{
					vectorLine = "     " + data.Substring(i, vectors);
					segmentWriter.WriteLine(vectorLine);
				}

				segmentWriter.WriteLine("    }");
				segmentWriter.WriteLine("    :parameters:");
				segmentWriter.WriteLine("    {");
				segmentWriter.WriteLine("      { _Type (MEMORY) }");
				segmentWriter.WriteLine("    }");
				segmentWriter.WriteLine("  }");
				segmentWriter.WriteLine("}");

				segmentWriter.Write(")");
				
				result = ((StringWriter)segmentWriter).GetStringBuilder().ToString();
				segmentWriter.Close();

				// load the setting to ParBERT
				this.SetSegment(result);
			} 
			catch (OutOfMemoryException) 
			{
				segmentWriter.Close();
			}
			return result;
		}
		/// <summary>
		/// Loads segment data definition and writes the segment data to ParBERT.
		/// </summary>
		/// <param name="segment">segment data</param>
		public void SetSegment(string segment)
		{
			if(!Connected)
				return;			
			try 
			{
				segment = segment.Replace("  ", "");
				segment = segment.Replace("\r\n", " ");
				m_PnP.SegmentLoadFromBuffer(segment, "ON", ActiveSetting);
			} 
			catch (Exception ex) 
			{
				if(segment.Length / 1024 / 1024 > 32 )
				{
					//Threw Exception "Could Not Load Segment Into ParBERT" due to Bug in ParBERT D/DR PnP-Driver
					throw new ApplicationException("Could not load segment into ParBERT due to known bug in the ParBERT Plug&Play Driver! " + GetDetailedErrorMessage("Could not set new segment data.", ex), ex);
				}
				else
					throw new ApplicationException(GetDetailedErrorMessage("Could not set new segment data.", ex), ex);				
			}
		}
		/// <summary>
		/// Export Segment Data from the ParBert
		/// </summary>
		/// <param name="segment">the ParBert segment</param>
		/// <returns>the segment Data</returns>
		public string GetSegment(string segment)
		{
			if(!Connected)
				return "";
			try 
			{
				StringBuilder data = new StringBuilder(100000000);
				m_PnP.SegmentSaveToBuffer(ActiveSetting, segment, data.Capacity, data);
				return data.ToString();
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not export segment data.", ex), ex);
			}
		}
		/// <summary>
		/// Export Captured Segment Data from the ParBert
		/// </summary>
		/// <param name="port">the port number</param>
		public string GetCapturedSegment(int port)
		{
			if(!Connected)
				return "";
			try 
			{
				int segmentId = 0;
                m_PnP.SegmentOpenQ("Analyzer/Capture." + port.ToString(), ref segmentId);
				m_PnP.SegmentSave(segmentId, "LocalSegments/Capture");
				return GetSegment("Capture");
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Cannot get captured data.", ex), ex);
			}
		}
		/// <summary>
		/// Sets PRBS encoding and variable segment length un-rotated for all data ports.
		/// </summary>
		/// <param name="polynom">the polynom exponent, e.g. 15 for PRBS 2^15-1</param>
		public void SetPrbs(int polynom)
		{
			if(!Connected)
				return;
			// getting vector segment with 1xp^n vectors
			string SegmentDataContent = "(:vectorVariablesDefinitions:\n{\n  :paraPatternVar:\n  {\n    :name: PRBS\n    :parameters:\n    {\n      { _Type (PRBS) }\n      { _Rotating () }\n      { _PRxSType (PURE) }\n      { _Polynom (\"2^" + polynom.ToString() + "-1\") }\n      { _Logic (NORMAL) }\n    }\n  }\n}\n)";
			// setting vector segment
			SetSegment(SegmentDataContent);
			
			// setting sequence segment with block
			//get number of data ports			
			int nrOfPorts = GetNumberOfDataPorts();

			// build text string with 3.0 syntax
			string SequenceDataContent = "(3.0,\"\",(LOOP5,1,INF,\"00\",(BLOCK,0,1024,0,\"00\",()";
			for (int i = 0; i < nrOfPorts; i++)
				SequenceDataContent = SequenceDataContent + ",\"PRBS\",0,0";
			SequenceDataContent = SequenceDataContent + ")))";
			SetSequence(SequenceDataContent);
		}
		/// <summary>
		/// Gets the length of the pattern memory of a segment.
		/// </summary>
		/// <param name="segment">the Segment</param>
		/// <returns>the length of the pattern or 0 if malformed</returns>
		public int GetSegmentPatternLength(string segment)
		{
			if(!Connected)
				return 0;
			try
			{
				int segmentId = 0;
				int length = 0;
				m_PnP.SegmentOpenQ(segment, ref segmentId);
				m_PnP.SegmentPatternLengthQ(segmentId, ref length);
				return length;
			}
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not query Segment Pattern Length.", ex), ex);
			}
		}
		/// <summary>
		/// Gets the number of instrumented Data ports if connected else assumes default 4.
		/// </summary>
		/// <returns>number of data ports</returns>
		public int GetNumberOfDataPorts()
		{
			if(!Connected)
				return 4;
			int status = -1;
			m_PnP.NrOfPortsQ( "DATA", ref status );
			return status;
		}
		/// <summary>
		/// Sets all data ports to a clock like pattern.
		/// </summary>
		/// <param name="numberOfOnes">the number of ones.</param>
		/// <param name="vectorWidth">number of bits in one sample</param>
		/// <param name="blockName">name of the block to create</param>
		/// <returns></returns>
		public int SetClockPattern(int numberOfOnes, int vectorWidth, string blockName)
		{
			TextWriter segmentWriter;
    
			// writing segment section
			segmentWriter = new StringWriter();
			int vectors = (int)VFMath.LeastCommonMultiple((int)512, (int)(numberOfOnes*2));
			int nrOfPorts;
			string sequenceDataContent;
			try 
			{
				segmentWriter.WriteLine(":vectorVariablesDefinitions:");
				segmentWriter.WriteLine("{");
				segmentWriter.WriteLine("  :paraPatternVar:");
				segmentWriter.WriteLine("  {");
				segmentWriter.WriteLine("    :name: " + blockName);
				segmentWriter.WriteLine("    :statePar: {  {A \"01\"}  }");
				segmentWriter.WriteLine("    :stateSet: A");
				segmentWriter.WriteLine("    :vectorWidth: " + vectorWidth.ToString());
				segmentWriter.WriteLine("    :vectors:");
				segmentWriter.WriteLine("    {");

				string vectorLine = "";
				string segmentLine;
				int countLine = 0;
				bool flip = true;
				for (int i = 0; i < vectors; i++) 
				{
					if(countLine == 0)
					{
						vectorLine = "";
						if(flip)
						{
							for (int j = 0; j < vectorWidth; j++) 
							{
								vectorLine = vectorLine + "1";
							}
						}
						else
						{
							for (int j = 0; j < vectorWidth; j++) 
							{
								vectorLine = vectorLine + "0";
							}
						}
						flip = !flip;
						countLine = numberOfOnes;
					}
					segmentLine = "     " + vectorLine;
					segmentWriter.WriteLine(segmentLine);
					countLine--;
				}
				segmentWriter.WriteLine("    }");
				segmentWriter.WriteLine("    :parameters:");
				segmentWriter.WriteLine("    {");
				segmentWriter.WriteLine("      { _Type (MEMORY) }");
				segmentWriter.WriteLine("    }");
				segmentWriter.WriteLine("  }");
				segmentWriter.WriteLine("}");

				string result = ((StringWriter)segmentWriter).GetStringBuilder().ToString();
				segmentWriter.Close();

				// load the setting to ParBERT
				this.SetSegment("(" + result + ")");
			} 
			catch (OutOfMemoryException) 
			{
				segmentWriter.Close();
			}

			// set up double rate pulses with clock-like pattern on all ports
			nrOfPorts = 1;
			// getting number of data ports

			if(this.Connected)
			{
				this.m_PnP.NrOfPortsQ( "DATA", ref nrOfPorts );
			}

			// build text string with 3.0 syntax
			sequenceDataContent = "(3.0,\"\",(LOOP5,1,INF,\"00\",(BLOCK,0,";
			sequenceDataContent += vectors.ToString();
			sequenceDataContent += ",0,\"00\",()";
			for (int i = 0; i < nrOfPorts; i++)
				sequenceDataContent = sequenceDataContent + ",\"" + blockName + "\",0,0";
			sequenceDataContent = sequenceDataContent + ")))";
			this.SetSequence( sequenceDataContent );

			return vectors;
		}
		/// <summary>
		/// Sets all data ports to a clock like pattern.
		/// </summary>
		/// <param name="numberOfBits">number of bits in data pattern</param>
		/// <param name="preZeros">number of bits before the post of that pattern</param>
		/// <param name="vectorWidth">number of bits in one sample</param>
		/// <param name="blockName">name of the block to create</param>
		public void SetStepPattern(int numberOfBits, int preZeros, int vectorWidth, int[] portList, string blockName)
		{
			string pattern = "";
			string patternEmpty = "";
			for (int i = 0; i < vectorWidth; i++) 
			{
				pattern = pattern + "1"; 
				patternEmpty = patternEmpty + "0"; 
			}
            this.SetStepPattern(numberOfBits, preZeros, numberOfBits / 8, pattern, patternEmpty, portList, blockName);
		}
        public void SetDelayControlInputState(int port, bool active)
        {
            if (!Connected)
                return;
            try
            {
                m_PnP.PortDelCtrlState("DATA", (int)port, active ? "ON" : "OFF");
            }
            catch (Exception ex)
            {
                throw new ApplicationException(GetDetailedErrorMessage("Could not set delay control input state.", ex), ex);
            }
        }
        public bool GetDelayControlInputState(int port)
        {
            if (!Connected)
                return true;
            try
            {
                StringBuilder state = new StringBuilder(10);
                m_PnP.PortDelCtrlStateQ("DATA", (int)port, state);
                if (state.ToString() == "ON")
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(GetDetailedErrorMessage("Could not read delay control input state.", ex), ex);
            }
        }
        public void SetDelayControlInputState(int port, int terminal, bool active)
        {
            if (!Connected)
                return;
            try
            {
                m_PnP.TerminalDelCtrlState("DATA", (int)port, (int)terminal, active ? "ON" : "OFF");
            }
            catch (Exception ex)
            {
                throw new ApplicationException(GetDetailedErrorMessage("Could not set delay control input state.", ex), ex);
            }
        }

        public double GetDelayControlInputSensitivity(int port)
        {
            if (!Connected)
                return 0.5e-9;
            try
            {
                double Sens = 0;
                m_PnP.PortDelCtrlSensitivityQ("DATA", (int)port, ref Sens);
                return Sens;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(GetDetailedErrorMessage("Could not query delay control input sensitivity.", ex), ex);
            }
        }
        public double GetDelayControlInputSensitivity(int port, int terminal)
        {
            if (!Connected)
                return 0.5e-9;
            try
            {
                double Sens = 0;
                m_PnP.TerminalDelCtrlSensitivityQ("DATA", (int)port, (int)terminal, ref Sens);
                return Sens;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(GetDetailedErrorMessage("Could not query delay control input sensitivity.", ex), ex);
            }
        }
        public double GetDelayControlInputDeviation(int port)
        {
            if (!Connected)
                return 0.5e-9;
            try
            {
                double dev = 0;
                m_PnP.PortDelCtrlDeviationQ("DATA", (int)port, ref dev);
                return dev;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(GetDetailedErrorMessage("Could not query delay control input deviation.", ex), ex);
            }
        }
        public double GetDelayControlInputDeviation(int port, int terminal)
        {
            if (!Connected)
                return 0.0;
            try
            {
                double dev = 0;
                m_PnP.TerminalDelCtrlDeviationQ("DATA", (int)port, (int)terminal, ref dev);
                return dev;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(GetDetailedErrorMessage("Could not query delay control input sensitivity.", ex), ex);
            }
        }
		/// <summary>
		/// Sets all data ports to a clock like pattern.
		/// </summary>
		/// <param name="numberOfBits">number of bits in data pattern</param>
		/// <param name="preZeros">number of bits before the post of that pattern</param>
		/// <param name="peakWidth">number of allowed onedata bit in series</param>
		/// <param name="patternOn">string of 1 and 0 to represent the sample when on-data is to be produced (0 is as long as not already "on" data is produced)</param>
		/// <param name="patternOff">string identical to the one above for off-data</param>
		/// <param name="blockName">name of the block to create</param>
		public void SetStepPattern(int numberOfBits, int preZeros, int peakWidth, string patternOn, string patternOff, int []portList, string blockName)
		{
			int vectorWidth = patternOn.Length;
			if (patternOff.Length != vectorWidth) 
				throw (new Exception("On and Off Pattern needs to have the same length."));
			TextWriter segmentWriter;
			// writing segment section
			segmentWriter = new StringWriter();
			int vectors = (int)VFMath.LeastCommonMultiple((int)512, (int)numberOfBits);
			string vectorLine = "";
			for (int i = 0; i < vectorWidth; i++) 
				vectorLine = vectorLine + "0"; 
			try 
			{
				segmentWriter.WriteLine(":vectorVariablesDefinitions:");
				segmentWriter.WriteLine("{");
				segmentWriter.WriteLine("  :paraPatternVar:");
				segmentWriter.WriteLine("  {");
				segmentWriter.WriteLine("    :name: " + blockName);
				segmentWriter.WriteLine("    :statePar: {  {A \"01\"}  }");
				segmentWriter.WriteLine("    :stateSet: A");
				segmentWriter.WriteLine("    :vectorWidth: " + vectorWidth.ToString());
				segmentWriter.WriteLine("    :vectors:");
				segmentWriter.WriteLine("    {");
				string segmentLine;
				int i = 0;
				while (i < preZeros) 
				{
					segmentLine = "     " + patternOff;
					segmentWriter.WriteLine(segmentLine);
					i++;
				}
				while (i < preZeros + peakWidth) 
				{
					segmentLine = "     " + patternOn;
					segmentWriter.WriteLine(segmentLine);
					i++;
				}
				if (preZeros >= 0)
				{
					while (i < vectors) 
					{
						segmentLine = "     " + patternOff;
						segmentWriter.WriteLine(segmentLine);
						i++;
					}
				}
				else 
				{
					while (i < vectors + preZeros) 
					{
						segmentLine = "     " + patternOff;
						segmentWriter.WriteLine(segmentLine);
						i++;
					}
					while (i < vectors) 
					{
						segmentLine = "     " + patternOn;
						segmentWriter.WriteLine(segmentLine);
						i++;
					}
				}
				segmentWriter.WriteLine("    }");
				segmentWriter.WriteLine("    :parameters:");
				segmentWriter.WriteLine("    {");
				segmentWriter.WriteLine("      { _Type (MEMORY) }");
				segmentWriter.WriteLine("    }");
				segmentWriter.WriteLine("  }");
				segmentWriter.WriteLine("}");

				string result = ((StringWriter)segmentWriter).GetStringBuilder().ToString();
				segmentWriter.Close();

				// load the setting to ParBERT
				this.SetSegment("(" + result + ")");

				if (patternOff != vectorLine) 
				{
					// create an empty block if needed
					segmentWriter = new StringWriter();
					segmentWriter.WriteLine(":vectorVariablesDefinitions:");
					segmentWriter.WriteLine("{");
					segmentWriter.WriteLine("  :paraPatternVar:");
					segmentWriter.WriteLine("  {");
					segmentWriter.WriteLine("    :name: OffBlock");
					segmentWriter.WriteLine("    :statePar: {  {A \"01\"}  }");
					segmentWriter.WriteLine("    :stateSet: A");
					segmentWriter.WriteLine("    :vectorWidth: " + vectorWidth.ToString());
					segmentWriter.WriteLine("    :vectors:");
					segmentWriter.WriteLine("    {");
					i = 0;
					while (i < vectors) 
					{
						segmentLine = "     " + patternOff;
						segmentWriter.WriteLine(segmentLine);
						i++;
					}
					segmentWriter.WriteLine("    }");
					segmentWriter.WriteLine("    :parameters:");
					segmentWriter.WriteLine("    {");
					segmentWriter.WriteLine("      { _Type (MEMORY) }");
					segmentWriter.WriteLine("    }");
					segmentWriter.WriteLine("  }");
					segmentWriter.WriteLine("}");

					result = ((StringWriter)segmentWriter).GetStringBuilder().ToString();
					segmentWriter.Close();

					// load the setting to ParBERT
					this.SetSegment("(" + result + ")");
				};
			} 
			catch (OutOfMemoryException) 
			{
				segmentWriter.Close();
			}
		
			// set up sequence with pattern on all data ports
			int nrOfPorts = 1;
			// getting number of data ports
			if (this.Connected) 
			{
				this.m_PnP.NrOfPortsQ( "DATA", ref nrOfPorts );
			}
			// build text string with 3.0 syntax
			string sequenceDataContent = "(3.0,\"\",(LOOP5,1,INF,\"00\",(BLOCK,0,";
			sequenceDataContent += vectors.ToString();
			sequenceDataContent += ",0,\"00\",()";
			int cport=0;
			for (int i = 0; i < nrOfPorts; i++)
			{
				if (portList != null)
				{
					if (portList.Length>cport &&  portList[cport]-1 == i)
					{
						sequenceDataContent = sequenceDataContent + ",\"" + blockName + "\",0,0";
						cport++;
					}
					else
					{
						if (patternOff == vectorLine)
							sequenceDataContent += ", PAUSE0,0,0";
						else
							sequenceDataContent = sequenceDataContent + ",\"OffBlock\",0,0";
					}
				}
				else
					sequenceDataContent = sequenceDataContent + ",\"" + blockName + "\",0,0";
			}
			sequenceDataContent = sequenceDataContent + ")))";
			this.SetSequence(sequenceDataContent);
		}
		#endregion

		#region In/Output ANALYSER

		/// <summary>
		/// Measures the accumulated BER and returns it.
		/// </summary>
		/// <param name="port">port number</param>
		/// <returns>BER. +inf if no bit have been analysed</returns>
		public double MeasureAccumulatedBer(int port)
		{
			double receivedBits=0;
			double errorBit=0;
			if(this.Connected)
			{
				try 
				{
					m_PnP.AnalyzerErrorCntPortResultsQ(port, ref receivedBits, ref errorBit);
				} 
				catch (Exception ex) 
				{
					throw new ApplicationException(GetDetailedErrorMessage("Could not query bit error rate.", ex), ex);
				}
			}
			else
			{
				receivedBits = 1e9;
				errorBit = 0;
			}
			if (receivedBits == 0) 
				return double.PositiveInfinity;
			return (errorBit / receivedBits);
		}
        public double MeasureAccumulatedBer(int port, int terminalNumber)
        {
            double receivedBits = 0;
            double errorBit = 0;
            if (this.Connected)
            {
                try
                {
                    m_PnP.AnalyzerErrorCountResultsQ(port, terminalNumber, ref receivedBits, ref errorBit);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(GetDetailedErrorMessage("Could not query bit error rate.", ex), ex);
                }
            }
            else
            {
                receivedBits = 1e9;
                errorBit = 0;
            }
            if (receivedBits == 0)
                return double.PositiveInfinity;
            return (errorBit / receivedBits);
        }

        public void GetErrorCounters(int port, out double receivedBits, out double errorBit)
        {
            double localReceivedBits = 0;
            double localErrorBit = 0;
            if (this.Connected)
            {
                try
                {
                    m_PnP.AnalyzerErrorCntPortResultsQ(port, ref localReceivedBits, ref localErrorBit);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(GetDetailedErrorMessage("Could not query bit error rate.", ex), ex);
                }
            }
            else
            {
                localReceivedBits = 1e9;
                localErrorBit = 0;
            }
            receivedBits = localReceivedBits;
            errorBit = localErrorBit;
        }
        public void GetErrorCounters(int port, int terminalNumber, out double receivedBits, out double errorBit)
        {
            double localReceivedBits = 0;
            double localErrorBit = 0;
            if (this.Connected)
            {
                try
                {
                    m_PnP.AnalyzerErrorCountResultsQ(port, terminalNumber, ref localReceivedBits, ref localErrorBit);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(GetDetailedErrorMessage("Could not query bit error rate.", ex), ex);
                }
            }
            else
            {
                localReceivedBits = 1e9;
                localErrorBit = 0;
            }
            receivedBits = localReceivedBits;
            errorBit = localErrorBit;
        }
        /// <summary>
        /// Resets the error counter for the given port.
        /// </summary>
        /// <param name="port">port number</param>
        public void ResetErrorCounter(int port)
		{
			if(!Connected)
				return;
			try 
			{
                // terminal names contain all the terminal identifiers for given port
                StringBuilder terminalNames = new StringBuilder(1000);
                m_PnP.TerminalNameListQ("DATA", port, 1000, terminalNames);
                // count number of terminal identifiers
                int nrOfTerminals = terminalNames.ToString().Split(',').Length;
                for (long i = 1; i <= nrOfTerminals; i++)
                {
                    m_PnP.AnalyzerErrorCountReset(port, (int)i);
                }
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not reset error counter.", ex), ex);
			}
		}
        public void ResetErrorCounter(int port, int terminal)
        {
            if (!Connected)
                return;
            try
            {
                m_PnP.AnalyzerErrorCountReset(port, terminal);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(GetDetailedErrorMessage("Could not reset error counter.", ex), ex);
            }
        }
		/// <summary>
		/// Determines if a byte pattern is contained in the captured data
		/// </summary>
		/// <param name="searchPattern">the pattern string.</param>
		/// <returns>true if pattern exists.</returns>
		public bool FindInCapturedPattern(string searchPattern)
		{
			if(!Connected)
				return true;
			try 
			{
				int segmentId = 0;
				int temporaryResult = 0;
				int index = 0;
				m_PnP.SegmentOpenQ("Analyzer/Capture.1", ref segmentId);
				m_PnP.SegmentPatternFindFirstQ(segmentId, searchPattern, "TRAC","NORM", ref index , ref temporaryResult);
				if(index >= 0 || temporaryResult >= 0)
					return true;
				return false;
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not search patternin acquired data.", ex), ex);
			}
		}
		/// <summary>
		/// Sets the Dynamic Analyser to Capture Mode
		/// </summary>
		public void SetCaptureMode()
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.AnalyzerCaptureMode();
			}
			catch(Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could capture data.", ex), ex);
			}
		}
		/// <summary>
		/// Sets the  Dynamic Analyser to BER Count Mode
		/// </summary>
		public void SetErrorCountMode()
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.AnalyzerErrorCountMode("FAIL");
			}
			catch(Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could set Ber Count Mode.", ex), ex);
			}
		}
		#endregion

		#region Sequence 
		/// <summary>
		/// Run before sequence output
		/// </summary>
		/// <param name="controlEvent"></param>
		public void  SequenceControl (int controlEvent)
		{
			if(!Connected)
				return;
			try 
			{
				
				m_PnP.SequenceControl(controlEvent );
				
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not send control event.", ex), ex);
			}
		}
		public int  GetSequenceControl ()
		{
			if(!Connected)
				return 0;
			try 
			{
				int status = 0;
				m_PnP.SequenceControlQ(ref status );
				return status;
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not send control event.", ex), ex);
			}
		}
		#endregion

		/// <summary>
		/// start a transaction in latching mode
		/// </summary>
		public void BeginTransaction()
		{
			if(!Connected)
				return;
			try 
			{
				m_PnP.BeginTransaction();
			}
			catch(Exception ex)
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not begin transaction.", ex), ex);
			}

		}
		/// <summary>
		/// end a transaction in latching mode
		/// </summary>
		public void EndTransaction()
		{
			if(!Connected)
				return;
            try
            {
                m_PnP.EndTransaction();
            }
            catch (Exception ex)
            {
                throw new ApplicationException(GetDetailedErrorMessage("Could not end transaction.", ex), ex);
            }

		}
		#region Other stuff
		
		private string GetDetailedErrorMessage(string message, Exception exception)
		{
			StringBuilder builder = new StringBuilder();
			int status = 0;
			string errorMessage = "";

			builder.Append(Address + "> ");
			builder.AppendLine(message);
			if (this.m_PnP != null) 
			{
				try 
				{
					// get error messages from the driver
					int MaximumErrorsNumber = 20;
					VxipnpException vxipnpexception = exception as VxipnpException;
					// only handle VXI Exceptions
					if (vxipnpexception != null) 
					{

						if(vxipnpexception.StatusCode == -1074000633 || vxipnpexception.StatusCode == -1074000619)
						{
							do 
							{
								m_PnP.ErrorQuery(ref status, ref errorMessage);
								builder.Append("PnP driver error message: ");
								builder.AppendLine(errorMessage);
								MaximumErrorsNumber--;
								if( status == 0)//no error
									break;
							}
							while(MaximumErrorsNumber > 0);
						}
						else 
						{
							errorMessage = "";
							m_PnP.ErrorMessage(vxipnpexception.StatusCode, ref errorMessage);
							builder.Append(";" + errorMessage);
						}
					}
					else 
					{
						builder.AppendLine(" not a VXI error.");
					}
				} 
				catch (Exception ex) 
				{
					builder.AppendLine("Could not retrieve all error messages from ParBERT firmware server.\nReason: "+ex);
				}
			}
			return builder.ToString();
		}
		#endregion

		#region IVFInstrument Members

		public override string Model
		{
			get
			{
				return m_Model;
			}
		}

		public override string Company
		{
			get { return "Agilent Technologies"; }
		}

		public override string Revision
		{
			get 
			{
				string revision = "Not Connected";
				string version = "Offline";
				if (Connected)
				{
					m_PnP.RevisionQuery(ref version, ref revision);
				}
				return revision;
			}
		}

		protected override void ConnectSpecific(string  address, TimeSpan timeOut, bool queryIdentity, bool performReset)
		{
			m_address.Value = address;
			string []addrArray = address.Split(':');
			if (addrArray.Length != 2)
			{
				throw new Exception("Wrong connection string format. Needs \"<server name>:<system name>\"");
			}
			m_ServerName = addrArray[0];
			m_SystemName = addrArray[1];

			if (!DoNotConnect)
			{
				this.Connect();
			}
		}

		public override void Reset()
		{
			if(!this.Connected)
				return;
			
			/* PRESET HARDWARE */
			try 
			{
				this.Stop();
				m_PnP.Reset();
				m_PnP.SegmResolutionMode("AUT");
				m_PnP.SystemSwitch("ON");
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not reset ParBERT system.", ex), ex);
			}
		}

		public override void Clear()
		{
		}

		public override bool SelfTest()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public override bool Identify()
		{
			InitSystemInfo();
			return true;
		}

		#endregion

		public void SetSegmentResolution(int resolution)
		{
			if(this.m_DoNotConnect.Value)
				return;
			SetSegmentResolutionMode(SegmentResolutionModeE.MANual);
			try 
			{
				this.m_PnP.SystemMux(Convert.ToDouble(resolution));
			}
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set Segment Resolution.", ex), ex);
			}
		}
		public int GetSegmentResolution()
		{
			if(this.m_DoNotConnect.Value)
				return 32;
			try 
			{
				double res = 32.0;
				this.m_PnP.SystemMuxQ(ref res);
				return Convert.ToInt32(res);
			}
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not get Segment Resolution.", ex), ex);
			}
		}
		public void SetSegmentResolutionMode(SegmentResolutionModeE type)
		{
			if(this.m_DoNotConnect.Value)
				return;
			try 
			{
				m_PnP.SegmResolutionMode(type.ToString());
			} 
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not set Segment Resolution mode to "+type.ToString(), ex), ex);
			}

		}
		public SegmentResolutionModeE GetSegmentResolutionMode()
		{
			if(this.m_DoNotConnect.Value)
				return SegmentResolutionModeE.AUTomatic;
			try 
			{
				StringBuilder smode = new StringBuilder(20);
				m_PnP.SegmResolutionModeQ(smode);
				if(smode.ToString().Contains("MAN"))
					return SegmentResolutionModeE.MANual;
				else 
					return SegmentResolutionModeE.AUTomatic;
			}
			catch (Exception ex) 
			{
				throw new ApplicationException(GetDetailedErrorMessage("Could not get Segment Resolution mode", ex), ex);
			}

		}
		#region Sequecne functions to compensate physical sync. error
		/// <summary>
		/// Function for enabling the triggered sequence command.
		/// </summary>
		/// <param name="i"></param>
		public void ChangeCmdMode(int i)
		{
			if(this.m_DoNotConnect.Value)
				return;
			try 
			{
				m_PnP.SequenceControl(i);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(GetDetailedErrorMessage("Cannot change cmd mode.", ex), ex);
			}
		}
		/// <summary>
		/// Function for altering the sequence access order
		/// Sequence events direct the ParBERT hard/firmware in which order a sequence has to be eecuted.
		/// </summary>
		/// <param name="eventString"></param>
		public void SetSequenceEvents(string eventString)
		{
			if(this.m_DoNotConnect.Value)
				return;
			try 
			{
				m_PnP.SequenceEvents(eventString);
			}
			catch (Exception ex)
			{
				throw new ApplicationException(GetDetailedErrorMessage("Cannot set sequence events.", ex), ex);
			}
		}
		public string GetSequenceEvents()
		{
			if(this.m_DoNotConnect.Value)
				return "";
			try
			{
				StringBuilder eventString = new StringBuilder(10000);
				m_PnP.SequenceEventsQ(10000, eventString);
				return eventString.ToString();
			}
			catch (Exception ex)
			{
				throw new ApplicationException(GetDetailedErrorMessage("Cannot get sequence events.", ex), ex);
			}
		}
		#endregion
		/// <summary>
		/// Gets the time span since instrument has been started 
		/// to measure the bit error rate. Actually this is the port/terminal
		/// independent value DateTime.Now - m_StartTime
		/// as most times the instrument is restarted before a new
		/// bit error rate measurement on a particular port/terminal begins.
		/// </summary>
		/// <param name="port">port number to obtain BER from</param>
		/// <param name="terminal">terminal information to obtain BER from</param>
		/// <returns>time span in seconds to measure the BER [s]</returns>
		public TimeSpan GetBerTimeSinceStart(int port, int terminal)
		{
			if(this.m_DoNotConnect.Value)
                return new TimeSpan(0);
			try 
			{
				
					if(m_StartTime != new DateTime())
					{
						return DateTime.Now - m_StartTime;
					}
					else
					{
						return new TimeSpan();
					}

			}
			catch (Exception ex)
			{
				throw new ApplicationException("Cannot get BER Timespan.", ex);
			}
		}
	}
}
