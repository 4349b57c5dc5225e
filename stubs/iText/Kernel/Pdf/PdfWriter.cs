// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.
using System;
using System.IO;

namespace iText.Kernel.Pdf
{
    /// <summary>
    /// Opens the output file at once, so a bad folder or a locked file fails here, as iText's does.
    /// </summary>
    public class PdfWriter : IDisposable
    {
        internal readonly Stream Stream;

        public PdfWriter(string filename)
        {
            Stream = new FileStream(filename, FileMode.Create, FileAccess.Write);
        }

        /// <summary>Closes the output file.</summary>
        public void Dispose()
        {
            Stream.Dispose();
        }
    }
}
