using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Media.Imaging;

namespace Meldetra.Utilities
{
    /// <summary>
    /// Class containing general utility methods
    /// </summary>
    public static class Utils
    {
        #region Constants
        /// <summary>
        /// Base64 image data with no data-URI prefix, decoded on first use by GetEmptyImage.
        /// Convert.FromBase64String ignores the embedded line breaks, so the literal can be split
        /// this way.
        /// </summary>
        private const string EmptyImage = "iVBORw0KGgoAAAANSUhEUgAAAMgAAACGCAIAAAAXaFLVAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAAZtSURBVHhe7ZxNTuw4FEbfQnrYq2HEWhiwFiSWgmopxQ7eADFAS\r\nEjdqfg4cX5cxOi+UI86Rx50UvcGt77Tdv0k/UtERERK/hP5EghUgyqRRhCoBlUijSBQDapEGkGgGlSJNIJANagSaQSBalAl0ggC1aBKpBEEqkGVSCMIVIMqkUYQqAZVIo0gUA2qRBpBoBpUbYMe+VmQbiM016BqG/TIz4J0G6G5BlXboEd+FqTbCM01qNoGPV+dilwUZKlYEgtZKp\r\nbEQpaKJbGQpWJJLGSpWBILWSqWxEKWiiWxkKViSSxkqVgSC1kqlsRCloolsZClYkksZKlYEgtZKpbEQpaKJbGQpWJJLGSpWBILWSqWxEKWiiWxkKViSSxkqVgSC1kqlsRCloolsZClYkksZKlYEgtZKpbEQpaKJbGQpWJJLGSpWBILWV6nWO93//7+59/fdweOL4mPh9vT3Lpx8/j\r\nBuROcv8g5l5ClYl0azK0fr0+c7GgT6+m+v8L9O8f7QZaKdWmkub3c9BoVi5ZinaBqG/R8m1jPbzfd4e3b8fB2xzb0cnrp+f3h9oXDIuCnx9eU+uKl06XyFcYxqHDsGofzt68Pz5yfglgPh35W46K1FKufSXnBQ5pJueall96O/Qu7QJaKlcX6bFB8eJ2d78b566RXWUIm42XNrXFu\r\nqSUvWjOxOJyN/lXFAnq+X6wUwOjH61MX/DPFBNwtY4/vR4T4eCh2nONjv7zdv/cpTj3gmsMq9fF0T3E6Lijmlrv6RWt6wez3XVqlTovr6XBwyK2wg57vFmtYP6avLkLqd8y0RebxmVi8tBwra8nkr6fG3unJBZlS2Y5qbJ2K1UHP3yHW2lbIS+NSNwxi/rJY+bC7zppYpTeKtYCev\r\n0Is/nl1x0nRDovZbb+T9iDWikZL5n89L1psdhOxigtmdxVrhJ6/Say03+W3X+VLQ9eE2Vuiju5d0f3L9CvQxPyv5zN8AZHOD0vg8B6rnEnH0ry9IEvFahNrfVNLcS52yZvxOwU2stnYJtbkyvl8Nmkyhn+F6WR21YssFatNrP4wu9Vtdo99fmecy3tT+iQ4vgm7fRlXrwlrYo1eFu\r\np0J4eZ9BIPO29P/uDZDT5P7ANZXqdYf4IkRP/Nas/xkL69LFW4BshSsaJY3Zu+5V3O90KWihVH9w66/H6r2+we99yDLgSyVCyJhSwVS2IhS8WSWMhSsSQWslQsiYUsFUtiIUvFkljIUrFiWf1BZgPzn5VmfPWy3wBZXrdYxHkm0VZmBgyHqz8LFigW0FyDqm3Qs79Y5c/GazcafIG\r\npAfluFsXaDM01qNoGPbuLldJ6eUh6xfyo91UDFAtorkHVNujZWyxu+Hw7LkPNW2QRJDeupNvP60+AzQyYHdYbhzmUj6BVL3ti28Nk+0OW1ytWusuqfE6h2A3z/U/5HqzJirK4oa8bFZOmh2cas8qzUblsvkVsMmqr3c6Q5dWKlaIiDN5sFbthfvs1fRoiFdSfAPtErDONg1j5T6TG\r\nPKXZdVLxlofJ9ocsr1WsYR9Mh+WClMhJ91nOl7TaE2CfiHWmcTGBqdmT65SfOSaj+A/j+yDLKxVrbSs5jcpumHLNqa/taJvEOtOoWEBzDaq2Qc+OYpHT2hhuUR+3v6fp8oaUs8MNYp1r/IJYF6HRErK8SrFYOUaHTuTlJDsxhj37H78MQpxynT93tUGs1ca886LL+cuOU83ra/Vhs\r\nv0hyysUa/GJD2ZZduTK01iuJdOxQaxzjYNY07F6nenExqFYM+jZS6xZSCOsKMvdsBvTfaf2BNh5sTqqjUms7q8c3vIXXeXzYcs5b3yYbH/I8grFkj8KWSqWxEKWiiWxkKViSSxkqVgSC1kqlsRCloolsZClYkksZKlYEgtZKpbEQpaKJbGQpWJJLGSpWBILWSqWxEKWiiWxkKViSS\r\nxkqVgSC1kqlsRCloolsZClYkksZKlYEgtZKpbEQpaKJbGQpWJJLGSpWBILWSqWxEKWiiWxkKViSSxkqVgSC1lelFjykyDdRmiuQdU26JGfBek2QnMNqrZBj/wsSLcRmmtQJdIIAtWgSqQRBKpBlUgjCFSDKpFGEKgGVSKNIFANqkQaQaAaVIk0gkA1qBJpBIFqUCXSCALVoEqkEQS\r\nqQZVIIwhUgyqRRhCoBlUijSBQDapEGkGgGlSJNIJAIiIiIvKn+PXrf3a7XwaS9OlHAAAAAElFTkSuQmCC";
        private const string Http = "http://";
        private const string StaticPath = "/static";
        #endregion Constants

        #region Fields
        private static System.Windows.Media.Imaging.BitmapImage _emptyImage;
        #endregion Fields

        #region GetEmptyImage
        /// <summary>
        /// Gets the placeholder image shown when no image is present
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage GetEmptyImage()
        {
            // The placeholder is decoded once and then cached; every call afterwards returns the
            // same BitmapImage instance, so callers share it.
            if (_emptyImage == null)
            {
                _emptyImage = Utils.GetBitmapImageFromBytes(System.Convert.FromBase64String(EmptyImage));
            }
            return _emptyImage;
        }
        #endregion GetEmptyImage

        #region GetBitmapImageFromBase64String
        /// <summary>
        /// Parse base64 string and generate System.Windows.Media.Imaging.BitmapImage.
        /// </summary>
        /// <param name="base64String">Image in base64 (Without base64 prefix)</param>
        /// <returns>System.Windows.Media.Imaging.BitmapImage</returns>
        public static System.Windows.Media.Imaging.BitmapImage GetBitmapImageFromBase64String(string base64String)
        {
            return Utils.GetBitmapImageFromBytes(System.Convert.FromBase64String(base64String));
        }
        #endregion GetBitmapImageFromBase64String

        #region BitmapImageGenerator
        /// <summary>
        /// Parse byte stream and generate System.Windows.Media.Imaging.BitmapImage.
        /// </summary>
        /// <param name="image"> Byte stream of the image.</param>
        /// <returns> System.Windows.Media.Imaging.BitmapImage.</returns>
        public static System.Windows.Media.Imaging.BitmapImage GetBitmapImageFromBytes(byte[] image)
        {
            // Null input yields null rather than an exception, so callers must handle a null
            // image.
            if (image == null)
            {
                return null;
            }
            // An empty array is not null, so it passes the check and reaches EndInit, where
            // decoding throws instead of returning null.
            using (MemoryStream stream = new MemoryStream(image))
            {
                System.Windows.Media.Imaging.BitmapImage bitmapImage = new System.Windows.Media.Imaging.BitmapImage();

                bitmapImage.BeginInit();
                bitmapImage.StreamSource = stream;
                // OnLoad decodes the whole image during EndInit, so the bitmap no longer needs the
                // stream; without it, disposing the MemoryStream at the end of this using block
                // would leave an image that cannot render.
                bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                return bitmapImage;
            }
        }
        #endregion BitmapImageGenerator

        #region GetRoundedOffValue
        /// <summary>
        /// Gets the rounded off value
        /// </summary>
        /// <param name="input"> Value to be round off</param>
        /// <returns> rounded off value</returns>
        public static string GetRoundedOffValue(string input)
        {
            // Null, empty or whitespace input returns "0.0", a format that the rounding path
            // itself never produces for zero ("0").
            if (string.IsNullOrWhiteSpace(input))
            {
                return ("0.0");
            }
            return (Math.Round(Convert.ToDouble(input), 2).ToString());
        }
        #endregion GetRoundedOffValue

        #region ImageUriBuilder
        /// <summary>
        /// Provides complete URI of a particular image
        /// </summary>
        /// <param name="hostIp"> IP Address</param>
        /// <param name="imageRelativePath"> Relative path of the image</param>
        /// <returns> Uri of the image</returns>
        public static string ImageUriBuilder(string hostIp, string imageRelativePath)
        {
            StringBuilder uri = new StringBuilder();
            uri.Append(Http);
            uri.Append(hostIp);
            uri.Append(StaticPath);
            uri.Append(imageRelativePath);

            return uri.ToString();
        }
        #endregion ImageUriBuilder

        #region GetDownloadedImageInBase64
        /// <summary>
        /// Downloads image form provided URI of an image and provides it in base64 string
        /// </summary>
        /// <param name="imagePath"> Uri of the image</param>
        /// <returns> image in base64 </returns>
        public static string GetDownloadedImageInBase64(string imagePath)
        {
            using (MeldetraWebClient webClient = new MeldetraWebClient())
            {
                // The whole response is held in memory before encoding. A failed request throws.
                return Convert.ToBase64String(webClient.DownloadData(imagePath));
            }
        }
        #endregion GetDownloadedImageInBase64

        #region GetBase64ImageStringFromFile
        /// <summary>
        /// Gets the image from file and return base64 string.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>Base64 string representing current image</returns>
        public static string GetBase64ImageStringFromFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                // A missing path or file returns the text "NoImage" rather than base64, so callers
                // must check for it before decoding.
                return "NoImage";                
            }
            // The file is expected to hold base64 text; it is read as text, not as raw image
            // bytes.
            return File.ReadAllText(filePath);
        }
        #endregion GetBase64ImageStringFromFile

    }
}
