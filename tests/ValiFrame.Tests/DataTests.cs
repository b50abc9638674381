/*
 * Tests table data through its whole life: the factory turns a graph table into table data, points
 * and entries are added, and the data is saved and loaded back from a binary file and from a
 * DataTable. It is also written as an HTML report and shown in the Excel viewer. SweepWithOnePoint
 * and SweepWithEntries build the shared sweep, and AssertLoadedWhole compares a loaded copy with
 * its source. InExcel attaches an Excel viewer, hands the view and the active worksheet to a
 * check, and closes the factory afterwards.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Data;
using TelbeRen.ValiFrame.ExcelGraphTableViewer;
using TelbeRen.ValiFrame.HtmlGraphTableViewer;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValiFrame.Tests
{
    public class DataTests
    {
        /// <summary> An amplitude sweep's graph table (frequency in MHz, amplitude in mV) with one point, as the factory makes it. </summary>
        private static VFGraphTable SweepWithOnePoint()
        {
            var graphTable = new VFGraphTable("Amplitude sweep") { Title = "Amplitude sweep" };
            // The axes carry prefix exponents, 6 for the X axis and -3 for Y1, which is why the
            // labels asserted later read MHz and mV.
            graphTable.DefineXAxis("Frequency", 1e6, 1e9, UnitType.Hertz, 6, ScaleType.Linear);
            graphTable.DefineY1Axis("Amplitude", 0, 1, UnitType.Volt, -3, ScaleType.Linear);
            graphTable.AddXColumn("Frequency", 3, 12);
            graphTable.AddY1Plot("Amplitude", 3, 12, false);
            graphTable.AddParameter(new VFValue("Offset", 0.25, UnitType.Volt), true);

            // TableData is read only after the factory has run, since the factory is what creates
            // it.
            Assert.True(new VFTableDataFactory().CreateTableData(graphTable));
            VFGraphData graph = graphTable.TableData.Graph;
            // A point is set by its X first and then each plot's Y; 2e6 Hz and 0.5 V show in axis
            // units as 2.000 MHz and 500.000 mV in the HTML test.
            Assert.True(graph.SetX(new VFValue(2e6, UnitType.Hertz)));
            Assert.True(graph.AddY("Amplitude", new VFValue(0.5, UnitType.Volt)));
            return graphTable;
        }

        /// <summary> The sweep's table data with a further row added through AddEntry, the amplitude in red. </summary>
        private static VFTableData SweepWithEntries()
        {
            VFTableData table = SweepWithOnePoint().TableData;
            // Rows added through AddEntry, the second with a colour, so the loaders must carry a
            // coloured entry as well.
            Assert.True(table.AddEntry("Frequency", 3e6));
            Assert.True(table.AddEntry("Amplitude", new VFValue(0.75, UnitType.Volt), new VFColor(Color.Red)));
            return table;
        }

        [Fact]
        public void FactoryTurnsAGraphTableIntoTableDataThatTakesPointsInTheAxisUnits()
        {
            VFGraphTable graphTable = SweepWithOnePoint();
            VFTableData table = graphTable.TableData;
            VFGraphData graph = table.Graph;
            // A value in percent does not fit the volt axis and is refused.
            Assert.False(graph.AddY("Amplitude", new VFValue(0.5, UnitType.Percent)));
            int colours = table.ColourList.Count;
            Assert.False(table.AddEntry("Amplitude", new VFValue(0.5, UnitType.Percent))); // a refused entry adds no colour
            Assert.Equal(colours, table.ColourList.Count);

            Assert.True(table.GetEntry("Amplitude", 0, out VFValue y));
            // The point set as 0.5 V reads back as 0.5, not as the 500 shown in mV.
            Assert.Equal(0.5, y.Value);
            Assert.Equal("Frequency [MHz]", ((VFColumnData)table.ColumnHashTable["Frequency"]).Label);
            Assert.Equal("Amplitude [mV]", graph.Y1Axis.Label);
            Assert.Equal("0.25 V", table.ParameterHashTable["Offset"]);
            // GetParameter is given a template with name, unit and value 0, and the stored 0.25
            // comes back.
            Assert.Equal(0.25, graphTable.GetParameter(new VFValue("Offset", 0, UnitType.Volt)).Value);
        }

        /// <summary> The loaded table data holds the columns' values, the parameter, the columns bunch and the graph of the table. </summary>
        private static void AssertLoadedWhole(VFTableData table, VFTableData loaded)
        {
            Assert.Equal(table.Name, loaded.Name);
            Assert.Equal("Amplitude sweep", loaded.Title);
            foreach (VFColumnData column in table.ColumnList)
            {
                var loadedColumn = (VFColumnData)loaded.ColumnHashTable[column.Name];
                Assert.Equal(column.Label, loadedColumn.Label);
                // Entries are compared as arrays, so the order and count of rows must match too.
                Assert.Equal(column.EntryList.ToArray(), loadedColumn.EntryList.ToArray());
            }
            Assert.Equal("0.25 V", loaded.ParameterHashTable["Offset"]);
            // The columns bunch Main must list both columns in their order.
            Assert.Equal(new[] { "Frequency", "Amplitude" },
                ((VFColumnsBunchData)loaded.ColumnsBunchHashTable["Main"]).ToArray().Select(item => item.ToString()));
            VFGraphData graph = loaded.Graph;
            Assert.Equal("Frequency [MHz]", graph.XAxis.Label);
            Assert.Equal("Amplitude [mV]", graph.Y1Axis.Label);
            // The axis end is compared in base units: 1 GHz is 1e9.
            Assert.Equal(1e9, graph.XAxis.End.Value);
            Assert.Null(graph.Y2Axis);
            Assert.True(graph.Y1PlotHashTable.ContainsKey("Amplitude"));
            // The loaded graph must refer back to the loaded table itself.
            Assert.Same(loaded, graph.TableData);
            // Colours are compared by ARGB, so equal colours built separately compare equal.
            Assert.Equal(table.ColourList.Cast<VFColor>().Select(colour => colour.Value.ToArgb()),
                loaded.ColourList.Cast<VFColor>().Select(colour => colour.Value.ToArgb()));
            VFPlotData[] plots = table.Graph.Y1PlotList.Cast<VFPlotData>().ToArray();
            VFPlotData[] loadedPlots = graph.Y1PlotList.Cast<VFPlotData>().ToArray();
            Assert.Equal(plots.Length, loadedPlots.Length);
            for (int i = 0; i < plots.Length; i++)
            {
                // Each loaded plot must use the very column objects held by the loaded table, not
                // copies of them.
                Assert.Same(loaded.ColumnHashTable[plots[i].XColumn.Name], loadedPlots[i].XColumn);
                Assert.Same(loaded.ColumnHashTable[plots[i].YColumn.Name], loadedPlots[i].YColumn);
                Assert.Equal(plots[i].YColumn.EntryList.ToArray(), loadedPlots[i].YColumn.EntryList.ToArray());
            }
        }

        [Fact]
        public void TableDataSavedToAFileLoadsBackWhole()
        {
            VFTableData table = SweepWithEntries();
            // GetTempFileName creates the file, and the finally deletes it whether or not an
            // assert fails.
            string file = Path.GetTempFileName();
            try
            {
                Assert.True(table.SaveTo(file));
                var loaded = new VFTableData("Loaded", false, false);
                long loadedID;
                using (var reader = new BinaryReader(File.OpenRead(file)))
                    Assert.True(loaded.FromBinaryReader(reader, out loadedID));
                // The reader reports the ID saved with the table, which must be the source table's
                // runtime ID.
                Assert.Equal(table.UniqueRuntimeID, loadedID);
                AssertLoadedWhole(table, loaded);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary> A column for obj (column name: its ID, where it stands first; caption: its name, first row: its text; a list's: its item count), then its parts' columns. </summary>
        private static void AddColumns(DataTable data, VFObject obj)
        {
            // Walks the tree depth first: a list's parts are its items, a property owner's are its
            // properties then its children, other objects have none, and null parts are dropped.
            var list = obj as VFObjectList;
            VFObject[] parts = list != null ? list.ToArray()
                : obj is VFPropertyOwner owner ? owner.Properties.Concat(owner.Children).ToArray() : new VFObject[0];
            parts = parts.Where(part => part != null).ToArray();
            string id = obj.UniqueRuntimeID.ToString();
            // A taken name becomes "Column n", with n the count before adding; for example, a
            // fourth column under a taken ID is named "Column 3".
            DataColumn column = data.Columns.Add(data.Columns.Contains(id) ? "Column " + data.Columns.Count : id);
            column.Caption = obj.Name;
            // A list's cell holds its item count as text; any other object's cell holds its
            // ToString text.
            data.Rows[0][column] = list != null ? parts.Length.ToString() : obj.ToString();
            foreach (VFObject part in parts)
                AddColumns(data, part);
        }

        [Fact]
        public void TableDataLoadsFromADataTable()
        {
            VFTableData table = SweepWithEntries();
            var data = new DataTable();
            // The single row must exist before AddColumns writes into Rows[0].
            data.Rows.Add(data.NewRow());
            AddColumns(data, table);
            var loaded = new VFTableData("Loaded", false, false);
            int index = 0;

            Assert.True(loaded.FromDataTable(data, ref index));
            // The index ending at Columns.Count shows that every column written was read.
            Assert.Equal(data.Columns.Count, index);
            Assert.Equal(table.WindowPosition, loaded.WindowPosition);
            AssertLoadedWhole(table, loaded);
        }

        [Fact]
        public void ColumnDataReadsItsTextBackScalingPrefixedUnitsAndRefusesAnUnknownUnit()
        {
            var column = new VFColumnData("Amplitude", UnitType.Volt);
            column.EntryList.Add(0.5);
            var copy = new VFColumnData("Copy");
            // ToString and FromString must round-trip the name, the unit and the entries.
            Assert.True(copy.FromString(column.ToString()));
            Assert.Equal("Amplitude", copy.Name);
            Assert.True(copy.Unit == UnitType.Volt);
            Assert.Equal(0.5, (double)copy.EntryList[0]);

            // The label Current [2mA] carries a scale: the entry 3 reads as 3 × 2 mA = 0.006 A,
            // and the unit becomes ampere.
            Assert.True(copy.FromString("Number|Near|-1|6|0|Current [2mA]|3"));
            Assert.True(copy.Unit == UnitType.Ampere);
            Assert.Equal(0.006, (double)copy.EntryList[0], 12);

            // dBm is the unknown unit here, so the whole read must fail.
            Assert.False(copy.FromString("Number|Near|-1|6|0|Power [dBm]|3"));
        }

        [Fact]
        public void HtmlBuilderWritesTheTableDataAsAReportWithTitleParametersResultsAndGraph()
        {
            // The report is expected to exist already at TempFileLocation once the builder is
            // made; the finally deletes it.
            var builder = new VFHtmlBuilder(SweepWithOnePoint().TableData, new object());
            try
            {
                string html = File.ReadAllText(builder.TempFileLocation);
                Assert.Contains("<title>Amplitude sweep</title>", html);
                Assert.Contains("<td>Offset</td><td>0.25 V</td>", html);
                Assert.Contains("<th>Frequency [MHz]</th><th>Amplitude [mV]</th>", html);
                // The point at 2e6 Hz and 0.5 V appears in axis units with three decimals.
                Assert.Contains("<td class=\"number\">2.000</td><td class=\"number\">500.000</td>", html);
                Assert.Contains("<polyline", html);
            }
            finally
            {
                File.Delete(builder.TempFileLocation);
            }
        }

        [Fact]
        public void ExcelViewerFromItsComponentWritesTheTableDataIntoAWorkbook()
        {
            // Close is called in the finally, so the factory is released even when an assert
            // fails.
            var factory = (IVFGraphTableViewerFactory)new TelbeRen.ValiFrame.ExcelGraphTableViewer.VFInstanceCreator().CreateInstance();
            IVFGraphTableViewer viewer = factory.CreateViewer();
            VFTableData table = SweepWithOnePoint().TableData;
            Assert.True(table.AttachViewer(viewer, true, out IVFGraphTableView view));
            // This point comes after attaching, so the saved workbook must also hold data added
            // while the viewer was attached.
            Assert.True(table.Graph.SetX(new VFValue(3e6, UnitType.Hertz)));
            Assert.True(table.Graph.AddY("Amplitude", new VFValue(0.75, UnitType.Volt)));

            string file = Path.Combine(Path.GetTempPath(), "excel-viewer-" + System.Guid.NewGuid().ToString("N") + ".xlsx");
            try
            {
                Assert.True(viewer.SaveTo(file));
                string workbook = File.ReadAllText(file);
                Assert.Contains("Frequency [MHz]", workbook);
                Assert.Contains("0.25 V", workbook);
            }
            finally
            {
                File.Delete(file);
                factory.Close();
            }
        }

        [Fact]
        public void ExcelViewerDrawsEachPlotOfAWideTableFromItsColumnAndInItsStyle()
        {
            var graphTable = new VFGraphTable("Wide sweep") { Title = "Wide sweep" };
            graphTable.DefineXAxis("Frequency", 1e6, 1e9, UnitType.Hertz, 6, ScaleType.Linear);
            graphTable.DefineY1Axis("Amplitude", 0, 1, UnitType.Volt, -3, ScaleType.Linear);
            graphTable.AddXColumn("Frequency", 3, 12);
            // 52 plots need value columns B to BA, running past Z into two-letter names.
            for (int plot = 1; plot <= 52; plot++)
                graphTable.AddY1Plot("Lane " + plot, 3, 12, false);
            Assert.True(new VFTableDataFactory().CreateTableData(graphTable));
            VFPlotData[] plots = graphTable.TableData.Graph.Y1PlotList.Cast<VFPlotData>().ToArray();
            // Plots 2, 3, 6 and 7 get styles of their own, while the rest keep the factory's; the
            // asserts below check both kinds.
            plots[1].LineStyle = LineStyleType.Dashed;
            plots[2].LineStyle = LineStyleType.Dotted;
            plots[5].Marker = MarkerType.Dot; // a small circle; the first five keep the factory's markers
            plots[6].Marker = MarkerType.Diamond;
            plots[1].LineThickness = LineThicknessType.Hairline;
            plots[2].LineThickness = LineThicknessType.Medium;
            Assert.True(graphTable.TableData.Graph.SetX(new VFValue(2e6, UnitType.Hertz)));
            foreach (VFPlotData plot in plots)
                Assert.True(graphTable.TableData.Graph.AddY(plot.Name, new VFValue(0.5, UnitType.Volt)));

            InExcel(graphTable.TableData, true, (view, sheet) =>
            {
                Excel.Chart chart = ((Excel.ChartObject)sheet.ChartObjects(1)).Chart;
                Excel.Series[] series = Enumerable.Range(1, 52).Select(index => (Excel.Series)chart.SeriesCollection(index)).ToArray();
                Assert.Equal(Enumerable.Range(2, 52), series.Select(each => ((Excel.Range)each.Values).Column)); // B to BA
                // Plots 1 to 5 keep the factory's Square, Circle, Triangle, Plus and X; plot 6,
                // set to Dot, shows as Circle, and plot 7 as Diamond.
                Assert.Equal("Square Circle Triangle Plus X Circle Diamond", string.Join(" ", series.Take(7).Select(each => each.MarkerStyle)).Replace("xlMarkerStyle", ""));
                Assert.Equal("xlContinuous xlDash xlDot", string.Join(" ", series.Take(3).Select(each => each.Border.LineStyle)));
                // Border.Weight comes back as an object and is converted to the enum for its name:
                // plot 1 keeps Thin, plot 2 is Hairline and plot 3 Medium.
                Assert.Equal("xlThin xlHairline xlMedium", string.Join(" ", series.Take(3).Select(each => (Excel.XlBorderWeight)System.Convert.ToInt32(each.Border.Weight))));
            });
        }

        /// <summary> A table without a graph: a number column and a text column. </summary>
        private static VFTableData LevelTable()
        {
            var table = new VFTableData("Levels", false, true);
            table.AddColumn(new VFColumnData("Level", UnitType.Volt));
            table.AddColumn(new VFColumnData("Result", 12));
            return table;
        }

        /// <summary> Attaches an Excel viewer to the table and hands its view and its worksheet to check. </summary>
        private static void InExcel(VFTableData table, bool import, System.Action<VFGraphTableView, Excel.Worksheet> check)
        {
            // The cast to the concrete factory type reaches ExcelApplication; Close in the finally
            // runs even when the check throws.
            var factory = (VFGraphTableViewerFactory)new TelbeRen.ValiFrame.ExcelGraphTableViewer.VFInstanceCreator().CreateInstance();
            try
            {
                Assert.True(table.AttachViewer(factory.CreateViewer(), import, out IVFGraphTableView view));
                // The sheet checked is whichever one is active in that Excel application after
                // attaching.
                check((VFGraphTableView)view, (Excel.Worksheet)factory.ExcelApplication.ActiveSheet);
            }
            finally
            {
                factory.Close();
            }
        }

        private static int RowOf(Excel.Worksheet sheet, string text)
        {
            // Returns the first of rows 1 to 20 whose A cell equals the text; First throws when
            // none does, which fails the test.
            return Enumerable.Range(1, 20).First(row => text.Equals(sheet.Range["A" + row].Value));
        }

        /// <summary> The colours of the level table's three rows, cell by cell; a cell without one is white. </summary>
        private static string CellColours(Excel.Worksheet sheet)
        {
            // The header row is found by the Level column's label from a fresh level table, and
            // the three data rows follow it.
            int header = RowOf(sheet, ((VFColumnData)LevelTable().ColumnList[0]).Label);
            return string.Join(" ", from row in Enumerable.Range(header + 1, 3)
                                    from column in new[] { "A", "B" }
                                    let colour = (object)sheet.Range[column + row].Interior.Color
                                    select colour is System.IConvertible ? ColorTranslator.FromOle(System.Convert.ToInt32(colour)).Name : "White");
        }

        [Fact]
        public void ExcelViewerColoursTheCellsOfColouredEntriesAndNoOthers()
        {
            // Row by row, Level then Result: Red White, White Blue, Lime White; the Transparent
            // entry and the uncoloured ones all read White.
            const string colours = "Red White White Blue Lime White";
            void Fill(VFTableData table)
            {
                table.AddEntry("Level", new VFValue(0.1, UnitType.Volt), new VFColor(Color.Red));
                table.AddEntry("Result", "fail");
                table.AddEntry("Level", 0.2);
                table.AddEntry("Result", "pass", new VFColor(Color.Blue));
                table.AddEntry("Level", new VFValue(0.3, UnitType.Volt), new VFColor(Color.Lime));
                table.AddEntry("Result", "pass", new VFColor(Color.Transparent));
            }

            // entries added while the view is open
            foreach (DataTransferModeType mode in new[] { DataTransferModeType.LargeGraph, DataTransferModeType.Synchronous })
            {
                VFTableData live = LevelTable();
                InExcel(live, false, (view, sheet) =>
                {
                    view.DataTransferMode = mode;
                    Fill(live);
                    Assert.Equal(colours, CellColours(sheet));
                });
            }

            // a finished table, imported
            VFTableData finished = LevelTable();
            Fill(finished);
            // The same entries, added before attaching and then imported, must give identical
            // colours.
            InExcel(finished, true, (view, sheet) => Assert.Equal(colours, CellColours(sheet)));
        }

        [Fact]
        public void ExcelViewerWritesAChangedParameterIntoItsOwnRow()
        {
            VFTableData table = LevelTable();
            // Five parameters valued old, among them Offset step, whose name begins with Offset,
            // and Pattern|length, which spans two rows.
            foreach (string name in new[] { "<Header>", "<Footer>", "Offset step", "Offset", "Pattern|length" })
                table.AddParameter(name, "old");
            InExcel(table, false, (view, sheet) =>
            {
                Assert.True(table.SetParameter("Offset", "0.5 V"));
                Assert.True(table.SetParameter("Pattern|length", "128")); // a name of two lines has its value in the last
                // Offset step keeps old although Offset changed; the Pattern row holds no value,
                // and the length row holds 128.
                Assert.Equal(new object[] { "old", "0.5 V", null, "128" },
                    new[] { "Offset step", "Offset", "Pattern", "length" }.Select(name => sheet.Range["B" + RowOf(sheet, name)].Value));
            });
        }
    }
}
