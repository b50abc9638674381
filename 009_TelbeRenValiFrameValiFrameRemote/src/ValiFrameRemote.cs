using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.UserInteraction;
using TelbeRen.ValiFrame.Data;
using TelbeRen.ValiFrame.Logging;
using TelbeRen.ValiFrame.Sequence;
using TelbeRen.ValiFrame.UserInterface;



namespace TelbeRen.ValiFrame.ValiFrameRemote
{
  /// <summary>
  /// The ValiFrame-Remote library provides functions to access ValiFrame remotely.
  /// </summary>
  /// <remarks>
  /// It contains all ValiFrame functionality (of the linked ValiFrame-u-Station) but does not provide
  /// ValiFrame's UI. 
  /// By using this class, a user interface software developer accesses ValiFrame as a black-box. The software provides its own UI (and the according required interaction-behavior)
  /// and is using the remote library to access ValiFrame's basic functionality and the specific station's functionality.
  /// </remarks>
  public class ValiFrameRemote : IDisposable
  {
    /// <summary>
    /// Initializes ValiFrame Remote with a given ProductGroup
    /// </summary>
    /// <param name="productGroup">the productGroup</param>
    /// <remarks>Use this constructor when initializing ValiFrameRemote programmatically because Visual Studio's IntelliSense may not be able to detect 
    /// the production group in the ValiFrame-Remote-DLL from the production group in ValiFrame-u's EXE file.</remarks>
    public ValiFrameRemote(ProductGroupE productGroup)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      Services.RegisterUserInteraction(new TelbeRen.ValiFrame.UserInterface.VisualUserInteraction());

      AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

      this.m_ValiFrame = TelbeRen.ValiFrame.UserInterface.ValiFrame.Instance;
      ProgramInformation.ProductGroup = productGroup;

      VFLogger.Instance.NewLogEntryInsert += OnLogChanged;

      m_ValiFrame.StatusChanged += m_ValiFrame_StatusChanged;

      m_Results = new List<VFProcedureResult>();
      m_TreeView = new System.Windows.Forms.TreeView();

      m_DialogManager = UserInterface.VFDialogManager.GetInstance();
      m_DialogManager.ShowDialogEvent += OnDialogShow;
    }

    /// <summary>
    /// Constructor (without parameter) that uses ProductGroup.Standard
    /// </summary>
    public ValiFrameRemote()
      : this(ProductGroupE.Standard)
    { }

    /// <summary>
    /// Constructor kept for compatibility; the parameters are ignored and ProductGroup.Standard is used
    /// </summary>
    /// <param name="plugInMode">ignored</param>
    /// <param name="environment">ignored</param>
    [Obsolete("This constructor is obsolete. Call ValiFrameRemote(ProductGroupE productGroup) or ValiFrameRemote() instead.", false)]
    public ValiFrameRemote(bool plugInMode, object environment)
      : this(ProductGroupE.Standard)
    { }

    #region Assembly Resolve

    private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
    {
      Assembly ret = null;
      string assemblyName = "";

      assemblyName = args.Name.Split(new string[] { ",", ".dll" }, StringSplitOptions.None)[0] + ".dll";

      if (VFComponentLoader.DllFolder != null)
      {
        string file = Path.Combine(VFComponentLoader.DllFolder, assemblyName);
        if (File.Exists(file))
        {
          ret = Assembly.LoadFrom(file);
        }
      }
      else
      {
        string file = Path.Combine(Path.GetDirectoryName(Assembly.GetAssembly(typeof(ValiFrameRemote)).Location), assemblyName);
        if (File.Exists(file))
        {
          ret = Assembly.LoadFrom(file);
        }
      }

      return ret;
    }



    #endregion

    #region Constructors, Configurator et al.

    /// <summary>
    /// Sets the path to the ValiFrame framework (setting for explicit setting)
    /// </summary>
    /// <param name="path">valiframe path</param>
    public void SetValiFrameDirectory(string path)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFComponentLoader.DllFolder = path;
    }

    /// <summary>
    /// Allows to set the ValiFrame Configurator file name.
    /// </summary>
    /// <param name="filename"></param>
    public void SetConfigurationFileName(string filename)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      if (filename == null)
      {
        m_ValiFrame.XmlSettingFilePath = "";
      }
      else
      {
        m_ValiFrame.XmlSettingFilePath = filename;
      }
    }

    #endregion Constructors, Configurator et al.

    #region Results

    /// <summary>
    /// Save result as workbook file
    /// </summary>
    /// <param name="path">The path to save the file</param>
    public void SaveResultsAsWorkbook(String path)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      if (m_Product == null)
      {
        throw new Exception("Not initialized. Call InitApplication first.");
      }

      m_Product.SaveResultsAsWorkbook(path);
    }

    /// <summary>
    /// Returns the Xml Strings from all Procedure Results
    /// </summary>
    public string[] Results
    {
      get
      {
        VFCulture.SetCultureInvariantOnCurrentThread();

        if (m_ResultFormat == ResultFormatE.v1_0)
        {
          var ret = new List<string>();

          foreach (var res in m_Results)
          {
            ret.Add(this.m_ResultConverter.ConvertToVersion1ResultXml(this.m_ResultConverter.ConvertProcedureResultToXml(res)));
          }

          return ret.ToArray();
        }
        else
        {
          return new string[] { this.m_ResultConverter.ConvertProcedureResultsToXml(m_Results.ToArray()) };
        }
      }
    }

    /// <summary>
    /// Set the result of last procedure from external application
    /// </summary>
    /// <param name="result">the result as v2 xml string</param>
    /// <returns>empty string or error message</returns>
    [Obsolete("If you need this method, please contact support@vendor.example to discuss alternatives!")]
    public string SetResult(string result)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      var procResults = this.m_ResultConverter.ConvertXmlToProcedureResult(result);

      if (procResults == null || procResults.Length == 0)
      {
        return "Wrong Format. Please check your xml result. It needs to have version 2.0";
      }

      return m_Product.SetResult(procResults[0]);
    }

    /// <summary>
    /// Will keep the xml format of the Results 
    /// </summary>
    /// <param name="format"></param>
    public void SetXmlResultFormat(ResultFormatE format)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      this.m_ResultFormat = format;
    }

    /// <summary>
    /// Set the result of last procedure from external application
    /// </summary>
    /// <param name="result"></param>
    /// <returns></returns>
    [Obsolete("If you need this method, please contact support@vendor.example to discuss alternatives!")]
    public string SetResult(VFProcedureResult result)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      return m_Product.SetResult(result);
    }

    #endregion

    #region Procedures TreeView

    public System.Windows.Forms.TreeView ProceduresTreeView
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

    #endregion Procedures TreeView

    #region Status

    /// <summary>
    /// Method to get status of Application
    /// </summary>
    /// <returns></returns>
    public string GetStatus()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      return m_Status;
    }

    /// <summary>
    /// Method to get actual status of Application
    /// </summary>
    /// <returns></returns>
    [Obsolete("Use GetStatus() instead!")]
    public string GetActualStatus()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      return m_Status;
    }
    #endregion Status

    #region Stations, Products

    /// <summary>
    /// Get all applications
    /// </summary>
    /// <returns></returns>
    public string[] GetApplications()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      System.Collections.Generic.List<string> listOfDlls = new System.Collections.Generic.List<string>();

      string path = VFComponentLoader.DllFolder;
      var di = new DirectoryInfo(path);
      foreach (var fi in di.GetFiles("*Station.dll"))
      {
        if (!fi.Name.ToLower().Contains("serialbusstation.dll"))
        {
          listOfDlls.Add(fi.Name.Replace("Station.dll", ""));
        }
      }
      if (listOfDlls.Count == 0)
      {
        return new string[] { "Error: No Application found. Details: Directory: " + path + "; Assembly: " + Assembly.GetExecutingAssembly().FullName };
      }
      else
      {
        return listOfDlls.ToArray();
      }
    }

    /// <summary>
    /// Try to initiliaze specified application 
    /// </summary>
    /// <param name="application"></param>
    /// <returns></returns>
    public bool InitApplication(string application)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      string stationDllFileName = application + "Station.dll";
      m_ValiFrame.ExplicitStationDll = stationDllFileName;
      m_ValiFrame.StartParameter[ValiFrameStartParameterE.ApplicationMode] = true;
      try
      {
        m_ValiFrame.InitializeComponents();
        m_Product = m_ValiFrame.Product;
        m_ValiFrame.SetSequencTreeView(new VFSequenceTreeView(m_TreeView), m_ValiFrame.Station);
      }
      catch (Exception ex)
      {
        VFLogger.Instance.Critical($"Error in {nameof(ValiFrameRemote)}.{nameof(InitApplication)}()", ex);
        return false;
      }
      m_ValiFrame.EndVirtualRun();
      return true;
    }

    /// <summary>
    /// Property to get Product Object
    /// </summary>
    public VFProduct Product
    {
      get
      {
        VFCulture.SetCultureInvariantOnCurrentThread();

        return m_Product;
      }
    }

    /// <summary>
    /// Property to get Station Object
    /// </summary>
    public VFStation Station
    {
      get
      {
        VFCulture.SetCultureInvariantOnCurrentThread();

        return (m_ValiFrame.Station);
      }
    }

    /// <summary>
    /// Set the View state
    /// </summary>
    /// <param name="state">supress excel output?</param>
    public void SetViewerSuppressState(bool state)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      m_ValiFrame.Station.SuppressViewer = state;
      if (state == true)
      {
        m_ViewerFactory = m_ValiFrame.Station.ViewerFactory;
        m_ValiFrame.Station.ViewerFactory = null;
      }
      else
      {
        if (m_ViewerFactory != null)
        {
          m_ValiFrame.Station.ViewerFactory = m_ViewerFactory;
        }
      }
    }

    /// <summary>
    /// Set the Excel state
    /// </summary>
    /// <param name="state">supress excel output?</param>
    [Obsolete("This method is obsolete and will be removed in a future version. Please use SetViewerSuppressState instead.")]
    public void SetExcelSuppressState(bool state)
    {
      SetViewerSuppressState(state);
    }

    /// <summary>
    /// Get licensing information (from Computerid)
    /// </summary>
    /// <returns></returns>
    public string GetLicenseInfo()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      return VFFeatureManager.Instance.ComputerID;
    }

    #endregion Applications

    #region Application Configuration

    /// <summary>
    /// Configures the Product and its Procedures using ValiFrame's ConfigureForm
    /// </summary>
    /// <returns>true if the dialog was confirmed with OK, false if the dialog was canceled</returns>
    public bool ConfigureProduct()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      return VFApartmentStateControl.EnforceSTA(() => m_ValiFrame.ConfigureProduct(m_Product));
    }

    /// <summary>
    /// Configures the Product and its Procedures without using ValiFrame's ConfigureForm
    /// </summary>
    /// <returns></returns>
    public bool ConfigureProductNoDialog()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      return VFApartmentStateControl.EnforceSTA(() => m_ValiFrame.ConfigureProductWithoutDialog(m_Product));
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


    /// <summary>
    /// Provide product parameters as a list for VF3 compatibility
    /// </summary>
    /// <returns></returns>
    public VFObjectListForPropertyGrid GetApplicationPropertyList()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      if (m_Product == null)
      {
        return null;
      }
      return (VFObjectListForPropertyGrid)m_Product.Properties;
    }

    /// <summary>
    /// Provide product parameters as VFObjectList so that any number and type of parameters can be provided 
    /// </summary>
    /// <returns></returns>
    public VFObject[] GetApplicationProperties()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      if (m_Product == null)
      {
        return null;
      }

      VFObjectList result = new VFObjectList("Application Properties");
      foreach (VFObject vfObject in m_Product.Properties)
      {
        result.Add(vfObject);
      }

      foreach (VFObject vfObject in m_Product.ProductInfo.ProductProperties.Values)
      {
        result.Add(vfObject);
      }

      return result.ToArray();
    }

    /// <summary>
    /// Provide product parameters as name-value pairs to provide maximum compatibility with ValiFrame-ActiveX-Terminal 
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, string> GetApplicationPropertiesList()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      Dictionary<string, string> dic = new Dictionary<string, string>();
      foreach (VFObject vfObject in GetApplicationProperties())
      {
        dic.Add(vfObject.Name, vfObject.ToString());
      }

      return dic;
    }

    /// <summary>
    /// Changes the value of a VFObject (e.g. VFString, VFSelectionList etc.).
    /// </summary>
    /// <param name="property">property with  name to select the property</param>
    /// <returns>true if successful, false if failed</returns>
    public bool SetApplicationProperty(VFObject property)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      return SetApplicationProperty(property, false);
    }

    /// <summary>
    /// Changes the value of a VFObject (e.g. VFString, VFSelectionList etc.).
    /// </summary>
    /// <param name="property">property with name to select the property</param>
    /// <param name="configureApplication">whether the product's configuration is to be called after the change</param>
    /// <returns>true if successful, false if failed</returns>
    public bool SetApplicationProperty(VFObject property, bool configureApplication)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFObject p = m_Product.Properties.GetProperty(property.Name);
      if (p == null)
      {
        try
        {
          p = m_Product.ProductInfo.ProductProperties[property.Name] as VFObject;
        }
        catch (Exception)
        {
          // not found. return false.
          return false;
        }
      }
      if (p == null)
      {
        return false;
      }
      else
      {
        property.CopyTo(p);

        if (configureApplication)
        {
          m_ValiFrame.ConfigureProductWithoutDialog(m_Product);
        }
        return true;
      }
    }

    /// <summary>
    /// Changes the value of a VFObject (e.g. VFString, VFSelectionList etc.).
    /// </summary>
    /// <param name="name">name to select the property</param>
    /// <param name="value">string representation of the new value</param>
    /// <returns>true if successful, false if failed</returns>
    public bool SetApplicationProperty(string name, string value)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      return SetApplicationProperty(name, value, false);

    }

    /// <summary>
    /// Changes the value of a VFObject (e.g. VFString, VFSelectionList etc.).
    /// </summary>
    /// <param name="name">name to select the property</param>
    /// <param name="value">string representation of the new value</param>
    /// <param name="configureApplication">whether the product's configuration is to be called after the change</param>
    /// <returns>true if successful, false if failed</returns>
    public bool SetApplicationProperty(string name, string value, bool configureApplication)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFObject property = m_Product.Properties.GetProperty(name);
      if (property == null)
      {
        try
        {
          property = m_Product.ProductInfo.ProductProperties[name] as VFObject;
        }
        catch (Exception)
        {
          // not found. return false.
          return false;
        }
      }
      if (property == null)
      {
        return false;
      }
      bool retVal = property.FromString(value);
      if (configureApplication)
      {
        m_ValiFrame.ConfigureProductWithoutDialog(m_Product);
      }
      return retVal;
    }

    /// <summary>
    /// Sets the time tracing mode of the ValiFrame Log
    /// </summary>
    /// <param name="timeTracingMode">time tracing mode</param>
    public void SetLoggerTimeTracingMode(TimeTracingModeE timeTracingMode)
    {
      VFLogger.Instance.TimeTracingMode = timeTracingMode;
    }

    #endregion // Application configuration

    #region Load and Save Configuration

    /** <summary>Load configuration (Config.vfc) or project file</summary>

      <param name="filename">full path to configuration or project file</param>

    **/
    public void LoadProject(string filename)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      try
      {
        m_ValiFrame.LoadConfigurationOrProjectFile(filename, this.m_Product);
      }
      catch (Exception e)
      {
        VFLogger.Instance.Critical("Load Project failed: " + e);
        throw;
      }
    }

    /// <summary>Saves configuration or project file</summary>
    /// <param name="filename">full path to configuration or project file (extension determines file type)</param>
    /// <exception cref="Exception">Product or Configurator not initialized!</exception>
    public void SaveProject(string filename)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();
      
      string ext = Path.GetExtension(filename).ToLower();
      if (ext == ".vfc")
      {
        // backwards compatibility
        m_ValiFrame.SaveConfiguration(filename, m_Product);
        return;
      }
      if (ext == ".vfp")
      {
        m_ValiFrame.SaveProjectFile(filename, m_Product);
        return;
      }
      // "incorrect extension, do not save _configurator"
      m_ValiFrame.SaveProjectFile(filename + ".vfp", this.m_Product);
    }
    #endregion

    #region Procedures

    /** <summary>Select all procedures with IDs given by the array</summary>
      <param name="procedureIds">ID of procedures</param>
    **/
    public void SelectProcedures(int[] procedureIds)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      if (m_Product == null)
      {
        return;
      }

      foreach (VFProcedure vfProc in m_Product.Procedures)
      {
        SelectProceduresInternal(vfProc, procedureIds);
      }
    }

    /// <summary>
    /// Get all Procedures out of ValiFrame
    /// </summary>
    /// <param name="procedureIds">Id of Procedures</param>
    /// <param name="procedureNames">Names of Procedures</param>
    public void GetProcedures(out int[] procedureIds, out string[] procedureNames)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      List<int> l1 = new List<int>();
      List<string> l2 = new List<string>();

      foreach (VFProcedure vfProc in m_Product.Procedures)
      {
        l1.Add(vfProc.ProcedureID);
        l2.Add(vfProc.Name);
      }

      procedureIds = l1.ToArray();
      procedureNames = l2.ToArray();
    }

    /** <summary>Get all Properties of Procedures identified by ID</summary>
      <param name="procedureId">ID of procedure</param>
      <returns>All </returns>
    **/
    public VFObject[] GetProcedureProperties(int procedureId)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFProcedure vfProc = GetProcedure(procedureId);
      if (vfProc != null)
      {
        return vfProc.Properties.ToArray();
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Get all Properties of Procedures identified by Procedure name.
    /// </summary>
    /// <param name="procedureName"></param>
    /// <returns></returns>
    public VFObject[] GetProcedureProperties(string procedureName)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFProcedure vfProc = GetProcedure(procedureName);
      if (vfProc != null)
      {
        return vfProc.Properties.ToArray();
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Provide procedure parameters as name-value pairs to provide maximum compatibility with ValiFrame-ActiveX-Terminal 
    /// </summary>
    /// <param name="procedureId"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetProcedurePropertiesList(int procedureId)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      Dictionary<string, string> dic = new Dictionary<string, string>();
      foreach (VFObject vfObject in GetProcedureProperties(procedureId))
      {
        dic.Add(vfObject.Name, vfObject.ToString());
      }

      return dic;
    }

    /// <summary>
    /// Get all related Procedures of a Procedure identified by Procedure Id.
    /// </summary>
    /// <param name="procedureId">Id of a Procedure.</param>
    /// <returns>All related Procedures of the Procedure 'procedureId'. Of course related Procedures have connections between Procedures.</returns>
    public VFObject[] GetProcedureRelatedProperties(int procedureId)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      return GetProcedure(procedureId).GetRelatedProperties();
    }
    /// <summary>
    /// Get all related Procedures of a Procedure identified by Procedure name.
    /// </summary>
    /// <param name="procedureName">Name of a Procedure</param>
    /// <returns>All related Procedures of the Procedure 'procedureName'. Of course related Procedures have connections between Procedures.</returns>
    public VFObject[] GetProcedureRelatedProperties(string procedureName)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      return GetProcedure(procedureName).GetRelatedProperties();
    }

    /// <summary>
    /// Set a property string value of a procedure identified by procedure name.
    /// </summary>
    /// <param name="procedureName">Name of the procedure the property is part of.</param>
    /// <param name="propertyName">Name of the property which should be set.</param>
    /// <param name="propertyValue">Value of the property which should be set.</param>
    /// <returns>true on success, false on failure</returns>
    public bool SetProcedureProperty(string procedureName, string propertyName, string propertyValue)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFProcedure procedure = GetProcedure(procedureName);
      return SetProcedureProperty(procedure, propertyName, propertyValue);
    }

    /// <summary>
    /// Set a property of a procedure identified by procedure name
    /// </summary>
    /// <param name="procedureName">The name of the procedure</param>
    /// <param name="property">The property to set</param>
    /// <returns>true on success, false on failure</returns>
    public bool SetProcedureProperty(string procedureName, VFObject property)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFProcedure procedure = GetProcedure(procedureName);
      return SetProcedureProperty(procedure, property.Name, property.ToString());
    }

    /// <summary>
    /// Set a property string value of a procedure identified by procedure Id.
    /// </summary>
    /// <param name="procedureId">The Id of the procedure the property is part of.</param>
    /// <param name="propertyName">Name of the property which should be set.</param>
    /// <param name="propertyValue">Value of the property which should be set.</param>
    /// <returns>true on success, false on failure</returns>
    public bool SetProcedureProperty(int procedureId, string propertyName, string propertyValue)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFProcedure procedure = GetProcedure(procedureId);
      return SetProcedureProperty(procedure, propertyName, propertyValue);
    }

    /// <summary>
    /// Set a property of a procedure identified by procedure Id.
    /// </summary>
    /// <param name="procedureId">The Id of the procedure the property is part of.</param>
    /// <param name="property">The property to set</param>
    /// <returns>true on success, false on failure</returns>
    public bool SetProcedureProperty(int procedureId, VFObject property)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFProcedure procedure = GetProcedure(procedureId);
      return SetProcedureProperty(procedure, property.Name, property.ToString());
    }

    /** <summary>Change procedure properties</summary>
      <param name="procedure">Procedure</param>
      <param name="propertyName">Property Name</param>
      <param name="propertyValue">Property value as string</param>
    **/
    private bool SetProcedureProperty(VFProcedure procedure, string propertyName, string propertyValue)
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
    /// Sets the properties of the given procedure identified by procedure name to their default values
    /// </summary>
    /// <param name="procedureName"> The name of the procedure</param>
    public void SetProcedurePropertiesToDefault(string procedureName)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFProcedure p = GetProcedure(procedureName);
      SetProcedurePropertiesToDefault(p);
    }

    /// <summary>
    /// Sets the properties of the given procedure identified by procedure Id to their default values
    /// </summary>
    /// <param name="procedureId"> The Id of the procedure</param>
    public void SetProcedurePropertiesToDefault(int procedureId)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFProcedure p = GetProcedure(procedureId);
      SetProcedurePropertiesToDefault(p);
    }

    /// <summary>
    /// Sets the properties of the given procedure to their default values
    /// </summary>
    /// <param name="procedure"> The procedure object</param>
    private void SetProcedurePropertiesToDefault(VFProcedure procedure)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      foreach (object property in procedure.Properties)
      {
        VFObject vfObject = (VFObject)property;
        IVFParameter parameter = vfObject as IVFParameter;
        if (parameter != null)
        {
          parameter.SetToDefault();
        }
      }

      foreach (VFObject vfObject in procedure.GetRelatedProperties())
      {
        IVFParameter parameter = vfObject as IVFParameter;
        if (parameter != null)
        {
          parameter.SetToDefault();
        }
      }
    }
    /** <summary>Get result of specified procedure</summary>
      <param name="procedureId">ID of Procedure</param>
    **/
    public VFProcedureResult GetProcedureResult(int procedureId)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFProcedure vfProc = GetProcedure(procedureId);
      if (vfProc != null)
      {
        return vfProc.Result;
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Get xml result for specified procedure
    /// </summary>
    /// <param name="procedureId">valiFrame id of Procedure</param>
    [Obsolete("If you need this method, please contact support@vendor.example to discuss alternatives!")]
    public string[] GetXMLProcedureResult(int procedureId)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFProcedure vfProc = GetProcedure(procedureId);

      object o;
      VFProcedureResult res = null;

      if (vfProc.Result == null)
      {
        vfProc.ResultHistory.GetFirst(out o);
        res = (VFProcedureResult)o;
      }
      else
      {
        res = vfProc.Result;
      }
      if (res == null)
      {
        return null;
      }

      if (m_ResultFormat == ResultFormatE.v1_0)
      {
        var ret = new List<string>();
        ret.Add(this.m_ResultConverter.ConvertToVersion1ResultXml(this.m_ResultConverter.ConvertProcedureResultToXml(res)));
        return ret.ToArray();
      }
      else
      {
        return new string[] { this.m_ResultConverter.ConvertProcedureResultsToXml(new VFProcedureResult[] { res }) };
      }
    }

    /// <summary>
    /// Get connection info for procedure
    /// </summary>
    /// <param name="procedureId">ValiFrame id of a procedure</param>
    /// <param name="connectionText">Text</param>
    /// <param name="image">Image</param>
    public void GetConnectionInfo(int procedureId, out string connectionText, out Bitmap image)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFProcedure p = GetProcedure(procedureId);

      string conn = p.GetConnectionName();
      string switchConn = p.GetSwitchConnectionName();
      VFConnectionSetup connectionSetup = m_ValiFrame.Station.GetConnection(conn);
      if (switchConn != "")
      {
        m_ValiFrame.Station.GetConnection(switchConn);
      }

      if (connectionSetup != null)
      {
        connectionText = connectionSetup.Description;
      }
      else
      {
        connectionText = "Not found.";
      }

      image = connectionSetup?.Picture;
    }
    #endregion

    #region Run and Test

    /// <summary>
    /// Just start virtual run. Do not call Start yet
    /// </summary>
    public void StartVirtualRun()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      m_ValiFrame.StartVirtualRun();
    }

    /// <summary>
    /// End virtual run
    /// </summary>
    public void EndVirtualRun()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      m_ValiFrame.EndVirtualRun();
    }

    /// <summary>
    /// Run number of procedures
    /// </summary>
    /// <param name="xmlResult"></param>
    /// <returns></returns>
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
    /// Starts a run. Does not wait for the test to complete. Use GetStatus() to monitor the current status
    /// </summary>
    /// <returns></returns>
    public bool StartRun()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      m_Results.Clear();

      m_ValiFrame.StartVirtualRun();
      m_ValiFrame.Start();
      
      return true;
    }

    /// <summary>
    /// Run number of procedures
    /// </summary>
    /// <param name="procedureIds"></param>
    /// <param name="xmlResults"></param>
    /// <returns></returns>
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

    /// <summary>
    /// Run a number of Procedures.
    /// The detailed values with limits are stored in the xml result and, if worksheetDirectory is set, in individual workbook folders.
    /// The workbook folders are named according to the last active Excel workbook name and timestamp.
    /// </summary>
    /// <param name="procedureIds">ProcedureIDs of the procedures to be processed</param>
    /// <param name="xmlResults">xml results of procedures</param>
    /// <param name="worksheetDirectory">Full path for workbook results</param>
    /// <returns></returns>
    public bool RunProcedures(int[] procedureIds, out string[] xmlResults, string worksheetDirectory)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      m_WorkSheetDirectory = worksheetDirectory;
      return RunProcedures(procedureIds, out xmlResults);
    }

    /// <summary>
    /// Run a single procedure identified by ID
    /// </summary>
    /// <param name="procedureID">Id of a procedure</param>
    /// <param name="xmlResult">the results as string in xml format</param>
    /// <returns>true on success, otherwise false</returns>
    public bool RunProcedure(int procedureID, out string xmlResult)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      return RunProcedure(procedureID, out xmlResult, null);
    }

    /// <summary>
    /// Run a single procedure identified by ID, return results
    /// </summary>
    /// <param name="procedureID">Id of a procedure</param>
    /// <returns></returns>
    public string RunProcedure(int procedureID)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      string result = "ERROR";
      if (!RunProcedure(procedureID, out result))
      {
        return "ERROR";
      }
      return result;
    }

    /// <summary>
    /// Run a single procedure identified by ID and store results in worksheetPath preserving results
    /// </summary>
    /// <param name="procedureID">Id of a procedure</param>
    /// <param name="worksheetPath">Path to save the worksheet with the results</param>
    /// <param name="xmlResult">the results as string in xml format</param>
    /// <returns>true on success, otherwise false</returns>
    public bool RunProcedure(int procedureID, out string xmlResult, string worksheetPath)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      m_Results.Clear();
      SelectProcedures(new int[] { procedureID });

      if (!string.IsNullOrEmpty(worksheetPath) && worksheetPath.EndsWith(@"\"))
      {
        //Path.Combine in Worksheet Directory used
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

      if (Results.Length > 0)
      {
        xmlResult = Results[0];
      }
      else
      {
        xmlResult = "Not completed";
      }
      return true;
    }

    /// <summary>
    /// Abort sequencer
    /// </summary>
    public void Abort()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      m_ValiFrame.Abort();
    }

    /// <summary>
    /// Pause sequencer
    /// </summary>
    public void PauseOn()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      m_ValiFrame.PauseOn();
    }

    /// <summary>
    /// Continue sequencer after pause
    /// </summary>
    public void PauseOff()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      m_ValiFrame.PauseOff();
    }

    /// <summary>
    /// Get the active connection definition as xml
    /// </summary>
    /// <returns>xml string /xmlresult/ConnectionSetup </returns>
    public string GetCurrentConnection()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      // Load connection
      VFConnectionSetup connectionSetup = m_ValiFrame.Station.GetConnection(m_ValiFrame.Station.ActiveConnection);

      XmlSerializer serializer = new XmlSerializer(typeof(VFConnectionSetup), typeof(VFConnectionSetup).GetNestedTypes());
      
      MemoryStream stream = new MemoryStream();

      // Serialize the object
      serializer.Serialize(stream, connectionSetup);

      stream.Position = 0;

      // return the contents of the memorystream as string
      return new StreamReader(stream).ReadToEnd();
    }

    /// <summary>
    /// Returns Log entries of last run as string.
    /// </summary>
    /// <returns></returns>
    public string GetLog()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFLogEntry[] res = VFLogger.Instance.GetEntriesCopy();
      StringBuilder sb = new StringBuilder();

      foreach (VFLogEntry entry in res)
      {
        sb.Append(entry.ToString() + "\n");
      }
      return sb.ToString();
    }
    /// <summary>
    /// Returns the Offline Status of the Procedure. (true == Procedure is Offline, false == Procedure is Online)
    /// <param name="procedureID">Id of the procedure.</param>
    /// </summary>
    public bool GetProcedureOfflineStatus(int procedureID)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      bool result = true;
      VFProcedure p = GetProcedure(procedureID);
      if (p != null)
      {
        result = p.Offline;
      }
      else
        throw new Exception(string.Format("Cannot find procedure with Id {0}!", procedureID));

      return result;
    }

    #endregion

    #region Licensing (new)
    /// <summary>
    /// Returns all available licenses which can be reserved in bundled licensing
    /// </summary>
    /// <remarks>Nothing is reserved yet. Use this method together with ReserveLicenses</remarks>
    /// <returns>License IDs</returns>
    public IEnumerable<string> GetAvailableLicenses()
    {
      this.m_AvailableLicenses = VFFeatureManager.Instance.GetAvailableLicenses(true);
      return this.m_AvailableLicenses.Where(p => p.EvaluationLimitValue > DateTime.Now && p.Free > 0).Select(p => p.Name);
    }

    /// <summary>
    /// Reserves the Licenses
    /// </summary>
    /// <remarks>Use this method in combination with GetAvailableLicenses</remarks>
    /// <param name="licenses">Licenses to Reserve. Must be valid License Ids from GetAvailableLicenses</param>
    /// <returns>true if successful - false otherwise</returns>
    public bool ReserveLicenses(IEnumerable<string> licenses)
    {
      if (m_AvailableLicenses == null || !m_AvailableLicenses.Any())
      {
        this.m_AvailableLicenses = VFFeatureManager.Instance.GetAvailableLicenses(true);
      }

      var reserver = this.m_AvailableLicenses.Where(p => licenses.Any(rp => rp == p.Name)).ToArray();
      if (!reserver.Any())
      {
        return false;
      }

      VFFeatureManager.Instance.ReserveLicenses(reserver);
      this.m_AvailableLicenses = null;
      return true;
    }
    #endregion

    #region Events

    void m_ValiFrame_StatusChanged(object sender, string description)
    {
      m_Status = description;
      if (StatusChanged != null)
      {
        StatusChanged(this, description);
      }

      // callback when procedure is complete
      if (description.StartsWith("Procedure ") && description.EndsWith("Complete"))
      {
        try
        {
          VFProcedureResult res = m_ValiFrame.Sequencer.CurrentProcedure.Result;

          if (m_WorkSheetPath != null && m_WorkSheetPath != "")
          {
            m_ValiFrame.Sequencer.CurrentProcedure.SaveToWorksheet(m_WorkSheetPath);
          }
          else
          {
            if (m_WorkSheetDirectory != null)
            {
              VFProcedure p = m_ValiFrame.Sequencer.CurrentProcedure;
              m_ValiFrame.Sequencer.CurrentProcedure.SaveToWorksheet(Path.Combine(m_WorkSheetDirectory, p.NameWithoutSpecialCharacters + "_" + String.Format("{0:yyyy-MM-dd_HH-mm-ss}", p.Result.StartTime + p.Result.Duration)));
            }
          }

          m_Results.Add(res);
         
          var procedureResultString = this.m_ResultConverter.ConvertProcedureResultToXml(res);
          if (m_ResultFormat == ResultFormatE.v1_0)
          {
            procedureResultString = this.m_ResultConverter.ConvertToVersion1ResultXml(procedureResultString);
          }

          if (ProcedureCompleted != null)
          {
            ProcedureCompleted(this.m_ValiFrame.Sequencer.CurrentProcedure.ProcedureID, procedureResultString);
          }
        }
        catch (Exception ex)
        {
          VFLogger.Instance.Critical(ex);
        }
      }
      else if (description.StartsWith("Station") && description.EndsWith("Complete"))
      {
        // Reset worksheetpath after complete run of procedures.
        m_WorkSheetPath = null;
        m_WorkSheetDirectory = null;
      } 
    }

    void SelectProceduresInternal(VFProcedure procedure, IList<int> procedureIds)
    {
      // Take regard of multi threading issues here, useful for automation apps that do not have
      // a real UI thread where a message loop is running
      if (procedure.TreeNodeState.Node.TreeView.InvokeRequired)
      {
        procedure.TreeNodeState.Node.TreeView.Invoke((MethodInvoker)delegate { SelectProceduresInternal(procedure, procedureIds); });
        return;
      }

      procedure.TreeNodeState.Checked = false;
      if (procedureIds.Contains(procedure.ProcedureID))
      {
        procedure.TreeNodeState.Checked = true;

        var vfSequenceTarget = procedure.SequenceParent;
        while (vfSequenceTarget != null)
        {
          if (vfSequenceTarget.TreeNodeState != null)
          {
            vfSequenceTarget.TreeNodeState.Checked = true;
          }
          vfSequenceTarget = vfSequenceTarget.SequenceParent;
        }
      }
    }

    public event StatusChangedEventHandler StatusChanged;
    public event ProcedureCompletedEventHandler ProcedureCompleted;
    public event ConnectionChangeRequiredEventHandler ConnectionChangeRequired;
    public event LogChangedEventHandler LogChanged;
    public event LogEntryChangedEventHandler LogEntryChanged;
    public event DialogShowEventHandler DialogPopUp;


    void OnLogChanged(object sender, VFLogEntryEventArgs args)
    {
      if (LogChanged != null)
      {
        LogChanged(args.LogEntry.ToString());
      }
      if (LogEntryChanged != null)
      {
        LogEntryChanged(args.LogEntry);
      }
    }

    void OnDialogShow(object sender, Form dialog, bool modal)
    {
      if (dialog is ConnectionSetupDialog &&
        ConnectionChangeRequired != null)
      {
        ConnectionChangeRequired((dialog as ConnectionSetupDialog).GetConnection());
      }
      else if (DialogPopUp != null)
      {
        VFDialogInformation di = new VFDialogInformation();

        di.Dialog = dialog;

        if (dialog is VFSynchronizedUserActionForm)
        {
          VFSynchronizedUserActionForm aDialog = (VFSynchronizedUserActionForm)dialog;

          di.DialogType = VFDialogE.UserInformationDialog;
          di.ButtonText = new string[] { aDialog.GetButtonText() };
          di.DialogText = aDialog.GetText();
          di.DefaultDialogResult = DialogResult.OK;
        }
        else if (dialog is SynchronizedUserInputForm)
        {
          SynchronizedUserInputForm aDialog = (SynchronizedUserInputForm)dialog;

          di.DialogType = VFDialogE.UserInputDialog;
          di.ButtonText = new string[] { aDialog.GetActionButtonText() };
          di.DialogText = aDialog.GetText();
          di.InputText = aDialog.GetInput();
          di.DefaultDialogResult = DialogResult.OK;
        }
        else if (dialog is VFParameterSetupDialog)
        {
          VFParameterSetupDialog cDialog = (VFParameterSetupDialog)dialog;
          di.DialogType = VFDialogE.ParameterSetUpDialog;
          di.ButtonText = new string[] { cDialog.GetOkButtonText(), cDialog.GetAbortButtonText() };
          di.Parameters = cDialog.Parameters;
          di.DialogText = cDialog.Description;
          di.DefaultDialogResult = DialogResult.OK;
        }
        else if (dialog is VFSynchronizedUserDecisionForm)
        {
          VFSynchronizedUserDecisionForm aDialog = (VFSynchronizedUserDecisionForm)dialog;

          di.DialogType = VFDialogE.UserDecisionDialog;
          di.ButtonText = new string[] { aDialog.GetOkButtonText(), aDialog.GetNotOkButtonText() };
          di.DialogText = aDialog.GetText();
          di.DefaultDialogResult = DialogResult.OK;
        }
        else if (dialog is ConnectionSetupDialog)
        {
          var csDialog = (ConnectionSetupDialog)dialog;

          VFConnectionSetup cs = csDialog.GetConnection();
          di.DialogType = VFDialogE.ConnectionDialog;
          di.DialogText = cs.Description;
          di.DialogImage = cs.ImageName;
          di.DialogImageData = cs.Picture;
          if (csDialog.CancelButtonVisible)
          {
            di.Buttons = MessageBoxButtons.OKCancel;
          }
          else
          {
            di.Buttons = MessageBoxButtons.OK;
          }
        }
        else if (dialog is VFMessageBox)
        {
          var mBox = (VFMessageBox)dialog;
          di.DialogType = VFDialogE.MessageBox;
          di.DialogText = mBox.MessageText;
          di.Buttons = mBox.MessageBoxButtons;


          if (mBox.MessageBoxButtons == MessageBoxButtons.OK || mBox.MessageBoxButtons == MessageBoxButtons.OKCancel)
          {
            di.DefaultDialogResult = DialogResult.OK;
          }
          else if (mBox.MessageBoxButtons == MessageBoxButtons.AbortRetryIgnore)
          {
            di.DefaultDialogResult = DialogResult.Ignore;
          }
          else if (mBox.MessageBoxButtons == MessageBoxButtons.RetryCancel)
          {
            di.DefaultDialogResult = DialogResult.Cancel;
          }
          else if (mBox.MessageBoxButtons == MessageBoxButtons.YesNo || mBox.MessageBoxButtons == MessageBoxButtons.YesNoCancel)
          {
            di.DefaultDialogResult = DialogResult.Yes;
          }
          else
          {
            throw new ArgumentException("Unexpected MessageBoxButtons value: " + mBox.MessageBoxButtons);
          }
        }
        else if (dialog is LicenseSelectionDialog)
        {
          di.DialogType = VFDialogE.LicenseSelectionDialog;
          di.DialogText = "Floating license support is turned on. To reserve one or multiple licenses use ReserveLicenses with any of the license names retrieved by GetAvailableLicenses";
          di.Buttons = MessageBoxButtons.OKCancel;
        }
        else
        {
          di.DialogType = VFDialogE.Form;
          di.DialogText = dialog.Text;
        }

        DialogPopUp(sender, di);

        if (di.Dialog.DialogResult == DialogResult.None)
        {
          di.Dialog.DialogResult = di.DefaultDialogResult;
        }

        EnsureValidButtonWasClicked(di);

        if (dialog is VFSynchronizedUserDecisionForm)
        {
          VFSynchronizedUserDecisionForm aDialog = (VFSynchronizedUserDecisionForm)dialog;

          switch (di.Dialog.DialogResult)
          {
            case DialogResult.OK:
            case DialogResult.Yes:
              aDialog.PerformClick(ButtonE.Button1);
              break;
            case DialogResult.No:
              aDialog.PerformClick(ButtonE.Button2);
              break;
            case DialogResult.Retry:
              aDialog.PerformClick(ButtonE.Button3);
              break;
            case DialogResult.None:
            case DialogResult.Cancel:
            case DialogResult.Abort:
              aDialog.PerformClick(ButtonE.Abort);
              break;
          }
        }
        else if (dialog is VFSynchronizedUserActionForm)
        {
          VFSynchronizedUserActionForm aDialog = dialog as VFSynchronizedUserActionForm;
          switch (di.Dialog.DialogResult)
          {
            case DialogResult.OK:
            case DialogResult.Yes:
              aDialog.PerformActionButtonClick();
              break;
          }
        }
        else if (dialog is SynchronizedUserInputForm)
        {
          SynchronizedUserInputForm aDialog = dialog as SynchronizedUserInputForm;
          aDialog.SetInputPresetting(di.InputText);

          switch (di.Dialog.DialogResult)
          {
            case DialogResult.OK:
            case DialogResult.Yes:
              aDialog.PerformActionButtonClick();
              break;
          }
        }
        else if (dialog is VFParameterSetupDialog)
        {
          VFParameterSetupDialog cDialog = dialog as VFParameterSetupDialog;
          cDialog.Parameters = di.Parameters;
          switch (di.Dialog.DialogResult)
          {
            case DialogResult.OK:
            case DialogResult.Yes:
              cDialog.PerformSetButtonClick();
              break;
            case DialogResult.Cancel:
            case DialogResult.Abort:
              cDialog.PerformAbortButtonClick();
              break;
            case DialogResult.Ignore:
            case DialogResult.Retry:
              break;
          }
        }
      }
      else
      {
        if (modal)
        {
          dialog.Show();
        }
        else
        {
          dialog.ShowDialog();
        }
      }
    }

    private void EnsureValidButtonWasClicked(VFDialogInformation di)
    {
      bool isDialogResultValid = false;

      // For dialogs that do not implement ValiFrame-specific logic we have to check for the valid dialog results ourselves
      IVFCustomUserInteractionDialog customDialog = (di.Dialog as IVFCustomUserInteractionDialog);

      if (customDialog != null)
      {
        isDialogResultValid = customDialog.IsDialogResultValid;
      }
      else
      {
        isDialogResultValid = CheckDialogResultValidityForNormalDialog(di);
      }

      if (!isDialogResultValid)
      {
        throw new System.ArgumentException(
          string.Format("Invalid dialog result ({0} when options are {1})",
            di.DialogResult,
            di.Buttons));
      }
    }

    /// <summary>
    /// Checks the validity of the dialog result of normal Windows Forms dialogs or returns false if the result is invalid
    /// </summary>
    /// <param name="di"></param>
    /// <returns></returns>
    private bool CheckDialogResultValidityForNormalDialog(VFDialogInformation di)
    {
      bool isDialogResultValid = false;

      switch (di.Dialog.DialogResult)
      {
        case DialogResult.OK:
          if (di.Buttons == MessageBoxButtons.OKCancel || di.Buttons == MessageBoxButtons.OK)
            isDialogResultValid = true;
          break;

        case DialogResult.Cancel:
          if (di.Buttons == MessageBoxButtons.OKCancel || di.Buttons == MessageBoxButtons.RetryCancel || di.Buttons == MessageBoxButtons.YesNoCancel)
            isDialogResultValid = true;
          break;

        case DialogResult.Abort:
        case DialogResult.Retry:
        case DialogResult.Ignore:
          if (di.Buttons == MessageBoxButtons.AbortRetryIgnore)
            isDialogResultValid = true;
          break;

        case DialogResult.Yes:
        case DialogResult.No:
          if (di.Buttons == MessageBoxButtons.YesNo || di.Buttons == MessageBoxButtons.YesNoCancel)
            isDialogResultValid = true;
          break;

        default:
          break;
      }

      return isDialogResultValid;
    }
    #endregion

    #region Private Helper methods

    public VFProcedure GetProcedure(int procedureID)
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFProcedure foundProcedure = null;

      foreach (VFProcedure vfProc in m_Product.Procedures)
      {
        if (vfProc.ProcedureID == procedureID)
        {
          foundProcedure = vfProc;
          break;
        }
      }

      return foundProcedure;
    }

    private VFProcedure GetProcedure(string name)
    {
      foreach (VFProcedure vfProc in m_Product.Procedures)
      {
        if (vfProc.Name == name)
        {
          return vfProc;
        }
      }
      return null;
    }

    private VFString[] GetVFStringArrayFromObjectList(VFObjectList list)
    {
      VFString[] result = new VFString[list.Count];
      int index = 0;
      foreach (VFObject vfObject in list)
      {
        VFString vfString = new VFString(vfObject.Name, vfObject.ToString());
        result[index++] = vfString;
      }
      return result;
    }

    #endregion

    #region Dispose
    public void Dispose()
    {
      VFCulture.SetCultureInvariantOnCurrentThread();

      VFLogger.Instance.NewLogEntryInsert -= OnLogChanged;

      m_ValiFrame.StatusChanged -= m_ValiFrame_StatusChanged;

      m_DialogManager.ShowDialogEvent -= OnDialogShow;

      m_ValiFrame.Dispose();
    }
    #endregion

    #region Private fields

    string m_Status = "Not Started";

    TelbeRen.ValiFrame.UserInterface.ValiFrame m_ValiFrame;
    VFProduct m_Product;
    List<VFProcedureResult> m_Results;

    System.Windows.Forms.TreeView m_TreeView;

    UserInterface.VFDialogManager m_DialogManager;
    String m_WorkSheetPath;
    String m_WorkSheetDirectory;

    IVFGraphTableViewerFactory m_ViewerFactory;

    private VFProcedureResultXmlConverter m_ResultConverter = new VFProcedureResultXmlConverter();

    private ResultFormatE m_ResultFormat = ResultFormatE.v1_0;

    private IOrderedEnumerable<LicensedProduct> m_AvailableLicenses;

    #endregion

  }

}
