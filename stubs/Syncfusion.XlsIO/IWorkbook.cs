// Stand-in for the Syncfusion.XlsIO package (not served here): a workbook, handing on to ClosedXML.
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public interface IWorkbook
    {
        /// <summary>
        /// The worksheets in workbook order, indexed from 0.
        /// </summary>
        IReadOnlyList<IWorksheet> Worksheets { get; }
    }

    internal sealed class Workbook : IWorkbook
    {
        public Workbook(XLWorkbook workbook)
        {
            this.Worksheets = workbook.Worksheets.Select(sheet => (IWorksheet)new Worksheet(sheet)).ToList();
        }

        public IReadOnlyList<IWorksheet> Worksheets { get; }
    }
}
