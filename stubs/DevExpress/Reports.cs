// Stand-in for the DevExpress WinForms suite (DevExpress.XtraReports, DevExpress.XtraPrinting): a
// report prints its title and the rows of its DataSource (each row's simple properties, its child
// lists indented below it); the preview shows the pages as images and can print them. Only members the project uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// Pagination is shared through one line index: each page is drawn from the index where the
    /// previous page stopped until the lines run out, both for the preview bitmaps and for the
    /// print job, which resets the index when printing begins.
    /// </summary>
    public enum PrintingSystemCommand { None = 0 }
    public enum CommandVisibility { None, Menu, Toolbar, All }

    /// <summary>The commands a preview offers and whether each is shown.</summary>
    public partial class PrintingSystemBase
    {
        private readonly Dictionary<PrintingSystemCommand, CommandVisibility> _visibility = new Dictionary<PrintingSystemCommand, CommandVisibility>();

        public CommandVisibility GetCommandVisibility(PrintingSystemCommand command)
        {
            CommandVisibility visibility;
            return _visibility.TryGetValue(command, out visibility) ? visibility : CommandVisibility.All;
        }

        public void SetCommandVisibility(PrintingSystemCommand command, CommandVisibility visibility)
        {
            _visibility[command] = visibility;
        }
    }
}

namespace DevExpress.XtraReports.UI
{
    /// <summary>A report over DataSource; the preview shows the title and one block of lines a row.</summary>
    public partial class XtraReport : Component
    {
        public XtraReport() { PrintingSystem = new PrintingSystemBase(); }

        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public string DisplayName { get; set; }
        public string Name { get; set; }
        public PrintingSystemBase PrintingSystem { get; private set; }

        /// <summary>The lines the report prints.</summary>
        public virtual IList<string> GetLines()
        {
            var lines = new List<string>();
            if (!string.IsNullOrEmpty(DisplayName)) { lines.Add(DisplayName); lines.Add(""); }
            var rows = DataSource == null ? null : ListBindingHelper.GetList(DataSource, DataMember ?? "") as IEnumerable;
            if (rows != null) foreach (var row in rows) AddRow(lines, row, "");
            return lines;
        }

        private static void AddRow(List<string> lines, object row, string indent)
        {
            if (row == null) return;
            var values = new List<string>();
            var children = new List<IEnumerable>();
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(row))
            {
                var value = property.GetValue(row);
                if (value is IEnumerable && !(value is string)) children.Add((IEnumerable)value);
                else if (value != null) values.Add(value.ToString());
            }
            lines.Add(indent + (values.Count > 0 ? string.Join("  ", values) : row.ToString()));
            foreach (var list in children)
                foreach (var child in list) AddRow(lines, child, indent + "    ");
        }

        public void ShowPreviewDialog() { new ReportPrintTool(this).ShowPreviewDialog(); }
    }

    /// <summary>Shows a report in a preview window (pages drawn as images) from which it can be printed.</summary>
    public partial class ReportPrintTool : IDisposable
    {
        private readonly XtraReport _report;

        public ReportPrintTool(XtraReport report) { _report = report; }

        public PrintingSystemBase PrintingSystem { get { return _report.PrintingSystem; } }

        public void ShowPreviewDialog()
        {
            using (var form = CreatePreview()) form.ShowDialog();
        }


        /// <summary>Prints on the default printer; without one it says so.</summary>
        public void Print()
        {
            var document = CreateDocument();
            if (!document.PrinterSettings.IsValid)
            {
                MessageBox.Show("Es ist kein Drucker installiert.", "Drucken", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            document.Print();
        }

        /// <summary>
        /// Unlike the library, whose preview toolbar follows SetCommandVisibility, this preview
        /// never reads the visibility table and offers only a print button.
        /// </summary>
        private Form CreatePreview()
        {
            var form = new Form { Text = _report.DisplayName ?? "Vorschau", Width = 900, Height = 700, StartPosition = FormStartPosition.CenterParent };
            var pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Gray };
            var lines = _report.GetLines();
            int next = 0;
            do
            {
                var page = new Bitmap(827, 1169);
                using (var graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    next = DrawPage(graphics, new Rectangle(80, 80, 667, 1009), lines, next);
                }
                pages.Controls.Add(new PictureBox { Image = page, SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(10) });
            }
            while (next < lines.Count);
            var tools = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            tools.Items.Add(new ToolStripButton("Drucken", null, (s, e) => Print()));
            form.Controls.Add(pages);
            form.Controls.Add(tools);
            return form;
        }

        /// <summary>Draws lines from index next until the page is full; returns the next line to draw.</summary>
        private static int DrawPage(Graphics graphics, Rectangle bounds, IList<string> lines, int next)
        {
            using (var font = new Font(FontFamily.GenericSansSerif, 9f))
            {
                float y = bounds.Top;
                float height = font.GetHeight(graphics);
                while (next < lines.Count && y + height <= bounds.Bottom)
                {
                    graphics.DrawString(lines[next++], font, Brushes.Black, bounds.Left, y);
                    y += height;
                }
            }
            return next;
        }

        private PrintDocument CreateDocument()
        {
            var lines = _report.GetLines();
            var document = new PrintDocument { DocumentName = _report.DisplayName ?? "" };
            int next = 0;
            document.BeginPrint += (s, e) => next = 0;
            document.PrintPage += (s, e) =>
            {
                next = DrawPage(e.Graphics, e.MarginBounds, lines, next);
                e.HasMorePages = next < lines.Count;
            };
            return document;
        }

        /// <summary>
        /// Dispose does nothing here, unlike the library's tool, which releases its preview and
        /// printing resources.
        /// </summary>
        public void Dispose() { }
    }
}
