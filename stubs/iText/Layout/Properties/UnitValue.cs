// Stands in for iText 7 (only the members Meldetra's ExportToPdf calls), drawing with PDFsharp.
using System.Linq;

namespace iText.Layout.Properties
{
    /// <summary>A width given as a percentage of the space available.</summary>
    public class UnitValue
    {
        internal readonly float Percent;

        private UnitValue(float percent)
        {
            Percent = percent;
        }

        public static UnitValue CreatePercentValue(float percent)
        {
            return new UnitValue(percent);
        }

        /// <summary>Scales relative widths so they add up to 100 percent, as iText does.</summary>
        public static UnitValue[] CreatePercentArray(float[] widths)
        {
            var sum = widths.Sum();
            return widths.Select(w => new UnitValue(w * 100 / sum)).ToArray();
        }
    }
}
