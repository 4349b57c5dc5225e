/*
 * Severity labels written into each log entry by FileLogger.Log.
 */
namespace Meldetra.Logger
{
    public enum LogType
    {
        Information,
        Error,
        Debug,
        Trace,
        Warning
    }
}
