// Stand-in for the Syncfusion.XlsIO package (not served here): a block of cells, handing on to ClosedXML.
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public interface IRange
    {
        /// <summary>
        /// The first cell's value as text, as formatted in the sheet.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// The first cell's value as text ("" when blank), numbers unformatted.
        /// </summary>
        string Value { get; }

        /// <summary>
        /// The first cell's value as the sheet shows it.
        /// </summary>
        string DisplayText { get; }

        /// <summary>
        /// The block's columns, indexed from 0.
        /// </summary>
        IRange[] Columns { get; }

        /// <summary>
        /// The sheet column number (from 1) of the block's last column.
        /// </summary>
        int LastColumn { get; }

        /// <summary>
        /// The cells at a sheet address such as "B2".
        /// </summary>
        IRange this[string address] { get; }
    }

    internal sealed class Range : IRange
    {
        private readonly IXLRange range;

        public Range(IXLRange range)
        {
            this.range = range;
        }

        public string Text => this.DisplayText;

        public string Value => ValueText(this.range.FirstCell());

        public string DisplayText => this.range.FirstCell().GetFormattedString();

        public IRange[] Columns
        {
            get
            {
                int firstRow = this.range.RangeAddress.FirstAddress.RowNumber;
                int lastRow = this.range.RangeAddress.LastAddress.RowNumber;
                return Enumerable.Range(this.range.RangeAddress.FirstAddress.ColumnNumber, this.range.ColumnCount())
                    .Select(column => (IRange)new Range(this.range.Worksheet.Range(firstRow, column, lastRow, column)))
                    .ToArray();
            }
        }

        public int LastColumn => this.range.RangeAddress.LastAddress.ColumnNumber;

        public IRange this[string address] => new Range(this.range.Worksheet.Range(address));

        internal static string ValueText(IXLCell cell)
        {
            return cell.Value.ToString();
        }
    }
}
