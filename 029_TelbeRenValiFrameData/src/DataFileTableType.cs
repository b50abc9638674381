namespace TelbeRen.ValiFrame.Data
{
    /// <summary> Type codes of the objects that a data file's lists hold. </summary>
    public enum DataFileTableType : uint
    {
        ColumnData = 1,
        ColumnsBunchData,
        GraphData,
        AxisData,
        PlotData,
        ParameterBunchData
    }
}
