/*
 * Captures console output while the console logger writes one entry. Checks that the line holds
 * the level, the calling file and method, a numeric line and the message.
 */
using System;
using System.IO;
using Meldetra.Logger;
using Xunit;

namespace Meldetra.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void ConsoleLoggerWritesTheEntryWithTheCallersMethod()
        {
            var output = new StringWriter();
            var standardOutput = Console.Out;
            Console.SetOut(output);
            try
            {
                LogManager.GetLogger(LoggerType.Console).Log("edge device ready");
            }
            finally
            {
                Console.SetOut(standardOutput);
            }

            Assert.Matches(@":Information::LoggerTests\.cs_ConsoleLoggerWritesTheEntryWithTheCallersMethod:\(\d+\):edge device ready", output.ToString());
        }
    }
}
