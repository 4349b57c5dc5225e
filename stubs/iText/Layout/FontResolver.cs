// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.
using System.IO;
using PdfSharp.Fonts;

namespace iText.Layout
{
    /// <summary>
    /// Gives PDFsharp one regular font for every family: DejaVu Sans from Debian's
    /// fonts-dejavu-core, or Arial on Windows when that file is missing.
    /// </summary>
    internal class FontResolver : IFontResolver
    {
        internal const string FamilyName = "Table";
        private const string FaceName = "Regular";
        private const string DejaVuPath = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
        private const string ArialPath = @"C:\Windows\Fonts\arial.ttf";
        private static readonly object Gate = new object();
        private byte[] _font;

        /// <summary>Installs the resolver unless the host already set one.</summary>
        internal static void Install()
        {
            lock (Gate)
            {
                if (GlobalFontSettings.FontResolver == null)
                {
                    GlobalFontSettings.FontResolver = new FontResolver();
                }
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo(FaceName);
        }

        public byte[] GetFont(string faceName)
        {
            if (_font == null)
            {
                _font = File.ReadAllBytes(File.Exists(DejaVuPath) ? DejaVuPath : ArialPath);
            }
            return _font;
        }
    }
}
