// Stand-in for the Syncfusion.XlsIO package (not served here): a worksheet, handing on to ClosedXML.
using System.ComponentModel;
using System.Data;
using System.Reflection;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// A worksheet. Its used range runs from A1 to the last row and the last column holding a value, so
    /// Rows[i] is sheet row i + 1 and Columns[j] is sheet column j + 1. Row and column numbers passed in
    /// are sheet numbers, counted from 1.
    /// </summary>
    public interface IWorksheet
    {
        string Name { get; }

        /// <summary>
        /// The rows of the used range, indexed from 0, each as wide as the used range.
        /// </summary>
        IRange[] Rows { get; }

        /// <summary>
        /// The columns of the used range, indexed from 0.
        /// </summary>
        IRange[] Columns { get; }

        /// <summary>
        /// The used range; index it with a cell address such as "B2".
        /// </summary>
        IRange Range { get; }

        /// <summary>
        /// The value of one cell as text ("" when blank).
        /// </summary>
        object GetValueRowCol(int row, int column);

        /// <summary>
        /// One T per row below firstRow up to lastRow. The cells of firstRow name the properties: a header
        /// matches the property whose [DisplayName] it equals, else the property of that name. Each cell is
        /// converted to the property's type; blank cells leave the property unset.
        /// </summary>
        List<T> ExportData<T>(int firstRow, int firstColumn, int lastRow, int lastColumn) where T : new();

        /// <summary>
        /// A table of text columns named by the cells of firstRow, one table row per sheet row below it up to lastRow.
        /// </summary>
        DataTable ExportDataTable(int firstRow, int firstColumn, int lastRow, int lastColumn, ExcelExportDataTableOptions options);
    }

    public enum ExcelExportDataTableOptions
    {
        /// <summary>
        /// The first exported row gives the column names.
        /// </summary>
        ColumnNames
    }

    internal sealed class Worksheet : IWorksheet
    {
        private readonly IXLWorksheet sheet;

        public Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public string Name => this.sheet.Name;

        public IRange[] Rows
        {
            get
            {
                int lastColumn = this.LastColumnUsed;
                return Enumerable.Range(1, this.LastRowUsed).Select(row => this.Block(row, 1, row, lastColumn)).ToArray();
            }
        }

        public IRange[] Columns
        {
            get
            {
                int lastRow = this.LastRowUsed;
                return Enumerable.Range(1, this.LastColumnUsed).Select(column => this.Block(1, column, lastRow, column)).ToArray();
            }
        }

        public IRange Range => this.Block(1, 1, Math.Max(this.LastRowUsed, 1), Math.Max(this.LastColumnUsed, 1));

        private int LastRowUsed => this.sheet.LastRowUsed()?.RowNumber() ?? 0;

        private int LastColumnUsed => this.sheet.LastColumnUsed()?.ColumnNumber() ?? 0;

        public object GetValueRowCol(int row, int column)
        {
            return XlsIO.Range.ValueText(this.sheet.Cell(row, column));
        }

        public List<T> ExportData<T>(int firstRow, int firstColumn, int lastRow, int lastColumn) where T : new()
        {
            PropertyInfo[] properties = typeof(T).GetProperties();
            var columns = new Dictionary<int, PropertyInfo>();
            for (int column = firstColumn; column <= lastColumn; column++)
            {
                string header = this.sheet.Cell(firstRow, column).GetFormattedString();
                PropertyInfo property = properties.FirstOrDefault(p => p.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName == header)
                    ?? properties.FirstOrDefault(p => p.Name == header);
                if (property != null && property.CanWrite)
                {
                    columns[column] = property;
                }
            }

            var items = new List<T>();
            for (int row = firstRow + 1; row <= lastRow; row++)
            {
                var item = new T();
                foreach (var (column, property) in columns)
                {
                    IXLCell cell = this.sheet.Cell(row, column);
                    if (!cell.Value.IsBlank)
                    {
                        property.SetValue(item, ToType(cell.Value, property.PropertyType));
                    }
                }
                items.Add(item);
            }
            return items;
        }

        public DataTable ExportDataTable(int firstRow, int firstColumn, int lastRow, int lastColumn, ExcelExportDataTableOptions options)
        {
            var table = new DataTable();
            for (int column = firstColumn; column <= lastColumn; column++)
            {
                table.Columns.Add(this.sheet.Cell(firstRow, column).GetFormattedString());
            }
            for (int row = firstRow + 1; row <= lastRow; row++)
            {
                table.Rows.Add(Enumerable.Range(firstColumn, table.Columns.Count)
                    .Select(column => (object)XlsIO.Range.ValueText(this.sheet.Cell(row, column))).ToArray());
            }
            return table;
        }

        private IRange Block(int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            return new Range(this.sheet.Range(firstRow, firstColumn, lastRow, lastColumn));
        }

        /// <summary>
        /// Numbers and truth values convert as such; anything else converts from the cell's text.
        /// </summary>
        private static object ToType(XLCellValue value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
            {
                return Enum.Parse(type, value.ToString(), true);
            }
            if (type == typeof(string) || !(value.IsNumber || value.IsBoolean))
            {
                return Convert.ChangeType(value.ToString(), type);
            }
            return value.IsNumber ? Convert.ChangeType(value.GetNumber(), type) : Convert.ChangeType(value.GetBoolean(), type);
        }
    }
}
