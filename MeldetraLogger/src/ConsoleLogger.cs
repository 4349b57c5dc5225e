/*
 * Writes one line per call to standard output: local time, log type, caller's file name, member
 * and line, then the text. showToUser is not used.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Meldetra.Logger
{
    /// <summary>
    /// Writes FileLogger's entry to standard output.
    /// </summary>
    public class ConsoleLogger : ILogger
    {
        public void Log(string text, LogType type = LogType.Information, bool showToUser = false, [CallerMemberName] string methodName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            Console.WriteLine("{0}:{1}::{2}_{3}:({4}):{5}", DateTime.Now, type, Path.GetFileName(sourceFilePath), methodName, sourceLineNumber, text);
        }
    }
}
