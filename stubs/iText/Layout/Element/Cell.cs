// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.
using System.Collections.Generic;
using iText.Kernel.Colors;
using iText.Layout.Properties;

namespace iText.Layout.Element
{
    /// <summary>One table cell holding paragraphs and images, drawn top to bottom.</summary>
    public class Cell
    {
        /// <summary>Each item is a Paragraph or an Image.</summary>
        internal readonly List<object> Content = new List<object>();
        internal TextAlignment TextAlignment = TextAlignment.LEFT;
        internal Color BackgroundColor;
        internal Color FontColor = ColorConstants.BLACK;

        public Cell SetTextAlignment(TextAlignment alignment)
        {
            TextAlignment = alignment;
            return this;
        }

        public Cell SetBackgroundColor(Color backgroundColor)
        {
            BackgroundColor = backgroundColor;
            return this;
        }

        public Cell SetFontColor(Color fontColor)
        {
            FontColor = fontColor;
            return this;
        }

        public Cell Add(Paragraph element)
        {
            Content.Add(element);
            return this;
        }

        public Cell Add(Image element)
        {
            Content.Add(element);
            return this;
        }
    }
}
