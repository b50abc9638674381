/*
 * Holds one result table (its columns, name/value parameters, graphs, column and parameter
 * bunches, per-entry colours and embedded images) and keeps it in step with an optional attached
 * view. Each collection is an ordered VFObjectList paired with a Hashtable keyed by item name. The
 * Add methods write both, and after a load from a DataTable or BinaryReader every hash table is
 * rebuilt from its list. Entries are added, overwritten and read per column by name or by ID, with
 * checks on column type, unit and row range; entry and parameter-value changes are forwarded to
 * the view when one is attached. Titles, captions, columns and parameters are expected to be set
 * before AttachViewer creates and initializes the view.
 */
using TelbeRen.ValiFrame.Base;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace TelbeRen.ValiFrame.Data
{
    //***************************************************************************
    /// <summary> VFTableData (implemented) </summary>
    //***************************************************************************
    public class VFTableData : VFPropertyOwner
    {
        //**************** Properties *********************************************

        public int TableID { get; set; } = -1;
        /// <summary>
        /// Ordered column list; ColumnHashTable below indexes the same columns by name, and both
        /// are written together by AddColumn and UpdateHashTables.
        /// </summary>
        public VFObjectList ColumnList { get; } = new VFObjectList("Column List");
        /// <summary>
        /// Keys are column names. A second column with an existing name replaces the earlier one
        /// here, but both stay in ColumnList.
        /// </summary>
        public Hashtable ColumnHashTable { get; } = new Hashtable();
        /// <summary>
        /// Graphs in insertion order; ActiveGraphIndex selects one of them for the Graph property.
        /// </summary>
        public VFObjectList GraphList { get; } = new VFObjectList("Graph List");
        public Hashtable GraphHashTable { get; } = new Hashtable();
        
        /// <summary>
        /// Gets one colour per entry added through the name-based AddEntry overloads, with NoColor
        /// when none is given. The ID-based overloads add no colour.
        /// </summary>
        public VFObjectList ColourList { get; } = new VFObjectList("Colour List");
        /// <summary>
        /// Rebuilt by UpdateHashTables from ColourList and keyed by colour name, so colours with
        /// equal names collapse to the last one.
        /// </summary>
        public Hashtable ColourHashTable { get; } = new Hashtable();

        public VFObjectList ColumnsBunchList { get; } = new VFObjectList("Columns Bunch List");
        public Hashtable ColumnsBunchHashTable { get; } = new Hashtable();
        /// <summary>
        /// Parameter values live in this column, index-aligned with m_ParameterName: the value at
        /// index i belongs to the name at index i.
        /// </summary>
        private readonly VFColumnData m_ParameterValue = new VFColumnData("Parameter Value");
        private readonly VFColumnData m_ParameterName = new VFColumnData("Parameter Name");
        /// <summary>
        /// Name-to-value lookup built from the two parameter columns. A repeated name keeps only
        /// its latest value here, while both columns keep every pair.
        /// </summary>
        public Hashtable ParameterHashTable { get; } = new Hashtable();
        public VFObjectList ParameterBunchList { get; } = new VFObjectList("Parameter Bunch List");
        public Hashtable ParameterBunchHashTable { get; } = new Hashtable();

        /// <summary>
        /// Parallel to ImageBuffers: index i holds the source path of the PNG bytes at index i. The
        /// private setter lets CopyTo give a copy its own lists.
        /// </summary>
        public List<string> ImageFilePaths { get; private set; } = new List<string>();
        public List<byte[]> ImageBuffers { get; private set; } = new List<byte[]>();
        /// <summary>
        /// Static, so SubscribeTypes runs only when the first VFTableData of the process is
        /// constructed; later instances skip it.
        /// </summary>
        private static bool m_FirstTableData = true;

        //**************** Constructors *******************************************
        public VFTableData(string name, bool useGraph, bool showTable) : base(name)
        {
            // UseGraph has no public setter, so this constructor argument is the only way to
            // enable graphs; AddGraph refuses graphs when it is false.
            m_UseGraph.Value = useGraph;
            ShowTable = showTable;

            if (m_FirstTableData == true)
            {
                m_FirstTableData = false;
                SubscribeTypes();
            }
            // Factory delegates that let each list build an empty item of the right type from just
            // a name.
            ColumnList.CreateItem = CreateColumn;
            ColumnsBunchList.CreateItem = CreateColumnsBunch;
            ParameterBunchList.CreateItem = CreateParameterBunch;
            GraphList.CreateItem = CreateGraph;
            // Colours are made from NoColor; the given name is ignored.
            ColourList.CreateItem = colourName => VFColor.NoColor();

            // The lists, the two parameter columns and the control mask are registered as children
            // with the base. Titles, window position and flags go into Properties, so they are
            // handled by the base as well.
            Add(ColumnList);
            Add(m_ParameterName);
            Add(m_ParameterValue);
            Add(ColumnsBunchList);
            Add(GraphList);
            Add(ParameterBunchList);
            Add(m_ControlMask);
            Add(ColourList);

            Properties.Add(m_Caption);
            Properties.Add(m_Title);
            Properties.Add(m_SubTitle);
            Properties.Add(m_WindowPosition);
            Properties.Add(m_UseGraph);
            Properties.Add(m_ShowTable);
        }

        /// <summary>
        /// Export name with the characters replaced by NameWithoutSpecialChars, e.g. for file
        /// names.
        /// </summary>
        public string NameForExportWithoutSpecialChars
        {
            get
            {
                return NameWithoutSpecialChars(NameForExport);
            }
        }

        /// <summary>
        /// Replacements run in this order, and characters not listed pass through unchanged.
        /// Example: "a-b.c (x&lt;=y)" becomes "a_b.c (x&lt;=y)", then "a_bc (x&lt;=y)", then
        /// "a_bc_(x&lt;=y)", "a_bc_(xL=y)", "a_bc_(xLEy)", "a_bc__xLEy)" and finally "a_bc__xLEy_".
        /// "V+" becomes "Vp".
        /// </summary>
        private static string NameWithoutSpecialChars(string tableName)
        {
            tableName = tableName.Replace('-', '_');
            tableName = tableName.Replace(".", "");
            tableName = tableName.Replace('+', 'p');
            tableName = tableName.Replace(' ', '_');
            tableName = tableName.Replace('<', 'L'); //less than
            tableName = tableName.Replace('=', 'E'); //equal
            tableName = tableName.Replace('>', 'G'); //greater than
            tableName = tableName.Replace('(', '_');
            tableName = tableName.Replace(')', '_');

            tableName = tableName.Replace('/', '_');
            tableName = tableName.Replace('@', '_');
            tableName = tableName.Replace('\'', 'a');
            tableName = tableName.Replace(':', 'p');

            return tableName;
        }

        private string m_NameForExport;
        /// <summary>
        /// Falls back to Name while no export name is set or it is set to null or empty.
        /// </summary>
        public string NameForExport // can be used for file and HTML title purposes
        {
            get
            {
                if (!String.IsNullOrEmpty(m_NameForExport))
                    return m_NameForExport;
                return Name;
            }
            set
            {
                m_NameForExport = value;
            }
        }

        /// <summary>
        /// Plain property, not registered in Properties like the flags below.
        /// </summary>
        public bool IsSummary { get; set; } // default == false

        /// <summary>
        /// Registered as a child in the constructor, so ControlMask is stored with the table's
        /// other registered data.
        /// </summary>
        private readonly VFInteger m_ControlMask = new VFInteger("Control Mask", 0);
        public int ControlMask
        {
            get
            {
                return m_ControlMask.Value;
            }
            set
            {
                m_ControlMask.Value = value;
            }
        }

        /// <summary>
        /// Maps each DataFileTableType code to the full type name of its data class. Called once
        /// per process from the constructor.
        /// </summary>
        private void SubscribeTypes()
        {
            SubscribeType((UInt32)DataFileTableType.ColumnData, typeof(VFColumnData).ToString());
            SubscribeType((UInt32)DataFileTableType.ColumnsBunchData, typeof(VFColumnsBunchData).ToString());
            SubscribeType((UInt32)DataFileTableType.GraphData, typeof(VFGraphData).ToString());
            SubscribeType((UInt32)DataFileTableType.AxisData, typeof(VFAxisData).ToString());
            SubscribeType((UInt32)DataFileTableType.PlotData, typeof(VFPlotData).ToString());
            SubscribeType((UInt32)DataFileTableType.ParameterBunchData, typeof(VFParameterBunchData).ToString());
        }

        private readonly VFBoolean m_UseGraph = new VFBoolean("Use Graph", false);
        public bool UseGraph
        {
            get
            {
                return m_UseGraph.Value;
            }
        }

        private readonly VFBoolean m_ShowTable = new VFBoolean("Show Table", true);
        public bool ShowTable
        {
            get
            {
                return m_ShowTable.Value;
            }
            set
            {
                m_ShowTable.Value = value;
            }
        }

        private readonly VFString m_Title = new VFString("Title", "Title");
        public string Title
        {
            get
            {
                return m_Title.Value;
            }
            set
            {
                // Title, subtitle and caption are meant to be set before AttachViewer; once View
                // is set, a critical message is logged.
                if (View != null)
                    Log.Critical("Set title is not allowed after a view has been attached");
                m_Title.Value = value;
            }
        }

        private readonly VFString m_SubTitle = new VFString("Subtitle", "Subtitle");
        public string SubTitle
        {
            get
            {
                return m_SubTitle.Value;
            }
            set
            {
                if (View != null)
                    Log.Critical("Set subtitle is not allowed after a view has been attached");
                m_SubTitle.Value = value;
            }
        }

        private readonly VFString m_Caption = new VFString("Caption", "Caption");
        public string Caption
        {
            get
            {
                return m_Caption.Value;
            }
            set
            {
                if (View != null)
                    Log.Critical("Set caption is not allowed after a view has been attached");
                m_Caption.Value = value;
            }
        }

        /// <summary>
        /// Defaults to a 320 by 200 rectangle at the origin.
        /// </summary>
        private readonly VFRectangle m_WindowPosition = new VFRectangle("Window Position", new Rectangle(0, 0, 320, 200));

        public Rectangle WindowPosition
        {
            get
            {
                return m_WindowPosition.Value;
            }
            set
            {
                // The new position is stored first and then pushed to an attached view, so the
                // view and the stored value stay equal.
                m_WindowPosition.Value = value;
                if (View != null)
                    View.WindowPosition = WindowPosition;
            }
        }

        /// <summary> Returns the active graph if the table has one
        /// or null otherwise
        /// </summary>
        public VFGraphData Graph
        {
            // Returns null when graphs are disabled or none were added; otherwise returns the
            // graph at ActiveGraphIndex.
            get
            {
                if (!UseGraph || GraphList.Count == 0)
                    return null;
                return (VFGraphData)GraphList[ActiveGraphIndex];
            }
        }

        private int m_ActiveGraphIndex;
        /// <summary>
        /// The setter clamps to the graph count at the time of the call. With 3 graphs, 5 becomes 2
        /// and -1 becomes 0; with no graphs any value becomes 0. Adding graphs later does not move
        /// the index.
        /// </summary>
        public int ActiveGraphIndex
        {
            get
            {
                return m_ActiveGraphIndex;
            }
            set
            {
                if (value < 0)
                    m_ActiveGraphIndex = 0;
                else if (value >= GraphList.Count)
                    m_ActiveGraphIndex = Math.Max(0, GraphList.Count - 1);
                else
                    m_ActiveGraphIndex = value;
            }
        }


        /// <summary>
        /// Reads the "Offline" parameter. A missing parameter counts as "False", and leading
        /// apostrophes are stripped, so "'True" gives true. bool.Parse throws FormatException for
        /// text that is not true or false.
        /// </summary>
        public bool Offline
        {
            get
            {
                string offlineString = (string)ParameterHashTable["Offline"];
                if( offlineString == null ) offlineString = false.ToString();
                string fixedString = offlineString.TrimStart(new char[] {'\''});
                return bool.Parse(fixedString);
            }
        }

        /// <summary>
        /// Missing parameters give an empty string; leading apostrophes are removed as in Offline.
        /// </summary>
        public string SoftwareVersion
        {
            get
            {
                return ((string)ParameterHashTable["Software Version"]??String.Empty).TrimStart(new char[] { '\'' });
            }
        }

        public string CalibrationDataVersion
        {
            get
            {
                return ((string)ParameterHashTable["Calibration Data Version"] ?? string.Empty).TrimStart(new char[] { '\'' });
            }
        }

        /// <summary>
        /// Parsed like Offline: missing means false, leading apostrophes are stripped, and
        /// non-boolean text makes bool.Parse throw.
        /// </summary>
        public bool Compliant
        {
            get
            {
                string compliantString = (string)ParameterHashTable["Compliant"];
                if (compliantString == null) compliantString = false.ToString();
                string fixedString = compliantString.TrimStart(new char[] {'\''});
                return bool.Parse(fixedString);
            }
        }

        public string NonCompliantReasons
        {
            get
            {
                return ((string)ParameterHashTable["Non-compliance reason(s)"] ?? string.Empty).TrimStart(new char[] { '\'' });
            }
        }

        /// <summary>
        /// Appends a name/value pair to the two parameter columns and the lookup table. The check
        /// uses Viewer, not View, so a critical message is logged once any viewer has been
        /// attached.
        /// </summary>
        public void AddParameter(string parameterName, string parameterValue)
        {
            if (Viewer != null)
                Log.Critical("Add Parameter is not allowed after graph/table initialization");
            // Exceptions from adding the name are swallowed, but the value below is still
            // appended, so a failure here leaves the two columns with different lengths, which
            // SetParameter then rejects.
            try
            {
                m_ParameterName.EntryList.Add(parameterName);
            }
            catch (Exception) { }
            m_ParameterValue.EntryList.Add(parameterValue);
            // Remove before Add makes a repeated name overwrite its entry; Hashtable.Add alone
            // would throw for an existing key, and Remove of a missing key does nothing.
            ParameterHashTable.Remove(parameterName);
            ParameterHashTable.Add(parameterName, parameterValue);
        }

        /// <summary>
        /// Overwrites the value of an existing parameter and returns false when none has that name.
        /// The first matching name wins: after AddParameter("A","1") and AddParameter("A","2"),
        /// index 0 is changed while the lookup table holds the new value.
        /// </summary>
        public bool SetParameter(string parameterName, string parameterValue)
        {
            // Indices of names and values must match before a found name index can be used on the
            // value column.
            if (ParameterNameList.Count != m_ParameterValue.EntryList.Count)
            {
                Log.Critical("Number of parameter names does not match the number of parameter values");
                return false;
            }
            int parameterNo = -1;
            for (int i = 0; i < ParameterNameList.Count; i++)
            {
                if (parameterName == (string)ParameterNameList[i])
                {
                    parameterNo = i;
                    break;
                }
            }
            if (parameterNo < 0)
            {
                Log.Critical("No parameter with name \"" + parameterName + "\" found");
                return false;
            }
            m_ParameterValue.EntryList[parameterNo] = parameterValue;
            ParameterHashTable.Remove(parameterName);
            ParameterHashTable.Add(parameterName, parameterValue);
            // Failure to update the view does not fail the call; it only logs one warning, and
            // m_FirstWarning is shared with all entry updates, so at most one such warning per
            // table is logged.
            if (View != null)
            {
                if (!View.SetParameter(parameterName, parameterValue))
                {
                    if (m_FirstWarning)
                    {
                        m_FirstWarning = false;
                        Log.Warning("Could not set parameter in graph table view");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the live entry list of the name column; changes made through it also change what
        /// SetParameter searches.
        /// </summary>
        public ArrayList ParameterNameList
        {
            get
            {
                return m_ParameterName.EntryList;
            }
        }

        /// <summary>
        /// One flag for all view-update warnings of this instance; after the first warning, later
        /// view failures pass silently.
        /// </summary>
        bool m_FirstWarning = true;

        /// <summary>
        /// Refuses graphs when UseGraph is false or the graph is null; otherwise sets the graph's
        /// back-reference to this table before listing and indexing it by name.
        /// </summary>
        public bool AddGraph(VFGraphData graphData)
        {
            if (!UseGraph)
            {
                Log.Critical("This table data does not support graph data");
                return false;
            }

            if (graphData == null)
            {
                Log.Critical("Graph data reference is null");
                return false;
            }

            graphData.TableData = this;

            GraphList.Add(graphData);
            GraphHashTable.Remove(graphData.Name);
            GraphHashTable.Add(graphData.Name, graphData);

            return true;
        }

        /// <summary>
        /// Adds to list and name table; a repeated name replaces the table entry while the list
        /// keeps both.
        /// </summary>
        public bool AddColumnsBunch(VFColumnsBunchData columnsBunchData)
        {
            if (columnsBunchData == null)
            {
                Log.Critical("Columns bunch data reference is null");
                return false;
            }

            ColumnsBunchList.Add(columnsBunchData);
            ColumnsBunchHashTable.Remove(columnsBunchData.Name);
            ColumnsBunchHashTable.Add(columnsBunchData.Name, columnsBunchData);

            return true;
        }

        public bool AddParameterBunch(VFParameterBunchData parameterBunchData)
        {
            if (parameterBunchData == null)
            {
                Log.Critical("Parameter bunch data reference is null");
                return false;
            }

            ParameterBunchList.Add(parameterBunchData);
            ParameterBunchHashTable.Remove(parameterBunchData.Name);
            ParameterBunchHashTable.Add(parameterBunchData.Name, parameterBunchData);

            return true;
        }

        //****************** Add Column *******************************************

        public Int64 AddColumn(VFColumnData column)
        {
            if (View != null)
                Log.Critical("Add column is not allowed after a view has been attached");
            ColumnList.Add(column);
            ColumnHashTable.Remove(column.Name);
            ColumnHashTable.Add(column.Name, column);
            return column.ColumnID;
        }

        //****************** Add Entry to String / Link Column ********************
        public bool AddEntry(string columnName, string entry)
        {
            if (ColumnHashTable[columnName] is VFColumnData column)
            {
                if (!AddEntry(column, entry))
                    return false;
                ColourList.Add(VFColor.NoColor());
                return true;
            }
            Log.Critical("Column with name \"" + columnName + "\" does not exist");
            return false;
        }

        /// <summary>
        /// Like the overload above, but the given colour goes both to the view and to ColourList.
        /// </summary>
        public bool AddEntry(string columnName, string entry, VFColor color)
        {
            if (ColumnHashTable[columnName] is VFColumnData column)
            {
                if (!AddEntry(column, entry, color))
                    return false;
                ColourList.Add(color);
                return true;
            }
            Log.Critical("Column with name \"" + columnName + "\" does not exist");
            return false;
        }

        /// <summary>
        /// ID-based adds do not append to ColourList, unlike the name-based overloads.
        /// </summary>
        public bool AddEntry(Int64 columnID, string entry)
        {
            if (GetObject(columnID) is VFColumnData column)
                return AddEntry(column, entry);
            Log.Critical(string.Format("Column with ID {0} does not exist", columnID));
            return false;
        }

        /// <summary>
        /// Only String and Link columns accept text. The entry is stored before the view is told,
        /// so a view failure leaves the stored data updated and still returns true.
        /// </summary>
        private bool AddEntry(VFColumnData column, string entry)
        {
            if (column.EntryType != ColumnEntryType.String && column.EntryType != ColumnEntryType.Link)
            {
                Log.Critical("Column " + column.Name + " is not a string or link column");
                return false;
            }
            column.EntryList.Add(entry);
            if (View != null)
            {
                if (!View.AddEntry(column.ColumnID, entry))
                {
                    if (m_FirstWarning)
                    {
                        m_FirstWarning = false;
                        Log.Warning("Could not add string entry to graph table view");
                    }
                }
            }
            return true;
        }

        private bool AddEntry(VFColumnData column, string entry, VFColor color)
        {
            if (column.EntryType != ColumnEntryType.String && column.EntryType != ColumnEntryType.Link)
            {
                Log.Critical("Column " + column.Name + " is not a string or link column");
                return false;
            }
            column.EntryList.Add(entry);
            if (View != null)
            {
                if (!View.AddEntry(column.ColumnID, entry, color))
                {
                    if (m_FirstWarning)
                    {
                        m_FirstWarning = false;
                        Log.Warning("Could not add string entry to graph table view");
                    }
                }
            }
            return true;
        }

        //****************** Add Entry to Number Column ***************************

        public bool AddEntry(string columnName, double entry)
        {
            return AddEntry(columnName, new VFValue(entry, UnitType.None, false));
        }

        /// <summary>
        /// On any failure it returns false before the colour is added, so ColourList grows only for
        /// entries that were stored.
        /// </summary>
        public bool AddEntry(string columnName, VFValue entry)
        {
            if (ColumnHashTable[columnName] is VFColumnData column)
            {
                if (!AddEntry(column, entry))
                    return false;
            }
            else
            {
                Log.Critical("Column with name \"" + columnName + "\" does not exist");
                return false;
            }
            ColourList.Add(VFColor.NoColor());
            return true;
        }

        public bool AddEntry(string columnName, VFValue entry, VFColor color)
        {
            if (ColumnHashTable[columnName] is VFColumnData column)
            {
                if (!AddEntry(column, entry, color))
                    return false;
            }
            else
            {
                Log.Critical("Column with name \"" + columnName + "\" does not exist");
                return false;
            }
            ColourList.Add(color);
            return true;
        }

        public bool AddEntry(Int64 columnID, VFValue entry)
        {
            if (GetObject(columnID) is VFColumnData column)
                return AddEntry(column, entry);
            Log.Critical(string.Format("Column with ID {0} does not exist", columnID));
            return false;
        }

        /// <summary>
        /// Only Number columns are accepted. Entries must carry the column's unit or UnitType.None;
        /// e.g. a volts entry into a column with another unit is rejected.
        /// </summary>
        private bool AddEntry(VFColumnData column, VFValue entry)
        {
            if (column.EntryType != ColumnEntryType.Number)
            {
                Log.Critical("Column " + column.Name + " is not a number column");
                return false;
            }
            if (entry.Unit != column.Unit && entry.Unit != UnitType.None)
            {
                Log.Critical("Column unit differs from new entry unit");
                return false;
            }
            // Only the raw value is stored; the unit is implied by the column, while the view
            // receives the full VFValue.
            column.EntryList.Add(entry.Value);
            if (View != null)
            {
                if (!View.AddEntry(column.ColumnID, entry))
                {
                    if (m_FirstWarning)
                    {
                        m_FirstWarning = false;
                        Log.Warning("Could not add number entry to graph table view");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same checks and storage as the overload above, passing the colour on to the view.
        /// </summary>
        private bool AddEntry(VFColumnData column, VFValue entry, VFColor color)
        {
            if (column.EntryType != ColumnEntryType.Number)
            {
                Log.Critical("Column " + column.Name + " is not a number column");
                return false;
            }
            if (entry.Unit != column.Unit && entry.Unit != UnitType.None)
            {
                Log.Critical("Column unit differs from new entry unit");
                return false;
            }
            column.EntryList.Add(entry.Value);
            if (View != null)
            {
                if (!View.AddEntry(column.ColumnID, entry, color))
                {
                    if (m_FirstWarning)
                    {
                        m_FirstWarning = false;
                        Log.Warning("Could not add number entry to graph table view");
                    }
                }
            }
            return true;
        }

        //****************Set Entry in String / Link Column **********************
        public bool SetEntry(string columnName, int rowNumber, string entry)
        {
            if (ColumnHashTable[columnName] is VFColumnData column)
                return SetEntry(column, rowNumber, entry);
            Log.Critical("Column with name \"" + columnName + "\" does not exist");
            return false;
        }

        public bool SetEntry(Int64 columnID, int rowNumber, string entry)
        {
            if (GetObject(columnID) is VFColumnData column)
                return SetEntry(column, rowNumber, entry);
            Log.Critical(string.Format("Column with ID {0} does not exist", columnID));
            return false;
        }

        /// <summary>
        /// The type and row checks run before any change, so a rejected call leaves the column
        /// untouched; the view is updated after the stored value.
        /// </summary>
        private bool SetEntry(VFColumnData column, int rowNumber, string entry)
        {
            if (column.EntryType != ColumnEntryType.String && column.EntryType != ColumnEntryType.Link)
            {
                Log.Critical("Column " + column.Name + " is not a string or link column");
                return false;
            }
            if (rowNumber < 0 || rowNumber >= column.EntryList.Count)
            {
                Log.Critical(string.Format("Row {0} does not exist in the string column {1}", rowNumber, column.Name));
                return false;
            }
            column.EntryList[rowNumber] = entry;
            if (View != null)
            {
                if (!View.SetEntry(column.ColumnID, rowNumber, entry))
                {
                    if (m_FirstWarning)
                    {
                        m_FirstWarning = false;
                        Log.Warning("Could not overwrite string entry in graph table view");
                    }
                }
            }
            return true;
        }
        //****************Set Entry in Number Column ******************************
        public bool SetEntry(string columnName, int rowNumber, VFValue entry)
        {
            if (ColumnHashTable[columnName] is VFColumnData column)
                return SetEntry(column, rowNumber, entry);
            Log.Critical("Column with name \"" + columnName + "\" does not exist");
            return false;
        }

        public bool SetEntry(Int64 columnID, int rowNumber, VFValue entry)
        {
            if (GetObject(columnID) is VFColumnData column)
                return SetEntry(column, rowNumber, entry);
            Log.Critical(string.Format("Column with ID {0} does not exist", columnID));
            return false;
        }

        /// <summary>
        /// Number overwrite. The unit is not checked here, unlike AddEntry, and only the value part
        /// of the entry is stored.
        /// </summary>
        private bool SetEntry(VFColumnData column, int rowNumber, VFValue entry)
        {
            if (column.EntryType != ColumnEntryType.Number)
            {
                Log.Critical("Column " + column.Name + " is not a number column");
                return false;
            }
            if (rowNumber < 0 || rowNumber >= column.EntryList.Count)
            {
                Log.Critical(string.Format("Row {0} does not exist in the number column {1}", rowNumber, column.Name));
                return false;
            }
            column.EntryList[rowNumber] = entry?.Value;
            if (View != null)
            {
                if (!View.SetEntry(column.ColumnID, rowNumber, entry))
                {
                    if (m_FirstWarning)
                    {
                        m_FirstWarning = false;
                        Log.Warning("Could not overwrite number entry in graph table view");
                    }
                }
            }
            return true;
        }
        //****************Get String Entry ***************************************
        public bool GetEntry(string columnName, int rowNumber, out string entry)
        {
            entry = "";
            if (ColumnHashTable[columnName] is VFColumnData column)
                return GetEntry(column, rowNumber, out entry);
            Log.Critical("Column with name \"" + columnName + "\" does not exist");
            return false;
        }

        public bool GetEntry(Int64 columnID, int rowNumber, out string entry)
        {
            entry = "";
            if (GetObject(columnID) is VFColumnData column)
                return GetEntry(column, rowNumber, out entry);
            Log.Critical(string.Format("Column with ID {0} does not exist", columnID));
            return false;
        }

        /// <summary>
        /// Reads the stored text of a String or Link column row, with the same type and range
        /// checks as SetEntry.
        /// </summary>
        private bool GetEntry(VFColumnData column, int rowNumber, out string entry)
        {
            entry = "";
            if (column.EntryType != ColumnEntryType.String && column.EntryType != ColumnEntryType.Link)
            {
                Log.Critical("Column " + column.Name + " is not a string or link column");
                return false;
            }
            if (rowNumber < 0 || rowNumber >= column.EntryList.Count)
            {
                Log.Critical(string.Format("Row {0} does not exist in the string column {1}", rowNumber, column.Name));
                return false;
            }
            entry = (string)column.EntryList[rowNumber];
            return true;
        }
        //****************Get Number Entry ***************************************
        public bool GetEntry(string columnName, int rowNumber, out VFValue entry)
        {
            entry = null;
            if (ColumnHashTable[columnName] is VFColumnData column)
                return GetEntry(column, rowNumber, out entry);
            Log.Critical("Column with name \"" + columnName + "\" does not exist");
            return false;
        }

        public bool GetEntry(Int64 columnID, int rowNumber, out VFValue entry)
        {
            entry = null;
            if (GetObject(columnID) is VFColumnData column)
                return GetEntry(column, rowNumber, out entry);
            Log.Critical(string.Format("Column with ID {0} does not exist", columnID));
            return false;
        }

        /// <summary>
        /// The column stores only raw doubles, so a new VFValue is built around the stored value
        /// with the column's unit.
        /// </summary>
        private bool GetEntry(VFColumnData column, int rowNumber, out VFValue entry)
        {
            entry = null;
            if (column.EntryType != ColumnEntryType.Number)
            {
                Log.Critical("Column " + column.Name + " is not a number column");
                return false;
            }
            if (rowNumber < 0 || rowNumber >= column.EntryList.Count)
            {
                Log.Critical(string.Format("Row {0} does not exist in the number column {1}", rowNumber, column.Name));
                return false;
            }
            entry = new VFValue((double)column.EntryList[rowNumber], column.Unit, false);
            return true;
        }

        /// <summary>
        /// Stores the viewer and, when it is not null, creates and initializes a view of this
        /// table. Viewer and View are assigned before the checks, so on a false return they keep
        /// the new viewer and whatever view was created. A null viewer clears View and returns
        /// true.
        /// </summary>
        public bool AttachViewer(IVFGraphTableViewer viewer, bool exportColumnData, out IVFGraphTableView view)
        {
            Viewer = viewer;
            view = null;
            if (Viewer != null)
            {
                View = Viewer.CreateView();
                if (View == null)
                {
                    Log.Critical("Could not create empty graph table view");
                    return false;
                }

                // Init receives the whole table and the export flag. Later AddEntry, SetEntry,
                // SetParameter and WindowPosition calls are pushed to the same view.
                if (!View.Init(this, exportColumnData))
                {
                    Log.Critical("Could not initialize graph table view");
                    return false;
                }
                view = View;
            }
            else
            {
                View = null;
                return true;
            }
            return true;
        }

        /// <summary>
        /// Builds an extra view of this table without attaching it: View and Viewer stay unchanged,
        /// and column data export is always requested. A null viewer gives a null view and true.
        /// </summary>
        public bool CreateView(IVFGraphTableViewer viewer, out IVFGraphTableView view)
        {
            if (viewer != null)
            {
                view = viewer.CreateView();

                if (view == null)
                {
                    Log.Critical("Could not create empty graph table view");
                    return false;
                }

                if (!view.Init(this, true))
                {
                    Log.Critical("Could not initialize graph table view");
                    return false;
                }
                return true;
            }
            view = null;
            return true;
        }

        /// <summary>
        /// Clearing both references stops all later updates from being forwarded and allows titles,
        /// columns and parameters to be set again without critical messages.
        /// </summary>
        public bool DetachViewer()
        {
            Viewer = null;
            View = null;
            return true;
        }

        public IVFGraphTableView View { get; set; }
        public IVFGraphTableViewer Viewer { get; set; }

        /// <summary>
        /// The lists are emptied before the base load; the hash tables are rebuilt only when it
        /// succeeds, so after a failed load they may still hold entries of the former content.
        /// </summary>
        public override bool FromDataTable(DataTable dataTable, ref int index)
        {
            ColumnList.Clear();
            ColumnsBunchList.Clear();
            ParameterBunchList.Clear();
            GraphList.Clear();
            ColourList.Clear();

            if (base.FromDataTable(dataTable, ref index))
            {
                UpdateHashTables();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same order as FromDataTable: empty the lists, let the base read, then rebuild the
        /// lookups on success.
        /// </summary>
        public override bool FromBinaryReader(BinaryReader binaryReader, out Int64 loadedID)
        {
            ColumnList.Clear();
            ColumnsBunchList.Clear();
            ParameterBunchList.Clear();
            GraphList.Clear();
            ColourList.Clear();

            if (base.FromBinaryReader(binaryReader, out loadedID))
            {
                UpdateHashTables();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds each name table from its list. With duplicate names the later item wins,
        /// matching the Remove-then-Add rule of the Add methods.
        /// </summary>
        private void UpdateHashTables()
        {
            ColourHashTable.Clear();
            foreach (VFColor colour in ColourList)
            {
                ColourHashTable.Remove(colour.Name);
                ColourHashTable.Add(colour.Name, colour);
            }

            ColumnHashTable.Clear();
            foreach (VFColumnData column in ColumnList)
            {
                ColumnHashTable.Remove(column.Name);
                ColumnHashTable.Add(column.Name, column);
            }

            ColumnsBunchHashTable.Clear();
            foreach (VFColumnsBunchData columnsBunchData in ColumnsBunchList)
            {
                ColumnsBunchHashTable.Remove(columnsBunchData.Name);
                ColumnsBunchHashTable.Add(columnsBunchData.Name, columnsBunchData);
            }

            ParameterBunchHashTable.Clear();
            foreach (VFParameterBunchData parameterBunchData in ParameterBunchList)
            {
                ParameterBunchHashTable.Remove(parameterBunchData.Name);
                ParameterBunchHashTable.Add(parameterBunchData.Name, parameterBunchData);
            }

            GraphHashTable.Clear();
            foreach (VFGraphData graphData in GraphList)
            {
                GraphHashTable.Remove(graphData.Name);
                GraphHashTable.Add(graphData.Name, graphData);
            }

            ParameterHashTable.Clear();
            // Pairs names and values by index up to the shorter column: 5 names and 4 values give
            // 4 parameters, and the fifth name is skipped.
            int i = Math.Min(ParameterNameList.Count, m_ParameterValue.EntryList.Count);
            for (int j = 0; j < i; j++)
            {
                string parameterName = (string)ParameterNameList[j];
                string parameterValue = (string)m_ParameterValue.EntryList[j];
                ParameterHashTable.Remove(parameterName);
                ParameterHashTable.Add(parameterName, parameterValue);
            }
        }

        /// <summary>
        /// Static factories assigned to the lists' CreateItem in the constructor; each returns a
        /// new empty item of its list's type with the given name.
        /// </summary>
        private static VFObject CreateColumn(string name)
        {
            return new VFColumnData(name);
        }

        private static VFObject CreateColumnsBunch(string name)
        {
            return new VFColumnsBunchData(name);
        }

        private static VFObject CreateParameterBunch(string name)
        {
            return new VFParameterBunchData(name);
        }

        private static VFObject CreateGraph(string name)
        {
            return new VFGraphData(name);
        }

        /// <summary>
        /// Sum of the heights of all added images, e.g. images 100 and 250 pixels high give 350.
        /// </summary>
        public int ImageHeight { get; private set; }

        /// <summary>
        /// Loads the image, adds its height, re-encodes it as PNG into a byte buffer, and records
        /// the path last. If loading or encoding throws, the path is not recorded.
        /// </summary>
        public void AddImageFromFile(string filePath)
        {
            using (Bitmap image = new Bitmap(filePath))
            {
                ImageHeight += image.Height;
                using (MemoryStream stream = new MemoryStream())
                {
                    image.Save(stream, ImageFormat.Png);
                    ImageBuffers.Add(stream.ToArray());
                }
            }

            ImageFilePaths.Add(filePath);
        }

        /// <summary>
        /// The base copy runs first; then the copy gets new image lists holding the same byte
        /// arrays and path strings, plus the total height. A target of another type throws, after
        /// the base copy has already run.
        /// </summary>
        public override void CopyTo(VFObject obj)
        {
            base.CopyTo(obj);
            if (obj is VFTableData data)
            {
                data.ImageFilePaths = new List<string>(ImageFilePaths);
                data.ImageBuffers = new List<byte[]>(ImageBuffers);
                data.ImageHeight = ImageHeight;
            }
            else
            {
                throw new Exception("Object handed into VFTableData.CopyTo() is no instance of VFTableData");
            }
        }
    }
}
