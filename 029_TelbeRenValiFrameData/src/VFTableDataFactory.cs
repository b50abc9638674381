/*
 * Builds a VFTableData object (columns, column bunches, parameters and graphs) from the settings
 * of a VFGraphTable and stores it on that table's TableData property. CreateTableData is the only
 * public entry point. It creates the Main and Essential bunches and an optional result column,
 * then runs the graph builders, the further-column merge and the parameter copy in that order, so
 * table columns appear in that sequence. The graph builders first validate and normalise the axes,
 * then add measured and spec plots to a Main graph, and finally sort its plots by name into
 * Essential, Plots and Specs graphs. Essential-graph visibility passes from the y1 plot pass to
 * that split through an instance field, so calls on one factory instance share that state.
 */
using System;
using System.Collections;
using System.Drawing;

using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Data
{
    /// <summary>
    /// Holds no state apart from the visibility table. The constructor does nothing, and each y1
    /// plot pass replaces that table, so one instance can build successive tables one after
    /// another.
    /// </summary>
    public class VFTableDataFactory : VFObject
    {
        /// <summary>
        /// Key for the full column bunch, parameter bunch and graph; every helper indexes the bunch
        /// hashtables with this string.
        /// </summary>
        private readonly static string m_mainStr = "Main";
        /// <summary>
        /// Key for the reduced bunch and graph. Columns land here only when flagged visible, or
        /// when they belong to customer spec plots.
        /// </summary>
        private readonly static string m_essentialStr = "Essential";
        /// <summary>
        /// Name of the graph that receives the Main graph plots whose names contain neither "Min
        /// Spec" nor "Max Spec".
        /// </summary>
        private readonly static string m_plotsStr = "Plots";
        /// <summary>
        /// Name of the graph that receives the remaining Main graph plots, which is every internal
        /// and customer spec plot.
        /// </summary>
        private readonly static string m_specsStr = "Specs";

        /// <summary>
        /// Maps each y1 plot name to its essential-graph flag. It is created afresh in the y1 pass
        /// of AddYPlots or AddXYPlots and read when AddGraphs builds the Essential graph, so that
        /// pass must run first; names not in it count as visible.
        /// </summary>
        private Hashtable m_plotVisibleInEssentialGraphTable;

        public VFTableDataFactory()
        {
        }

        /// <summary>
        /// Returns false on a null argument or on any failing step, and then leaves
        /// graphTable.TableData untouched; on success it stores the finished object there. A graph
        /// table of type None still gets a table, but hasGraph is false and no graphs are added.
        /// </summary>
        public bool CreateTableData(VFGraphTable graphTable)
        {
            bool hasGraph = true;

            if (graphTable == null)
            {
                Log.Critical("Could not create table data because graph table reference is null");
                return false;
            }

            if (graphTable.Type == GraphTableType.None)
                hasGraph = false;

            VFTableData tableData = new VFTableData(graphTable.Name, hasGraph, true);

            // A positive product-number mask is OR-ed into the control mask and takes precedence;
            // only without one does the shipment-report flag set the lowest bit. Example: with
            // mask 6, ControlMask |= 6 is applied and UseForCustomerShipmentReport is ignored.
            if (graphTable.ProductNumberControlMaskForCustomerShipmentReport > 0)
            {
                tableData.ControlMask |= graphTable.ProductNumberControlMaskForCustomerShipmentReport;
            }
            else if (graphTable.UseForCustomerShipmentReport)
            {
                tableData.ControlMask |= 1;
            }

            tableData.Caption = graphTable.Caption;
            tableData.Title = graphTable.Title;
            tableData.SubTitle = graphTable.SubTitle;
            tableData.Description = graphTable.Description;

            // Both bunches must exist before any helper runs, because every helper looks them up
            // in ColumnsBunchHashTable by these keys and casts the result; a missing key would
            // yield null and the AddColumn call would throw.
            tableData.AddColumnsBunch(new VFColumnsBunchData(m_mainStr));
            tableData.AddColumnsBunch(new VFColumnsBunchData(m_essentialStr));

            // AddParameters relies on these two parameter bunches the same way.
            tableData.AddParameterBunch(new VFParameterBunchData(m_mainStr));
            tableData.AddParameterBunch(new VFParameterBunchData(m_essentialStr));

            if (graphTable.PassFailColumn != PassFailColumnType.None)
            {
                // The overall "Result" column is added before any graph columns, so it is the
                // first column. Per-axis and per-plot result columns are added later by the plot
                // helpers.
                AddPassFailColumn(tableData, "");
            }

            if (hasGraph)
            {
                // Graph columns are added before the further columns and parameters, which fixes
                // their position in the table.
                if (!AddGraphs(graphTable, tableData))
                {
                    Log.Critical("Could not add graphs to table data object");
                    return false;
                }
            }

            // The merge loop in AddFurtherColumns runs at least once, so it is entered only when
            // there are columns to add.
            if (graphTable.FurtherColumnsCount > 0)
            {
                if (!AddFurtherColumns(graphTable, tableData))
                {
                    Log.Critical("Could not add further columns to table data object");
                    return false;
                }
            }

            if (!AddParameters(graphTable, tableData))
            {
                Log.Critical("Could not add parameters to table data object");
                return false;
            }

            // Published only after every step has succeeded; on failure the partly filled
            // tableData is dropped.
            graphTable.TableData = tableData;

            return true;
        }

        /// <summary>
        /// Adds one result column, named "Result" for an empty yName and otherwise "Result " plus
        /// yName (for example "Result 2"). It is listed only in the Main bunch, never in Essential,
        /// and displays at most 13 characters.
        /// </summary>
        private void AddPassFailColumn(VFTableData tableData, string yName)
        {
            string passFailName;

            if (yName == "")
                passFailName = "Result";
            else
                passFailName = "Result " + yName;

            ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(passFailName);

            VFColumnData passFailColumn = new VFColumnData(passFailName);
            passFailColumn.DisplayedCharactersLimit = 13;
            tableData.AddColumn(passFailColumn);
        }

        /// <summary>
        /// Builds the Main graph from axes and plots, then three derived graphs that reuse the same
        /// axis and plot objects. Returns false at the first failure; any columns already added
        /// stay in tableData, which CreateTableData then discards.
        /// </summary>
        private bool AddGraphs(VFGraphTable graphTable, VFTableData tableData)
        {
            // Checked here as well as by the caller, so a None type fails even when this method is
            // reached on its own.
            if (graphTable.Type == GraphTableType.None)
            {
                Log.Critical("Cannot create graph since graph type says it has no plots");
                return false;
            }

            VFAxisData xAxis;
            VFAxisData y1Axis;
            VFAxisData y2Axis;

            if (!CreateXAxis(graphTable, out xAxis))
            {
                Log.Critical("Could not create x-axis");
                return false;
            }

            if (!CreateYAxis(graphTable, true, out y1Axis))
            {
                Log.Critical("Could not create y1-axis");
                return false;
            }

            // The y2 axis is always built and validated, even without y2 plots, so an invalid y2
            // setup fails the whole graph. It is attached to the Main graph only when Y2PlotCount
            // is positive.
            if (!CreateYAxis(graphTable, false, out y2Axis))
            {
                Log.Critical("Could not create y2-axis");
                return false;
            }

            VFGraphData graphData = new VFGraphData(m_mainStr);
            graphData.SetXAxis(xAxis);
            graphData.SetY1Axis(y1Axis);
            if (graphTable.Y2PlotCount > 0)
                graphData.AddY2Axis(y2Axis);

            // Checked after the axes are built, so axis errors are logged first.
            if (graphTable.Y1PlotCount <= 0)
            {
                Log.Critical("At least one y1 plot is needed");
                return false;
            }

            // With a shared x, one x column is created and every y1, y2 and spec plot points at
            // its ID. XYPairs instead gives each plot its own x column.
            if (graphTable.Type == GraphTableType.OneXMultipleY)
            {
                string xName;
                int xDisplayedPrecision;
                int xDisplayedCharactersLimit;

                graphTable.GetXColumn(out xName, out xDisplayedPrecision, out xDisplayedCharactersLimit);

                // The x column takes its unit and exponent from the normalised x axis and its
                // precision and width from the graph table. It is listed in both bunches.
                VFColumnData xColumnData = new VFColumnData(xName, xAxis.Unit);
                xColumnData.Exponent = xAxis.Exponent;
                xColumnData.DisplayedPrecision = xDisplayedPrecision;
                xColumnData.DisplayedCharactersLimit = xDisplayedCharactersLimit;
                tableData.AddColumn(xColumnData);
                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(xColumnData.Name);
                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_essentialStr]).AddColumn(xColumnData.Name);

                // The order is y1 plots, internal y1 specs, customer specs, then y2 plots and y2
                // specs. This order sets the column order and the order of Y1PlotList, and
                // AddCustomerYSpecPlots reads the first y1 plot, so the y1 plots must come first.
                if (!AddYPlots(graphTable, tableData, graphData, xColumnData.ColumnID, true))
                {
                    Log.Critical("Could not add y1 plots to graph data");
                    return false;
                }
                if (graphTable.LowerSpecY1 || graphTable.UpperSpecY1)
                {
                    AddYSpecPlots(graphTable, tableData, graphData, xColumnData.ColumnID, true);
                }
                if (graphTable.CustomerLowerSpecY1 || graphTable.CustomerUpperSpecY1)
                {
                    AddCustomerYSpecPlots(graphTable, tableData, graphData, xColumnData.ColumnID);
                }

                // Only run when y2 plots exist, because graphData.Y2Axis is attached only in that
                // case and AddYPlots reads it.
                if (graphTable.Y2PlotCount > 0)
                {
                    if (!AddYPlots(graphTable, tableData, graphData, xColumnData.ColumnID, false))
                    {
                        Log.Critical("Could not add y2 plots to graph data");
                        return false;
                    }
                    if (graphTable.LowerSpecY2 || graphTable.UpperSpecY2)
                    {
                        AddYSpecPlots(graphTable, tableData, graphData, xColumnData.ColumnID, false);
                    }
                }
            }
            else if (graphTable.Type == GraphTableType.XYPairs)
            {
                // Same sequence as the shared-x branch, except that each plot and spec plot brings
                // its own x column.
                if (!AddXYPlots(graphTable, tableData, graphData, true))
                {
                    Log.Critical("Could not add xy1 plots to graph data");
                    return false;
                }
                if (graphTable.LowerSpecY1 || graphTable.UpperSpecY1)
                {
                    AddXYSpecPlots(graphTable, tableData, graphData, true);
                }
                if (graphTable.CustomerLowerSpecY1 || graphTable.CustomerUpperSpecY1)
                {
                    AddCustomerXYSpecPlots(graphTable, tableData, graphData);
                }

                if (graphTable.Y2PlotCount > 0)
                {
                    if (!AddXYPlots(graphTable, tableData, graphData, false))
                    {
                        Log.Critical("Could not add xy2 plots to graph data");
                        return false;
                    }
                    if (graphTable.LowerSpecY2 || graphTable.UpperSpecY2)
                    {
                        AddXYSpecPlots(graphTable, tableData, graphData, false);
                    }
                }
            }

            // The Main graph is added before the derived graphs, which are then added in the order
            // Essential, Plots, Specs.
            if (!tableData.AddGraph(graphData))
            {
                Log.Critical("Could not add main graph to table data object");
                return false;
            }
            
            // The derived graphs share the xAxis and y1Axis objects with the Main graph. Essential
            // never gets a y2 axis, so it never shows y2 plots.
            VFGraphData essentialGraphData = new VFGraphData(m_essentialStr);
            VFGraphData plotsGraphData = new VFGraphData(m_plotsStr);
            VFGraphData specsGraphData = new VFGraphData(m_specsStr);

            essentialGraphData.SetXAxis(xAxis);
            plotsGraphData.SetXAxis(xAxis);
            specsGraphData.SetXAxis(xAxis);

            essentialGraphData.SetY1Axis(y1Axis);
            plotsGraphData.SetY1Axis(y1Axis);
            specsGraphData.SetY1Axis(y1Axis);

            if (graphTable.Y2PlotCount > 0)
            {
                plotsGraphData.AddY2Axis(y2Axis);
            }

            if (graphTable.Y2PlotCount > 0)
            {
                specsGraphData.AddY2Axis(y2Axis);
            }

            // Essential keeps the y1 plots whose flag is true or absent, minus the internal specs.
            // Example: a measured plot flagged false is dropped, "Internal Max Spec" is dropped by
            // name, and the customer "Min Spec", which is absent from the table, is kept.
            foreach (VFPlotData plotData in graphData.Y1PlotList)
            {
                bool addGraph = true;

                // The Hashtable indexer returns null for a name that is not in the table; that
                // case leaves addGraph true.
                object visible = m_plotVisibleInEssentialGraphTable[plotData.Name];

                if (visible != null)
                {
                    addGraph &= ((bool)visible);
                }

                if (plotData.Name.IndexOf("Internal Min Spec") < 0 && plotData.Name.IndexOf("Internal Max Spec") < 0 && addGraph)
                {
                    essentialGraphData.AddPlotOnY1Axis(plotData);
                }
            }

            // The split is by substring, not by exact name. Any y1 plot whose name contains "Min
            // Spec" or "Max Spec" goes to Specs; that covers the internal and customer specs, and
            // also any measured plot named that way.
            foreach (VFPlotData plotData in graphData.Y1PlotList)
            {
                if (plotData.Name.IndexOf("Min Spec") < 0 && plotData.Name.IndexOf("Max Spec") < 0)
                {
                    plotsGraphData.AddPlotOnY1Axis(plotData);
                }
                else
                {
                    specsGraphData.AddPlotOnY1Axis(plotData);
                }
            }

            // Y2 plots are split by the same rule between the Plots and Specs graphs.
            foreach (VFPlotData plotData in graphData.Y2PlotList)
            {
                if (plotData.Name.IndexOf("Min Spec") < 0 && plotData.Name.IndexOf("Max Spec") < 0)
                {
                    plotsGraphData.AddPlotOnY2Axis(plotData);
                }
                else
                {
                    specsGraphData.AddPlotOnY2Axis(plotData);
                }
            }

            if (!tableData.AddGraph(essentialGraphData))
            {
                Log.Critical("Could not add essential graph to table data object");
                return false;
            }

            if (!tableData.AddGraph(plotsGraphData))
            {
                Log.Critical("Could not add plots graph to table data object");
                return false;
            }

            if (!tableData.AddGraph(specsGraphData))
            {
                Log.Critical("Could not add specs graph to table data object");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the x-axis settings and requires all four bound values to share one unit. It then
        /// reorders the values with four pairwise swaps and rejects non-positive bounds on a
        /// logarithmic scale. xAxis stays null whenever false is returned.
        /// </summary>
        private bool CreateXAxis(VFGraphTable graphTable, out VFAxisData xAxis)
        {
            xAxis = null;

            string xAxisTitle;
            VFValue xAxisBegin;
            VFValue xAxisEnd;
            VFValue xAxisMinStart;
            VFValue xAxisMaxEnd;
            int xAxisExponent;
            ScaleType xAxisScale;

            graphTable.GetXAxis(out xAxisTitle, out xAxisBegin, out xAxisEnd,
                out xAxisMinStart, out xAxisMaxEnd, out xAxisExponent, out xAxisScale);

            // The four comparisons chain Begin=End, MinStart=MaxEnd, MinStart=Begin and
            // MaxEnd=End, so together they require all four units to be equal.
            if (xAxisBegin.Unit != xAxisEnd.Unit || 
                xAxisMinStart.Unit != xAxisMaxEnd.Unit || 
                xAxisMinStart.Unit != xAxisBegin.Unit || 
                xAxisMaxEnd.Unit != xAxisEnd.Unit)
            {
                Log.Critical("Unit mismatch between axis start and end values");
                return false;
            }

            // The swaps run in a fixed order. Example: Begin 10, End 2, MinStart 5, MaxEnd 20. The
            // first swap gives Begin 2, End 10. The second leaves 5 and 20. The third gives
            // MinStart 2, Begin 5. The fourth leaves End 10 and MaxEnd 20, so the result is 2, 5,
            // 10, 20.
            if (xAxisBegin.Value > xAxisEnd.Value)
            {
                double swapValue = xAxisBegin.Value;
                xAxisBegin.Value = xAxisEnd.Value;
                xAxisEnd.Value = swapValue;
            }

            if (xAxisMinStart.Value > xAxisMaxEnd.Value)
            {
                double swapValue = xAxisMinStart.Value;
                xAxisMinStart.Value = xAxisMaxEnd.Value;
                xAxisMaxEnd.Value = swapValue;
            }

            // Exchanges the two values so that MinStart is no greater than Begin.
            if (xAxisMinStart.Value > xAxisBegin.Value)
            {
                double swapValue = xAxisMinStart.Value;
                xAxisMinStart.Value = xAxisBegin.Value;
                xAxisBegin.Value = swapValue;
            }

            // Exchanges the two values so that MaxEnd is at least End.
            if (xAxisMaxEnd.Value < xAxisEnd.Value)
            {
                double swapValue = xAxisMaxEnd.Value;
                xAxisMaxEnd.Value = xAxisEnd.Value;
                xAxisEnd.Value = swapValue;
            }

            // check for valid scale settings
            if (xAxisScale == ScaleType.Logarithmic)
            {
                // Runs after the swaps, so it tests the reordered values. Zero is rejected along
                // with negatives because a logarithmic scale cannot show it.
                if (xAxisBegin.Value <= 0.0 || xAxisMinStart.Value <= 0.0)
                {
                    Log.Critical("Axis start values less or equal 0 not allowed for logarithmic scale");
                    return false;
                }

                if (xAxisEnd.Value <= 0.0 || xAxisMaxEnd.Value <= 0.0)
                {
                    Log.Critical("Axis end values less or equal 0 not allowed for logarithmic scale");
                    return false;
                }
            }

            // The axis unit is taken from Begin, which the unit check has made equal to the other
            // three.
            xAxis = new VFAxisData(xAxisTitle, xAxisBegin.Unit);
            xAxis.Start = xAxisBegin;
            xAxis.End = xAxisEnd;
            xAxis.MinStart = xAxisMinStart;
            xAxis.MaxEnd = xAxisMaxEnd;
            xAxis.Exponent = xAxisExponent;
            xAxis.Scale = xAxisScale;

            return true;
        }

        /// <summary>
        /// Same validation and reordering as CreateXAxis, but reads the y1 or the y2 settings
        /// depending on createY1Axis.
        /// </summary>
        private bool CreateYAxis(VFGraphTable graphTable, bool createY1Axis, out VFAxisData yAxis)
        {
            yAxis = null;

            string yAxisTitle;
            VFValue yAxisBegin;
            VFValue yAxisEnd;
            VFValue yAxisMinStart;
            VFValue yAxisMaxEnd;
            int yAxisExponent;
            ScaleType yAxisScale;

            if (createY1Axis)
            {
                graphTable.GetY1Axis(out yAxisTitle, out yAxisBegin, out yAxisEnd,
                    out yAxisMinStart, out yAxisMaxEnd, out yAxisExponent, out yAxisScale);
            }
            else
            {
                graphTable.GetY2Axis(out yAxisTitle, out yAxisBegin, out yAxisEnd,
                    out yAxisMinStart, out yAxisMaxEnd, out yAxisExponent, out yAxisScale);
            }

            if (yAxisBegin.Unit != yAxisEnd.Unit ||
                yAxisMinStart.Unit != yAxisMaxEnd.Unit ||
                yAxisMinStart.Unit != yAxisBegin.Unit ||
                yAxisMaxEnd.Unit != yAxisEnd.Unit)
            {
                Log.Critical("Unit mismatch between axis start and end values");
                return false;
            }

            // Same swap order as for x. For example, Begin 3, End 1 becomes Begin 1, End 3 before
            // MinStart and MaxEnd are compared with them.
            if (yAxisBegin.Value > yAxisEnd.Value)
            {
                double swapValue = yAxisBegin.Value;
                yAxisBegin.Value = yAxisEnd.Value;
                yAxisEnd.Value = swapValue;
            }

            if (yAxisMinStart.Value > yAxisMaxEnd.Value)
            {
                double swapValue = yAxisMinStart.Value;
                yAxisMinStart.Value = yAxisMaxEnd.Value;
                yAxisMaxEnd.Value = swapValue;
            }

            if (yAxisMinStart.Value > yAxisBegin.Value)
            {
                double swapValue = yAxisMinStart.Value;
                yAxisMinStart.Value = yAxisBegin.Value;
                yAxisBegin.Value = swapValue;
            }

            if (yAxisMaxEnd.Value < yAxisEnd.Value)
            {
                double swapValue = yAxisMaxEnd.Value;
                yAxisMaxEnd.Value = yAxisEnd.Value;
                yAxisEnd.Value = swapValue;
            }


            // check for valid scale settings
            if (yAxisScale == ScaleType.Logarithmic)
            {
                // As for x, this runs on the reordered values, so a bound swapped into Begin is
                // what gets tested.
                if (yAxisBegin.Value <= 0.0 || yAxisMinStart.Value <= 0.0)
                {
                    Log.Critical("Axis start values less or equal 0 not allowed for logarithmic scale");
                    return false;
                }

                if (yAxisEnd.Value <= 0.0 || yAxisMaxEnd.Value <= 0.0)
                {
                    Log.Critical("Axis end values less or equal 0 not allowed for logarithmic scale");
                    return false;
                }
            }

            yAxis = new VFAxisData(yAxisTitle, yAxisBegin.Unit);
            yAxis.Start = yAxisBegin;
            yAxis.End = yAxisEnd;
            yAxis.MinStart = yAxisMinStart;
            yAxis.MaxEnd = yAxisMaxEnd;
            yAxis.Exponent = yAxisExponent;
            yAxis.Scale = yAxisScale;

            return true;
        }

        /// <summary>
        /// For each y1 or y2 name, adds one y column (plus optional uncertainty and result columns)
        /// and one plot, all linked to the shared x column xColumnID. Reads the axis from
        /// graphData, so the y2 pass needs the Y2 axis already attached. Always returns true.
        /// </summary>
        private bool AddYPlots(VFGraphTable graphTable, VFTableData tableData, VFGraphData graphData, long xColumnID, bool addY1Plots)
        {
            // In the per-axis result mode, a "Result 1" or "Result 2" column comes before that
            // axis's y columns. The non-short-circuit & on two bools gives the same result as &&
            // here.
            if (graphTable.PassFailColumn == PassFailColumnType.OneForAllYPlusOneForAllY1PlusOneForAllY2 & addY1Plots)
            {
                AddPassFailColumn(tableData, "1");
            }
            else if (graphTable.PassFailColumn == PassFailColumnType.OneForAllYPlusOneForAllY1PlusOneForAllY2 & !addY1Plots)
            {
                AddPassFailColumn(tableData, "2");
            }

            VFAxisData yAxis;

            if (addY1Plots)
                yAxis = graphData.Y1Axis;
            else
                yAxis = graphData.Y2Axis;

            LineStyleType plotLineStyle;

            // Y1 plots draw continuous lines and y2 plots dashed lines.
            if (addY1Plots)
                plotLineStyle = LineStyleType.Continuous;
            else
                plotLineStyle = LineStyleType.Dashed;

            ArrayList yNames;
            ArrayList yDisplayedPrecisions;
            ArrayList yDisplayedCharactersLimits;
            ArrayList hasUncertainties;
            ArrayList areVisibleInEssentialGraph = null;

            // GetY2Plots supplies no visibility list, so areVisibleInEssentialGraph stays null and
            // is read only in the y1 pass. The lists are indexed in parallel by yIndex and must be
            // at least as long as yNames.
            if (addY1Plots)
                graphTable.GetY1Plots(out yNames, out yDisplayedPrecisions, out yDisplayedCharactersLimits, out hasUncertainties, out areVisibleInEssentialGraph);
            else
                graphTable.GetY2Plots(out yNames, out yDisplayedPrecisions, out yDisplayedCharactersLimits, out hasUncertainties);

            // Recreated only in the y1 pass, so the y2 pass neither clears nor adds entries.
            if (addY1Plots)
            {
                m_plotVisibleInEssentialGraphTable = new Hashtable();
            }


            int plotsCount = yNames.Count;

            for (int yIndex = 0; yIndex < plotsCount; yIndex++)
            {
                string yName = (string)yNames[yIndex];
                if (addY1Plots)
                {
                    // Hashtable.Add throws ArgumentException on a duplicate key, so y1 plot names
                    // must be unique.
                    m_plotVisibleInEssentialGraphTable.Add(yName, (bool)areVisibleInEssentialGraph[yIndex]);
                }

                // In the per-plot result mode, a column such as "Result Gain" is placed just
                // before the matching y column.
                if (graphTable.PassFailColumn == PassFailColumnType.OneForAllYPlusOneForEachY)
                {
                    AddPassFailColumn(tableData, yName);
                }

                VFColumnData yColumn = new VFColumnData(yName, yAxis.Unit);
                yColumn.Exponent = yAxis.Exponent;
                yColumn.DisplayedPrecision = (int)yDisplayedPrecisions[yIndex];
                yColumn.DisplayedCharactersLimit = (int)yDisplayedCharactersLimits[yIndex];
                // The ID returned by AddColumn is what links the plot to its data column below.
                long yColumnID = tableData.AddColumn(yColumn);

                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(yName);

                // Only y1 columns that are flagged visible join the Essential bunch; y2 columns
                // never do.
                if (addY1Plots && ((bool)areVisibleInEssentialGraph[yIndex]))
                {
                    ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_essentialStr]).AddColumn(yName);
                }

                VFPlotData yPlotData = new VFPlotData(yName);
                Color yPlotColor;

                // The fader is index divided by (count - 1). With three plots it runs 0, 0.5, 1
                // and is passed to VFColor.MixColors together with the two end colours. With one
                // plot the divisor would be zero, so a fixed Red or Pink is used instead.
                if (plotsCount > 1)
                {
                    double colorFader = ((double)yIndex) / (double)(plotsCount - 1);

                    if (addY1Plots)
                        yPlotColor = VFColor.MixColors(Color.Red, Color.Green, colorFader);
                    else
                        yPlotColor = VFColor.MixColors(Color.Pink, Color.LightGreen, colorFader);
                }
                else
                {
                    if (addY1Plots)
                        yPlotColor = Color.Red;
                    else
                        yPlotColor = Color.Pink;
                }

                MarkerType plotMarker;

                // yIndex - (yIndex/5)*5 is the remainder of yIndex by 5 for these non-negative
                // indices, so markers cycle Square, Circle, Triangle, Plus, Cross. For example,
                // index 7 gives 2, which is a Triangle.
                switch (yIndex - (yIndex / 5) * 5)
                {
                    case 0: plotMarker = MarkerType.Square; break;
                    case 1: plotMarker = MarkerType.Circle; break;
                    case 2: plotMarker = MarkerType.Triangle; break;
                    case 3: plotMarker = MarkerType.Plus; break;
                    case 4: plotMarker = MarkerType.Cross; break;
                    case 5: plotMarker = MarkerType.Dot; break;
                    default: plotMarker = MarkerType.Square; break;
                }

                yPlotData.SetXColumn(xColumnID);
                yPlotData.SetYColumn(yColumnID);
                yPlotData.PlotColor = yPlotColor;
                yPlotData.LineStyle = plotLineStyle;
                yPlotData.Marker = plotMarker;

                // The uncertainty column is named "Uncertainty " plus the plot name and copies the
                // y column's unit, exponent, precision and width. It is added right after the y
                // column and joins Essential only when the plot is visible there.
                if ((bool)hasUncertainties[yIndex])
                {
                    string uncertaintyName = "Uncertainty " + yName;

                    VFColumnData yUncertaintyColumn = new VFColumnData(uncertaintyName, yAxis.Unit);
                    yUncertaintyColumn.Exponent = yAxis.Exponent;
                    yUncertaintyColumn.DisplayedPrecision = yColumn.DisplayedPrecision;
                    yUncertaintyColumn.DisplayedCharactersLimit = yColumn.DisplayedCharactersLimit;

                    long yUncertaintyColumnID = tableData.AddColumn(yUncertaintyColumn);

                    ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(uncertaintyName);

                    if (addY1Plots && ((bool)areVisibleInEssentialGraph[yIndex]))
                    {
                        ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_essentialStr]).AddColumn(uncertaintyName);
                    }

                    yPlotData.SetUncertaintyColumn(yUncertaintyColumnID);
                }

                if (addY1Plots)
                    graphData.AddPlotOnY1Axis(yPlotData);
                else
                    graphData.AddPlotOnY2Axis(yPlotData);
            }

            return true;
        }

        /// <summary>
        /// XY-pairs counterpart of AddYPlots. Each plot gets its own x column, and the columns
        /// follow the order x, optional per-plot result, y, optional uncertainty. Markers are fixed
        /// per axis (Square for y1, Circle for y2) instead of cycling. Always returns true.
        /// </summary>
        private bool AddXYPlots(VFGraphTable graphTable, VFTableData tableData, VFGraphData graphData, bool addXY1Plots)
        {
            if (graphTable.PassFailColumn == PassFailColumnType.OneForAllYPlusOneForAllY1PlusOneForAllY2 & addXY1Plots)
            {
                AddPassFailColumn(tableData, "1");
            }
            else if (graphTable.PassFailColumn == PassFailColumnType.OneForAllYPlusOneForAllY1PlusOneForAllY2 & !addXY1Plots)
            {
                AddPassFailColumn(tableData, "2");
            }

            VFAxisData yAxis;

            if (addXY1Plots)
                yAxis = graphData.Y1Axis;
            else
                yAxis = graphData.Y2Axis;

            LineStyleType plotLineStyle;

            if (addXY1Plots)
                plotLineStyle = LineStyleType.Continuous;
            else
                plotLineStyle = LineStyleType.Dashed;

            MarkerType plotMarker;

            if (addXY1Plots)
                plotMarker = MarkerType.Square;
            else
                plotMarker = MarkerType.Circle;


            ArrayList xNames;
            ArrayList xDisplayedPrecisions;
            ArrayList xDisplayedCharactersLimits;
            ArrayList yNames;
            ArrayList yDisplayedPrecisions;
            ArrayList yDisplayedCharactersLimits;
            ArrayList hasUncertainties;
            ArrayList areVisibleInEssentialGraph = null;

            // The x and y lists are parallel and are indexed by xyIndex. The plot count comes from
            // yNames, so the x lists must be at least that long.
            if (addXY1Plots)
                graphTable.GetXY1Plots(out xNames, out xDisplayedPrecisions, out xDisplayedCharactersLimits, 
                    out yNames, out yDisplayedPrecisions, out yDisplayedCharactersLimits, out hasUncertainties, out areVisibleInEssentialGraph);
            else
                graphTable.GetXY2Plots(out xNames, out xDisplayedPrecisions, out xDisplayedCharactersLimits, 
                    out yNames, out yDisplayedPrecisions, out yDisplayedCharactersLimits, out hasUncertainties);

            if (addXY1Plots)
            {
                m_plotVisibleInEssentialGraphTable = new Hashtable();
            }

            int plotsCount = yNames.Count;

            for (int xyIndex = 0; xyIndex < plotsCount; xyIndex++)
            {
                string xName = (string)xNames[xyIndex];

                // Each x column takes its unit and exponent from the Main graph's x axis. It joins
                // Essential according to the flag of its paired y plot.
                VFColumnData xColumn = new VFColumnData(xName, graphData.XAxis.Unit);
                xColumn.Exponent = graphData.XAxis.Exponent;
                xColumn.DisplayedPrecision = (int)xDisplayedPrecisions[xyIndex];
                xColumn.DisplayedCharactersLimit = (int)xDisplayedCharactersLimits[xyIndex];
                long xColumnID = tableData.AddColumn(xColumn);

                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(xName);

                if (addXY1Plots && ((bool)areVisibleInEssentialGraph[xyIndex]))
                {
                    ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_essentialStr]).AddColumn(xName);
                }

                string yName = (string)yNames[xyIndex];

                if (addXY1Plots)
                {
                    // As in AddYPlots, a duplicate y1 name makes Hashtable.Add throw.
                    m_plotVisibleInEssentialGraphTable.Add(yName, (bool)areVisibleInEssentialGraph[xyIndex]);
                }

                if (graphTable.PassFailColumn == PassFailColumnType.OneForAllYPlusOneForEachY)
                {
                    AddPassFailColumn(tableData, yName);
                }

                VFColumnData yColumn = new VFColumnData(yName, yAxis.Unit);
                yColumn.Exponent = yAxis.Exponent;
                yColumn.DisplayedPrecision = (int)yDisplayedPrecisions[xyIndex];
                yColumn.DisplayedCharactersLimit = (int)yDisplayedCharactersLimits[xyIndex];
                long yColumnID = tableData.AddColumn(yColumn);

                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(yName);

                if (addXY1Plots && ((bool)areVisibleInEssentialGraph[xyIndex]))
                {
                    ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_essentialStr]).AddColumn(yName);
                }

                VFPlotData xyPlotData = new VFPlotData(yName);

                Color yPlotColor;

                if (plotsCount > 1)
                {
                    // Colours are chosen exactly as in AddYPlots: a fader from 0 to 1 across the
                    // plots, or a fixed colour for a single plot.
                    double colorFader = ((double)xyIndex) / (double)(plotsCount - 1);

                    if (addXY1Plots)
                        yPlotColor = VFColor.MixColors(Color.Red, Color.Green, colorFader);
                    else
                        yPlotColor = VFColor.MixColors(Color.Pink, Color.LightGreen, colorFader);
                }
                else
                {
                    if (addXY1Plots)
                        yPlotColor = Color.Red;
                    else
                        yPlotColor = Color.Pink;
                }

                xyPlotData.SetXColumn(xColumnID);
                xyPlotData.SetYColumn(yColumnID);
                xyPlotData.PlotColor = yPlotColor;
                xyPlotData.LineStyle = plotLineStyle;
                xyPlotData.Marker = plotMarker;

                // Uncertainty columns follow the same rules as in AddYPlots and come right after
                // their y column.
                if ((bool)hasUncertainties[xyIndex])
                {
                    string uncertaintyName = "Uncertainty " + yName;

                    VFColumnData yUncertaintyColumn = new VFColumnData(uncertaintyName, yAxis.Unit);
                    yUncertaintyColumn.Exponent = yAxis.Exponent;
                    yUncertaintyColumn.DisplayedPrecision = yColumn.DisplayedPrecision;
                    yUncertaintyColumn.DisplayedCharactersLimit = yColumn.DisplayedCharactersLimit;

                    long yUncertaintyColumnID = tableData.AddColumn(yUncertaintyColumn);

                    ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(uncertaintyName);

                    if (addXY1Plots && ((bool)areVisibleInEssentialGraph[xyIndex]))
                    {
                        ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_essentialStr]).AddColumn(uncertaintyName);
                    }

                    xyPlotData.SetUncertaintyColumn(yUncertaintyColumnID);
                }

                if (addXY1Plots)
                    graphData.AddPlotOnY1Axis(xyPlotData);
                else
                    graphData.AddPlotOnY2Axis(xyPlotData);
            }

            return true;
        }

        /// <summary>
        /// Merges the normal and unit-calculation further columns into one sequence ordered by
        /// control mask, like the merge step of a merge sort. Each column is appended to the table
        /// and the Main bunch, and to the Essential bunch when visible. The masks are used only for
        /// ordering here. Always returns true.
        /// </summary>
        private bool AddFurtherColumns(VFGraphTable graphTable, VFTableData tableData)
        {
            ArrayList normalNames;
            ArrayList normalUnits;
            ArrayList normalExponents;
            ArrayList normalDisplayedPrecisions;
            ArrayList normalDisplayedCharactersLimits;
            ArrayList normalVisibilities;
            ArrayList normalControlMasks;
            // Returns the normal further columns as parallel lists.
            graphTable.GetFurtherColumns(out normalNames, out normalUnits, out normalExponents, out normalDisplayedPrecisions,
                out normalDisplayedCharactersLimits, out normalVisibilities, out normalControlMasks);

            ArrayList unitCalcNames;
            ArrayList unitCalcDisplayedCharactersLimits;
            ArrayList unitCalcVisibilities;
            ArrayList unitCalcControlMasks;
            ArrayList unitCalcFlags;
            // This overload returns the unit-calculation further columns as parallel lists.
            graphTable.GetFurtherColumns(out unitCalcNames, out unitCalcDisplayedCharactersLimits,
                out unitCalcVisibilities, out unitCalcControlMasks, out unitCalcFlags);

            // Read positions in the normal and unit-calculation lists.
            int n = 0;
            int u = 0;

            // Repeats until the number of emitted columns, n + u, reaches FurtherColumnsCount.
            do
            {
                // Defaults for when the normal list is used up; gm = -1 marks that state so the
                // branch below does not pick it.
                string gc = "";
                UnitType gu = UnitType.Ampere;
                int ge = 0;
                int gp = 0;
                int gl = 0;
                bool gv = false;
                int gm = -1;

                if (n < normalNames.Count)
                {
                    gc = (string)normalNames[n];
                    gu = (UnitType)normalUnits[n];
                    ge = (int)normalExponents[n];
                    gp = (int)normalDisplayedPrecisions[n];
                    gl = (int)normalDisplayedCharactersLimits[n];
                    gv = (bool)normalVisibilities[n];
                    gm = (int)normalControlMasks[n];
                }

                // Defaults for when the unit-calculation list is used up; lm = -1 marks that
                // state.
                string lc = "";
                int ll = 0;
                bool lv = false;
                int lm = -1;
                bool ls = false;

                if (u < unitCalcNames.Count)
                {
                    lc = (string)unitCalcNames[u];
                    ll = (int)unitCalcDisplayedCharactersLimits[u];
                    lv = (bool)unitCalcVisibilities[u];
                    lm = (int)unitCalcControlMasks[u];
                    ls = (bool)unitCalcFlags[u];
                }

                // The smaller non-negative mask goes next, and a -1 on one side lets the other
                // side through. Example: normal masks 1 and 4 with unit-calculation masks 2 and 3
                // give the order 1 (normal), 2, 3 (unit-calculation), then 4 (normal).
                if ((gm < lm || lm < 0) && gm >= 0)
                {
                    VFColumnData normalColumn = new VFColumnData(gc, gu);
                    normalColumn.Exponent = ge;
                    normalColumn.DisplayedPrecision = gp;
                    normalColumn.DisplayedCharactersLimit = gl;

                    tableData.AddColumn(normalColumn);
                    ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(gc);

                    if (gv)
                        ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_essentialStr]).AddColumn(gc);

                    ++n;
                }
                else if ((lm < gm || gm < 0) && lm >= 0)
                {
                    // Unit-calculation columns are built from a name and a flag; only their
                    // display width is set here.
                    VFColumnData unitCalcColumn = new VFColumnData(lc, ls);
                    unitCalcColumn.DisplayedCharactersLimit = ll;

                    tableData.AddColumn(unitCalcColumn);
                    ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(lc);

                    if (lv)
                        ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_essentialStr]).AddColumn(lc);

                    ++u;
                }
            } while (n + u < graphTable.FurtherColumnsCount);

            return true;
        }

        /// <summary>
        /// Adds up to two internal spec plots on the shared x column, lower first and then upper,
        /// each with its own y column. The flags let each branch fire only once, and the loop ends
        /// when a pass finds nothing left, so with both bounds set it runs three times.
        /// </summary>
        private void AddYSpecPlots(VFGraphTable graphTable, VFTableData tableData,
            VFGraphData graphData, long xColumnID, bool addY1SpecPlot)
        {
            string yName = "";
            UnitType yUnit = UnitType.Ampere;
            int yExponent = 0;
            bool isLowerSpec = false;
            bool isUpperSpec = false;

            while (true)
            {
                yName = "";

                if (addY1SpecPlot)
                {
                    if (graphTable.LowerSpecY1 && !isLowerSpec)
                    {
                        // "Internal" keeps these plots out of the Essential graph, and "Min
                        // Spec"/"Max Spec" sends them to the Specs graph. The y2 versions add " 2"
                        // to the name.
                        yName = "Internal Min Spec";
                        isLowerSpec = true;
                    }
                    else if (graphTable.UpperSpecY1 && !isUpperSpec)
                    {
                        yName = "Internal Max Spec";
                        isUpperSpec = true;
                    }

                    yUnit = graphData.Y1Axis.Unit;
                    yExponent = graphData.Y1Axis.Exponent;
                }
                else
                {
                    if (graphTable.LowerSpecY2 && !isLowerSpec)
                    {
                        yName = "Internal Min Spec 2";
                        isLowerSpec = true;
                    }
                    else if (graphTable.UpperSpecY2 && !isUpperSpec)
                    {
                        yName = "Internal Max Spec 2";
                        isUpperSpec = true;
                    }

                    yUnit = graphData.Y2Axis.Unit;
                    yExponent = graphData.Y2Axis.Exponent;
                }

                if (yName == "")
                    break;

                // Spec columns use the axis unit and exponent, a fixed width of 12 characters and
                // a precision of 3, and are listed only in the Main bunch.
                VFColumnData yColumn = new VFColumnData(yName, yUnit);
                yColumn.Exponent = yExponent;
                yColumn.DisplayedCharactersLimit = 12;
                yColumn.DisplayedPrecision = 3;
                long yColumnID = tableData.AddColumn(yColumn);

                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(yName);

                // we do not add to essential graph, because these are spec plots

                VFPlotData yPlotData = new VFPlotData(yName);

                yPlotData.SetXColumn(xColumnID);
                yPlotData.SetYColumn(yColumnID);

                // Y1 specs are drawn blue and continuous, y2 specs light blue and dashed, both
                // without markers.
                if (addY1SpecPlot)
                {
                    yPlotData.PlotColor = Color.Blue;
                    yPlotData.LineStyle = LineStyleType.Continuous;
                    yPlotData.Marker = MarkerType.NoMarker;
                }
                else
                {
                    yPlotData.PlotColor = Color.LightBlue;
                    yPlotData.LineStyle = LineStyleType.Dashed;
                    yPlotData.Marker = MarkerType.NoMarker;
                }

                if (addY1SpecPlot)
                    graphData.AddPlotOnY1Axis(yPlotData);
                else
                    graphData.AddPlotOnY2Axis(yPlotData);
            }
        }

        /// <summary>
        /// Adds the customer "Min Spec" and "Max Spec" plots, on the y1 axis only, using the same
        /// once-each loop as AddYSpecPlots. Unlike the internal specs, their columns join the
        /// Essential bunch. Because their names lack "Internal" and they are absent from the
        /// visibility table, the plots also appear in the Essential graph.
        /// </summary>
        private void AddCustomerYSpecPlots(VFGraphTable graphTable, VFTableData tableData,
            VFGraphData graphData, long xColumnID)
        {
            string yName = "";
            UnitType yUnit = UnitType.Ampere;
            int yExponent = 0;
            bool isLowerSpec = false;
            bool isUpperSpec = false;

            while (true)
            {
                yName = "";

                if (graphTable.CustomerLowerSpecY1 && !isLowerSpec)
                {
                    yName = "Min Spec";
                    isLowerSpec = true;
                }
                else if (graphTable.CustomerUpperSpecY1 && !isUpperSpec)
                {
                    yName = "Max Spec";
                    isUpperSpec = true;
                }

                yUnit = graphData.Y1Axis.Unit;
                yExponent = graphData.Y1Axis.Exponent;

                if (yName == "")
                    break;

                VFColumnData yColumn = new VFColumnData(yName, yUnit);
                yColumn.Exponent = yExponent;
                yColumn.DisplayedCharactersLimit = 12;
                yColumn.DisplayedPrecision = 3;

                // Width and precision follow the first y1 plot's y column when that plot and
                // column exist; otherwise the fixed 12 and 3 stay. AddGraphs adds the y1 plots
                // before calling this.
                VFPlotData yPlotDataTemp = graphData.Y1PlotList[0] as VFPlotData;

                if (yPlotDataTemp != null && yPlotDataTemp.YColumn != null)
                {
                    yColumn.DisplayedCharactersLimit = yPlotDataTemp.YColumn.DisplayedCharactersLimit;
                    yColumn.DisplayedPrecision = yPlotDataTemp.YColumn.DisplayedPrecision;
                }

                long yColumnID = tableData.AddColumn(yColumn);

                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(yName);
                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_essentialStr]).AddColumn(yName);

                VFPlotData yPlotData = new VFPlotData(yName);

                yPlotData.SetXColumn(xColumnID);
                yPlotData.SetYColumn(yColumnID);

                // Customer specs are drawn black and continuous, without markers, to set them
                // apart from the blue internal specs.
                yPlotData.PlotColor = Color.Black;
                yPlotData.LineStyle = LineStyleType.Continuous;
                yPlotData.Marker = MarkerType.NoMarker;

                graphData.AddPlotOnY1Axis(yPlotData);
            }
        }

        /// <summary>
        /// XY-pairs version of AddYSpecPlots. Each spec gets its own x column, named after the spec
        /// plus " X" (for example "Internal Min Spec 2 X"), placed ahead of its y column. Both
        /// columns are 12 characters wide with precision 3 and are listed only in Main.
        /// </summary>
        private void AddXYSpecPlots(VFGraphTable graphTable, VFTableData tableData, 
            VFGraphData graphData, bool addXY1SpecPlot)
        {
            string xName = "";
            string yName = "";
            UnitType yUnit = UnitType.Ampere;
            int yExponent = 0;
            bool isLowerSpec = false;
            bool isUpperSpec = false;

            while (true)
            {
                yName = "";

                if (addXY1SpecPlot)
                {
                    if (graphTable.LowerSpecY1 && !isLowerSpec)
                    {
                        yName = "Internal Min Spec";
                        isLowerSpec = true;
                    }
                    else if (graphTable.UpperSpecY1 && !isUpperSpec)
                    {
                        yName = "Internal Max Spec";
                        isUpperSpec = true;
                    }

                    yUnit = graphData.Y1Axis.Unit;
                    yExponent = graphData.Y1Axis.Exponent;
                }
                else
                {
                    if (graphTable.LowerSpecY2 && !isLowerSpec)
                    {
                        yName = "Internal Min Spec 2";
                        isLowerSpec = true;
                    }
                    else if (graphTable.UpperSpecY2 && !isUpperSpec)
                    {
                        yName = "Internal Max Spec 2";
                        isUpperSpec = true;
                    }

                    yUnit = graphData.Y2Axis.Unit;
                    yExponent = graphData.Y2Axis.Exponent;
                }

                // Formatted before the empty-name check, so on the final pass it becomes just " X"
                // and is not used.
                xName = String.Format("{0} X", yName);

                if (yName == "")
                    break;

                VFColumnData xColumn = new VFColumnData(xName, graphData.XAxis.Unit);
                xColumn.Exponent = graphData.XAxis.Exponent;
                xColumn.DisplayedCharactersLimit = 12;
                xColumn.DisplayedPrecision = 3;
                long xColumnID = tableData.AddColumn(xColumn);

                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(xName);

                // we do not add to essential column bunch, because these are spec plots

                VFColumnData yColumn = new VFColumnData(yName, yUnit);
                yColumn.Exponent = yExponent;
                yColumn.DisplayedCharactersLimit = 12;
                yColumn.DisplayedPrecision = 3;
                long yColumnID = tableData.AddColumn(yColumn);

                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(yName);

                // we do not add to essential column bunch, because these are spec plots

                VFPlotData xyPlotData = new VFPlotData(yName);

                xyPlotData.SetXColumn(xColumnID);
                xyPlotData.SetYColumn(yColumnID);

                if (addXY1SpecPlot)
                {
                    xyPlotData.PlotColor = Color.Blue;
                    xyPlotData.LineStyle = LineStyleType.Continuous;
                    xyPlotData.Marker = MarkerType.NoMarker;
                }
                else
                {
                    xyPlotData.PlotColor = Color.LightBlue;
                    xyPlotData.LineStyle = LineStyleType.Dashed;
                    xyPlotData.Marker = MarkerType.NoMarker;
                }

                if (addXY1SpecPlot)
                    graphData.AddPlotOnY1Axis(xyPlotData);
                else
                    graphData.AddPlotOnY2Axis(xyPlotData);
            }
        }

        /// <summary>
        /// Customer XY version: adds column pairs "Min Spec X"/"Min Spec", then "Max Spec X"/"Max
        /// Spec", on y1. Both columns of each pair join Main and Essential, and the plots are black
        /// and continuous without markers. Width and precision stay fixed at 12 and 3, whereas the
        /// Y variant copies them from the first y1 plot.
        /// </summary>
        private void AddCustomerXYSpecPlots(VFGraphTable graphTable, VFTableData tableData,
            VFGraphData graphData)
        {
            string xName = "";
            string yName = "";
            UnitType yUnit = UnitType.Ampere;
            int yExponent = 0;
            bool isLowerSpec = false;
            bool isUpperSpec = false;

            while (true)
            {
                yName = "";

                if (graphTable.CustomerLowerSpecY1 && !isLowerSpec)
                {
                    yName = "Min Spec";
                    isLowerSpec = true;
                }
                else if (graphTable.CustomerUpperSpecY1 && !isUpperSpec)
                {
                    yName = "Max Spec";
                    isUpperSpec = true;
                }

                yUnit = graphData.Y1Axis.Unit;
                yExponent = graphData.Y1Axis.Exponent;

                xName = String.Format("{0} X", yName);

                if (yName == "")
                    break;

                VFColumnData xColumn = new VFColumnData(xName, graphData.XAxis.Unit);
                xColumn.Exponent = graphData.XAxis.Exponent;
                xColumn.DisplayedCharactersLimit = 12;
                xColumn.DisplayedPrecision = 3;
                long xColumnID = tableData.AddColumn(xColumn);

                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(xName);
                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_essentialStr]).AddColumn(xName);

                VFColumnData yColumn = new VFColumnData(yName, yUnit);
                yColumn.Exponent = yExponent;
                yColumn.DisplayedCharactersLimit = 12;
                yColumn.DisplayedPrecision = 3;
                long yColumnID = tableData.AddColumn(yColumn);

                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_mainStr]).AddColumn(yName);
                ((VFColumnsBunchData)tableData.ColumnsBunchHashTable[m_essentialStr]).AddColumn(yName);

                VFPlotData xyPlotData = new VFPlotData(yName);

                xyPlotData.SetXColumn(xColumnID);
                xyPlotData.SetYColumn(yColumnID);

                xyPlotData.PlotColor = Color.Black;
                xyPlotData.LineStyle = LineStyleType.Continuous;
                xyPlotData.Marker = MarkerType.NoMarker;

                graphData.AddPlotOnY1Axis(xyPlotData);
            }
        }

        /// <summary>
        /// Copies each parameter name and value into tableData and lists it in the Main parameter
        /// bunch, and also in Essential when flagged visible. The lists are parallel by index, and
        /// values are cast to string. Always returns true.
        /// </summary>
        private bool AddParameters(VFGraphTable graphTable, VFTableData tableData)
        {
            ArrayList parameterNames;
            ArrayList parameterValues;
            ArrayList parameterTypes;
            ArrayList parameterVisibilities;

            graphTable.GetParameters(out parameterNames, out parameterValues, out parameterTypes, out parameterVisibilities);

            for (int i = 0; i < parameterNames.Count; i++)
            {
                string parName = (string)parameterNames[i];
                tableData.AddParameter(parName, (string)parameterValues[i]);

                ((VFParameterBunchData)tableData.ParameterBunchHashTable[m_mainStr]).AddParameter(parName);

                if ((bool)parameterVisibilities[i])
                    ((VFParameterBunchData)tableData.ParameterBunchHashTable[m_essentialStr]).AddParameter(parName);
            }

            return true;
        }
    }
}
