using System.Runtime.CompilerServices;

namespace Meldetra.Logger
{
    /// <summary>
    /// A logger handed out by LogManager. The caller attributes are filled in by the compiler, so
    /// callers pass only the text and, where it is not Information, the type.
    /// </summary>
    public interface ILogger
    {
        void Log(string text, LogType type = LogType.Information, bool showToUser = false, [CallerMemberName] string methodName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
    }
}
