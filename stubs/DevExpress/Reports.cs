// Stand-in for the DevExpress WinForms suite (DevExpress.XtraReports, DevExpress.XtraPrinting): a
// report prints its title and the rows of its DataSource (each row's simple properties, its child
// lists indented below it) through a Windows Forms print preview. Only members the project uses.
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
        public bool Landscape { get; set; }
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
        public void ShowPreview() { new ReportPrintTool(this).ShowPreview(); }
        public void CreateDocument() { }
    }

    /// <summary>Shows a report in a print preview.</summary>
    public partial class ReportPrintTool : IDisposable
    {
        private readonly XtraReport _report;

        public ReportPrintTool(XtraReport report) { _report = report; }

        public PrintingSystemBase PrintingSystem { get { return _report.PrintingSystem; } }

        public void ShowPreviewDialog()
        {
            using (var dialog = CreatePreview()) dialog.ShowDialog();
        }

        public void ShowPreview() { CreatePreview().Show(); }

        public void Print() { CreateDocument().Print(); }

        private PrintPreviewDialog CreatePreview()
        {
            return new PrintPreviewDialog { Document = CreateDocument(), Width = 800, Height = 600, Text = _report.DisplayName ?? "Vorschau" };
        }

        /// <summary>A document printing the report's lines, page after page.</summary>
        private PrintDocument CreateDocument()
        {
            var lines = _report.GetLines();
            var document = new PrintDocument { DocumentName = _report.DisplayName ?? "" };
            document.DefaultPageSettings.Landscape = _report.Landscape;
            int next = 0;
            document.BeginPrint += (s, e) => next = 0;
            document.PrintPage += (s, e) =>
            {
                using (var font = new Font(FontFamily.GenericSansSerif, 9f))
                {
                    float y = e.MarginBounds.Top;
                    float height = font.GetHeight(e.Graphics);
                    while (next < lines.Count && y + height <= e.MarginBounds.Bottom)
                    {
                        e.Graphics.DrawString(lines[next++], font, Brushes.Black, e.MarginBounds.Left, y);
                        y += height;
                    }
                }
                e.HasMorePages = next < lines.Count;
            };
            return document;
        }

        public void Dispose() { }
    }
}
