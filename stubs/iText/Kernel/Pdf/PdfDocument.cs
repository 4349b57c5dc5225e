// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.
using System;

namespace iText.Kernel.Pdf
{
    /// <summary>
    /// Ties a writer to the layout Document; the pages themselves are drawn when the Document is
    /// disposed.
    /// </summary>
    public class PdfDocument : IDisposable
    {
        internal readonly PdfWriter Writer;

        public PdfDocument(PdfWriter writer)
        {
            Writer = writer;
        }

        /// <summary>Closes the writer, as iText's PdfDocument does.</summary>
        public void Dispose()
        {
            Writer.Dispose();
        }
    }
}
