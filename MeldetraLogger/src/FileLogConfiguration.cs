namespace Meldetra.Logger
{
    /// <summary>
    /// FileLogger's settings, read from Meldetra.log.config beside the logger assembly.
    /// </summary>
    public class FileLogConfiguration
    {
        /// <summary>
        /// Base folder; one subfolder per day is made under it.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Prefix of each log file's name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Size in bytes past which a new file is started.
        /// </summary>
        public string FileSize { get; set; }
    }
}
