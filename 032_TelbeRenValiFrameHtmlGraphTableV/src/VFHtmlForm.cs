/*
 * Hosts up to three WebBrowser panes in nested split containers: the main pane on the left of
 * splitContainer, and the secondary and tertiary panes inside splitContainer1 on its right.
 * Callers on any thread load file URIs into the panes, show or hide the extra panes and refresh
 * them, and each public method first re-invokes itself on the UI thread. Save, print and preview
 * act on the main pane directly when no second pane is shown. Otherwise the visible pages are
 * joined into one temporary HTML file, the main pane navigates to it, and a one-shot
 * DocumentCompleted handler opens the dialog and navigates back to the last loaded main file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Windows.Forms;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.HtmlGraphTableViewer
{
public partial class VFHtmlForm : Form
{
    /// <summary>
    /// Name of the joined file inside VFDirectories.Temp; every save, print or preview of several
    /// panes overwrites it.
    /// </summary>
    private const string TempFileName = "tempPrintSave.html";

    /// <summary>
    /// Set by the show and hide methods; it decides whether the menu actions join the panes and
    /// whether RefreshContent refreshes the secondary pane.
    /// </summary>
    private bool m_ShowSecondaryBrowser = false;
    private bool m_ShowTertiaryBrowser = false;
    /// <summary>
    /// Lock object supplied by the caller, held while the main pane's URI is set and while the
    /// panes refresh; sharing it with the code that writes the HTML files keeps those steps apart.
    /// </summary>
    private readonly object FileAccessLock;

    /// <summary>
    /// Read when the window handle is created; with DisableClosing set it adds the CS_NOCLOSE class
    /// style, which removes the title-bar close button. The constructor assigns DisableClosing
    /// first, so it is already set when this is read.
    /// </summary>
    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams cp = base.CreateParams;
            if (DisableClosing)
                cp.ClassStyle |= NoCloseButton;
            return cp;
        }
    }
    private const int NoCloseButton = 0x200;

    /// <summary>
    /// URI string of the file last loaded into the main pane; the one-shot dialog handlers navigate
    /// back to it after showing the joined page.
    /// </summary>
    private string m_MainWebBrowserFile = "";
    private readonly bool DisableClosing;

    /// <summary>
    /// disableClosing defaults to true, so the close button is removed unless the caller passes
    /// false, and closing then goes through the Close menu item or CloseHtmlViewer. Both extra
    /// panes start hidden, and the window starts at half the working-area width.
    /// </summary>
    public VFHtmlForm(object fileAccessLock, bool disableClosing = true)
    {
        DisableClosing = disableClosing;
        InitializeComponent();
        SetDefaultWindowSize();
        SetDefaultLocation();
        UpdateForm();
        // Focus is set before the GotFocus handlers are attached, so this call highlights nothing.
        mainWebBrowser.Focus();
        mainWebBrowser.GotFocus += new EventHandler(HighlightMainBrowser);
        secondaryWebBrowser.GotFocus += new EventHandler(HighlightSecondaryBrowser);
        tertiaryWebBrowser.GotFocus += new EventHandler(HighlightTertiaryBrowser);
        mainWebBrowser.DocumentCompleted += (s, a) => UpdateForm();
        HideSecondaryBrowser();
        HideTertiaryBrowser();
        this.FileAccessLock = fileAccessLock;
    }

    /// <summary>
    /// Marks the focused pane by painting its panel; the 1-pixel panel padding leaves a coloured
    /// border around the browser, and only one of the three panels is highlighted at a time.
    /// </summary>
    private void HighlightMainBrowser(object sender, EventArgs args)
    {
        splitContainer.Panel1.BackColor = SystemColors.Highlight;
        splitContainer1.Panel1.BackColor = SystemColors.Control;
        splitContainer1.Panel2.BackColor = SystemColors.Control;
    }

    private void HighlightSecondaryBrowser(object sender, EventArgs args)
    {
        splitContainer.Panel1.BackColor = SystemColors.Control;
        splitContainer1.Panel1.BackColor = SystemColors.Highlight;
        splitContainer1.Panel2.BackColor = SystemColors.Control;
    }

    private void HighlightTertiaryBrowser(object sender, EventArgs args)
    {
        splitContainer.Panel1.BackColor = SystemColors.Control;
        splitContainer1.Panel1.BackColor = SystemColors.Control;
        splitContainer1.Panel2.BackColor = SystemColors.Highlight;
    }

    /// <summary>
    /// Shows the right side of splitContainer and splits the form in half before enlarging it to
    /// the whole working area. The tertiary panel is left as it is, so if it is collapsed the
    /// secondary pane fills the right half.
    /// </summary>
    public void ShowSecondaryBrowser()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(ShowSecondaryBrowser));
            return;
        }

        splitContainer.Panel2Collapsed = false;
        splitContainer.Panel2.Show();

        splitContainer1.Panel1Collapsed = false;
        splitContainer1.Panel1.Show();

        splitContainer.SplitterDistance = splitContainer.Size.Width / 2;

        m_ShowSecondaryBrowser = true;

        Rectangle screenSize = Screen.FromControl(this).WorkingArea;
        Width = screenSize.Width;
        Height = screenSize.Height;

    }

    /// <summary>
    /// Uncollapses all three panes, and both splitters are placed at a third of the outer width. At
    /// 1800 pixels the main pane gets 600, and the inner splitter also sits at 600 inside the
    /// roughly 1200-pixel right side, leaving about 600 for the tertiary pane.
    /// </summary>
    public void ShowTertiaryBrowser()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(ShowTertiaryBrowser));
            return;
        }

        splitContainer.Panel2Collapsed = false;
        splitContainer.Panel2.Show();

        splitContainer1.Panel1Collapsed = false;
        splitContainer1.Panel1.Show();
        splitContainer1.Panel2Collapsed = false;
        splitContainer1.Panel2.Show();

        splitContainer.SplitterDistance = splitContainer.Size.Width / 3;
        splitContainer1.SplitterDistance = splitContainer.Size.Width / 3;

        m_ShowSecondaryBrowser = true;
        m_ShowTertiaryBrowser = true;

        Rectangle screenSize = Screen.FromControl(this).WorkingArea;
        Width = screenSize.Width;
        Height = screenSize.Height;

    }

    /// <summary>
    /// Collapsing splitContainer.Panel2 hides the whole right side, tertiary pane included, but
    /// leaves m_ShowTertiaryBrowser unchanged.
    /// </summary>
    public void HideSecondaryBrowser()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(HideSecondaryBrowser));
            return;
        }

        splitContainer.Panel2Collapsed = true;
        splitContainer.Panel2.Hide();

        m_ShowSecondaryBrowser = false;
    }

    /// <summary>
    /// Collapses only the inner right panel, so a shown secondary pane takes the whole right side.
    /// </summary>
    public void HideTertiaryBrowser()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(HideTertiaryBrowser));
            return;
        }

        splitContainer1.Panel2Collapsed = true;
        splitContainer1.Panel2.Hide();

        m_ShowTertiaryBrowser = false;
    }

    /// <summary>
    /// Enables Save, Print preview and Print only while the main pane has document text.
    /// </summary>
    private void UpdateForm()
    {
        if (IsContentAvailable())
        {
            saveToolStripMenuItem.Enabled = true;
            printPreviewToolStripMenuItem.Enabled = true;
            printToolStripMenuItem.Enabled = true;
        }
        else
        {
            saveToolStripMenuItem.Enabled = false;
            printPreviewToolStripMenuItem.Enabled = false;
            printToolStripMenuItem.Enabled = false;
        }
    }

    private bool IsContentAvailable()
    {
        return mainWebBrowser.DocumentText != string.Empty;
    }

    public void SetDefaultWindowSize()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(SetDefaultWindowSize));
            return;
        }
        Rectangle screenSize = Screen.FromControl(this).WorkingArea;
        Width = screenSize.Width / 2;
        Height = screenSize.Height;
    }

    public void SetDefaultLocation()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(SetDefaultLocation));
            return;
        }

        Rectangle screenSize = Screen.FromControl(this).Bounds;
        SetDesktopLocation(screenSize.X, screenSize.Y);
    }

    /// <summary>
    /// A null path is ignored; any other path must parse as an absolute Uri, or the Uri constructor
    /// throws. The path is recorded under the shared lock so that print, preview and save can
    /// return to it.
    /// </summary>
    public void LoadHtml(string htmlFile)
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(() => { LoadHtml(htmlFile); }));
            return;
        }

        if (htmlFile == null)
            return;

        lock (FileAccessLock)
        {
            m_MainWebBrowserFile = htmlFile;
            var uri = new Uri(htmlFile);
            _ = mainWebBrowser.Url = uri;
        }
        UpdateForm();
    }

    /// <summary>
    /// Unlike LoadHtml, it takes no lock and records no path, since nothing navigates this pane
    /// back.
    /// </summary>
    public void LoadHtmlSecondary(string htmlFile)
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(() => { LoadHtmlSecondary(htmlFile); }));
            return;
        }

        if (htmlFile == null)
            return;

        var uri = new Uri(htmlFile);
        secondaryWebBrowser.Url = uri;

        UpdateForm();
    }

    public void LoadHtmlTertiary(string htmlFile)
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(() => { LoadHtmlTertiary(htmlFile); }));
            return;
        }

        if (htmlFile == null)
            return;

        var uri = new Uri(htmlFile);
        tertiaryWebBrowser.Url = uri;

        UpdateForm();
    }

    /// <summary>
    /// Reloads the main pane and each pane flagged as shown, all under the shared lock; the main
    /// pane's AutoScrollOffset is read before the refresh and written back after it.
    /// </summary>
    public void RefreshContent()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(RefreshContent));
            return;
        }

        lock (FileAccessLock)
        {
            var storedScrollPosition = mainWebBrowser.AutoScrollOffset;
            mainWebBrowser.Refresh(WebBrowserRefreshOption.IfExpired);
            mainWebBrowser.AutoScrollOffset = storedScrollPosition;

            if (m_ShowSecondaryBrowser)
            {
                secondaryWebBrowser.Refresh(WebBrowserRefreshOption.IfExpired);
            }

            if (m_ShowTertiaryBrowser)
            {
                tertiaryWebBrowser.Refresh(WebBrowserRefreshOption.IfExpired);
            }
        }
    }

    public void StopRefresh()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(StopRefresh));
            return;
        }

        mainWebBrowser.Stop();
        secondaryWebBrowser.Stop();
        tertiaryWebBrowser.Stop();
    }

    /// <summary>
    /// ShowDialog is modal, so the UI thread stays in it until the form closes; a caller on another
    /// thread is blocked too, because Invoke waits for the delegate to return.
    /// </summary>
    public void ShowHtmlViewer()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(() => { ShowDialog(); }));
            return;
        }
        ShowDialog();
    }

    public void HideHtmlViewer()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(HideHtmlViewer));
            return;
        }
        Hide();
    }

    public void CloseHtmlViewer()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(CloseHtmlViewer));
            return;
        }
        Close();
    }

    /// <summary>
    /// Disposes the three browsers before the base handler runs; the null-conditional calls skip
    /// any browser field that is null.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(() => { OnClosed(e); }));
            return;
        }
        mainWebBrowser?.Dispose();
        secondaryWebBrowser?.Dispose();
        tertiaryWebBrowser?.Dispose();
        base.OnClosed(e);
    }

    private void CloseToolStripMenuItem_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Runs the menu handler with null sender and args, which the handlers never read.
    /// </summary>
    public void Print()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(() => { PrintToolStripMenuItem_Click(null, null); }));
            return;
        }
        PrintToolStripMenuItem_Click(null, null);
    }

    public void PrintPreview()
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(() => { PrintPreviewToolStripMenuItem_Click(null, null); }));
            return;
        }
        PrintPreviewToolStripMenuItem_Click(null, null);
    }

    /// <summary>
    /// The one-shot handler is attached before Navigate so that it catches the DocumentCompleted of
    /// the joined page's load.
    /// </summary>
    private void PrintPreviewToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (!m_ShowSecondaryBrowser)
        {
            mainWebBrowser.ShowPrintPreviewDialog();
        }
        else
        {
            var path = Path.Combine(VFDirectories.Temp, TempFileName);
            JoinViewer(path);
            mainWebBrowser.DocumentCompleted += MainWebBrowser_DocumentPrintPreview;
            mainWebBrowser.Navigate(path);
        }
    }

    private void PrintToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (!m_ShowSecondaryBrowser)
        {
            mainWebBrowser.ShowPrintDialog();
        }
        else
        {
            var path = Path.Combine(VFDirectories.Temp, TempFileName);
            JoinViewer(path);
            mainWebBrowser.DocumentCompleted += MainWebBrowser_DocumentPrint;
            mainWebBrowser.Navigate(path);
        }
    }

    private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (!m_ShowSecondaryBrowser)
        {
            mainWebBrowser.ShowCustomSaveAsDialog();
        }
        else
        {
            var path = Path.Combine(VFDirectories.Temp, TempFileName);
            JoinViewer(path);
            mainWebBrowser.DocumentCompleted += MainWebBrowser_DocumentSave;
            mainWebBrowser.Navigate(path);
        }
    }

    /// <summary>
    /// Builds one document from the panes' current DOMs: the main document's head, then each page's
    /// body inner HTML in its own div. When the main pane has no document it returns without
    /// writing, so the temp file keeps its earlier content.
    /// </summary>
    private void JoinViewer(string fileNamePath)
    {
        var document1 = mainWebBrowser.Document;
        var document2 = secondaryWebBrowser.Document;
        var document3 = tertiaryWebBrowser.Document;

        if (document1 == null)
            return;

        var html1 = document1.Body?.InnerHtml;
        var head = "";

        // If there are several head elements the last one is used; if there is none, the joined
        // page has no head.
        foreach (HtmlElement element in document1.GetElementsByTagName("head"))
        {
            head = element.OuterHtml;
        }

        // A pane whose document or body is null is left out; the tertiary pane is joined only
        // while it is shown.
        var html2 = document2?.Body?.InnerHtml;
        var html3 = m_ShowTertiaryBrowser ? document3?.Body?.InnerHtml : null;
        using (StringWriter stringWriter = new StringWriter())
        {
            using (HtmlTextWriter htmlTextWriter = new HtmlTextWriter(stringWriter))
            {
                htmlTextWriter.BeginRender();
                htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Html);
                htmlTextWriter.Write(head);
                htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Body);

                CreatePage(htmlTextWriter, html1, true);
                if (html2 != null)
                {
                    CreatePage(htmlTextWriter, html2, false);
                }

                if (html3 != null)
                {
                    CreatePage(htmlTextWriter, html3, false);
                }

                htmlTextWriter.RenderEndTag();
                htmlTextWriter.RenderEndTag();
                htmlTextWriter.EndRender();
            }
            using (var streamWriter = new StreamWriter(fileNamePath))
            {
                streamWriter.Write(stringWriter);
            }
        }
    }

    /// <summary>
    /// Every page after the first is preceded by an empty div with id newpage, so two pages give:
    /// page-one div, newpage div, page-two div.
    /// </summary>
    private static void CreatePage(HtmlTextWriter htmlTextWriter, string html, bool first)
    {
        if (!first)
        {
            htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Id, "newpage");
            htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            htmlTextWriter.RenderEndTag();
        }
        htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Div);
        htmlTextWriter.Write(html);
        htmlTextWriter.RenderEndTag();
    }

    /// <summary>
    /// Shows the dialog, then unsubscribes before navigating back, so the return load does not open
    /// the dialog again.
    /// </summary>
    private void MainWebBrowser_DocumentPrintPreview(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
        mainWebBrowser.ShowPrintPreviewDialog();
        mainWebBrowser.DocumentCompleted -= MainWebBrowser_DocumentPrintPreview;
        mainWebBrowser.Navigate(m_MainWebBrowserFile);
    }

    private void MainWebBrowser_DocumentPrint(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
        mainWebBrowser.ShowPrintDialog();
        mainWebBrowser.DocumentCompleted -= MainWebBrowser_DocumentPrint;
        mainWebBrowser.Navigate(m_MainWebBrowserFile);
    }

    private void MainWebBrowser_DocumentSave(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
        mainWebBrowser.ShowCustomSaveAsDialog();
        mainWebBrowser.DocumentCompleted -= MainWebBrowser_DocumentSave;
        mainWebBrowser.Navigate(m_MainWebBrowserFile);
    }
}

internal static class WebBrowserExtensions
{
    /// <summary>
    /// Opens a save dialog seeded with the document title and filtered to .htm and .html files. It
    /// writes the browser's current DocumentText as UTF-8, replacing any existing file; a null
    /// browser or a cancelled dialog writes nothing.
    /// </summary>
    public static void ShowCustomSaveAsDialog(this WebBrowser webBrowser)
    {
        if (webBrowser == null)
            return;

        var saveFileDialog = new SaveFileDialog
        {
            FileName = webBrowser.DocumentTitle,
            Filter = "Web Page (*.htm;*.html)|*.htm;*.html"
        };

        if (saveFileDialog.ShowDialog() != DialogResult.OK)
            return;

        var fileName = saveFileDialog.FileName;
        using (var streamWriter = new StreamWriter(fileName, false, Encoding.UTF8))
        {
            streamWriter.Write(webBrowser.DocumentText);
        }
    }
}
}
