// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.
using iText.IO.Image;
using iText.Layout.Properties;

namespace iText.Layout.Element
{
    /// <summary>
    /// A picture for a cell. It keeps its aspect ratio; one wider than the cell is shrunk to fit.
    /// </summary>
    public class Image
    {
        internal readonly ImageData Data;
        internal float? Height;
        internal HorizontalAlignment? Alignment;

        public Image(ImageData img)
        {
            Data = img;
        }

        /// <summary>Sets the height in points; the width follows from the aspect ratio.</summary>
        public Image SetHeight(float height)
        {
            Height = height;
            return this;
        }

        public Image SetHorizontalAlignment(HorizontalAlignment? horizontalAlignment)
        {
            Alignment = horizontalAlignment;
            return this;
        }

        /// <summary>Accepted and ignored: the set height is kept unless the cell is too narrow.</summary>
        public Image SetAutoScale(bool autoScale)
        {
            return this;
        }
    }
}
