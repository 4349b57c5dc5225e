/*
 * String key names for a file path, a file name and a log file name.
 */
namespace Meldetra.Logger
{
    public class Constants
    {
        public const string FILEPATHKEYNAME = "filePath";
        public const string FILENAMEKEYNAME = "fileName";
        public const string LOGFILEKEYNAME = "LogFileName";
    }
}
