/*
 * Stands in for Microsoft.Reporting.WinForms' LocalReport (the ReportViewer library, which no
 * registry serves and Mono lacks), written for this project with only the members callers use.
 * There is no RDLC renderer: Render lays the report's data sources out as plain text, one row a
 * line, money (decimal) to the cent: "Image" draws the lines on plain pages (one PNG stream a
 * page), other formats write them into the single stream the caller hands out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.IO;
using System.Text;

namespace Microsoft.Reporting.WinForms
{
    public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);

    public class LocalReport : IDisposable
    {
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();
        private readonly ReportPageSettings pageSettings = new ReportPageSettings();

        public string DisplayName { get; set; }

        public ReportDataSourceCollection DataSources
        {
            get { return dataSources; }
        }

        /// <summary>
        /// The paper and margins are fixed here (A4 portrait, 79 hundredths of an inch on each
        /// side), and the same object comes back on every call, whereas the real method takes the
        /// page settings from the report definition.
        /// </summary>
        public ReportPageSettings GetDefaultPageSettings()
        {
            return pageSettings;
        }

        public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
        {
            warnings = new Warning[0];
            var lines = new List<string> { DisplayName };
            foreach (ReportDataSource source in dataSources)
            {
                lines.Add(string.Empty);
                lines.Add(source.Name);
                var rows = source.Value as IEnumerable ?? new[] { source.Value };
                foreach (object row in rows)
                {
                    var cells = new StringBuilder();
                    foreach (var property in row.GetType().GetProperties())
                    {
                        if (property.GetIndexParameters().Length == 0)
                        {
                            var value = property.GetValue(row, null);
                            cells.Append(property.Name).Append('=').Append(value is decimal ? ((decimal)value).ToString("N2") : value).Append("; ");
                        }
                    }
                    lines.Add(cells.ToString());
                }
            }
            if (string.Equals(format, "Image", StringComparison.OrdinalIgnoreCase))
            {
                RenderPages(lines, createStream);
                return;
            }
            // For "PDF" the stream gets the pdf extension and the PDF MIME type, but it holds the
            // same UTF-8 text lines as any other format, whereas the real control writes a PDF
            // document there.
            bool pdf = string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase);
            Stream stream = createStream(DisplayName, pdf ? "pdf" : "txt", Encoding.UTF8, pdf ? "application/pdf" : "text/plain", false);
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            lines.ForEach(writer.WriteLine);
            writer.Flush();
        }

        // "Image": the lines laid out on pages of the page settings' paper (at 100 dpi), one PNG stream a page.
        private void RenderPages(List<string> lines, CreateStreamCallback createStream)
        {
            var size = pageSettings.IsLandscape ? new Size(pageSettings.PaperSize.Height, pageSettings.PaperSize.Width) : new Size(pageSettings.PaperSize.Width, pageSettings.PaperSize.Height);
            var area = new RectangleF(pageSettings.Margins.Left, pageSettings.Margins.Top, size.Width - pageSettings.Margins.Left - pageSettings.Margins.Right, size.Height - pageSettings.Margins.Top - pageSettings.Margins.Bottom);
            using (var font = new Font(FontFamily.GenericSansSerif, 9f))
            {
                int perPage = Math.Max(1, (int)(area.Height / font.Height));
                for (int page = 0; page * perPage < lines.Count; page++)
                {
                    using (var bitmap = new Bitmap(size.Width, size.Height))
                    using (var graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.Clear(Color.White);
                        string text = string.Join(Environment.NewLine, lines.Skip(page * perPage).Take(perPage));
                        graphics.DrawString(text, font, Brushes.Black, area);
                        bitmap.Save(createStream(DisplayName + "_" + (page + 1), "png", null, "image/png", true), ImageFormat.Png);
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is released here, whereas the real report frees its processing resources on
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public class ReportPageSettings
    {
        public ReportPageSettings()
        {
            PaperSize = new PaperSize("A4", 827, 1169) { RawKind = (int)PaperKind.A4 };
            Margins = new Margins(79, 79, 79, 79);
        }

        public PaperSize PaperSize { get; private set; }

        public Margins Margins { get; private set; }

        public bool IsLandscape { get; set; }
    }

    public sealed class Warning
    {
        public string Message { get; set; }
    }
}
