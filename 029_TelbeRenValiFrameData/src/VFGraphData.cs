/*
 * Models a graph with an x-axis, a y1-axis, an optional y2-axis and two plot lists, all kept as
 * child lists of a property owner so they load and save with it. Name-keyed hashtables mirror the
 * axis and plot lists for fast lookup. The Set and Add methods update them one entry at a time,
 * while a load sets a flag so the next table or axis access rebuilds them and the cached axis
 * fields from the lists. Data points are added by plot name or ID, stored in the plot first and
 * then passed on to the view of the linked VFTableData, if any. Axes and plots should be set up,
 * with matching units, before a view is attached.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using TelbeRen.ValiFrame.Base;
using System.Data;

namespace TelbeRen.ValiFrame.Data
{
    public class VFGraphData : VFPropertyOwner, IVFGraphData
    {
        #region Construktion and destruction
        /// <summary>
        /// Registers the factories the lists use to create items by name. It then adds the three
        /// lists and the table reference as children. The three axis fields are still null here, so
        /// the axis list gets three empty slots at indices 0, 1 and 2, which SetXAxis, SetY1Axis
        /// and AddY2Axis later fill by index.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public VFGraphData(string name)
            : base(name)
        {
            AxisList.CreateItem = CreateAxis;
            Y1PlotList.CreateItem = CreatePlot;
            Y2PlotList.CreateItem = CreatePlot;
            Add(AxisList);
            Add(Y1PlotList);
            Add(Y2PlotList);
            Add(m_TableData);
            AxisList.Add(m_XAxis);
            AxisList.Add(m_y1Axis);
            AxisList.Add(m_Y2Axis);
        }
        #endregion

        #region Members
        public VFObjectList Y1PlotList { get; } = new VFObjectList("Y1 Plot List");
        /// <summary>
        /// Maps plot name to plot for Y1PlotList. When names repeat, the last plot added under a
        /// name is the one found.
        /// </summary>
        private readonly Hashtable m_y1PlotHashTable = new Hashtable();

        public VFObjectList Y2PlotList { get; } = new VFObjectList("Y2 Plot List");
        private readonly Hashtable m_y2PlotHashTable = new Hashtable();

        public VFObjectList AxisList { get; } = new VFObjectList("Axis List");
        /// <summary>
        /// Maps axis name to axis for the axes in slots 0 to 2 of AxisList.
        /// </summary>
        private readonly Hashtable m_AxisHashTable = new Hashtable();

        /// <summary>
        /// Child reference to the parent VFTableData. It stays null until TableData is set, and
        /// View is derived from it.
        /// </summary>
        private readonly VFReference m_TableData = new VFReference("Table Data Reference", null);

        /// <summary>
        /// Cached axis fields, kept in step with AxisList slots 0, 1 and 2, and reassigned from the
        /// list by UpdateHashTables after a load.
        /// </summary>
        VFAxisData m_XAxis = null;
        VFAxisData m_y1Axis = null;
        VFAxisData m_Y2Axis = null;

        /// <summary>
        /// Set after a load so the hashtables and cached axes are rebuilt on the next access to a
        /// hashtable or axis property, instead of inside the load itself.
        /// </summary>
        bool m_ForceHashTablesUpdate = false;
        public Hashtable Y1PlotHashTable
        {
            get
            {
                if (m_ForceHashTablesUpdate) UpdateHashTables();
                return m_y1PlotHashTable;
            }
        }
        public Hashtable Y2PlotHashTable
        {
            get
            {
                if (m_ForceHashTablesUpdate) UpdateHashTables();
                return m_y2PlotHashTable;
            }
        }
        public Hashtable AxisHashTable
        {
            get
            {
                if (m_ForceHashTablesUpdate) UpdateHashTables();
                return m_AxisHashTable;
            }
        }
        /// <summary>
        /// Shared by every add method and SetX, so at most one view warning is logged per graph
        /// instance, whatever kind of value failed.
        /// </summary>
        bool m_FirstWarning = true;
        #endregion

        #region Public methods
        public long SetXAxis(VFAxisData xAxis)
        {
            // Problems are reported through Log.Critical. The steps below still run here whether
            // or not the checks log anything.
            if (View != null)
                Log.Critical("Set x-axis is not allowed after a view has been attached");
            foreach (VFPlotData plot in Y1PlotList)
                if (plot.XUnit != xAxis.Unit)
                    Log.Critical("Unit mismatch between new x-axis and one of the attached plots");
            foreach (VFPlotData plot in Y2PlotList)
                if (plot.XUnit != xAxis.Unit)
                    Log.Critical("Unit mismatch between new x-axis and one of the attached plots");

            // The old x-axis is removed by name only if the table entry is still that exact
            // object. This keeps an entry that another axis with the same name has taken over.
            if (m_XAxis != null && ReferenceEquals(AxisHashTable[m_XAxis.Name], m_XAxis))
                AxisHashTable.Remove(m_XAxis.Name);
            m_XAxis = xAxis;

            AxisList[0] = m_XAxis;
            // Hashtable.Add throws on a duplicate key, so any entry under the new name is removed
            // first. The new axis therefore wins the name even if the y1 or y2 axis shares it.
            AxisHashTable.Remove(m_XAxis.Name);
            AxisHashTable.Add(m_XAxis.Name, m_XAxis);

            return m_XAxis.AxisId;
        }

        public long SetY1Axis(VFAxisData y1Axis)
        {
            if (View != null)
                Log.Critical("Set y1-axis is not allowed after a view has been attached");
            foreach (VFPlotData plot in Y1PlotList)
                if (plot.YUnit != y1Axis.Unit)
                    Log.Critical("Unit mismatch between new y1-axis and one of the attached plots");

            // Same replace-in-place steps as SetXAxis, applied to slot 1 of AxisList.
            if (m_y1Axis != null && ReferenceEquals(AxisHashTable[m_y1Axis.Name], m_y1Axis))
                AxisHashTable.Remove(m_y1Axis.Name);
            m_y1Axis = y1Axis;

            AxisList[1] = m_y1Axis;
            AxisHashTable.Remove(m_y1Axis.Name);
            AxisHashTable.Add(m_y1Axis.Name, m_y1Axis);

            return m_y1Axis.AxisId;
        }

        public long AddY2Axis(VFAxisData y2Axis)
        {
            if (View != null)
                Log.Critical("Add y2-axis is not allowed after a view has been attached");
            foreach (VFPlotData plot in Y2PlotList)
                if (plot.YUnit != y2Axis.Unit)
                    Log.Critical("Unit mismatch between new y2-axis and one of the attached plots");

            // Same replace-in-place steps as SetXAxis, applied to slot 2. Calling this again
            // replaces the y2-axis rather than adding a second one.
            if (m_Y2Axis != null && ReferenceEquals(AxisHashTable[m_Y2Axis.Name], m_Y2Axis))
                AxisHashTable.Remove(m_Y2Axis.Name);
            m_Y2Axis = y2Axis;

            AxisList[2] = m_Y2Axis;
            AxisHashTable.Remove(m_Y2Axis.Name);
            AxisHashTable.Add(m_Y2Axis.Name, m_Y2Axis);

            return m_Y2Axis.AxisId;
        }

        public VFAxisData XAxis 
        { 
            get 
            { 
                // Reading an axis can trigger the lazy rebuild, which reassigns the cached field
                // from AxisList before it is returned.
                if (m_ForceHashTablesUpdate) UpdateHashTables();
                return m_XAxis; 
            } 
        }

        public VFAxisData Y1Axis
        { 
            get 
            { 
                if (m_ForceHashTablesUpdate) UpdateHashTables();
                return m_y1Axis; 
            } 
        }

        public VFAxisData Y2Axis
        { 
            get 
            { 
                if (m_ForceHashTablesUpdate) UpdateHashTables();
                return m_Y2Axis; 
            } 
        }

        public long AddPlotOnY1Axis(VFPlotData plot)
        {
            if (View != null)
                Log.Critical("Add plot \"" + plot.Name + "\" on y1-axis is not allowed after a view has been attached");
            // XAxis and Y1Axis are read through their properties, so an axis must be set before
            // plots are added.
            if (plot.XUnit != XAxis.Unit)
                Log.Critical("Unit mismatch between new plot \"" + plot.Name + "\" x-unit and x-axis unit");
            if (plot.YUnit != Y1Axis.Unit)
                Log.Critical("Unit mismatch between new plot \"" + plot.Name + "\" y-unit and y1-axis unit");

            // The plot is always appended to the list. The Remove and Add pair below means that if
            // an earlier plot had the same name, both stay in the list but only this newer one is
            // found by name.
            Y1PlotList.Add(plot);

            Y1PlotHashTable.Remove(plot.Name);
            Y1PlotHashTable.Add(plot.Name, plot);

            return plot.PlotID;
        }

        public long AddPlotOnY2Axis(VFPlotData plot)
        {
            if (View != null)
                Log.Critical("Add plot on y2-axis is not allowed after a view has been attached");
            if (plot.XUnit != XAxis.Unit)
                Log.Critical("Unit mismatch between new plot x-unit and x-axis unit");
            if (plot.YUnit != Y2Axis.Unit)
                Log.Critical("Unit mismatch between new plot y-unit and y2-axis unit");

            // Same as AddPlotOnY1Axis, but checked against the y2-axis unit and stored in the y2
            // list and table.
            Y2PlotList.Add(plot);

            Y2PlotHashTable.Remove(plot.Name);
            Y2PlotHashTable.Add(plot.Name, plot);

            return plot.PlotID;
        }

        public long GraphID
        {
            get
            {
                // Taken from the base object's runtime ID, so it identifies this instance only
                // during the current run.
                return UniqueRuntimeID;
            }
        }

        /// <summary>
        /// The name is looked up in both plot tables. A name used in both gets the value added to
        /// both plots. Example: "P" on y1 and y2 gives two AddY calls. If the y1 call fails, false
        /// is returned and the y2 plot is not touched.
        /// </summary>
        public bool AddY(string plotName, VFValue y)
        {
            bool foundPlot = false;
            VFPlotData plot = Y1PlotHashTable[plotName] as VFPlotData;
            if (plot != null)
            {
                if (!AddY(plot, y))
                    return false;
                foundPlot = true;
            }
            plot = Y2PlotHashTable[plotName] as VFPlotData;
            if (plot != null)
            {
                if (!AddY(plot, y))
                    return false;
                foundPlot = true;
            }
            if (!foundPlot)
            {
                Log.Critical("Plot with name " + plotName + " does not exists");
                return false;
            }
            return true;
        }

        public bool AddY(long plotID, VFValue y)
        {
            // The plot is resolved through the global VFObject.GetObject lookup by ID, not through
            // this graph's tables.
            VFPlotData plot = VFObject.GetObject(plotID) as VFPlotData;
            if (plot == null)
            {
                Log.Critical(string.Format("Plot with ID {0} does not exists", plotID));
                return false;
            }
            if (!AddY(plot, y))
                return false;
            return true;
        }

        /// <summary>
        /// Shared by both public AddY overloads. The plot must accept the value, or false is
        /// returned. A failure in the view only logs one warning and still returns true, so the
        /// plot data is treated as authoritative.
        /// </summary>
        private bool AddY(VFPlotData plot, VFValue y)
        {
            if (!plot.AddY(y))
            {
                Log.Critical("Could not add value to plot");
                return false;
            }
            if (View != null)
            {
                if (!View.AddY(plot.PlotID, y))
                {
                    if (m_FirstWarning)
                    {
                        m_FirstWarning = false;
                        Log.Warning("Could not add y value to graph table view");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same name resolution as AddY(string, VFValue), with an uncertain y value.
        /// </summary>
        public bool AddYdY(string plotName, VFUncertainValue y)
        {
            bool foundPlot = false;
            VFPlotData plot = Y1PlotHashTable[plotName] as VFPlotData;
            if (plot != null)
            {
                if (!AddYdY(plot, y))
                    return false;
                foundPlot = true;
            }
            plot = Y2PlotHashTable[plotName] as VFPlotData;
            if (plot != null)
            {
                if (!AddYdY(plot, y))
                    return false;
                foundPlot = true;
            }
            if (!foundPlot)
            {
                Log.Critical("Plot with name " + plotName + " does not exists");
                return false;
            }
            return true;
        }

        public bool AddYdY(long plotID, VFUncertainValue y)
        {
            // Same ID resolution as AddY(long, VFValue).
            VFPlotData plot = VFObject.GetObject(plotID) as VFPlotData;
            if (plot == null)
            {
                Log.Critical(string.Format("Plot with ID {0} does not exists", plotID));
                return false;
            }
            if (!AddYdY(plot, y))
                return false;
            return true;
        }

        /// <summary>
        /// Same plot-first, view-second order as the private AddY, with an uncertain y value.
        /// </summary>
        private bool AddYdY(VFPlotData plot, VFUncertainValue y)
        {
            if (!plot.AddYdY(y))
            {
                Log.Critical("Could not add value to plot");
                return false;
            }
            if (View != null)
            {
                if (!View.AddYdY(plot.PlotID, y))
                {
                    if (m_FirstWarning)
                    {
                        m_FirstWarning = false;
                        Log.Warning("Could not add uncertain y value to graph table view");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same name resolution as AddY(string, VFValue), passing an explicit x with each y.
        /// </summary>
        public bool AddXY(string plotName, VFValue x, VFValue y)
        {
            bool foundPlot = false;
            VFPlotData plot = Y1PlotHashTable[plotName] as VFPlotData;
            if (plot != null)
            {
                if (!AddXY(plot, x, y))
                    return false;
                foundPlot = true;
            }
            plot = Y2PlotHashTable[plotName] as VFPlotData;
            if (plot != null)
            {
                if (!AddXY(plot, x, y))
                    return false;
                foundPlot = true;
            }
            if (!foundPlot)
            {
                Log.Critical("Plot with name " + plotName + " does not exists");
                return false;
            }
            return true;
        }

        public bool AddXY(long plotID, VFValue x, VFValue y)
        {
            // Same ID resolution as AddY(long, VFValue).
            VFPlotData plot = VFObject.GetObject(plotID) as VFPlotData;
            if (plot == null)
            {
                Log.Critical(string.Format("Plot with ID {0} does not exists", plotID));
                return false;
            }
            if (!AddXY(plot, x, y))
                return false;
            return true;
        }

        /// <summary>
        /// Same plot-first, view-second order as the private AddY, for an (x, y) pair.
        /// </summary>
        private bool AddXY(VFPlotData plot, VFValue x, VFValue y)
        {
            if (!plot.AddXY(x, y))
            {
                Log.Critical("Could not add value to plot");
                return false;
            }
            if (View != null)
            {
                if (!View.AddXY(plot.PlotID, x, y))
                {
                    if (m_FirstWarning)
                    {
                        m_FirstWarning = false;
                        Log.Warning("Could not add (x,y)-value to graph table view");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same name resolution as AddY(string, VFValue), with an explicit x and an uncertain y.
        /// </summary>
        public bool AddXYdY(string plotName, VFValue x, VFUncertainValue y)
        {
            bool foundPlot = false;
            VFPlotData plot = Y1PlotHashTable[plotName] as VFPlotData;
            if (plot != null)
            {
                if (!AddXYdY(plot, x, y))
                    return false;
                foundPlot = true;
            }
            plot = Y2PlotHashTable[plotName] as VFPlotData;
            if (plot != null)
            {
                if (!AddXYdY(plot, x, y))
                    return false;
                foundPlot = true;
            }
            if (!foundPlot)
            {
                Log.Critical("Plot with name " + plotName + " does not exists");
                return false;
            }
            return true;
        }

        public bool AddXYdY(long plotID, VFValue x, VFUncertainValue y)
        {
            // Same ID resolution as AddY(long, VFValue).
            VFPlotData plot = VFObject.GetObject(plotID) as VFPlotData;
            if (plot == null)
            {
                Log.Critical(string.Format("Plot with ID {0} does not exists", plotID));
                return false;
            }
            if (!AddXYdY(plot, x, y))
                return false;
            return true;
        }

        /// <summary>
        /// Same plot-first, view-second order as the private AddY, for an x paired with an
        /// uncertain y.
        /// </summary>
        private bool AddXYdY(VFPlotData plot, VFValue x, VFUncertainValue y)
        {
            if (!plot.AddXYdY(x, y))
            {
                Log.Critical("Could not add value to plot");
                return false;
            }
            if (View != null)
            {
                if (!View.AddXYdY(plot.PlotID, x, y))
                {
                    if (m_FirstWarning)
                    {
                        m_FirstWarning = false;
                        Log.Warning("Could not add (x,uncertain y)-value to graph table view");
                    }
                }
            }
            return true;
        }

        public bool SetX(VFValue x)
        {
            // Only the plot at index 0 of Y1PlotList gets SetX. The y2 plots are never called
            // here.
            if (Y1PlotList[0] == null)
            {
                Log.Critical("No y1 plot found for which the x value can be set");
                return false;
            }
            if (!((VFPlotData)Y1PlotList[0]).SetX(x))
            {
                Log.Critical("Could not set x value for all plots");
                return false;
            }
            if (View != null)
            {
                // A view failure is logged once through m_FirstWarning and does not change the
                // true result.
                if (!View.SetX(x))
                {
                    if (m_FirstWarning)
                    {
                        m_FirstWarning = false;
                        Log.Warning("Could not set x value for all plots in graph table view");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Property containing a reference to a IVFGraphTableView if the graph is linked as a reference ona a parent VFTableData
        /// </summary>
        public IVFGraphTableView View
        {
            get
            {
                // Without a linked table there is no view. Every "not allowed after a view has
                // been attached" check passes until TableData is set on a table that has a view.
                if (TableData != null)
                    return TableData.View;
                return null;
            }
        }
        #endregion

        #region VFObject overrides
        /// <summary>
        /// Loads the object, based on the provided data. Previous content och object or its children
        /// is removed.
        /// </summary>
        /// <param name="dataTable">Data to load object from</param>
        /// <param name="index">Index indicating next available column</param>
        /// <returns>True if the object could be loaded, otherwise false</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public override bool FromDataTable(DataTable dataTable, ref int index)
        {
            // Clearing also drops the three reserved axis slots. After the base load,
            // UpdateHashTables expects at least two axes in the list and treats a third as the
            // y2-axis.
            AxisList.Clear();
            Y1PlotList.Clear();
            Y2PlotList.Clear();

            if (!base.FromDataTable(dataTable, ref index))
                return false;

            // The base load refills the lists through the CreateAxis and CreatePlot factories. The
            // caches are not rebuilt here but on the next hashtable or axis property access.
            m_ForceHashTablesUpdate = true;
            return true;
        }

        /// <summary>
        /// Loads the object, based on the provided data. Previous content och object or its children
        /// is removed.
        /// </summary>
        /// <param name="binaryReader">Data to load object from</param>
        /// <param name="loadedID">Returns the ID read from the file</param>
        /// <returns>True if the object could be loaded, otherwise false</returns>
        public override bool FromBinaryReader(BinaryReader binaryReader, out long loadedID)
        {
            // Same clear, load, then flag order as FromDataTable, for binary input.
            AxisList.Clear();
            Y1PlotList.Clear();
            Y2PlotList.Clear();

            if (!base.FromBinaryReader(binaryReader, out loadedID))
                return false;

            m_ForceHashTablesUpdate = true;
            return true;
        }

        /// <summary>
        /// Rebuilds all three name tables and the cached axis fields from the lists. Slots 0 and 1
        /// are cast to VFAxisData without a count check. Slot 2 becomes the y2-axis only if the
        /// list has more than two entries; otherwise the y2-axis is cleared to null. The flag is
        /// reset last, because the property getters it is reached through check the flag before
        /// each call.
        /// </summary>
        private void UpdateHashTables()
        {
            m_AxisHashTable.Clear();
            m_XAxis = (VFAxisData)AxisList[0];
            m_AxisHashTable.Add(m_XAxis.Name, m_XAxis);
            m_y1Axis = (VFAxisData)AxisList[1];
            m_AxisHashTable.Add(m_y1Axis.Name, m_y1Axis);
            if (AxisList.Count > 2)
            {
                m_Y2Axis = (VFAxisData)AxisList[2];
                m_AxisHashTable.Add(m_Y2Axis.Name, m_Y2Axis);
            }
            else
            {
                m_Y2Axis = null;
            }

            m_y1PlotHashTable.Clear();
            foreach (VFPlotData plot in Y1PlotList)
            {
                // Removing before Add lets a repeated plot name keep its last list entry instead
                // of throwing.
                m_y1PlotHashTable.Remove(plot.Name);
                m_y1PlotHashTable.Add(plot.Name, plot);
            }

            m_y2PlotHashTable.Clear();
            foreach (VFPlotData plot in Y2PlotList)
            {
                m_y2PlotHashTable.Remove(plot.Name);
                m_y2PlotHashTable.Add(plot.Name, plot);
            }

            m_ForceHashTablesUpdate = false;
        }

        /// <summary>
        /// Property containing the table data where a reference to graph is linked as a reference
        /// </summary>
        /// <remarks>Can be null if the graph is not linked as a reference ona a parent VFTableData</remarks>
        public VFTableData TableData
        {
            // The as cast returns null both when no table is linked and when the reference holds a
            // non-VFTableData object.
            get { return m_TableData.Value as VFTableData; }
            set { m_TableData.Value = value; }
        }
        #endregion

        private VFObject CreatePlot(string name)
        {
            // Factory handed to both plot lists so a load can create plots by name before their
            // contents are read.
            return new VFPlotData(name);
        }

        private VFObject CreateAxis(string name)
        {
            // Axes created during a load start with UnitType.NotDefined. Their real unit comes
            // from the loaded data.
            return new VFAxisData(name, UnitType.NotDefined);
        }

        public long GraphTypeID
        {
            get
            {
                // Packs the axis unit values into one number: x in bits 0 to 7, y1 in bits 8 to 15
                // and y2 in bits 16 to 23. Example: x unit value 3 and y1 value 5 give 3 + 1280 =
                // 1283. A y2 value of 2 adds 131072, giving 132355. The fields stay distinct only
                // while each unit value is below 256.
                long res = 0;

                // res is bit encoded 000....Y2Axis|Y1Axis|XAxis
                res += XAxis.Unit.Value;

                // Y1Axis shifted by 8 bits
                res += ((long)Y1Axis.Unit.Value << 8);

                // Y2Axis shifted by 16 bits
                if (Y2Axis != null)
                {
                    // Without a y2-axis, bits 16 and up stay zero, so a graph with no y2-axis gets
                    // the same ID as one whose y2 unit value is 0.
                    res += ((long)Y2Axis.Unit.Value << 16);
                }

                return res;
            }

        }


    }
}
