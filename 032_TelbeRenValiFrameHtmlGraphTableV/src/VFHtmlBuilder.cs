/*
 * Turns one VFTableData into a standalone HTML report. The converter renders the fragments, the
 * procedure template receives the body template and then each fragment at its placeholder, and the
 * result is written to a per-instance file in VFDirectories.Temp. The constructor does the first
 * render and write, Reload repeats both into the same file, and RelocateToStationTemp renders
 * again and writes to a folder the caller chooses.
 */
using System;
using System.IO;
using TelbeRen.ValiFrame.HtmlGraphTableViewer.Properties;
using System.Threading;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Data;

namespace TelbeRen.ValiFrame.HtmlGraphTableViewer
{
    public class VFHtmlBuilder : VFObject
    {
        /// <summary>
        /// Same path that SaveInTemp writes to.
        /// </summary>
        public string TempFileLocation => Path.Combine(VFDirectories.Temp, m_TempFileName + ".html");
        private readonly string m_TempFileName = "";
        private string m_HtmlContent;

        private readonly VFTableDataHtmlConverter m_TableDataConverter;
        private readonly object m_FileLock;

        /// <summary>
        /// A null tableData is logged, and the constructor returns with the converter and lock null
        /// and the file name empty, so no file is written. Otherwise the name joins the data's
        /// name, a timestamp to the second and the managed thread id, ending for example in _7 on
        /// thread 7. Builders on different threads in the same second therefore get different
        /// files.
        /// </summary>
        public VFHtmlBuilder(VFTableData tableData, object fileLock)
            : base("HTML Builder")
        {
            if (tableData == null)
            {
                Log.Critical("Empty VFTableData!");
                return;
            }

            m_FileLock = fileLock;
            m_TempFileName = tableData.NameForExportWithoutSpecialChars;
            m_TempFileName += "_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
            m_TempFileName += "_" + Thread.CurrentThread.ManagedThreadId.ToString();

            m_TableDataConverter = new VFTableDataHtmlConverter(tableData);
            m_TableDataConverter.Render();
            BuildHtmlFile();
            SaveInTemp();
        }

        /// <summary>
        /// Renders again and overwrites the same temp file under the lock.
        /// </summary>
        public void Reload()
        {
            m_TableDataConverter.Render();
            BuildHtmlFile();
            SaveInTemp();
        }

        /// <summary>
        /// The body template is merged in first so that its placeholders get filled too. Replace
        /// changes every occurrence, and both [PROCEDURE TITLE] and [TITLE] receive TitleHtml.
        /// </summary>
        private void BuildHtmlFile()
        {
            m_HtmlContent = GetProcedureTemplateWithBody();
            m_HtmlContent = m_HtmlContent.Replace("[STYLESHEET]", Resources.StyleSheet);
            m_HtmlContent = m_HtmlContent.Replace("[PROCEDURE TITLE]", m_TableDataConverter.TitleHtml);
            m_HtmlContent = m_HtmlContent.Replace("[HEADER]", m_TableDataConverter.HeaderHtml);
            m_HtmlContent = m_HtmlContent.Replace("[TITLE]", m_TableDataConverter.TitleHtml);
            m_HtmlContent = m_HtmlContent.Replace("[SUBTITLE]", m_TableDataConverter.SubTitleHtml);
            m_HtmlContent = m_HtmlContent.Replace("[GRAPH]", m_TableDataConverter.GraphHtml);
            m_HtmlContent = m_HtmlContent.Replace("[IMAGES]", m_TableDataConverter.ImagesHtml);
            m_HtmlContent = m_HtmlContent.Replace("[PARAMETERSTABLE]", m_TableDataConverter.ParamTableHtml);
            m_HtmlContent = m_HtmlContent.Replace("[RESULTSTABLE]", m_TableDataConverter.ResultsTableHtml);
        }

        private static string GetProcedureTemplateWithBody()
        {
            var htmlTemplate = Resources.ProcedureTemplate;
            var finalTemplate = htmlTemplate.Replace("[PROCEDUREBODY]", Resources.ProcedureBodyTemplate);
            return finalTemplate;
        }

        /// <summary>
        /// Creates the temp folder if it is missing and overwrites the file, all under the lock.
        /// Any failure is only logged, so callers cannot tell whether the file was written.
        /// </summary>
        private void SaveInTemp()
        {
            var fileNamePath = Path.Combine(VFDirectories.Temp, m_TempFileName + ".html");

            try
            {
                lock (m_FileLock)
                {
                    if (!Directory.Exists(VFDirectories.Temp))
                    {
                        Directory.CreateDirectory(VFDirectories.Temp);
                        Log.Internal("VFHtmlBuilder.SaveInTemp(): Directory '" + VFDirectories.Temp +
                                     "' did not exist and was created automatically.");
                    }

                    using (var streamWriter = new StreamWriter(fileNamePath))
                    {
                        streamWriter.Write(m_HtmlContent);
                    }
                }

            }
            catch (Exception exception)
            {
                Log.Internal(exception.ToString());
                return;
            }

        }

        /// <summary>
        /// A missing parent folder, or a path with no parent, throws before anything is rendered.
        /// The name gets .html appended, so C:\out\report becomes C:\out\report.html. Write errors
        /// are logged as critical and not rethrown, and no lock is taken here.
        /// </summary>
        public void RelocateToStationTemp(string filePathName)
        {
            var folderPath = Directory.GetParent(filePathName)?.FullName;
            var fileName = Path.GetFileName(filePathName);

            if (!Directory.Exists(folderPath))
                throw new Exception("The path " + folderPath + " does not exist!");

            m_TableDataConverter.Render();
            BuildHtmlFile();

            try
            {
                using (var streamWriter = new StreamWriter(Path.Combine(folderPath, fileName + ".html")))
                {
                    streamWriter.Write(m_HtmlContent);
                }
            }
            catch (Exception exception)
            {
                Log.Critical(exception.ToString());
            }
        }
    }
}
