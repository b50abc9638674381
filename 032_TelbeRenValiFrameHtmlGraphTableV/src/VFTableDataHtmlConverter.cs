/*
 * Render fills every fragment property from the current data, and each call rebuilds them all;
 * until the first call they are empty strings. Text goes through HTML encoding, images become
 * inline PNG data URIs, and the graph is drawn as inline SVG. For the graph, Position turns each
 * data value into a 0-to-1 fraction along its axis, and AppendPlots maps that fraction into the
 * fixed plot area inside the margins.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Drawing;
using System.Text;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Data;

namespace TelbeRen.ValiFrame.HtmlGraphTableViewer
{
    /// <summary>
    /// Renders the parts of one VFTableData as HTML fragments: title, subtitle, caption (header), its active
    /// graph as an SVG drawing, its images, the parameters table and the results table. Render reads the data
    /// again each time.
    /// </summary>
    public class VFTableDataHtmlConverter
    {
        /// <summary>
        /// The plot frame is the drawing minus Margin on every side, so 540 by 220 pixels.
        /// </summary>
        private const int GraphWidth = 640;
        private const int GraphHeight = 320;
        private const int Margin = 50;
        private readonly VFTableData m_TableData;

        public VFTableDataHtmlConverter(VFTableData tableData)
        {
            m_TableData = tableData;
        }

        public string TitleHtml { get; private set; } = "";
        public string SubTitleHtml { get; private set; } = "";
        public string HeaderHtml { get; private set; } = "";
        public string GraphHtml { get; private set; } = "";
        public string ImagesHtml { get; private set; } = "";
        public string ParamTableHtml { get; private set; } = "";
        public string ResultsTableHtml { get; private set; } = "";

        public void Render()
        {
            TitleHtml = Encode(m_TableData.Title);
            SubTitleHtml = Encode(m_TableData.SubTitle);
            HeaderHtml = Encode(m_TableData.Caption);
            GraphHtml = RenderGraph(m_TableData.Graph);
            ImagesHtml = RenderImages();
            ParamTableHtml = RenderParameters();
            ResultsTableHtml = RenderResults();
        }

        private static string Encode(string text)
        {
            // A null title, subtitle, caption or label renders as nothing instead of failing.
            return WebUtility.HtmlEncode(text ?? "");
        }

        private string RenderImages()
        {
            var html = new StringBuilder();
            foreach (byte[] image in m_TableData.ImageBuffers)
                html.AppendFormat("<img src=\"data:image/png;base64,{0}\"/>\n", Convert.ToBase64String(image));
            return html.ToString();
        }

        /// <summary> Parameter values lose the leading quote that keeps a spreadsheet from reading them as numbers. </summary>
        private string RenderParameters()
        {
            var html = new StringBuilder("<table class=\"parameters\">\n");
            foreach (string name in m_TableData.ParameterNameList)
            {
                // A name with no entry in the hashtable shows an empty value. TrimStart removes
                // every leading quote, so "'3.5" shows as 3.5.
                string value = ((string)m_TableData.ParameterHashTable[name] ?? "").TrimStart('\'');
                html.AppendFormat("<tr><td>{0}</td><td>{1}</td></tr>\n", Encode(name), Encode(value));
            }
            return html.Append("</table>").ToString();
        }

        /// <summary> Numbers show in the column's unit prefix (its multiplier) with its displayed precision. </summary>
        private string RenderResults()
        {
            var html = new StringBuilder("<table class=\"results\">\n<tr>");
            // rows ends up as the entry count of the longest column. Cells past the end of shorter
            // columns come out empty in RenderCell.
            int rows = 0;
            foreach (VFColumnData column in m_TableData.ColumnList)
            {
                html.AppendFormat("<th>{0}</th>", Encode(column.Label));
                rows = Math.Max(rows, column.EntryList.Count);
            }
            html.Append("</tr>\n");
            for (int row = 0; row < rows; row++)
            {
                html.Append("<tr>");
                foreach (VFColumnData column in m_TableData.ColumnList)
                    html.Append(RenderCell(column, row));
                html.Append("</tr>\n");
            }
            return html.Append("</table>").ToString();
        }

        private static string RenderCell(VFColumnData column, int row)
        {
            // An empty cell keeps the later columns of the row in their places.
            if (row >= column.EntryList.Count || column.EntryList[row] == null)
                return "<td></td>";
            object entry = column.EntryList[row];
            switch (column.EntryType)
            {
                case ColumnEntryType.Number:
                    // The entry must be a boxed double for this cast. Invariant culture always
                    // writes a period as the decimal point. For example, 2.5e-9 with multiplier
                    // 1e9 and precision 2 gives "2.50".
                    string number = ((double)entry * column.Multiplier).ToString("F" + column.DisplayedPrecision, CultureInfo.InvariantCulture);
                    return "<td class=\"number\">" + number + "</td>";
                case ColumnEntryType.Link:
                    // The same encoded text serves as both the link target and the visible text.
                    return string.Format("<td><a href=\"{0}\">{0}</a></td>", Encode(entry.ToString()));
                default:
                    return "<td>" + Encode(entry.ToString()) + "</td>";
            }
        }

        /// <summary> Each plot is a polyline in its colour, scaled to its x-axis and its y1- or y2-axis. </summary>
        private static string RenderGraph(VFGraphData graph)
        {
            // With no x-axis or y1-axis there is nothing to scale against, so the graph is left
            // out. The y2-axis is optional.
            if (graph == null || graph.XAxis == null || graph.Y1Axis == null)
                return "";
            var svg = new StringBuilder();
            svg.AppendFormat("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{0}\" height=\"{1}\">\n", GraphWidth, GraphHeight);
            svg.AppendFormat("<rect x=\"{0}\" y=\"{0}\" width=\"{1}\" height=\"{2}\" fill=\"none\" stroke=\"black\"/>\n",
                Margin, GraphWidth - 2 * Margin, GraphHeight - 2 * Margin);
            svg.AppendFormat("<text x=\"{0}\" y=\"{1}\" text-anchor=\"middle\">{2}</text>\n", GraphWidth / 2, GraphHeight - 10, Encode(graph.XAxis.Label));
            // The y1 label sits above the top-left corner of the frame.
            svg.AppendFormat("<text x=\"10\" y=\"{0}\">{1}</text>\n", Margin - 10, Encode(graph.Y1Axis.Label));
            AppendPlots(svg, graph.XAxis, graph.Y1Axis, graph.Y1PlotList);
            if (graph.Y2Axis != null)
                AppendPlots(svg, graph.XAxis, graph.Y2Axis, graph.Y2PlotList);
            return svg.Append("</svg>").ToString();
        }

        private static void AppendPlots(StringBuilder svg, VFAxisData xAxis, VFAxisData yAxis, VFObjectList plots)
        {
            foreach (VFPlotData plot in plots)
            {
                if (plot.XColumn == null || plot.YColumn == null)
                    continue;
                var points = new StringBuilder();
                // Points are paired by index, up to the end of the shorter column.
                int count = Math.Min(plot.XColumn.EntryList.Count, plot.YColumn.EntryList.Count);
                for (int i = 0; i < count; i++)
                {
                    double x = Position(plot.XColumn.EntryList[i], xAxis);
                    double y = Position(plot.YColumn.EntryList[i], yAxis);
                    // Skipped points make the polyline join their neighbours straight across the
                    // gap.
                    if (double.IsNaN(x) || double.IsNaN(y))
                        continue;
                    // SVG y grows downwards, so the fraction is measured up from the bottom edge
                    // of the frame. For example, fractions 0.5 and 0.25 land at 320,215. Values
                    // outside the axis range fall outside the frame, since nothing clips them.
                    points.AppendFormat(CultureInfo.InvariantCulture, "{0:0.#},{1:0.#} ",
                        Margin + x * (GraphWidth - 2 * Margin), GraphHeight - Margin - y * (GraphHeight - 2 * Margin));
                }
                Color color = plot.PlotColor;
                // Only red, green and blue are written, so alpha is ignored.
                svg.AppendFormat("<polyline fill=\"none\" stroke=\"#{0:X2}{1:X2}{2:X2}\" points=\"{3}\"/>\n",
                    color.R, color.G, color.B, points.ToString().TrimEnd());
            }
        }

        /// <summary> Where value lies between the axis start (0) and end (1), on a linear or logarithmic scale; NaN where it can't be placed. </summary>
        private static double Position(object entry, VFAxisData axis)
        {
            // An entry may be a double or a string parsed with invariant culture. For anything
            // else, "as string" yields null, TryParse fails, and the point becomes NaN.
            double value, start = axis.Start.Value, end = axis.End.Value;
            if (entry is double number)
                value = number;
            else if (!double.TryParse(entry as string, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return double.NaN;
            if (axis.Scale == ScaleType.Logarithmic)
            {
                // Logarithms need positive values, so any zero or negative value or axis end makes
                // the point unplaceable.
                if (value <= 0 || start <= 0 || end <= 0)
                    return double.NaN;
                // After taking log10 the interpolation is linear. For example, on an axis from 1
                // to 100, the value 10 gives (1-0)/(2-0) = 0.5.
                value = Math.Log10(value);
                start = Math.Log10(start);
                end = Math.Log10(end);
            }
            // An axis whose start equals its end has no span to divide by, so its points are NaN.
            return end == start ? double.NaN : (value - start) / (end - start);
        }
    }
}
