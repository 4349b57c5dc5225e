// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.
using System.IO;
using PdfSharp.Drawing;

namespace iText.IO.Image
{
    /// <summary>A decoded picture, ready to be drawn into a cell.</summary>
    public class ImageData
    {
        internal readonly XImage Picture;

        internal ImageData(XImage picture)
        {
            Picture = picture;
        }
    }

    /// <summary>Reads image files from memory.</summary>
    public sealed class ImageDataFactory
    {
        /// <summary>
        /// Reads a PNG, JPEG or BMP file's bytes; anything else throws here, as iText's does.
        /// </summary>
        public static ImageData Create(byte[] bytes)
        {
            return new ImageData(XImage.FromStream(new MemoryStream(bytes)));
        }
    }
}
