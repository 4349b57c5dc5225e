// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.

namespace iText.Layout.Element
{
    /// <summary>Text for a cell; it wraps within the cell and breaks at its own line breaks.</summary>
    public class Paragraph
    {
        internal readonly string Text;

        public Paragraph(string text)
        {
            Text = text ?? "";
        }
    }
}
