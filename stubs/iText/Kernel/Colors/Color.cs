// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.

namespace iText.Kernel.Colors
{
    /// <summary>An RGB colour, 0 to 255 a channel.</summary>
    public class Color
    {
        internal readonly int R;
        internal readonly int G;
        internal readonly int B;

        internal Color(int r, int g, int b)
        {
            R = r;
            G = g;
            B = b;
        }
    }

    /// <summary>The named colours Meldetra uses, with iText's values.</summary>
    public sealed class ColorConstants
    {
        public static readonly Color BLACK = new Color(0, 0, 0);
        public static readonly Color GRAY = new Color(128, 128, 128);
    }
}
