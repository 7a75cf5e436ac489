// Stand-in for DevExpress's grid export: writes the printed columns of a view, with the text of its
// RTF page header above them, to PDF (PDFsharp, with a TrueType font found on the machine) or to
// XLSX (ClosedXML).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace DevExpress.XtraGrid
{
    internal static class Exporter
    {
        internal static void Xlsx(GridView view, string path, PrintingSystemBase printing)
        {
            // The check-box selector column is never exported, even when
            // OptionsSelection.ShowCheckBoxSelectorInPrintExport is True, which in DevExpress puts
            // it into the file.
            List<GridColumn> columns = view.PrintedColumns();
            using (var workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.AddWorksheet("Sheet1");
                int line = 1;
                foreach (string text in HeaderLines(view))
                    sheet.Cell(line++, 1).Value = text;
                line++;
                for (int c = 0; c < columns.Count; c++)
                {
                    sheet.Cell(line, c + 1).Value = columns[c].Caption;
                    sheet.Cell(line, c + 1).Style.Font.Bold = true;
                }
                for (int row = 0; row < view.DataRowCount; row++)
                {
                    line++;
                    for (int c = 0; c < columns.Count; c++)
                    {
                        object value = view.GetRowCellValue(row, columns[c]);
                        IXLCell cell = sheet.Cell(line, c + 1);
                        // Only DateTime and double values keep their type; int, decimal and other
                        // numbers are written as text, while DevExpress writes numeric cells as
                        // numbers.
                        if (value is DateTime date) cell.Value = date;
                        else if (value is double number) cell.Value = number;
                        else cell.Value = value?.ToString() ?? string.Empty;
                    }
                }
                workbook.SaveAs(path);
            }
        }

        internal static void Pdf(GridView view, string path, PrintingSystemBase printing)
        {
            FontFile.Register();
            List<GridColumn> columns = view.PrintedColumns();
            var document = new PdfDocument();
            var font = new XFont(FontFile.Family, 7);
            var bold = new XFont(FontFile.Family, 7, XFontStyleEx.Bold);
            const double margin = 30, lineHeight = 11;
            XGraphics graphics = null;
            double y = 0, width = 0;
            double[] widths = null;

            void NewPage()
            {
                graphics?.Dispose();
                PdfPage page = document.AddPage();
                page.Size = printing.PageSettings.PaperKind == System.Drawing.Printing.PaperKind.Letter ? PageSize.Letter : PageSize.A4;
                page.Orientation = printing.PageSettings.Landscape ? PageOrientation.Landscape : PageOrientation.Portrait;
                graphics = XGraphics.FromPdfPage(page);
                width = page.Width.Point - 2 * margin;
                double total = columns.Sum(c => (double)Math.Max(c.Width, 1));
                widths = columns.Select(c => width * Math.Max(c.Width, 1) / total).ToArray();
                y = margin;
                // The RTF header is drawn on the first page only, as bold plain text, where
                // DevExpress prints the page header on every page with its RTF formatting.
                foreach (string text in document.PageCount == 1 ? HeaderLines(view) : new List<string>())
                {
                    graphics.DrawString(text, bold, XBrushes.Black, new XRect(margin, y, width, lineHeight), XStringFormats.TopLeft);
                    y += lineHeight;
                }
                y += lineHeight / 2;
                DrawRow(columns.Select(c => c.Caption).ToList(), bold);
            }

            void DrawRow(IList<string> cells, XFont cellFont)
            {
                double x = margin;
                for (int c = 0; c < cells.Count; c++)
                {
                    string text = Fit(graphics, cells[c] ?? string.Empty, cellFont, widths[c] - 2);
                    graphics.DrawString(text, cellFont, XBrushes.Black, new XRect(x + 1, y, widths[c] - 2, lineHeight), XStringFormats.TopLeft);
                    x += widths[c];
                }
                y += lineHeight;
                graphics.DrawLine(XPens.LightGray, margin, y, margin + width, y);
            }

            NewPage();
            for (int row = 0; row < view.DataRowCount; row++)
            {
                if (y + lineHeight > graphics.PageSize.Height - margin)
                    NewPage();
                DrawRow(columns.Select(c => Text(view.GetRowCellValue(row, c))).ToList(), font);
            }
            graphics.Dispose();
            document.Save(path);
        }

        /// <summary>
        /// A cell's text as the grid shows it and the exports write it.
        /// </summary>
        internal static string Text(object value) => value is DateTime date ? date.ToString("g") : value?.ToString();

        private static string Fit(XGraphics graphics, string text, XFont font, double width)
        {
            while (text.Length > 1 && graphics.MeasureString(text, font).Width > width)
                text = text.Substring(0, text.Length - 1);
            return text;
        }

        /// <summary>
        /// The plain text of the view's RTF page header, one entry per non-empty line.
        /// </summary>
        private static List<string> HeaderLines(GridView view)
        {
            string rtf = view.OptionsPrint.RtfPageHeader;
            if (string.IsNullOrEmpty(rtf))
                return new List<string>();
            using (var box = new RichTextBox())
            {
                box.Rtf = rtf;
                return box.Text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToList();
            }
        }
    }

    /// <summary>
    /// The one TrueType font the PDF export uses: DejaVu Sans where fontconfig has it, else Arial.
    /// </summary>
    internal sealed class FontFile : IFontResolver
    {
        internal const string Family = "StandIn Sans";
        private static readonly object Lock = new object();
        private static byte[] _font;

        internal static void Register()
        {
            lock (Lock)
            {
                if (_font != null)
                    return;
                string file = new[]
                    {
                        "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf")
                    }
                    .Concat(new[] { "/usr/share/fonts", "/usr/local/share/fonts" }.Where(Directory.Exists)
                        .SelectMany(d => Directory.EnumerateFiles(d, "*.ttf", SearchOption.AllDirectories)))
                    .FirstOrDefault(File.Exists) ?? throw new FileNotFoundException("No TrueType font found for the PDF export.");
                _font = File.ReadAllBytes(file);
                GlobalFontSettings.FontResolver = new FontFile();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo(Family, bold, italic);

        public byte[] GetFont(string faceName) => _font;
    }
}
