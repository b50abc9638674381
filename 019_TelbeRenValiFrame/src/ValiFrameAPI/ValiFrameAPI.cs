using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TelbeRen.ValiFrame.Base.UserInteraction;
using System.Windows.Forms;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Interfaces;
using TelbeRen.ValiFrame.Data;
using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.Sequence;
using TelbeRen.ValiFrame.UserInterface;
using System.Drawing;
using System.Xml.Serialization;
using System.Threading;

namespace TelbeRen.ValiFrame.ValiFrameAPI
{
	public class ValiFrameAPI : IDisposable
	{
		private readonly TelbeRen.ValiFrame.UserInterface.ValiFrame m_ValiFrame;
		private TelbeRen.ValiFrame.Sequence.VFProduct m_Product;
		private readonly List<TelbeRen.ValiFrame.Sequence.VFProcedureResult> m_Results;
		private TreeView m_TreeView;
		private readonly TelbeRen.ValiFrame.UserInterface.VFDialogManager m_DialogManager;
		private string m_WorkSheetPath;
		private string m_WorkSheetDirectory;
		private TelbeRen.ValiFrame.Data.IVFGraphTableViewerFactory m_ViewerFactory;
		private ResultFormatE m_ResultFormat;
		private IOrderedEnumerable<LicensedProduct> m_AvailableLicenses;

		public event StatusChangedEventHandler StatusChanged;
		public event ProcedureCompletedEventHandler ProcedureCompleted;
		public event ConnectionChangeRequiredEventHandler ConnectionChangeRequired;
		public event LogChangedEventHandler LogChanged;
		public event LogEntryChangedEventHandler LogEntryChanged;
		public event DialogShowEventHandler DialogPopUp;

		public ValiFrameAPI()
			:this(TelbeRen.ValiFrame.Base.ProductGroupE.T2kSerial)
		{
		}
        private string m_Status = "Not Started";
        private readonly VFProcedureResultXmlConverter m_ResultConverter = new VFProcedureResultXmlConverter();

        public ValiFrameAPI(TelbeRen.ValiFrame.Base.ProductGroupE productGroup)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			GuiThreadHandler.Start();
			AppDomain.CurrentDomain.AssemblyResolve +=
					new ResolveEventHandler(CurrentDomain_AssemblyResolve);
			this.m_ValiFrame = TelbeRen.ValiFrame.UserInterface.ValiFrame.Instance;

			ProgramInformation.ProductGroup = productGroup;

			VFLogger.Instance.NewLogEntryInsert += OnLogChanged;

			m_ValiFrame.StatusChanged += ValiFrame_StatusChanged;
			m_Results = new List<VFProcedureResult>();
			m_TreeView = new TreeView();
			m_DialogManager = VFDialogManager.GetInstance();
			m_DialogManager.ShowDialogEvent += OnDialogShow;
		}

		public void Dispose()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFLogger.Instance.NewLogEntryInsert -= OnLogChanged;
			m_ValiFrame.StatusChanged -= ValiFrame_StatusChanged;
			m_DialogManager.ShowDialogEvent -= OnDialogShow;
			m_ValiFrame.Dispose();
		}

		/// <summary>
		/// this method is used to set the configuration file used by ValiFrame (server-side)
		/// </summary>
		/// <param name="filename">path of the configuration file</param>
		public void SetConfigurationFileName(string filename)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_ValiFrame.XmlSettingFilePath = filename ?? "";
		}

		public void SaveResultsAsWorkbook(string path)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			if(m_Product==null)
			{
				throw new Exception("Not initialized. Call InitApplication first.");
			}
			m_Product.SaveResultsAsWorkbook(path);
		}

		public void SetValiFrameDirectory(string path)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFComponentLoader.DllFolder = path;
		}

		/// <summary>
		/// Set the xml result format.
		/// </summary>
		/// <param name="format">
		/// <para>0: The version with all name attributes (for backwards compatibility).</para>
		/// <para>1: The version with all name and value attributes (for new features).</para>
		/// </param>
		public virtual void SetXmlResultFormat(ResultFormatE format)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_ResultFormat = format;
		}

		/// <summary>
		/// This method is used to retrieve the results of the current sequence
		/// Look also at the ProcedureCompleted Event (server-side)
		/// </summary>
		public string[] Results
		{
			get
			{
				VFCulture.SetCultureInvariantOnCurrentThread();
				if(m_ResultFormat == ResultFormatE.Version_1)
				{
					return m_Results.Select(result => m_ResultConverter.ConvertToVersion1ResultXml(m_ResultConverter.ConvertProcedureResultToXml(result))).ToArray();
				}

				return new[] {m_ResultConverter.ConvertProcedureResultsToXml(m_Results.ToArray())};
			}
		}

		/// <summary>
		///  Gets or sets the treeview used to display the ProcedureTree in the GUI.
		/// </summary>
		public TreeView ProceduresTreeView
		{
			get
			{
				VFCulture.SetCultureInvariantOnCurrentThread();
				return m_TreeView;
			}
			set
			{
				VFCulture.SetCultureInvariantOnCurrentThread();
				m_TreeView = value;
			}
		}

		/// <summary>
		///  Gets the actual ValiFrame status
		/// </summary>
		/// <returns>A description of the actual status</returns>
		public string GetStatus()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			return m_Status;
		}

		/// <summary>
		///  Gets the actual ValiFrame status
		/// </summary>
		/// <returns>A description of the actual status</returns>
		[Obsolete("Use GetStatus() instead!")]
		public string GetActualStatus()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			return m_Status;
		}

        #region Initialization & Configuration

        /// <summary>
		///  Get a list of available applications
		/// </summary>
		/// <returns>A array containing all available applications in the working directory</returns>
		/// <remarks>The full filename of the application needs to be displayed in the InitApplication method to be initialized</remarks>
		public string[] GetApplications()
        {
			VFCulture.SetCultureInvariantOnCurrentThread();
            List<string> applications = new List<string>();
			string folder = VFComponentLoader.DllFolder;
            var di = new DirectoryInfo(folder);
            var files = di.GetFiles("*Station.dll");
            foreach (var file in files)
            {
                if (!file.Name.ToLower().Contains("serialbusstation.dll"))
                {
                    applications.Add(file.Name.Replace("Station.dll", ""));
                }
            }

            return applications.Count > 0 ? applications.ToArray() : new [] { $"Error: No Application found. Details: Directory: {folder}; Assembly: {Assembly.GetExecutingAssembly().FullName}"};
        }


		/// <summary>
		/// Initialize the application (load the product) -> make sure to display the name in the GetApplications list (full file name)
		/// </summary>
		/// <param name="application">application name as returned by GetApplications</param>
		/// <returns>true if the application was initialized</returns>
		public bool InitApplication(string application)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
            var stationName = application + "Station.dll";

			m_ValiFrame.ExplicitStationDll = stationName;
			m_ValiFrame.StartParameter[ValiFrameStartParameterE.SuppressConfigurationDialog] = true;
			try
			{
				m_ValiFrame.InitializeComponents();
				m_Product = m_ValiFrame.Product;
				m_ValiFrame.SetSequencTreeView(new VFSequenceTreeView(m_TreeView),m_ValiFrame.Station);
			}

			catch (Exception e)
			{
				VFLogger.Instance.Critical("Error in ValiFrameAPI.InitApplication()", e);

				return false;
			}
			m_ValiFrame.EndVirtualRun();
			return true;
		}

        /// <summary>
        /// If state = true => a dummy viewer will be used => no excel would pop up
        /// If state = false excel would pop up when the excelviewer class will be instantiated (only in the first phase of the procedure)
        /// </summary>
        /// <param name="state">true to suppress the viewer</param>
		public void SetViewerSuppressState(bool state)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
            m_ValiFrame.Station.SuppressViewer = state;
		    if (state)
		    {
		        m_ViewerFactory = m_ValiFrame.Station.ViewerFactory;
                m_ValiFrame.Station.ViewerFactory = null;
            }
		    else
		    {
                if(m_ViewerFactory != null)
                    m_ValiFrame.Station.ViewerFactory = m_ViewerFactory;
            }
		}

        /// <summary>
        /// used to have a floating license
        /// </summary>
        public string GetLicenseInfo()
        {
			VFCulture.SetCultureInvariantOnCurrentThread();
            return VFFeatureManager.Instance.ComputerID;
        }


        /// <summary>
        /// returns the valiframe core version
        /// </summary>
        public string GetVersionString()
        {
            return ProgramInformation.Version.ToString();
        }


	    #endregion

		#region Configuration and general properties

		/// <summary>
		/// legacy method used to configure / initialize the application after setting the properties of the application
		/// </summary>
		/// <returns>true if the configuration succeeded</returns>
		public bool ConfigureProduct()
		{
			try
			{
				VFCulture.SetCultureInvariantOnCurrentThread();
				return m_ValiFrame.ConfigureProduct(m_Product);
			}
			catch (Exception ex)
			{
				VFLogger.Instance.Critical("Configure product failed: " + ex);
				return false;
			}
		}

		/// <summary>
		/// Initialize the application without opening any dialogs e.g. for setting file paths — meant to be called after setting the application properties
		/// </summary>
		/// <returns>true if the configuration succeeded</returns>
		public bool ConfigureProductNoDialog()
		{
			try
			{
				VFCulture.SetCultureInvariantOnCurrentThread();
				return m_ValiFrame.ConfigureProductWithoutDialog(m_Product);
			}
			catch (Exception ex)
			{
				VFLogger.Instance.Critical("Configure product failed: " + ex);
				return false;
			}
		}

		/// <summary>
		/// gets a VF object list containing all settable properties of the application
		/// </summary>
		public VFObjectListForPropertyGrid GetApplicationPropertyList()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			return m_Product?.Properties;
		}


		/// <summary>
		/// gets all properties of the application as an VFObject Array
		/// </summary>
		public VFObject[] GetApplicationProperties()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			if (m_Product == null)
			{
				return null;
			}

			VFObjectList objects = new VFObjectList("Application Properties");
			foreach (VFObject propertie in m_Product.Properties)
			{
				objects.Add(propertie);
			}
			foreach (VFObject propertie in m_Product.ProductInfo.ProductProperties.Values)
			{
				objects.Add(propertie);
			}
			return objects.ToArray();
		}


		/// <summary>
		/// gets all properties of the application as an Dictionary
		/// </summary>
		public Dictionary<string, string> GetApplicationPropertiesList()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFObject[] objects = GetApplicationProperties();
			Dictionary<string, string> properties = objects.ToDictionary(obj => obj.Name, obj => obj.ToString());
			return properties;
		}

		/// <summary>
		/// Set a property of the application without configuring the application yet
		/// </summary>
		/// <param name="property">property holding the name and the new value</param>
		/// <returns>true if the property was found and set</returns>
		public bool SetApplicationProperty(VFObject property)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			return SetApplicationProperty(property, false);
		}

		/// <summary>
		/// Set a property of the application with the ability to directly configure the application
		/// </summary>
		/// <param name="property">property holding the name and the new value</param>
		/// <param name="configureApplication">true to configure the application afterwards</param>
		/// <returns>true if the property was found and set</returns>
		public bool SetApplicationProperty(VFObject property, bool configureApplication)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFObject prop = ((VFObjectList)m_Product.Properties).GetProperty(property.Name);
			if (prop == null)
			{
				try
				{
                    prop = (VFObject)m_Product.ProductInfo.ProductProperties[property.Name];
                }
				catch (Exception)
				{
					return false;
				}
			}
			if (prop == null)
			{
				return false;
			}
			property.CopyTo(prop);

			if (!configureApplication)
			{
				return true;
			}

			try
			{
				m_ValiFrame.ConfigureProductWithoutDialog(m_Product);
			}
			catch (Exception ex)
			{
				VFLogger.Instance.Critical("Configure product failed: " + ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Set a poperty of the application without configuring the application yet
		/// </summary>
		/// <param name="name">name of the property</param>
		/// <param name="value">new value of the property</param>
		/// <returns>true if the property was found and set</returns>
		public bool SetApplicationProperty(string name, string value)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			return SetApplicationProperty(name, value, false);
		}

		/// <summary>
		/// Set a property of the application with the ability to directly configure the application
		/// </summary>
		/// <param name="name">name of the property</param>
		/// <param name="value">new value of the property</param>
		/// <param name="configureApplication">true to configure the application afterwards</param>
		/// <returns>true if the property was found and set</returns>
		public bool SetApplicationProperty(string name, string value, bool configureApplication)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFObject prop = ((VFObjectList)m_Product.Properties).GetProperty(name);
			if (prop == null)
			{
				try
				{
					prop = (VFObject)m_Product.ProductInfo.ProductProperties[name];
                }
				catch (Exception)
				{
					return false;
				}
			}

			if (prop == null)
			{
				return false;
			}

			bool retValue = prop.FromString(value);

			if (!configureApplication)
			{
				return retValue;
			}

			try
			{
				m_ValiFrame.ConfigureProductWithoutDialog(m_Product);
			}
			catch (Exception ex)
			{
				VFLogger.Instance.Critical("Configure product failed: " + ex);
				return false;
			}
			return retValue;
		}

		/// <summary>
		/// Sets the trace mode for the logger. There are three modes: Absolute (default), 
		/// Relative to procedure and Relative to last log entry.
		/// </summary>
		/// <param name="timeTracingMode">the time tracing mode</param>
		public void SetLoggerTimeTracingMode(TelbeRen.ValiFrame.Logging.TimeTracingModeE timeTracingMode)
		{
			VFLogger.Instance.TimeTracingMode = timeTracingMode;
		}
		#endregion

		#region Other handling

		/// <summary>
		/// Changes the configuration of the application by loading a configuration or project file, which has to be
		/// saved before using the "SaveProject"-function below.
		/// </summary>
		/// <param name="filename">path of the configuration or project file</param>
		public void LoadProject(string filename)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
            try
            {
                m_ValiFrame.LoadConfigurationOrProjectFile(filename, m_Product);
            }
            catch (Exception e)
            {
                VFLogger.Instance.Critical("Load Project failed: " + e);
                throw;
            }
		}

		/// <summary>
		/// Method for saving the configuration of the application to a file.
		/// </summary>
		/// <param name="filename">path of the configuration (.vfc) or project (.vfp) file</param>
		public void SaveProject(string filename)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			string extension=Path.GetExtension(filename).ToLower();
            switch (extension)
            {
                case ".vfc":
                    m_ValiFrame.SaveConfiguration(filename, m_Product);
                    break;
                case ".vfp":
                    m_ValiFrame.SaveProjectFile(filename, m_Product);
                    break;
                default:
                    m_ValiFrame.SaveProjectFile(filename + ".vfp", m_Product);
                    break;
			}
		}


		#endregion

		#region VFProcedure Handling (obtain and modify)
		/// <summary>
		/// select only you want to run, all others will deselected
		/// </summary>
		/// <param name="procedureIds">ids of the procedures to select</param>
		public void SelectProcedures(int[] procedureIds)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			if(m_Product==null)
			{
				return;
			}
			foreach (VFProcedure procedure in m_Product.Procedures)
			{
				SelectProceduresInternal(procedure, procedureIds);
			}
		}

		/// <summary>
		/// Get a list (id, names) of all procedures
		/// </summary>
		public List<Tuple<int, string>> GetProcedures()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();

			return m_Product.Procedures.Select(procedure => Tuple.Create(procedure.ProcedureID, procedure.Name)).ToList();
		}

		[Obsolete("Replaced by GetProcedures()")]
		public void GetProcedures(out int[] procedureIds, out string[] procedureNames)
		{
				VFCulture.SetCultureInvariantOnCurrentThread();
				List<int> procedureIdsList = new List<int>();
				List<string> procedureNamesList = new List<string>();
				foreach (VFProcedure procedure in m_Product.Procedures)
				{
					procedureIdsList.Add(procedure.ProcedureID);
					procedureNamesList.Add(procedure.Name);
				}
				procedureIds = procedureIdsList.ToArray();
				procedureNames = procedureNamesList.ToArray();
		}

		/// <summary>
		/// Get all properties of a Procedure
		/// </summary>
		/// <param name="procedureId">id of the procedure</param>
		public VFObject[] GetProcedureProperties(int procedureId)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFProcedure procedure = GetProcedure(procedureId);
			return procedure?.Properties.ToArray();
		}

		/// <summary>
		/// Get all properties of a Procedure
		/// </summary>
		/// <param name="procedureName">name of the procedure</param>
		public VFObject[] GetProcedureProperties(string procedureName)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFProcedure procedure = GetProcedure(procedureName);
			return procedure?.Properties.ToArray();
		}


		/// <summary>
		/// Get all properties of a Procedure as a dictionary
		/// </summary>
		/// <param name="procedureId">id of the procedure</param>
		public Dictionary<string, string> GetProcedurePropertiesList(int procedureId)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFObject[] properties = GetProcedureProperties(procedureId);
			Dictionary<string, string> propertyList = properties.ToDictionary(obj => obj.Name, obj => obj.ToString());
			return propertyList;
		}

		/// <summary>
		/// Get all RelatedProperties of a Procedure
		/// </summary>
		public VFObject[] GetProcedureRelatedProperties(int procedureId)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFProcedure procedure = GetProcedure(procedureId);
			return procedure.GetRelatedProperties();
		}

		/// <summary>
		/// Get all RelatedProperties of a Procedure
		/// </summary>
		public VFObject[] GetProcedureRelatedProperties(string procedureName)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFProcedure procedure = GetProcedure(procedureName);
			return procedure.GetRelatedProperties();
		}


		/// <summary>
		/// Sets a property of a procedure
		/// </summary>
		/// <param name="procedureName">name of the procedure</param>
		/// <param name="propertyName">name of the property</param>
		/// <param name="propertyValue">new value of the property</param>
		/// <returns>true if the property was found and set</returns>
		public bool SetProcedureProperty(string procedureName, string propertyName, string propertyValue)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFProcedure procedure = GetProcedure(procedureName);
			return SetProcedureProperty(procedure, propertyName, propertyValue);
		}

		/// <summary>
		/// Sets a property of a procedure
		/// </summary>
		/// <param name="procedureName">name of the procedure</param>
		/// <param name="property">property holding the name and the new value</param>
		/// <returns>true if the property was found and set</returns>
		public bool SetProcedureProperty(string procedureName, VFObject property)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFProcedure procedure = GetProcedure(procedureName);
			return SetProcedureProperty(procedure, property.Name, property.ToString());
		}

		/// <summary>
		/// Sets a property of a procedure
		/// </summary>
		/// <param name="procedureId">id of the procedure</param>
		/// <param name="propertyName">name of the property</param>
		/// <param name="propertyValue">new value of the property</param>
		/// <returns>true if the property was found and set</returns>
		public bool SetProcedureProperty(int procedureId, string propertyName, string propertyValue)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFProcedure procedure = GetProcedure(procedureId);
			return SetProcedureProperty(procedure, propertyName, propertyValue);
		}

		/// <summary>
		/// Sets a property of a procedure
		/// </summary>
		/// <param name="procedureId">id of the procedure</param>
		/// <param name="property">property holding the name and the new value</param>
		/// <returns>true if the property was found and set</returns>
		public bool SetProcedureProperty(int procedureId, VFObject property)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFProcedure procedure = GetProcedure(procedureId);
			return SetProcedureProperty(procedure, property.Name, property.ToString());
		}

		/// <summary>
		/// Sets a property of a procedure (method for internal use)
		/// </summary>
		/// <param name="procedure">procedure object</param>
		/// <param name="propertyName">name of the property</param>
		/// <param name="propertyValue">new value of the property</param>
		/// <returns>true if the property was found and set</returns>
		private static bool SetProcedureProperty(VFProcedure procedure, string propertyName, string propertyValue)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			foreach (VFObject vfObject in procedure.Properties)
			{
				if (vfObject.Name == propertyName)
				{
					return vfObject.FromString(propertyValue);
				}
			}
			foreach (VFObject vfObject in procedure.GetRelatedProperties())
			{
				if (vfObject.Name == propertyName)
				{
					return vfObject.FromString(propertyValue);
				}
			}

			return false;
		}

        /// <summary>
        /// set all properties of the properrty window of the procedure to default
        /// </summary>
        /// <param name="procedureName">procedure name</param>
        public void SetProcedurePropertiesToDefault(string procedureName)
        {
	        VFCulture.SetCultureInvariantOnCurrentThread();
	        var procedure = GetProcedure(procedureName);
	        SetProcedurePropertiesToDefault(procedure);
        }

        /// <summary>
        /// set all properties of the properrty window of the procedure to default
        /// </summary>
        /// <param name="procedureId">procedure id</param>
        public void SetProcedurePropertiesToDefault(int procedureId)
        {
	        VFCulture.SetCultureInvariantOnCurrentThread();
	        var procedure = GetProcedure(procedureId);
	        SetProcedurePropertiesToDefault(procedure);
        }

		/// <summary>
		/// set all properties of the properrty window of the procedure to default (method for internal use)
		/// </summary>
		/// <param name="procedure">procedure object</param>
		private static void SetProcedurePropertiesToDefault(VFProcedure procedure)
        {
	        VFCulture.SetCultureInvariantOnCurrentThread();
	        foreach (VFObject vfObject in procedure.Properties)
	        {
		        var param = vfObject as IVFParameter;
                param?.SetToDefault();
	        }
	        foreach (VFObject vfObject in procedure.GetRelatedProperties())
	        {
		        var param = vfObject as IVFParameter;
		        param?.SetToDefault();
	        }
        }

		/// <summary>
		/// Get the actual result of a procedure
		/// </summary>
		/// <param name="procedureId">id of the procedure</param>
		public VFProcedureResult GetProcedureResult(int procedureId)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFProcedure procedure = GetProcedure(procedureId);
			return procedure?.Result;
		}

        [Obsolete("If you need this method, please contact support@vendor.example to discuss alternatives!")]
		public string[] GetXMLProcedureResult(int procedureId)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFProcedure procedure = GetProcedure(procedureId);
			VFProcedureResult result = null;
			if (procedure.Result == null)
			{
				procedure.ResultHistory.GetFirst(out object tmp);
				result = (VFProcedureResult)tmp;
			}
			else
			{
				result = procedure.Result;
			}

			if (result == null)
			{
				return null;
			}

			if(m_ResultFormat == ResultFormatE.Version_1)
			{
				var resultStrings = new List<string>();
				var xmlString = m_ResultConverter.ConvertProcedureResultToXml(result);
				resultStrings.Add(m_ResultConverter.ConvertToVersion1ResultXml(xmlString));

				return resultStrings.ToArray();
			}
			
			return new[] {m_ResultConverter.ConvertProcedureResultsToXml(new[] {result})};
		}

		public Tuple<string,Bitmap> GetConnectionInfo(int procedureId)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			var ret = new Tuple<string, Bitmap>("Not found.", null);
			var connectionName = GetProcedure(procedureId).GetConnectionName();
			VFConnectionSetup setup = m_ValiFrame.Station.GetConnection(connectionName);
			if (setup != null) {
				ret = Tuple.Create(setup?.Description, setup?.Picture);
			}
			return ret;
		}

        [Obsolete("Replaced by GetConnectionInfo(int)")]
        public void GetConnectionInfo(int procedureId, out string connectionText, out Bitmap image)
        {
			VFCulture.SetCultureInvariantOnCurrentThread();
			var connectionName = GetProcedure(procedureId).GetConnectionName();
			VFConnectionSetup setup = m_ValiFrame.Station.GetConnection(connectionName);
            if (setup == null)
            {
                connectionText = "Not found.";
                image = null;
                return;
            }
            connectionText = setup?.Description;
            image = setup?.Picture;
        }


		#endregion

		#region Running

		public void StartVirtualRun()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_ValiFrame.StartVirtualRun();
		}

		public void EndVirtualRun()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_ValiFrame.EndVirtualRun();
		}

		/// <summary>
		/// Run checked Procedures
		/// </summary>
		/// <returns>the xml results</returns>
		public string[] Run()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_Results.Clear();
			m_ValiFrame.StartVirtualRun();
			m_ValiFrame.Start();
			do
			{
				Thread.Sleep(1000);
			} while (m_Status != "Complete");
			return Results;
		}

        [Obsolete("Replaced by Run()")]
		public bool Run(out string[] xmlResult)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_Results.Clear();
			m_ValiFrame.StartVirtualRun();
			m_ValiFrame.Start();
            do
            {
                Thread.Sleep(1000);
            } while (m_Status != "Complete");
			xmlResult = Results;
			return true;
		}

		/// <summary>
		/// Starts running sequence.
		/// </summary>
		/// <returns>True after starting.</returns>
		public bool StartRun()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_Results.Clear();
			m_ValiFrame.StartVirtualRun();
			m_ValiFrame.Start();
			return true;
		}

		/// <summary>
		/// Runs the selected procedures
		/// </summary>
		public string[] RunProcedures(int[] procedureIds)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_Results.Clear();
			SelectProcedures(procedureIds);
			m_ValiFrame.Start();
			do
			{
				Thread.Sleep(1000);
			} while (m_Status != "Complete");
			return Results;
		}

		[Obsolete("Replaced by  RunProcedures(int[])")]
		public bool RunProcedures(int[] procedureIds, out string[] xmlResults)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_Results.Clear();
			SelectProcedures(procedureIds);
			m_ValiFrame.Start();
			do
			{
				Thread.Sleep(1000);
			} while (m_Status != "Complete");
			xmlResults = Results;
			return true;
		}

		[Obsolete("Replaced by  RunProcedures(int[], string)")]
		public bool RunProcedures(int[] procedureIds, out string[] xmlResults, string worksheetDirectory)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			this.m_WorkSheetDirectory = worksheetDirectory;
			return RunProcedures(procedureIds, out xmlResults);
		}

		/// <summary>
		/// Runs the given procedure
		/// </summary>
		/// <returns>the xml result of the procedure</returns>
		public string RunProcedure(int procedureID)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_Results.Clear();
			SelectProcedures(new[] { procedureID });
			m_ValiFrame.StartVirtualRun();
			m_ValiFrame.Start();
			do
			{
				Thread.Sleep(1000);
			} while (m_Status != "Complete");

			return Results.Length == 0 ? "Not completed" : Results[0];
		}

        [Obsolete("Replaced by RunProcedure(int, string)")]
		public bool RunProcedure(int procedureID, out string xmlResult, string worksheetPath)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_Results.Clear();
			SelectProcedures(new[]{procedureID});
			if(!string.IsNullOrEmpty(worksheetPath) && worksheetPath.EndsWith("\\"))
			{
				m_WorkSheetDirectory = worksheetPath;
			}
			else
			{
				m_WorkSheetPath = worksheetPath;
			}
			m_ValiFrame.StartVirtualRun();
			m_ValiFrame.Start();
            do
            {
                Thread.Sleep(1000);
            } while (m_Status != "Complete");
			xmlResult = Results.Length != 0 ? Results[0] : "Not completed";
			return true;
		}

        [Obsolete("Replaced by  RunProcedure(int)")]
        public bool RunProcedure(int procedureID, out string xmlResult)
        {
			VFCulture.SetCultureInvariantOnCurrentThread();
            return RunProcedure(procedureID, out xmlResult, null);
        }

		/// <summary>
		/// Aborts the running sequence.
		/// </summary>
		public void Abort()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_ValiFrame.Abort();
		}


        /// <summary>
        /// this method goes in "pause mode", needed e.g. to let the user connect devices
        /// </summary>
        public void PauseOn()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_ValiFrame.PauseOn();
		}

        /// <summary>
        /// this method goes out of "pause mode"
        /// </summary>
        public void PauseOff()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			m_ValiFrame.PauseOff();
		}


        /// <summary>
        /// gets the current active connection
        /// </summary>
		public string GetCurrentConnection()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
            VFConnectionSetup setup = m_ValiFrame.Station.GetConnection(m_ValiFrame.Station.ActiveConnection);

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(VFConnectionSetup), typeof(VFConnectionSetup).GetNestedTypes());
            MemoryStream stream = new MemoryStream();
            xmlSerializer.Serialize(stream, setup);
            stream.Position = 0;
            return new StreamReader(stream).ReadToEnd();
		}

		/// <summary>
		/// Gets all log messages in ValiFrame since the last cleanup of the log (the log is usually cleaned at the beginning of the ValiFrame start e.g. if you click start)
		/// </summary>
		public string GetLog()
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			VFLogEntry[] entries = VFLogger.Instance.GetEntriesCopy();
			StringBuilder result = new StringBuilder();

			foreach (VFLogEntry entry in entries)
			{
				result.Append(entry + Environment.NewLine);
			}

		    return result.ToString();
		}

        /// <summary>
        /// get the offline status of a procedure
        /// </summary>
        public bool GetProcedureOfflineStatus(int procedureID)
        {
            VFCulture.SetCultureInvariantOnCurrentThread();
            var procedure =
                GetProcedure(procedureID) ?? throw new Exception($"Cannot find procedure with Id {procedureID}!");
            return procedure.Offline;
        }

		#endregion

		#region Floating license stuff

		/// <summary>
		///  Gets all available licenses and, if ValiFrame ist set to "FloatLicenceSupport = true", tries to get all floating ones. Only call this function once and decide at this point if you want to work with floating licenses.
		/// </summary>
		/// <returns>A list of all available licenses</returns>
		public IEnumerable<string> GetAvailableLicenses()
		{
		    m_AvailableLicenses = VFFeatureManager.Instance.GetAvailableLicenses(modifyInternalState: true);
			return m_AvailableLicenses.Where(p => p.EvaluationLimitValue > DateTime.Now && p.Free != 0).Select(p => p.Name);
		}

		/// <summary>
		///  Reserves licenses
		/// </summary>
		/// <param name="licenses">a list of licenses to be reserved</param>
		/// <returns>true if at least one of the requested licenses was found and reserved</returns>
		/// <remarks>should be called after actions were taken according to the return value of GetAvailableLicenses</remarks>
		public bool ReserveLicenses(IEnumerable<string> licenses)
		{
			if(m_AvailableLicenses == null || !m_AvailableLicenses.Any())
			    m_AvailableLicenses = VFFeatureManager.Instance.GetAvailableLicenses(modifyInternalState: true);

			var licensesToReserve = m_AvailableLicenses.Where((licenseInfo) =>
				licenses.Any((requestedProduct) => requestedProduct == licenseInfo.Name)).ToArray();

			if(!licensesToReserve.Any())
				return false;

			VFFeatureManager.Instance.ReserveLicenses(licensesToReserve);
            m_AvailableLicenses = null;
			return true;
		}

		#endregion

        #region Export Logs

		/// <summary>
		/// Exports all current execution logs into a json file selected by user via System.Windows.Forms.SaveFileDialog
		/// </summary>
        public void ExportLogToJson() =>
			VFLogger.Instance.ExportLog(null);

		/// <inheritdoc cref="ExportLogToJson()"/>
		/// <param name="destination">Specifies the destination for the json file with logs and skips additional user dialogs</param>
		public void ExportLogToJson(string destination) =>
			VFLogger.Instance.ExportLog(destination);

        #endregion
        [Obsolete("This constructor is obsolete. Call ValiFrameAPI(ProductGroupE productGroup) or ValiFrameAPI() instead.")]
		// ReSharper disable once UnusedParameter.Local
		public ValiFrameAPI(bool plugInMode, object environment) : this(ProductGroupE.T2kSerial) {}

	    #region private HelperMethods
		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			Assembly ret = null;
			string file = args.Name.Split(new[] { ",", ".dll" }, StringSplitOptions.None)[0] + ".dll";

			if (VFComponentLoader.DllFolder != null)
			{

				string path = Path.Combine(VFComponentLoader.DllFolder, file);
				if (File.Exists(path))
				{
					ret = Assembly.LoadFrom(path);
				}
			}
			else
			{
				string path = Path.Combine(Path.GetDirectoryName(Assembly.GetAssembly(typeof(ValiFrameAPI)).Location), file);
				if (File.Exists(path))
				{
					ret = Assembly.LoadFrom(path);
				}
			}
			return ret;
		}

		private void ValiFrame_StatusChanged(object sender, string description)
		{
			m_Status = description;
			FireStatusChangedEvent(description);
			if (description.StartsWith("Procedure ") && description.EndsWith("Complete"))
			{
				try
				{
					VFProcedureResult result = m_ValiFrame.Sequencer.CurrentProcedure.Result;
					if (!string.IsNullOrEmpty(m_WorkSheetPath))
					{
						m_ValiFrame.Sequencer.CurrentProcedure.SaveToWorksheet(m_WorkSheetPath);
					}
					else if (m_WorkSheetDirectory != null)
					{
						VFProcedure currentProcedure = m_ValiFrame.Sequencer.CurrentProcedure;
						m_ValiFrame.Sequencer.CurrentProcedure.SaveToWorksheet(Path.Combine(m_WorkSheetDirectory,
							currentProcedure.NameWithoutSpecialCharacters + "_" +
							$"{currentProcedure.Result.StartTime + currentProcedure.Result.Duration:yyyy-MM-dd_HH-mm-ss}"));
					}

					m_Results.Add(result);
					string xmlResult = m_ResultConverter.ConvertProcedureResultToXml(result);
					if (m_ResultFormat == ResultFormatE.Version_1)
					{
                        xmlResult = m_ResultConverter.ConvertToVersion1ResultXml(xmlResult);
					}

					FireProcedureCompletedEvent(m_ValiFrame.Sequencer.CurrentProcedure.ProcedureID, xmlResult);
				}
				catch (Exception e)
				{
					VFLogger.Instance.Critical(e);
				}
			}
			else if (description.StartsWith("Station") && description.EndsWith("Complete"))
			{
				m_WorkSheetPath = null;
				m_WorkSheetDirectory = null;
			}
		}
		private static void SelectProceduresInternal(VFProcedure procedure, IList<int> procedureIds)
		{
			if (procedure.TreeNodeState.Node.TreeView.InvokeRequired)
			{
				procedure.TreeNodeState.Node.TreeView.Invoke(new MethodInvoker(
					() => { SelectProceduresInternal(procedure, procedureIds);}));
				return;
			}

			procedure.TreeNodeState.Checked = false;
			if (!procedureIds.Contains(procedure.ProcedureID))
			{
				return;
			}
			procedure.TreeNodeState.Checked = true;
			for (VFSequenceTarget parent = procedure.SequenceParent; parent != null; parent = parent.SequenceParent)
			{
				if (parent.TreeNodeState != null)
				{
					parent.TreeNodeState.Checked = true;
				}
			}
		}
		public VFProcedure GetProcedure(int procedureID)
		{
			VFCulture.SetCultureInvariantOnCurrentThread();
			return m_Product.Procedures.FirstOrDefault(procedure => procedure.ProcedureID == procedureID);
		}
		private VFProcedure GetProcedure(string name)
		{
			return m_Product.Procedures.FirstOrDefault(procedure => procedure.Name == name);
		}
		private VFString[] GetVFStringArrayFromObjectList(VFObjectList list)
		{
			VFString[] ret = new VFString[list.Count];
			int i = 0;
			foreach (VFObject o in list)
			{
				ret[i++] = new VFString(o.Name, o.ToString());
			}
			return ret;
		}
        
		#endregion

		#region Protected Event handling

		protected virtual void FireStatusChangedEvent(string description)
		{
			StatusChanged?.Invoke(this, description);
		}
		protected virtual void FireProcedureCompletedEvent(int procedureId, string result)
		{
			ProcedureCompleted?.Invoke(procedureId, result);
		}

		protected virtual bool ConnectionChangeRequiredHasHandler()
		{
			return ConnectionChangeRequired != null;
		}

		protected virtual void FireConnectionChangeRequiredEvent(ConnectionSetupDialog connectionSetupDialog)
		{
			ConnectionChangeRequired(connectionSetupDialog.GetConnection());
		}

		protected virtual void FireLogChangedEvent(VFLogEntryEventArgs args)
		{
			LogChanged?.Invoke(args.LogEntry.ToString());
		}
		protected virtual void FireLogEntryChangedEvent(VFLogEntryEventArgs args)
		{
			LogEntryChanged?.Invoke(args.LogEntry);
		}

		protected virtual bool DialogPopUpHasHandler()
		{
			return DialogPopUp != null;
		}

		protected virtual void FireDialogPopUpEvent(object sender, object dialogInformation)
		{
			DialogPopUp(sender, (VFDialogInformation)dialogInformation);
		}

		#endregion

		#region Protected event handler
		private void OnLogChanged(object sender, VFLogEntryEventArgs args)
		{
			FireLogChangedEvent(args);
			FireLogEntryChangedEvent(args);
		}

		private void OnDialogShow(object sender, Form dialog, bool modal)
		{
			var setDialog = dialog as ConnectionSetupDialog;
			if (setDialog != null && ConnectionChangeRequiredHasHandler())
			{
				FireConnectionChangeRequiredEvent(setDialog);
				return;
			}

			if (DialogPopUpHasHandler())
			{
				var di = new VFDialogInformation
				{
					Dialog = dialog
				};

				// Delegation:
				switch (dialog)
				{
					case VFSynchronizedUserActionForm actionForm:
						di.DialogType = VFDialogE.UserInformationDialog;
						di.ButtonText = new[] { actionForm.GetButtonText() };
						di.DialogText = actionForm.GetText();
						di.DefaultDialogResult = DialogResult.OK;
						break;

					case SynchronizedUserInputForm inputForm:
						di.DialogType = VFDialogE.UserInputDialog;
						di.ButtonText = new[] { inputForm.GetActionButtonText() };
						di.DialogText = inputForm.GetText();
						di.InputText = inputForm.GetInput();
						di.DefaultDialogResult = DialogResult.OK;
						break;

					case VFUserInputDialog inputDialog:
						di.DialogType = VFDialogE.UserInputDialog;
						di.ButtonText = new[] { inputDialog.GetOkButtonText() };
						di.DialogText = inputDialog.GetText();
						di.InputText = inputDialog.GetInput();
						di.DefaultDialogResult = DialogResult.OK;
						break;

					case VFParameterSetupDialog paramDialog:
						di.DialogType = VFDialogE.ParameterSetUpDialog;
						di.ButtonText = new[] { paramDialog.GetOkButtonText(), paramDialog.GetAbortButtonText() };
						di.Parameters = paramDialog.Parameters;
						di.DialogText = paramDialog.Description;
						di.DefaultDialogResult = DialogResult.OK;
						break;

					case VFSynchronizedUserDecisionForm decisionForm:
						di.DialogType = VFDialogE.UserDecisionDialog;
						di.ButtonText = new[] { decisionForm.GetOkButtonText(), decisionForm.GetNotOkButtonText() };
						di.DialogText = decisionForm.GetText();
						di.DefaultDialogResult = DialogResult.OK;
						break;

					case ConnectionSetupDialog connectionDialog:
						var connSetup = connectionDialog.GetConnection();
						di.DialogType = VFDialogE.ConnectionDialog;
						di.DialogText = connSetup.Description;
						di.DialogImage = connSetup.ImageName;
						di.DialogImageData = connSetup.Picture;
                        di.Buttons = connectionDialog.CancelButtonVisible
                            ? MessageBoxButtons.OKCancel
                            : MessageBoxButtons.OK;
						break;

					case VFMessageBox messageBox:
						di.DialogType = VFDialogE.MessageBox;
						di.DialogText = messageBox.MessageText;
						di.Buttons = messageBox.MessageBoxButtons;
						switch (messageBox.MessageBoxButtons)
						{
							case MessageBoxButtons.OK:
							case MessageBoxButtons.OKCancel:
								di.DefaultDialogResult = DialogResult.OK;
								break;
							case MessageBoxButtons.AbortRetryIgnore:
								di.DefaultDialogResult = DialogResult.Ignore;
								break;
							case MessageBoxButtons.RetryCancel:
								di.DefaultDialogResult = DialogResult.Cancel;
								break;
							case MessageBoxButtons.YesNo:
							case MessageBoxButtons.YesNoCancel:
								di.DefaultDialogResult = DialogResult.Yes;
								break;
							default:
								throw new ArgumentException("Unexpected MessageBoxButtons value: " + messageBox.MessageBoxButtons);
						}
						break;

					case LicenseSelectionDialog licenseDialog:                        
                        di.DialogType = VFDialogE.LicenseSelectionDialog;
                           di.DialogText = "Floating license support is turned on. To reserve one or multiple licenses use ReserveLicenses with any of the license names retrieved by GetAvailableLicenses";
						di.Buttons = MessageBoxButtons.OKCancel;                        
                        break;

					default:
						di.DialogType = VFDialogE.Form;
						di.DialogText = dialog.Text;
						break;
				}

				FireDialogPopUpEvent(sender, di);

				// if user did not set dialogResult in delegate function, do it here automatically:
				if (di.Dialog.DialogResult == DialogResult.None)
				{
					di.Dialog.DialogResult = di.DefaultDialogResult;
				}

				EnsureValidButtonWasClicked(di);
			    switch (dialog)
			    {
			        // At last, find out which dialog has to be closed depending on user clicks:
			        case VFSynchronizedUserDecisionForm userDecisionForm:
			        {
			            switch (di.Dialog.DialogResult)
			            {
			                case DialogResult.Yes:
			                case DialogResult.OK:
			                    userDecisionForm.PerformClick(ButtonE.Ok);
			                    break;
			                case DialogResult.No:
			                    userDecisionForm.PerformClick(ButtonE.NotOk);
			                    break;
			                case DialogResult.Retry:
			                    userDecisionForm.PerformClick(ButtonE.Retry);
			                    break;
			                case DialogResult.None:
			                case DialogResult.Cancel:
			                case DialogResult.Abort:
			                    userDecisionForm.PerformClick(ButtonE.Abort);
			                    break;
			            }
			            break;
			        }
			        case VFSynchronizedUserActionForm actionForm
			            when di.Dialog.DialogResult == DialogResult.OK || di.Dialog.DialogResult == DialogResult.Yes:
			            actionForm.PerformActionButtonClick();
			            break;
			        case SynchronizedUserInputForm inputForm:
			            inputForm.SetInputPresetting(di.InputText);
			            if (di.Dialog.DialogResult == DialogResult.OK || di.Dialog.DialogResult == DialogResult.Yes)
			            {
			                inputForm.PerformActionButtonClick();
			            }

			            break;
			        case VFUserInputDialog inputDialog:
			            inputDialog.PredefineValue(di.InputText);
			            if (di.Dialog.DialogResult == DialogResult.OK || di.Dialog.DialogResult == DialogResult.Yes)
			            {
			                inputDialog.OkButton_Click(this, null);
			            }
			            break;
			        case VFParameterSetupDialog parameterDialog:
			        {
			            parameterDialog.Parameters = di.Parameters;
			            switch (di.Dialog.DialogResult)
			            {
			                case DialogResult.OK:
			                case DialogResult.Yes:
			                    parameterDialog.PerformSetButtonClick();
			                    break;
			                case DialogResult.Cancel:
			                case DialogResult.Abort:
			                    parameterDialog.PerformAbortButtonClick();
			                    break;
			            }

			            break;
			        }
			    }
            }
			else if (modal && setDialog == null) // a client without handlers runs on past a change of connection
			{
				dialog.ShowDialog();
			}
			else
			{
				dialog.Show();
			}
		}

        private void EnsureValidButtonWasClicked(VFDialogInformation di)
        {
            var customDialog = di.Dialog as IVFCustomUserInteractionDialog;
            var result = (customDialog != null)
                   ? customDialog.IsDialogResultValid
                   : CheckDialogResultValidityForNormalDialog(di);

            if (!result)
                throw new ArgumentException(string.Format("Invalid dialog result ({0} when options are {1})", di.DialogResult, di.Buttons));
        }

        private static bool CheckDialogResultValidityForNormalDialog(VFDialogInformation di)
        {
            var result = false;
            switch (di.Dialog.DialogResult)
            {
                case DialogResult.OK:
                    if (di.Buttons == MessageBoxButtons.OKCancel || di.Buttons == MessageBoxButtons.OK)
                        result = true;
                    break;
                case DialogResult.Cancel:
                    if (di.Buttons == MessageBoxButtons.OKCancel || di.Buttons == MessageBoxButtons.RetryCancel ||
                        di.Buttons == MessageBoxButtons.YesNoCancel)
                        result = true;
                    break;
                case DialogResult.Abort:
                case DialogResult.Retry:
                case DialogResult.Ignore:
                    if (di.Buttons == MessageBoxButtons.AbortRetryIgnore)
                        result = true;
                    break;
                case DialogResult.Yes:
                case DialogResult.No:
                    if (di.Buttons == MessageBoxButtons.YesNo || di.Buttons == MessageBoxButtons.YesNoCancel)
                        result = true;
                    break;
                case DialogResult.None:
                default:
                    throw new NotImplementedException();
            }
            
            return result;
        }

        #endregion

        #region Product
        /// This product property has to be removed for the API
        [Obsolete("This property will be removed in a future version. Please do not use it when developing new functionality.")]
		public VFProduct Product
		{
			get
			{
				VFCulture.SetCultureInvariantOnCurrentThread();
				return m_Product;
			}
		}
		#endregion

		#region Station
		/// This station property has to be removed for the API
		[Obsolete("This property will be removed in a future version. Please do not use it when developing new functionality.")]
		public VFStation Station
		{
			get
			{
				VFCulture.SetCultureInvariantOnCurrentThread();
				return m_ValiFrame.Station;
			}
		}
		#endregion

		#region obsolete methods
		[Obsolete("This method is obsolete and will be removed in a future version. Please use SetViewerSuppressState instead.")]
		public void SetExcelSuppressState(bool state)
		{
			SetViewerSuppressState(state);
		}

		[Obsolete("Use ConfigureProduct() instead!")]
		public void ConfigureProductInternal()
		{
			ConfigureProduct();
		}

		[Obsolete("Use ConfigureProduct() instead!")]
		public bool ConfigureApplication()
		{
			return ConfigureProduct();
		}
		#endregion
	}
}
