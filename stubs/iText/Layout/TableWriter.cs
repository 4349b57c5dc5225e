// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iText.Kernel.Colors;
using iText.Layout.Element;
using iText.Layout.Properties;
using PdfSharp;
using PdfSharp.Drawing;

namespace iText.Layout
{
    /// <summary>
    /// Draws tables with PDFsharp on A4 pages with 36-point margins, 12-point text, 2-point cell
    /// padding and thin black borders. Rows that do not fit go to a new page, which starts with
    /// the header rows again.
    /// </summary>
    internal class TableWriter
    {
        /// <summary>
        /// Words break only at spaces and at explicit line breaks. A row taller than a fresh page
        /// is still drawn whole and runs past the bottom margin. iText differs on both points: it
        /// also breaks after characters such as hyphens, and it splits a row's cells across pages.
        /// </summary>
        private const double Margin = 36;
        private const double Padding = 2;
        private const double FontSize = 12;

        private readonly PdfSharp.Pdf.PdfDocument _pdf = new PdfSharp.Pdf.PdfDocument();
        private readonly XFont _font;
        private readonly XPen _border = new XPen(XColors.Black, 0.5);
        private XGraphics _gfx;
        private double _pageWidth;
        private double _bottom;
        private double _y;

        private TableWriter()
        {
            _font = new XFont(FontResolver.FamilyName, FontSize);
        }

        /// <summary>Draws the tables one below the other and saves the PDF to the stream.</summary>
        internal static void Write(IList<Table> tables, Stream output)
        {
            FontResolver.Install();
            var writer = new TableWriter();
            writer.NewPage();
            foreach (var table in tables)
            {
                writer.Draw(table);
            }
            writer._gfx.Dispose();
            writer._pdf.Save(output, false);
            writer._pdf.Dispose();
        }

        private void NewPage()
        {
            _gfx?.Dispose();
            var page = _pdf.AddPage();
            page.Size = PageSize.A4;
            _pageWidth = page.Width.Point;
            _bottom = page.Height.Point - Margin;
            _gfx = XGraphics.FromPdfPage(page);
            _y = Margin;
        }

        private void Draw(Table table)
        {
            var tableWidth = (_pageWidth - 2 * Margin) * table.WidthPercent / 100;
            var widths = table.ColumnPercents.Select(p => tableWidth * p / 100).ToArray();
            var headerRows = Rows(table.HeaderCells, widths.Length);
            var headerHeight = headerRows.Sum(row => RowHeight(row, widths));
            if (_y > Margin && _y + headerHeight > _bottom)
            {
                NewPage();
            }
            DrawRows(headerRows, widths);
            var rowsOnPage = 0;
            foreach (var row in Rows(table.BodyCells, widths.Length))
            {
                var height = RowHeight(row, widths);
                if (rowsOnPage > 0 && _y + height > _bottom)
                {
                    NewPage();
                    DrawRows(headerRows, widths);
                    rowsOnPage = 0;
                }
                DrawRow(row, widths, height);
                rowsOnPage++;
            }
        }

        /// <summary>Splits cells into rows of the column count; the last row may be short.</summary>
        private static List<Cell[]> Rows(List<Cell> cells, int columns)
        {
            var rows = new List<Cell[]>();
            for (var i = 0; i < cells.Count; i += columns)
            {
                rows.Add(cells.Skip(i).Take(columns).ToArray());
            }
            return rows;
        }

        private void DrawRows(List<Cell[]> rows, double[] widths)
        {
            foreach (var row in rows)
            {
                DrawRow(row, widths, RowHeight(row, widths));
            }
        }

        private double RowHeight(Cell[] row, double[] widths)
        {
            double height = 0;
            for (var i = 0; i < row.Length; i++)
            {
                var inner = widths[i] - 2 * Padding;
                var content = row[i].Content.Sum(item => item is Paragraph paragraph
                    ? Wrap(paragraph.Text, inner).Count * _font.GetHeight()
                    : ImageSize((Image)item, inner).Height);
                height = Math.Max(height, content + 2 * Padding);
            }
            return height;
        }

        private void DrawRow(Cell[] row, double[] widths, double height)
        {
            var x = Margin;
            for (var i = 0; i < row.Length; i++)
            {
                var cell = row[i];
                var rect = new XRect(x, _y, widths[i], height);
                if (cell.BackgroundColor != null)
                {
                    _gfx.DrawRectangle(new XSolidBrush(ToXColor(cell.BackgroundColor)), rect);
                }
                _gfx.DrawRectangle(_border, rect);

                var inner = widths[i] - 2 * Padding;
                var left = x + Padding;
                var top = _y + Padding;
                var brush = new XSolidBrush(ToXColor(cell.FontColor));
                foreach (var item in cell.Content)
                {
                    if (item is Paragraph paragraph)
                    {
                        foreach (var line in Wrap(paragraph.Text, inner))
                        {
                            var lineLeft = left;
                            if (cell.TextAlignment == TextAlignment.CENTER)
                            {
                                lineLeft += (inner - _gfx.MeasureString(line, _font).Width) / 2;
                            }
                            _gfx.DrawString(line, _font, brush, lineLeft, top, XStringFormats.TopLeft);
                            top += _font.GetHeight();
                        }
                    }
                    else
                    {
                        var image = (Image)item;
                        var size = ImageSize(image, inner);
                        var imageLeft = image.Alignment == HorizontalAlignment.CENTER
                            ? left + (inner - size.Width) / 2
                            : left;
                        _gfx.DrawImage(image.Data.Picture, imageLeft, top, size.Width, size.Height);
                        top += size.Height;
                    }
                }
                x += widths[i];
            }
            _y += height;
        }

        /// <summary>
        /// Breaks text at its line breaks and between words to fit the width; a word wider than
        /// the width is broken between characters. A trailing line break adds no empty line.
        /// </summary>
        private List<string> Wrap(string text, double width)
        {
            var lines = new List<string>();
            foreach (var part in text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n'))
            {
                var line = "";
                foreach (var word in part.Split(' '))
                {
                    var candidate = line.Length == 0 ? word : line + " " + word;
                    if (_gfx.MeasureString(candidate, _font).Width <= width)
                    {
                        line = candidate;
                        continue;
                    }
                    if (line.Length > 0)
                    {
                        lines.Add(line);
                        line = "";
                    }
                    foreach (var c in word)
                    {
                        if (line.Length > 0 && _gfx.MeasureString(line + c, _font).Width > width)
                        {
                            lines.Add(line);
                            line = "";
                        }
                        line += c;
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// The set height (or the natural size) with the aspect ratio kept, shrunk to the width
        /// if wider.
        /// </summary>
        private static XSize ImageSize(Image image, double maxWidth)
        {
            var picture = image.Data.Picture;
            var height = image.Height ?? picture.PointHeight;
            var width = height * picture.PixelWidth / picture.PixelHeight;
            if (width > maxWidth)
            {
                height *= maxWidth / width;
                width = maxWidth;
            }
            return new XSize(width, height);
        }

        private static XColor ToXColor(Color color)
        {
            return XColor.FromArgb(color.R, color.G, color.B);
        }
    }
}
