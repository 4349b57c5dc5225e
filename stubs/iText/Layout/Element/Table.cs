// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.
using System.Collections.Generic;
using System.Linq;
using iText.Layout.Properties;

namespace iText.Layout.Element
{
    /// <summary>
    /// Cells filled row by row, one row per column count; header cells are repeated at the top of
    /// every page. Nothing is drawn until the Document holding the table is disposed.
    /// </summary>
    public class Table
    {
        internal readonly float[] ColumnPercents;
        internal readonly List<Cell> HeaderCells = new List<Cell>();
        internal readonly List<Cell> BodyCells = new List<Cell>();
        internal float WidthPercent = 100;

        /// <summary>
        /// One column per width. largeTable is accepted and ignored: all rows are kept until the
        /// document is written.
        /// </summary>
        public Table(UnitValue[] columnWidths, bool largeTable)
        {
            ColumnPercents = columnWidths.Select(w => w.Percent).ToArray();
        }

        /// <summary>Sets the table width as a share of the page width inside the margins.</summary>
        public Table SetWidth(UnitValue width)
        {
            WidthPercent = width.Percent;
            return this;
        }

        public Table AddHeaderCell(Cell headerCell)
        {
            HeaderCells.Add(headerCell);
            return this;
        }

        public Table AddCell(Cell cell)
        {
            BodyCells.Add(cell);
            return this;
        }
    }
}
