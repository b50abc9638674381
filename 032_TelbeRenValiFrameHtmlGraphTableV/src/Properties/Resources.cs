namespace TelbeRen.ValiFrame.HtmlGraphTableViewer.Properties
{
    /// <summary>
    /// Templates of the HTML report. VFHtmlBuilder puts the body template at [PROCEDUREBODY] and then each
    /// fragment of VFTableDataHtmlConverter at its placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static string ProcedureTemplate =>
            "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>[PROCEDURE TITLE]</title>\n" +
            "<style>\n[STYLESHEET]\n</style>\n</head>\n<body>\n[PROCEDUREBODY]\n</body>\n</html>\n";

        internal static string ProcedureBodyTemplate =>
            "<div class=\"header\">[HEADER]</div>\n<h1>[TITLE]</h1>\n<h2>[SUBTITLE]</h2>\n" +
            "<div class=\"graph\">[GRAPH]</div>\n<div class=\"images\">[IMAGES]</div>\n" +
            "<h3>Parameters</h3>\n[PARAMETERSTABLE]\n<h3>Results</h3>\n[RESULTSTABLE]\n";

        internal static string StyleSheet =>
            "body { font-family: sans-serif; }\n" +
            "table { border-collapse: collapse; }\n" +
            "th, td { border: 1px solid #999; padding: 2px 6px; }\n" +
            "td.number { text-align: right; }\n";
    }
}
