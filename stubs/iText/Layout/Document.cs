// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.
using System;
using System.Collections.Generic;
using iText.Kernel.Pdf;
using iText.Layout.Element;

namespace iText.Layout
{
    /// <summary>
    /// Collects tables and, when disposed, draws them on A4 pages and writes the PDF through the
    /// PdfDocument's writer.
    /// </summary>
    public class Document : IDisposable
    {
        private readonly PdfDocument _pdfDocument;
        private readonly List<Table> _tables = new List<Table>();
        private bool _written;

        public Document(PdfDocument pdfDoc)
        {
            _pdfDocument = pdfDoc;
        }

        /// <summary>Adds a table below anything added before; a null table throws.</summary>
        public Document Add(Table element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            _tables.Add(element);
            return this;
        }

        /// <summary>Draws the tables and writes the file; a document with none gets one blank page.</summary>
        public void Dispose()
        {
            if (_written)
            {
                return;
            }
            _written = true;
            TableWriter.Write(_tables, _pdfDocument.Writer.Stream);
        }
    }
}
