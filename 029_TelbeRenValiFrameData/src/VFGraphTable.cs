using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Interfaces;

namespace TelbeRen.ValiFrame.Data
{
  /// <summary>
  /// The VFGraphTable is a VFData type that can be
  /// displayed as a graph.
  /// </summary>
  public class VFGraphTable : VFObject, IVFGraphTable
  {
    private int m_xAxisExponent;
    private ScaleType m_xAxisScale;
    private int m_y1AxisExponent;
    private ScaleType m_y1AxisScale;
    private int m_y2AxisExponent;
    private ScaleType m_y2AxisScale;
    private string m_xAxisName = "x axis";
    private VFValue m_xAxisStart = new VFValue("Axis Start", 0, UnitType.Num);
    private VFValue m_xAxisEnd = new VFValue("Axis End", 1, UnitType.Num);
    private VFValue m_xAxisMinStart = new VFValue("Axis Min Start", 0, UnitType.Num);
    private VFValue m_xAxisMaxEnd = new VFValue("Axis Max End", 1, UnitType.Num);
    private string m_y1AxisName = "y1 axis";
    private VFValue m_y1AxisStart = new VFValue("Axis Start", 0, UnitType.Num);
    private VFValue m_y1AxisEnd = new VFValue("Axis End", 1, UnitType.Num);
    private VFValue m_y1AxisMinStart = new VFValue("Axis Min Start", 0, UnitType.Num);
    private VFValue m_y1AxisMaxEnd = new VFValue("Axis Max End", 1, UnitType.Num);
    private string m_y2AxisName = "y2 axis";
    private VFValue m_y2AxisStart = new VFValue("Axis Start", 0, UnitType.Num);
    private VFValue m_y2AxisEnd = new VFValue("Axis End", 1, UnitType.Num);
    private VFValue m_y2AxisMinStart = new VFValue("Axis Min Start", 0, UnitType.Num);
    private VFValue m_y2AxisMaxEnd = new VFValue("Axis Max End", 1, UnitType.Num);
    private readonly ArrayList m_xy1PlotXName = new ArrayList();
    private readonly ArrayList m_xy1PlotXColumnPrecision = new ArrayList();
    private readonly ArrayList m_xy1PlotXColumnWidth = new ArrayList();
    private readonly ArrayList m_xy1PlotYName = new ArrayList();
    private readonly ArrayList m_xy1PlotYColumnPrecision = new ArrayList();
    private readonly ArrayList m_xy1PlotYColumnWidth = new ArrayList();
    private readonly ArrayList m_xy1PlotUncertainY = new ArrayList();
    private readonly ArrayList m_xy1PlotVisibleInEssentialGraphTable = new ArrayList();
    private readonly ArrayList m_xy2PlotXName = new ArrayList();
    private readonly ArrayList m_xy2PlotXColumnPrecision = new ArrayList();
    private readonly ArrayList m_xy2PlotXColumnWidth = new ArrayList();
    private readonly ArrayList m_xy2PlotYName = new ArrayList();
    private readonly ArrayList m_xy2PlotYColumnPrecision = new ArrayList();
    private readonly ArrayList m_xy2PlotYColumnWidth = new ArrayList();
    private readonly ArrayList m_xy2PlotUncertainY = new ArrayList();
    private string m_xColumnName = "x-column";
    private int m_xColumnPrecision = 3;
    private int m_xColumnWidth = 12;
    private readonly ArrayList m_y1PlotName = new ArrayList();
    private readonly ArrayList m_y1PlotYColumnPrecision = new ArrayList();
    private readonly ArrayList m_y1PlotYColumnWidth = new ArrayList();
    private readonly ArrayList m_y1PlotUncertain = new ArrayList();
    private readonly ArrayList m_y1PlotVisibleInEssentialGraphTable = new ArrayList();
    private readonly ArrayList m_y2PlotName = new ArrayList();
    private readonly ArrayList m_y2PlotYColumnPrecision = new ArrayList();
    private readonly ArrayList m_y2PlotYColumnWidth = new ArrayList();
    private readonly ArrayList m_y2PlotUncertain = new ArrayList();
    private readonly ArrayList m_furtherNumberColumnName = new ArrayList();
    private readonly ArrayList m_furtherNumberColumnUnit = new ArrayList();
    private readonly ArrayList m_furtherNumberColumnExponent = new ArrayList();
    private readonly ArrayList m_furtherNumberColumnPrecision = new ArrayList();
    private readonly ArrayList m_furtherNumberColumnWidth = new ArrayList();
    private readonly ArrayList m_furtherNumberColumnVisibleInEssentialGraphTable = new ArrayList();
    private readonly ArrayList m_furtherNumberColumnCount = new ArrayList();
    private readonly ArrayList m_furtherStringColumnName = new ArrayList();
    private readonly ArrayList m_furtherStringColumnWidth = new ArrayList();
    private readonly ArrayList m_furtherStringColumnVisibleInEssentialGraphTable = new ArrayList();
    private readonly ArrayList m_furtherStringColumnIsLinkColumn = new ArrayList();
    private readonly ArrayList m_furtherStringColumnCount = new ArrayList();
    private readonly ArrayList m_parameterName = new ArrayList();
    private readonly ArrayList m_parameterValue = new ArrayList();
    private readonly ArrayList m_categoryName = new ArrayList();
    private readonly ArrayList m_parameterVisibleInEssentialGraphTable = new ArrayList();
    private const string m_DefaultCategoryString = "General";
    private const string m_CaptionFrame = "----";
    /// <summary>
    /// VFGraphTable data constructor
    /// </summary>
    /// <param name="name">The name of the graph table</param>
    public VFGraphTable(string name) : base(name)
    {
      
    }

    /// <summary>
    /// The title to be displayed 
    /// if the GraphTable is plotted as a graph.
    /// </summary>
    public string Title { get; set; } = "Title";

    /// <summary>
    /// The subtitle to be displayed 
    /// if the GraphTable is plotted as a graph.
    /// </summary>
    public string SubTitle { get; set; } = "Subtitle";

    /// <summary>
    /// The caption to be displayed 
    /// if the GraphTable is plotted as a graph.
    /// Can be used for extended descriptions and
    /// explanation.
    /// </summary>
    public string Caption { get; set; } = "Caption";

    /// <summary>
    /// The VFTableData object to fill with the graph table data.
    /// </summary>
    public VFTableData TableData { get; set; }

    /// <summary>
    /// Defines if this graph table shall be usable for a customer shipment report.
    /// </summary>
    public bool UseForCustomerShipmentReport { get; set; }

    /// <summary>
    /// Defines if this graph table shall be visible for a customer shipment report when applying
    /// this graph table to a wip dialog control with a specific product number control  mask.
    /// </summary>
    public int ProductNumberControlMaskForCustomerShipmentReport { get; set; }

    /// <summary>
    /// Returns the type of GraphTable
    /// for the different constructors.
    /// - XYPairs
    /// - OneXMultipleY
    /// - None
    /// </summary>
    public GraphTableType Type { get; private set; }

    /// <summary>
    /// Defines given upper spec should be 
    /// plotted into the graph.
    /// </summary>
    public bool UpperSpecY1 { get; set; }

    /// <summary>
    /// Defines given lower spec should be 
    /// plotted into the graph.
    /// </summary>
    public bool LowerSpecY1 { get; set; }

    /// <summary>
    /// Defines given upper customer spec should be 
    /// plotted into the graph.
    /// </summary>
    public bool CustomerUpperSpecY1 { get; set; }

    /// <summary>
    /// Defines given lower customer spec should be 
    /// plotted into the graph.
    /// </summary>
    public bool CustomerLowerSpecY1 { get; set; }

    /// <summary>
    /// Defines given upper spec should be 
    /// plotted into the right graph.
    /// </summary>
    public bool UpperSpecY2 { get; set; }
    
    /// <summary>
    /// Defines given lower spec should be 
    /// plotted into the right graph.
    /// </summary>
    public bool LowerSpecY2 { get; set; }
    
    /// <summary>
    /// Automatically add an additional column for showing the pass/fail
    /// status of an individual measured value. Poosible options: Either based
    /// on the first spec parameter set, customer spec parameter set or both.
    /// If no scpec parameter set is available for the measured value, the table
    /// column is empty and the measured value is neather passed nor failed.
    /// </summary>
    public PassFailColumnType PassFailColumn { get; set; }

    /// <summary>
    /// Returns the number of Y1 plot dimensions
    /// </summary>
    public int Y1PlotCount
    {
      get
      {
        if (this.Type == GraphTableType.OneXMultipleY)
          return this.m_y1PlotName.Count;
        else if (this.Type == GraphTableType.XYPairs)
          return this.m_xy1PlotYName.Count;
        else
          return 0;
      }
    }

    /// <summary>
    /// Returns the number of Y2 plot dimensions
    /// </summary>
    public int Y2PlotCount
    {
      get
      {
        if (this.Type == GraphTableType.OneXMultipleY)
          return this.m_y2PlotName.Count;
        else if (this.Type == GraphTableType.XYPairs)
          return this.m_xy2PlotYName.Count;
        else
          return 0;
      }
    }

    /// <summary>
    /// This counter returns the number of columns counted
    /// via AddFurtherColumn(). It is necessary for Excel export.
    /// </summary>
    public int FurtherColumnsCount { get; private set; } = 0;

    /// <summary>
    /// Defines the x-axis of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the x-axis</param>
    /// <param name="start">The start of the x-axis</param>
    /// <param name="end">The end of the x-axis</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the x-axis</param>
    public void DefineXAxis(string name, VFValue start, VFValue end,
      int exponent, ScaleType scale)
    {
      this.DefineXAxis(name, start, end, start, end, exponent, scale);
    }
    /// <summary>
    /// Defines the x-axis of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the x-axis</param>
    /// <param name="start">The start of the x-axis</param>
    /// <param name="end">The end of the x-axis</param>
    /// <param name="unit">The unit of the x-axis</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the x-axis</param>
    public void DefineXAxis(string name, double start, double end, UnitType unit,
      int exponent, ScaleType scale)
    {
      this.DefineXAxis(name, start, end, start, end, unit, exponent, scale);
    }

    /// <summary>
    /// Defines the x-axis of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the x-axis</param>
    /// <param name="start">The start of the x-axis</param>
    /// <param name="end">The end of the x-axis</param>
    /// <param name="minStart">The minimum starting point for the graph</param>
    /// <param name="maxEnd">The maximum end of the graph</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the x-axis</param>
    public void DefineXAxis(string name, VFValue start, VFValue end,
      VFValue minStart, VFValue maxEnd,
      int exponent, ScaleType scale)
    {
      this.m_xAxisName = name;
      this.m_xAxisStart = new VFValue(start);
      this.m_xAxisEnd = new VFValue(end);
      this.m_xAxisMinStart = new VFValue(minStart);
      this.m_xAxisMaxEnd = new VFValue(maxEnd);

      this.m_xAxisExponent = exponent;
      this.m_xAxisScale = scale;

      this.m_xAxisStart.Name = "Axis Start";
      this.m_xAxisEnd.Name = "Axis End";
      this.m_xAxisMinStart.Name = "Axis Min Start";
      this.m_xAxisMaxEnd.Name = "Axis Max End";
    }
    /// <summary>
    /// Defines the x-axis of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the x-axis</param>
    /// <param name="start">The start of the x-axis</param>
    /// <param name="end">The end of the x-axis</param>
    /// <param name="minStart">The minimum starting point for the graph</param>
    /// <param name="maxEnd">The maximum end of the graph</param>
    /// <param name="unit">The unit of the x-axis</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the x-axis</param>
    public void DefineXAxis(string name, double start, double end, 
      double minStart, double maxEnd, UnitType unit,
      int exponent, ScaleType scale)
    {
      this.DefineXAxis(name,
        new VFValue(start, unit), new VFValue(end, unit), 
        new VFValue(minStart, unit), new VFValue(maxEnd, unit),
        exponent, scale);
    }

    /// <summary>
    /// Returns the x-axis properties of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the x-axis</param>
    /// <param name="start">The start of the x-axis</param>
    /// <param name="end">The end of the x-axis</param>
    /// <param name="minStart">The minimum starting point for the graph</param>
    /// <param name="maxEnd">The maximum end of the graph</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the x-axis</param>
    public void GetXAxis(out string name, out VFValue start, out VFValue end, 
      out VFValue minStart, out VFValue maxEnd,
      out int exponent, out ScaleType scale)
    {
      name = this.m_xAxisName;
      start = this.m_xAxisStart;
      end = this.m_xAxisEnd;
      minStart = this.m_xAxisMinStart;
      maxEnd = this.m_xAxisMaxEnd;
      exponent = this.m_xAxisExponent;
      scale = this.m_xAxisScale;
    }

    /// <summary>
    /// Defines the y1-axis of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the y1-2 axis</param>
    /// <param name="start">The start of the y1-2 axis</param>
    /// <param name="end">The end of the y1-2 axis</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the y1-axis</param>
    public void DefineY1Axis(string name, VFValue start, VFValue end,
      int exponent, ScaleType scale)
    {
      this.DefineY1Axis(name, start, end, start, end, exponent, scale);
    }
    /// <summary>
    /// Defines the y1-axis of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the y1-2 axis</param>
    /// <param name="start">The start of the y1-2 axis</param>
    /// <param name="end">The end of the y1-2 axis</param>
    /// <param name="unit">The unit of the y1-2 axis</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the y1-axis</param>
    public void DefineY1Axis(string name, double start, double end, UnitType unit,
      int exponent, ScaleType scale)
    {
      this.DefineY1Axis(name, start, end, start, end, unit, exponent, scale);
    }
    /// <summary>
    /// Defines the y1-axis of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the y1-2 axis</param>
    /// <param name="start">The start of the y1-2 axis</param>
    /// <param name="end">The end of the y1-2 axis</param>
    /// <param name="minStart">The minimum starting point for the graph</param>
    /// <param name="maxEnd">The maximum end of the graph</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the y1-axis</param>
    public void DefineY1Axis(string name, VFValue start, VFValue end,
      VFValue minStart, VFValue maxEnd,
      int exponent, ScaleType scale)
    {
      this.m_y1AxisName = name;
      this.m_y1AxisStart = new VFValue(start);
      this.m_y1AxisEnd = new VFValue(end);
      this.m_y1AxisMinStart = new VFValue(minStart);
      this.m_y1AxisMaxEnd = new VFValue(maxEnd);

      this.m_y1AxisExponent = exponent;
      this.m_y1AxisScale = scale;

      this.m_y1AxisStart.Name = "Axis Start";
      this.m_y1AxisEnd.Name = "Axis End";
      this.m_y1AxisMinStart.Name = "Axis Min Start";
      this.m_y1AxisMaxEnd.Name = "Axis Max End";
    }
    /// <summary>
    /// Defines the y1-axis of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the y1-2 axis</param>
    /// <param name="start">The start of the y1-2 axis</param>
    /// <param name="end">The end of the y1-2 axis</param>
    /// <param name="minStart">The minimum starting point for the graph</param>
    /// <param name="maxEnd">The maximum end of the graph</param>
    /// <param name="unit">The unit of the y1-2 axis</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the y1-axis</param>
    public void DefineY1Axis(string name, double start, double end,
      double minStart, double maxEnd, UnitType unit,
      int exponent, ScaleType scale)
    {
      this.DefineY1Axis(name,
        new VFValue(start, unit), new VFValue(end, unit),
        new VFValue(minStart, unit), new VFValue(maxEnd, unit),
        exponent, scale);
    }

    /// <summary>
    /// Returns the y1-axis properties of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the y1-2 axis</param>
    /// <param name="start">The start of the y1-2 axis</param>
    /// <param name="end">The end of the y1-2 axis</param>
    /// <param name="minStart">The minimum starting point for the graph</param>
    /// <param name="maxEnd">The maximum end of the graph</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the y1-axis</param>
    public void GetY1Axis(out string name, out VFValue start, out VFValue end,
      out VFValue minStart, out VFValue maxEnd,
      out int exponent, out ScaleType scale)
    {
      name = this.m_y1AxisName;
      start = this.m_y1AxisStart;
      end = this.m_y1AxisEnd;
      minStart = this.m_y1AxisMinStart;
      maxEnd = this.m_y1AxisMaxEnd;
      exponent = this.m_y1AxisExponent;
      scale = this.m_y1AxisScale;
    }

    /// <summary>
    /// Defines the y2-axis of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the y2-axis</param>
    /// <param name="start">The start of the y2-axis</param>
    /// <param name="end">The end of the y2-axis</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the y2-axis</param>
    public void DefineY2Axis(string name, VFValue start, VFValue end, 
      int exponent, ScaleType scale)
    {
      this.DefineY2Axis(name, start, end, start, end, exponent, scale);
    }
    /// <summary>
    /// Defines the y2-axis of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the y2-axis</param>
    /// <param name="start">The start of the y2-axis</param>
    /// <param name="end">The end of the y2-axis</param>
    /// <param name="unit">The unit of the y2-axis</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the y2-axis</param>
    public void DefineY2Axis(string name, double start, double end, UnitType unit,
      int exponent, ScaleType scale)
    {
      this.DefineY2Axis(name, start, end, start, end, unit, exponent, scale);
    }
    /// <summary>
    /// Defines the y2-axis of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the y2-axis</param>
    /// <param name="start">The start of the y2-axis</param>
    /// <param name="end">The end of the y2-axis</param>
    /// <param name="minStart">The minimum starting point for the graph</param>
    /// <param name="maxEnd">The maximum end of the graph</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the y2-axis</param>
    public void DefineY2Axis(string name, VFValue start, VFValue end,
      VFValue minStart, VFValue maxEnd,
      int exponent, ScaleType scale)
    {
      this.m_y2AxisName = name;
      this.m_y2AxisStart = new VFValue(start);
      this.m_y2AxisEnd = new VFValue(end);
      this.m_y2AxisMinStart = new VFValue(minStart);
      this.m_y2AxisMaxEnd = new VFValue(maxEnd);

      this.m_y2AxisExponent = exponent;
      this.m_y2AxisScale = scale;

      this.m_y2AxisStart.Name = "Axis Start";
      this.m_y2AxisEnd.Name = "Axis End";
      this.m_y2AxisMinStart.Name = "Axis Min Start";
      this.m_y2AxisMaxEnd.Name = "Axis Max End";
    }

    /// <summary>
    /// Defines the y2-axis of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the y2-axis</param>
    /// <param name="start">The start of the y2-axis</param>
    /// <param name="end">The end of the y2-axis</param>
    /// <param name="minStart">The minimum starting point for the graph</param>
    /// <param name="maxEnd">The maximum end of the graph</param>
    /// <param name="unit">The unit of the y2-axis</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the y2-axis</param>
    public void DefineY2Axis(string name, double start, double end,
      double minStart, double maxEnd, UnitType unit,
      int exponent, ScaleType scale)
    {
      this.DefineY2Axis(name,
        new VFValue(start, unit), new VFValue(end, unit),
        new VFValue(minStart, unit), new VFValue(maxEnd, unit),
        exponent, scale);
    }

    /// <summary>
    /// Returns the y2-axis properties of the graph table for
    /// a graph display.
    /// </summary>
    /// <param name="name">The name of the y2-axis</param>
    /// <param name="start">The start of the y2-axis</param>
    /// <param name="end">The end of the y2-axis</param>
    /// <param name="minStart">The minimum starting point for the graph</param>
    /// <param name="maxEnd">The maximum end of the graph</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="scale">The scale type to plot the y2-axis</param>
    public void GetY2Axis(out string name, out VFValue start, out VFValue end,
      out VFValue minStart, out VFValue maxEnd,
      out int exponent, out ScaleType scale)
    {
      name = this.m_y2AxisName;
      start = this.m_y2AxisStart;
      end = this.m_y2AxisEnd;
      minStart = this.m_y2AxisMinStart;
      maxEnd = this.m_y2AxisMaxEnd;
      exponent = this.m_y2AxisExponent;
      scale = this.m_y2AxisScale;
    }

    /// <summary>
    /// Defines the values of the next xy1-Plot.
    /// </summary>
    /// <param name="xName">The name of the x-column</param>
    /// <param name="xPrecision">The number of x precision digits</param>
    /// <param name="xWidth">The column width of the plot dimension in x</param>
    /// <param name="yName">The name of the y-column</param>
    /// <param name="yPrecision">The number of y precision digits</param>
    /// <param name="yWidth">The column width of the plot dimension in y</param>
    /// <param name="uncertainY">Define if y shall be uncertain</param>
    public void AddXY1Plot(string xName, int xPrecision, int xWidth, 
      string yName, int yPrecision, int yWidth, bool uncertainY)
    {
      this.AddXY1Plot(xName, xPrecision, xWidth,
        yName, yPrecision, yWidth,
        uncertainY, true);
    }
    /// <summary>
    /// Defines the values of the next xy1-Plot.
    /// </summary>
    /// <param name="xName">The name of the x-column</param>
    /// <param name="xPrecision">The number of x precision digits</param>
    /// <param name="xWidth">The column width of the plot dimension in x</param>
    /// <param name="yName">The name of the y-column</param>
    /// <param name="yPrecision">The number of y precision digits</param>
    /// <param name="yWidth">The column width of the plot dimension in y</param>
    /// <param name="uncertainY">Define if y shall be uncertain</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the column shall be visible in the report</param>
    public void AddXY1Plot(string xName, int xPrecision, int xWidth,
      string yName, int yPrecision, int yWidth, bool uncertainY, bool visibleInEssentialGraphTable)
    {
      this.m_xy1PlotXName.Add(xName);
      this.m_xy1PlotXColumnPrecision.Add(xPrecision);
      this.m_xy1PlotXColumnWidth.Add(xWidth);
      this.m_xy1PlotYName.Add(yName);
      this.m_xy1PlotYColumnPrecision.Add(yPrecision);
      this.m_xy1PlotYColumnWidth.Add(yWidth);
      this.m_xy1PlotUncertainY.Add(uncertainY);
      this.m_xy1PlotVisibleInEssentialGraphTable.Add(visibleInEssentialGraphTable);
      if (this.Type == GraphTableType.None)
        this.Type = GraphTableType.XYPairs;
      else if (this.Type == GraphTableType.OneXMultipleY)
        this.Log.Critical("Cannot add a xy1 plot to a graph of type \"one x for all y\"");
    }

    /// <summary>
    /// Returns the values of the xy1-Plots.
    /// </summary>
    /// <param name="xName">The name of the xy1-plot x-columns</param>
    /// <param name="xPrecision">The number of x precision digits</param>
    /// <param name="xWidth">The column width of the plot dimension in x</param>
    /// <param name="yName">The name of the y-columns</param>
    /// <param name="yPrecision">The number of y precision digits</param>
    /// <param name="yWidth">The column width of the plot dimension in y</param>
    /// <param name="uncertainY">Define if y shall be uncertain</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the column shall be visible in the report</param>
    public void GetXY1Plots(out ArrayList xName, out ArrayList xPrecision, 
      out ArrayList xWidth, out ArrayList yName, out ArrayList yPrecision, 
      out ArrayList yWidth, out ArrayList uncertainY, out ArrayList visibleInEssentialGraphTable)
    {
      xName = m_xy1PlotXName;
      xPrecision = m_xy1PlotXColumnPrecision;
      xWidth = m_xy1PlotXColumnWidth;
      yName = m_xy1PlotYName;
      yPrecision = m_xy1PlotYColumnPrecision;
      yWidth = m_xy1PlotYColumnWidth;
      uncertainY = m_xy1PlotUncertainY;
      visibleInEssentialGraphTable = m_xy1PlotVisibleInEssentialGraphTable;
    }


    /// <summary>
    /// Defines the values of the next xy2-Plot.
    /// </summary>
    /// <param name="xName">The name of the x-column</param>
    /// <param name="xPrecision">The number of x precision digits</param>
    /// <param name="xWidth">The column width of the plot dimension in x</param>
    /// <param name="yName">The name of the y-column</param>
    /// <param name="yPrecision">The number of y precision digits</param>
    /// <param name="yWidth">The column width of the plot dimension in y</param>
    /// <param name="uncertainY">Define if y shall be uncertain</param>
    public void AddXY2Plot(string xName, int xPrecision, int xWidth,
      string yName, int yPrecision, int yWidth, bool uncertainY)
    {
      this.m_xy2PlotXName.Add(xName);
      this.m_xy2PlotXColumnPrecision.Add(xPrecision);
      this.m_xy2PlotXColumnWidth.Add(xWidth);
      this.m_xy2PlotYName.Add(yName);
      this.m_xy2PlotYColumnPrecision.Add(yPrecision);
      this.m_xy2PlotYColumnWidth.Add(yWidth);
      this.m_xy2PlotUncertainY.Add(uncertainY);
      if (this.Type == GraphTableType.None)
        this.Type = GraphTableType.XYPairs;
      else if (this.Type == GraphTableType.OneXMultipleY)
        this.Log.Critical("Cannot add a xy2 plot to a graph of type \"one x for all y\"");
    }

    /// <summary>
    /// Returns the values of the xy2-Plots.
    /// </summary>
    /// <param name="xName">The name of the xy2-plot x-columns</param>
    /// <param name="xPrecision">The number of x precision digits</param>
    /// <param name="xWidth">The column width of the plot dimension in x</param>
    /// <param name="yName">The name of the y-columns</param>
    /// <param name="yPrecision">The number of y precision digits</param>
    /// <param name="yWidth">The column width of the plot dimension in y</param>
    /// <param name="uncertainY">Define if y shall be uncertain</param>
    public void GetXY2Plots(out ArrayList xName, out ArrayList xPrecision,
      out ArrayList xWidth, out ArrayList yName, out ArrayList yPrecision,
      out ArrayList yWidth, out ArrayList uncertainY)
    {
      xName = m_xy2PlotXName;
      xPrecision = m_xy2PlotXColumnPrecision;
      xWidth = m_xy2PlotXColumnWidth;
      yName = m_xy2PlotYName;
      yPrecision = m_xy2PlotYColumnPrecision;
      yWidth = m_xy2PlotYColumnWidth;
      uncertainY = m_xy2PlotUncertainY;
    }

    /// <summary>
    /// Defines the name of the x-column of a OneXMultipleY table.
    /// </summary>
    /// <param name="name">The name of the x-column</param>
    /// <param name="precision">The number of precision digits in x</param>
    /// <param name="width">The column width of the plot dimensions</param>
    public void AddXColumn(string name, int precision, int width)
    {      
      this.m_xColumnName = name;
      this.m_xColumnPrecision = precision;
      this.m_xColumnWidth = width;
      if (this.Type == GraphTableType.None)
        this.Type = GraphTableType.OneXMultipleY;
      else if (this.Type == GraphTableType.XYPairs)
        this.Log.Critical("Cannot add a common x column to a graph of type \"xy pairs\"");
    }

    /// <summary>
    /// Returns the values of the x-column.
    /// </summary>
    /// <param name="name">The name of the x-axis</param>
    /// <param name="precision">The number of precision digits in x</param>
    /// <param name="width">The column width of the plot dimensions</param>
    public void GetXColumn(out string name, out int precision, out int width)
    {
      name = this.m_xColumnName;
      precision = this.m_xColumnPrecision;
      width = this.m_xColumnWidth;
    }

    /// <summary>
    /// Defines the values of the next y1-Plot.
    /// </summary>
    /// <param name="name">The name of the y1-column</param>
    /// <param name="precision">The number of precision digits in y1</param>
    /// <param name="width">The column width of the plot dimension in y1</param>
    /// <param name="uncertain">Define if y1 shall be uncertain</param>
    public void AddY1Plot(string name, int precision, int width, bool uncertain)
    {
      this.AddY1Plot(name, precision, width, uncertain, true);
    }

    /// <summary>
    /// Defines the values of the next y1-Plot.
    /// </summary>
    /// <param name="name">The name of the y1-column</param>
    /// <param name="precision">The number of precision digits in y1</param>
    /// <param name="width">The column width of the plot dimension in y1</param>
    /// <param name="uncertain">Define if y1 shall be uncertain</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the column shall be visible in the report</param>
    public void AddY1Plot(string name, int precision, int width, bool uncertain, bool visibleInEssentialGraphTable)
    {
      this.m_y1PlotName.Add(name);
      this.m_y1PlotYColumnPrecision.Add(precision);
      this.m_y1PlotYColumnWidth.Add(width);
      this.m_y1PlotUncertain.Add(uncertain);
      this.m_y1PlotVisibleInEssentialGraphTable.Add(visibleInEssentialGraphTable);
      if (this.Type == GraphTableType.None)
        this.Type = GraphTableType.OneXMultipleY;
      else if (this.Type == GraphTableType.XYPairs)
        this.Log.Critical("Cannot add a y1 plot to a graph of type \"xy pairs\"");
    }

    /// <summary>
    /// Returns the values of the y1-Plots.
    /// </summary>
    /// <param name="name">The name of the y1-columns</param>
    /// <param name="precision">The number of precision digits in y1</param>
    /// <param name="width">The column width of the plot dimension in y1</param>
    /// <param name="uncertain">Define if y1 shall be uncertain</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the column shall be visible in the report</param>
    public void GetY1Plots(out ArrayList name, out ArrayList precision, 
      out ArrayList width, out ArrayList uncertain, out ArrayList visibleInEssentialGraphTable)
    {
      name = m_y1PlotName;
      precision = m_y1PlotYColumnPrecision;
      width = m_y1PlotYColumnWidth;
      uncertain = m_y1PlotUncertain;
      visibleInEssentialGraphTable = m_y1PlotVisibleInEssentialGraphTable;
    }

    /// <summary>
    /// Defines the values of the next y2-Plot.
    /// </summary>
    /// <param name="name">The name of the y2-column</param>
    /// <param name="precision">The number of precision digits in y2</param>
    /// <param name="width">The column width of the plot dimension in y2</param>
    /// <param name="uncertain">Define if y2 shall be uncertain</param>
    public void AddY2Plot(string name, int precision, int width, bool uncertain)
    {
      this.m_y2PlotName.Add(name);
      this.m_y2PlotYColumnPrecision.Add(precision);
      this.m_y2PlotYColumnWidth.Add(width);
      this.m_y2PlotUncertain.Add(uncertain);
      if (this.Type == GraphTableType.None)
        this.Type = GraphTableType.OneXMultipleY;
      else if (this.Type == GraphTableType.XYPairs)
        this.Log.Critical("Cannot add a y2 plot to a graph of type \"xy pairs\"");
    }

    /// <summary>
    /// Returns the values of the y2-Plots.
    /// </summary>
    /// <param name="name">The name of the y2-columns</param>
    /// <param name="precision">The number of precision digits in y2</param>
    /// <param name="width">The column width of the plot dimension in y2</param>
    /// <param name="uncertain">Defines if y2 shall be uncertain</param>
    public void GetY2Plots(out ArrayList name, out ArrayList precision, 
      out ArrayList width, out ArrayList uncertain)
    {
      name = m_y2PlotName;
      precision = m_y2PlotYColumnPrecision;
      width = m_y2PlotYColumnWidth;
      uncertain = m_y2PlotUncertain;
    }

    /// <summary>
    /// Defines the values of the next table column which 
    /// does not belong to the set of plot dimensions.
    /// This is, eg. columns of the graph description which are not plotted into the graph,
    /// but belong to an additional DAC parameter.
    /// Traditionally the only still not included unit value was the depth of the measurement.
    /// With the new dialog additional, more high-level information needed to be included in the
    /// graph table.
    /// Please be aware that additional columns will decrease the process steps.
    /// </summary>
    /// <param name="name">The name of the further column</param>
    /// <param name="parameter">The parameter to take unit and precision information from</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the column shall be visible in the report</param>
    public void AddFurtherColumn(string name, IVFParameter parameter, bool visibleInEssentialGraphTable)
    {
      int precision = 2;
      int width = 10;
      if (parameter is VFValue)
      {
        VFValue value = (VFValue)parameter;
        int exponent = VFMath.GetMetricPrefixExponent(value.MaxLimit);

        AddFurtherColumn(name, value.Unit, exponent, precision, width, visibleInEssentialGraphTable);
      }
      else
      {
        AddFurtherColumn(name, width, visibleInEssentialGraphTable);
      }
    }

    /// <summary>
    /// Defines the values of the next table column which 
    /// does not belong to the set of plot dimensions.
    /// This is, eg. columns of the graph description which are not plotted into the graph,
    /// but belong to an additional DAC parameter.
    /// Traditionally the only still not included unit value was the depth of the measurement.
    /// With the new dialog additional, more high-level information needed to be included in the
    /// graph table.
    /// Please be aware that additional columns will decrease the process steps.
    /// </summary>
    /// <param name="name">The name of the further column</param>
    /// <param name="unit">The unit of the further column</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="precision">The number of precision digits in the further column</param>
    /// <param name="width">The column width of the further column</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the column shall be visible in the report</param>
    public void AddFurtherColumn(string name, UnitType unit, 
      int exponent, int precision, int width, bool visibleInEssentialGraphTable)
    {
      this.m_furtherNumberColumnName.Add(name);
      this.m_furtherNumberColumnUnit.Add(unit);
      this.m_furtherNumberColumnExponent.Add(exponent);
      this.m_furtherNumberColumnPrecision.Add(precision);
      this.m_furtherNumberColumnWidth.Add(width);
      this.m_furtherNumberColumnVisibleInEssentialGraphTable.Add(visibleInEssentialGraphTable);
      this.m_furtherNumberColumnCount.Add(FurtherColumnsCount);
      FurtherColumnsCount++;
    }

    /// <summary>
    /// Returns the values of the further number columns.
    /// </summary>
    /// <param name="name">The name of the further columns</param>
    /// <param name="unit">The unit of the further column</param>
    /// <param name="exponent">The exponent to show if the unit is a time unit</param>
    /// <param name="precision">The number of precision digits in the further column</param>
    /// <param name="width">The column width of the further column</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the columns shall be visible in the report</param>
    /// <param name="position">
    /// The position of the column in the column names array (consider 
    /// the positions of the plot columns in the column names array, 
    /// which are the ones before the further columns).</param>
    public void GetFurtherColumns(out ArrayList name, out ArrayList unit, out ArrayList exponent,
      out ArrayList precision, out ArrayList width, out ArrayList visibleInEssentialGraphTable, out ArrayList position)
    {
      name = m_furtherNumberColumnName;
      unit = m_furtherNumberColumnUnit;
      exponent = m_furtherNumberColumnExponent;
      precision = m_furtherNumberColumnPrecision;
      width = m_furtherNumberColumnWidth;
      visibleInEssentialGraphTable = m_furtherNumberColumnVisibleInEssentialGraphTable;
      position = m_furtherNumberColumnCount;
    }

    /// <summary>
    /// Defines the values of the next table column which 
    /// does not belong to the set of plot dimensions.
    /// This is, eg. columns of the graph description which are not plotted into the graph,
    /// but belong to an additional DAC parameter.
    /// Traditionally the only still not included unit value was the depth of the measurement.
    /// With the new dialog additional, more high-level information needed to be included in the
    /// graph table.
    /// Please be aware that additional columns will decrease the process steps.
    /// </summary>
    /// <param name="name">The name of the further column</param>
    /// <param name="width">The column width of the further column</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the column shall be visible in the report</param>
    public void AddFurtherColumn(string name, int width, bool visibleInEssentialGraphTable)
    {
      this.AddFurtherColumn(name, width, visibleInEssentialGraphTable, false);
   }

    /// <summary>
    /// Defines the values of the next table column which 
    /// does not belong to the set of plot dimensions.
    /// This is, eg. columns of the graph description which are not plotted into the graph,
    /// but belong to an additional DAC parameter.
    /// Traditionally the only still not included unit value was the depth of the measurement.
    /// With the new dialog additional, more high-level information needed to be included in the
    /// graph table.
    /// Please be aware that additional columns will decrease the process steps.
    /// </summary>
    /// <param name="name">The name of the further column</param>
    /// <param name="width">The column width of the further column</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the column shall be visible in the report</param>
    /// <param name="isLinkColumn">Defines if the column is the link column</param>
    public void AddFurtherColumn(string name, int width, bool visibleInEssentialGraphTable, bool isLinkColumn)
    {
      this.m_furtherStringColumnName.Add(name);
      this.m_furtherStringColumnWidth.Add(width);
      this.m_furtherStringColumnVisibleInEssentialGraphTable.Add(visibleInEssentialGraphTable);
      this.m_furtherStringColumnCount.Add(FurtherColumnsCount);
      this.m_furtherStringColumnIsLinkColumn.Add(isLinkColumn);
      FurtherColumnsCount++;
    }

    /// <summary>
    /// Returns the values of the further string columns.
    /// </summary>
    /// <param name="name">The name of the further columns</param>
    /// <param name="width">The column width of the further column</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the columns shall be visible in the report</param>
    /// <param name="position">
    /// The position of the column in the column names array (consider 
    /// the positions of the plot columns in the column names array, 
    /// which are the ones before the further columns).</param>
    /// <param name="isLinkColumn">Defines if the column is the link column</param>
    public void GetFurtherColumns(out ArrayList name, out ArrayList width, 
      out ArrayList visibleInEssentialGraphTable, out ArrayList position, out ArrayList isLinkColumn)
    {
      name = m_furtherStringColumnName;
      width = m_furtherStringColumnWidth;
      visibleInEssentialGraphTable = m_furtherStringColumnVisibleInEssentialGraphTable;
      position = m_furtherStringColumnCount;
      isLinkColumn = m_furtherStringColumnIsLinkColumn;
    }

    /// <summary>
    /// Returns the names of the table columns defined by AddXColumn, 
    /// AddY1Plot and AddFurtherColumn. The x-column and the y1-columns
    /// are only included if a graph table type has been set.
    /// </summary>
    /// <returns>A list of all column names.</returns>
    public List<string> GetColumnNames()
    {
      List<string> columnNames = new List<string>();

      if (this.Type != GraphTableType.None)
      {
        columnNames.Add(this.m_xColumnName);
        columnNames.AddRange(this.m_y1PlotName.Cast<string>().ToList());
      }
      columnNames.AddRange(this.m_furtherNumberColumnName.Cast<string>().ToList());
      columnNames.AddRange(this.m_furtherStringColumnName.Cast<string>().ToList());
      return columnNames;
    }

    /// <summary>
    /// Defines the values of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// </summary>
    /// <param name="parameterName">The name of the parameter</param>
    /// <param name="parameterValue">The value of the parameter</param>
    public void AddParameter(string parameterName, string parameterValue)
    {
      this.AddParameter(parameterName, parameterValue, true);
    }

    /// <summary>
    /// Defines the values of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// </summary>
    /// <param name="parameterName">The name of the parameter</param>
    /// <param name="parameterValue">The value of the parameter</param>
    /// <param name="categoryName">The name of the parameter category</param>
    public void AddParameter(string parameterName, string parameterValue, string categoryName)
    {
      this.AddParameter(parameterName, parameterValue, true, categoryName);
    }

    /// <summary>
    /// Inserts the values of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// </summary>
    /// <param name="index">Location to insert parameter</param>
    /// <param name="parameterName">The name of the parameter</param>
    /// <param name="parameterValue">The value of the parameter</param>
    public void InsertParameter(int index, string parameterName, string parameterValue)
    {
      this.InsertParameter(index, parameterName, parameterValue, true);
    }

    /// <summary>
    /// Inserts the values of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// </summary>
    /// <param name="index">Location to insert parameter</param>
    /// <param name="parameterName">The name of the parameter</param>
    /// <param name="parameterValue">The value of the parameter</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the parameter's column shall be visible in the report</param>
    public void InsertParameter(int index, string parameterName, string parameterValue, bool visibleInEssentialGraphTable)
    {
      this.InsertParameter(index, parameterName, parameterValue, visibleInEssentialGraphTable, null);
    }

    /// <summary>
    /// Inserts the values of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// </summary>
    /// <param name="index">Location to insert parameter</param>
    /// <param name="parameterName">The name of the parameter</param>
    /// <param name="parameterValue">The value of the parameter</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the parameter's column shall be visible in the report</param>
    /// <param name="categoryName">The name of the parameter category</param>
    public void InsertParameter(int index, string parameterName, string parameterValue, bool visibleInEssentialGraphTable, string categoryName)
    {
      this.m_parameterName.Insert(index, parameterName);
      this.m_parameterValue.Insert(index, parameterValue);
      this.m_categoryName.Insert(index, categoryName);
      this.m_parameterVisibleInEssentialGraphTable.Insert(index, visibleInEssentialGraphTable);
    }

    /// <summary>
    /// Defines the values of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// </summary>
    /// <param name="parameterName">The name of the parameter</param>
    /// <param name="parameterValue">The value of the parameter</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the parameter's column shall be visible in the report</param>
    public void AddParameter(string parameterName, string parameterValue, bool visibleInEssentialGraphTable)
    {
      this.AddParameter(parameterName, parameterValue, visibleInEssentialGraphTable, null);
    }

    /// <summary>
    /// Defines the values of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// </summary>
    /// <param name="parameterName">The name of the parameter</param>
    /// <param name="parameterValue">The value of the parameter</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the parameter's column shall be visible in the report</param>
    /// <param name="categoryName">The name of the parameter category</param>
    public void AddParameter(string parameterName, string parameterValue, bool visibleInEssentialGraphTable, string categoryName)
    {
      this.m_parameterName.Add(parameterName);
      this.m_parameterValue.Add(parameterValue);
      this.m_categoryName.Add(categoryName);
      this.m_parameterVisibleInEssentialGraphTable.Add(visibleInEssentialGraphTable);
    }

    /// <summary>
    /// Defines the values of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// </summary>
    /// <param name="parameter">The parameter</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the parameter's column shall be visible in the report</param>
    public void AddParameter(VFValue parameter, bool visibleInEssentialGraphTable)
    {
      this.AddParameter(parameter.Name, parameter.ToString(), visibleInEssentialGraphTable);
    }

    /// <summary>
    /// Defines the values of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// </summary>
    /// <param name="parameter">The parameter</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the parameter's column shall be visible in the report</param>
    /// <param name="categoryName">The name of the parameter category</param>
    public void AddParameter(VFValue parameter, bool visibleInEssentialGraphTable, string categoryName)
    {
      this.AddParameter(parameter.Name, parameter.ToString(), visibleInEssentialGraphTable, categoryName);
    }

    /// <summary>
    /// Defines the names of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// The parameterNameAndValue string needs to be a "Key : Value" string, for
    /// being handled by the Excel export filter.
    /// </summary>
    /// <param name="parameterNameAndValue">The name and value of the parameter</param>
    public void AddParameter(string parameterNameAndValue)
    {
      this.AddParameter(parameterNameAndValue, "");
    }

    /// <summary>
    /// Inserts the names of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// The parameterNameAndValue string needs to be a "Key : Value" string, for
    /// being handled by the Excel export filter.
    /// </summary>
    /// <param name="index">Location to insert parameter</param>
    /// <param name="parameterNameAndValue">The name and value of the parameter</param>
    public void InsertParameter(int index, string parameterNameAndValue)
    {
      this.InsertParameter(index, parameterNameAndValue, "");
    }

    /// <summary>
    /// Defines the names of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// The parameterNameAndValue string needs to be a "Key : Value" string, for
    /// being handled by the Excel export filter.
    /// </summary>
    /// <param name="parameterNameAndValue">The name and value of the parameter</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the parameter's column shall be visible in the report</param>
    public void AddParameter(string parameterNameAndValue, bool visibleInEssentialGraphTable)
    {
      this.AddParameter(parameterNameAndValue, "", visibleInEssentialGraphTable);
    }

    /// <summary>
    /// Inserts the names of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// The parameterNameAndValue string needs to be a "Key : Value" string, for
    /// being handled by the Excel export filter.
    /// </summary>
    /// <param name="index">Location to insert parameter</param>
    /// <param name="parameterNameAndValue">The name and value of the parameter</param>
    /// <param name="visibleInEssentialGraphTable">Defines if the parameter's column shall be visible in the report</param>
    public void InsertParameter(int index, string parameterNameAndValue, bool visibleInEssentialGraphTable)
    {
      this.InsertParameter(index, parameterNameAndValue, "", visibleInEssentialGraphTable);
    }

    /// <summary>
    /// Returns the names of further parameters which had not been
    /// modeled over the DAC parameters of the process data and where not generated
    /// in the process step.
    /// This is, e.g. additional information of the graph table.
    /// </summary>
    /// <param name="parameterName">The name of the parameter</param>
    /// <param name="parameterValue">The value of the parameter</param>
    /// <param name="categoryName">The category name of the parameter</param>
    /// <param name="parameterVisibleInEssentialGraphTable">Defines if the parameter's column shall be visible in the report</param>
    public void GetParameters(out ArrayList parameterName, out ArrayList parameterValue, 
      out ArrayList categoryName, out ArrayList parameterVisibleInEssentialGraphTable)
    {
      parameterName = this.m_parameterName;
      parameterValue = this.m_parameterValue;
      categoryName = this.m_categoryName;
      parameterVisibleInEssentialGraphTable = this.m_parameterVisibleInEssentialGraphTable;
    }

    /// <summary>
    /// Returns a copy of the given parameter, carrying the value stored
    /// in the graph table under the parameter's name, if there is one.
    /// </summary>
    /// <param name="parameter">A VFValue whose name shall be looked for</param>
    /// <returns>The found parameter object</returns>
    public VFValue GetParameter(VFValue parameter)
    {
        //new instance of parameter object to type VFVAlue as return
        VFValue returnParameter = new VFValue(parameter);

      if (this.m_parameterName.Contains(parameter.Name))
      {
        //find index of the named parameter
        var index = this.m_parameterName.IndexOf(parameter.Name);

        // save as return Value and create VFValue by string parsing
          returnParameter.FromString(this.m_parameterValue[index].ToString());

      }

      return returnParameter;
    }

    public void AddParametersWithCaptionsToGraphTable(VFObject[] relatedProperties, bool complianceMode)
    {
      if (AreCategoriesInParameterNames())
        MoveCategoryNamesFromParameterNames();

      var parameters = new List<VFString>(GetCleanParameterList());
      var properties = new List<VFObject>(relatedProperties);
      var propertiesAndParameters = CombineAllParametersWithProperties(properties, parameters);
      var categories = GetPropertiesCategories(propertiesAndParameters, complianceMode).Distinct();
      m_parameterName.Clear();
      m_parameterValue.Clear();
      m_categoryName.Clear();
      m_parameterVisibleInEssentialGraphTable.Clear();
      foreach(var category in categories)
      {
        AddCaptions(category);
        AddParameter(propertiesAndParameters, category, complianceMode);
      }
    }

    private bool AreCategoriesInParameterNames()
    {
      return m_parameterName.Cast<string>().AsEnumerable().Any(name => name.StartsWith(m_CaptionFrame));
    }

    private void MoveCategoryNamesFromParameterNames()
    {
      var copyOfParameterName = new string[m_parameterName.Count];
      string categoryName = null;
      m_parameterName.CopyTo(copyOfParameterName);
      m_categoryName.Clear();
      for(var i = 0; i < copyOfParameterName.Length; i++)
      {
        var name = copyOfParameterName[i].ToString();
        if(name.StartsWith(m_CaptionFrame))
        {
          m_parameterValue.RemoveAt(m_parameterName.IndexOf(name));
          m_parameterName.Remove(name);
          categoryName = name.Replace(m_CaptionFrame, "");
        }
        else
        {
          m_categoryName.Add(categoryName);
        }
      }
    }

    private List<VFString> GetCleanParameterList()
    {
      if(m_parameterName.Count != m_parameterValue.Count || m_parameterName.Count != m_categoryName.Count)
        throw new Exception(string.Format("The number of parameter names: {0}, is not equal to the number of values: {1} or categories: {2}", m_parameterName.Count, m_parameterValue.Count, m_categoryName.Count));

      var parameters = new List<VFString>();
      string category = null;
      for(var i = 0; i < m_parameterName.Count; i++)
      {
        var parameterName = m_parameterName[i].ToString();
        var parameterValue = m_parameterValue[i].ToString();
        var parameter = new VFString(parameterName, parameterValue);
        if(m_categoryName[i] != null && m_categoryName[i].ToString() != m_DefaultCategoryString)
        {
          category = m_categoryName[i].ToString();
        }
        else
        {
          category = null;
        }
        parameter.Category = category;
        parameters.Add(parameter);
      }

      return parameters;
    }

    private IEnumerable<VFObject> CombineAllParametersWithProperties(List<VFObject> properties, List<VFString> parameters)
    {
      properties = WriteParameterValuesToProperties(properties, parameters);
      var listOfPropertiesAndParameters = properties.AsEnumerable();
      foreach(var parameter in parameters)
      {
        if(!DoesNameExistInProperties(parameter.Name, properties))
        {
          listOfPropertiesAndParameters = listOfPropertiesAndParameters.Append(parameter);
        }
      }
      return listOfPropertiesAndParameters;
    }

    private List<VFObject> WriteParameterValuesToProperties(List<VFObject> properties, List<VFString> parameters)
    {
      VFObject[] copyOfProperties = new VFObject[properties.Count];
      properties.CopyTo(copyOfProperties);
      for(var i = 0; i < copyOfProperties.Count(); i++)
      {
        foreach(var parameter in parameters)
        {
          if(copyOfProperties[i].Name == parameter.Name)
          {
            parameter.Category = properties[i].Category;
            properties[i] = parameter;
          }
        }
      }
      return properties;
    }

    private bool DoesNameExistInProperties(string name, List<VFObject> properties)
    {
      return properties.Any(property => property.Name.Equals(name));
    }

    internal List<string> GetPropertiesCategories(IEnumerable<VFObject> properties, bool complianceMode)
    {
      var categories = properties.Where(property => IsPropertyVisibleInReport((IVFParameter)property, complianceMode)).Select(property => property.Category).Distinct().ToList();
      categories.Sort((a, b) => a != null ? ((b != null) ? a.CompareTo(b) : 1) : -1);
      return categories;
    }

    private void AddCaptions(string category)
    {
      string captionText = category != null ? category : m_DefaultCategoryString;
      AddParameter(String.Empty);
      AddParameter(m_CaptionFrame + captionText + m_CaptionFrame);
    }

    private void AddParameter(IEnumerable<VFObject> allParametersAndProperties, string category, bool complianceMode)
    {
      foreach(var parameterOrProperty in allParametersAndProperties)
      {
        IVFParameter property = (IVFParameter)parameterOrProperty;
        if(category == property.Category && IsPropertyVisibleInReport(property, complianceMode))
        {
          string parameterValue = ReplaceVerticalBarBySemicolon(property.ToString());
          AddParameter(property.Name, TableValueBridge.AddPrefixQuote(parameterValue));
        }
      }
    }

    private bool IsPropertyVisibleInReport(IVFParameter property, bool complianceMode)
    {
      return (!complianceMode && property.AccessRights.VisibleInReport == AccessRightE.Expert) || property.AccessRights.VisibleInReport == AccessRightE.User;
    }

    private string ReplaceVerticalBarBySemicolon(string incomingString)
    {
      return incomingString.Replace("|", ";");
    }
  }
}
