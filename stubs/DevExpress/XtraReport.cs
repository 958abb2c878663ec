// Stand-in for the report renderer (not served here): the report layout is not rebuilt.
// XtraReport writes its data source's values, one line per property (lists flattened),
// into a plain PDF 1.4 file or an xlsx workbook (through ClosedXML).
using System.Collections;
using System.Globalization;
using System.Text;
using ClosedXML.Excel;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport
    {
        private const int LinesPerPage = 64;
        private const int CharsPerLine = 110;

        public object DataSource { get; set; }

        public void ExportToPdf(Stream stream)
        {
            var lines = new List<string>();
            foreach (var (name, value) in this.Flatten())
            {
                string line = name + ": " + value;
                for (int i = 0; i < line.Length; i += CharsPerLine)
                {
                    lines.Add(line.Substring(i, Math.Min(CharsPerLine, line.Length - i)));
                }
            }
            var pages = lines.Chunk(LinesPerPage).ToList();
            if (pages.Count == 0)
            {
                pages.Add(Array.Empty<string>());
            }

            // Objects: 1 catalog, 2 page tree, 3 font, then a page and its content stream per page.
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            };
            for (int i = 0; i < pages.Count; i++)
            {
                var content = new StringBuilder("BT /F1 9 Tf 12 TL 40 800 Td\n");
                foreach (string line in pages[i])
                {
                    content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                }
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + Latin1(content.ToString()).Length + " >>\nstream\n" + content + "\nendstream");
            }

            var pdf = new MemoryStream();
            var offsets = new List<long>();
            Write(pdf, "%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Position);
                Write(pdf, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = pdf.Position;
            var trailer = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long offset in offsets)
            {
                trailer.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            trailer.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            Write(pdf, trailer.ToString());
            pdf.Position = 0;
            pdf.CopyTo(stream);
        }

        public void ExportToXlsx(Stream stream)
        {
            using var workbook = new XLWorkbook();
            var sheet = workbook.Worksheets.Add("Report");
            int row = 1;
            foreach (var (name, value) in this.Flatten())
            {
                sheet.Cell(row, 1).Value = name;
                sheet.Cell(row, 2).Value = value;
                row++;
            }
            workbook.SaveAs(stream);
        }

        private List<(string Name, string Value)> Flatten()
        {
            var lines = new List<(string, string)>();
            Flatten(this.DataSource, "", lines);
            return lines;
        }

        private static void Flatten(object value, string name, List<(string, string)> lines)
        {
            if (value == null || value is string || value is IFormattable || value.GetType().IsPrimitive)
            {
                lines.Add((name, Convert.ToString(value, CultureInfo.InvariantCulture) ?? ""));
            }
            else if (value is IEnumerable items)
            {
                int index = 0;
                foreach (object item in items)
                {
                    Flatten(item, name + "[" + index++ + "]", lines);
                }
            }
            else
            {
                foreach (var property in value.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
                {
                    Flatten(property.GetValue(value), name.Length == 0 ? property.Name : name + "." + property.Name, lines);
                }
            }
        }

        private static byte[] Latin1(string text)
        {
            // Characters outside Latin-1 become "?", and the PDF uses the built-in Helvetica
            // without embedding a font. DevExpress PDF export, by contrast, can render such
            // Unicode text.
            return Encoding.GetEncoding("ISO-8859-1", new EncoderReplacementFallback("?"), DecoderFallback.ReplacementFallback).GetBytes(text);
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Latin1(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
