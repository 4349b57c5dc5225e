// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.

namespace iText.Layout.Properties
{
    /// <summary>How lines of text sit within a cell.</summary>
    public enum TextAlignment
    {
        LEFT,
        CENTER
    }

    /// <summary>How a block such as an image sits within a cell; unset means left.</summary>
    public enum HorizontalAlignment
    {
        CENTER
    }
}
