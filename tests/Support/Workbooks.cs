namespace DRABEBEX.Tests.Support
{
    using System.IO;
    using ClosedXML.Excel;

    /// <summary>
    /// Master-data and device-setting workbooks in the layouts 004's DataValidationHelper and
    /// DataExtractionFactory read; each calculator's builder is another part of this class.
    /// </summary>
    public static partial class Workbooks
    {
        public static byte[] ToBytes(XLWorkbook workbook)
        {
            // Not disposed: ClosedXML reads the last stream a workbook was saved to when it is saved again.
            var stream = new MemoryStream();
            workbook.SaveAs(stream);
            return stream.ToArray();
        }

        /// <summary>Writes the values into one row from the given column on.</summary>
        internal static void Row(IXLWorksheet sheet, int row, int column, params object[] values)
        {
            foreach (object value in values)
            {
                sheet.Cell(row, column++).Value = XLCellValue.FromObject(value);
            }
        }
    }
}
