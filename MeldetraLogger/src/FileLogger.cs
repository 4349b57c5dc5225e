/*
 * Appends timestamped lines to a text file chosen once at construction. CreateLog reads an XML
 * config beside the assembly, makes a per-day folder, and reuses the newest file there unless it
 * has outgrown the size limit. Log and AppendClosingLines share only LogFilePath and reopen that
 * file in append mode on each call. Errors become message boxes, except in AppendClosingLines.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Xml;
using System.Globalization;

namespace Meldetra.Logger
{
    public class FileLogger : ILogger,IDisposable
    {
        public string LogFilePath { get; set; }
        public FileLogger()
        {
            // An auto-property is still null inside the constructor, so this check always passes
            // and CreateLog runs for every new instance.
            if (string.IsNullOrEmpty(LogFilePath))
            {
                CreateLog();
            }
        }
        /// <summary>
        /// Any failure, including a missing config file, only shows a dialog and leaves LogFilePath
        /// null; the logger then writes nothing.
        /// </summary>
        private void CreateLog()
        {
            try
            {
                var date = DateTime.Now;
                string dateString = date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
                //Gets App Directory
                var codeBase = Assembly.GetExecutingAssembly().CodeBase;
                var uriBuilder = new UriBuilder(codeBase);
                var configReader = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path)), "Meldetra.log.config"));
                var config = Deserializer<FileLogConfiguration>(configReader);
                // The folder name is day-month-four-digit-year in invariant culture, giving one
                // subfolder per day under the configured path.
                config.FilePath += "\\" + dateString;

                if (!Directory.Exists(config.FilePath))
                {
                    Directory.CreateDirectory(config.FilePath);
                }

                var directory_info = new DirectoryInfo(config.FilePath);
                // The file with the latest last-write time is the candidate for reuse; an empty
                // folder gives null.
                var _currentFile = directory_info.GetFiles().OrderByDescending(f => f.LastWriteTime).FirstOrDefault();

                string filePath = " ";
                string fileName;
                // FileSize is parsed on every run, so a non-numeric value throws and ends in the
                // dialog. A file rolls over only once it is strictly larger: with FileSize "1000",
                // a 1000-byte file is reused and a 1001-byte one is not.
                if (_currentFile == null || long.Parse(config.FileSize) < _currentFile.Length)
                {
                    // The name has only 12-hour time without minutes' date, so two rollovers in
                    // the same minute reuse the same name; that file is opened, not emptied.
                    fileName = config.FileName + "_" + DateTime.Now.ToString("hh-mm-tt") + ".txt";
                    filePath = config.FilePath + "\\" + fileName;
                    // Opening and disposing at once only makes sure the file exists before the
                    // header is appended.
                    File.Open(filePath, FileMode.OpenOrCreate).Dispose();
                    LogFilePath = filePath;
                }
                else
                {
                    LogFilePath = _currentFile.FullName;
                }
                var systemTime = DateTime.Now;
                systemTime = DateTime.Parse(systemTime.ToString());
                // The timestamp is the current-culture date and time followed by the invariant AM
                // or PM designator.
                var appendingTime = systemTime.ToString() + " " + DateTime.Now.ToString("tt", CultureInfo.InvariantCulture);


                using (TextWriter writer = new StreamWriter(LogFilePath, true))
                {
                    writer.WriteLine("**************************Meldetra Plugin Logs " + LoggerType.File.ToString() + " " + appendingTime + " **********************************************");
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in creating log " + ex.Message);
            }
        }
        /// <summary>
        /// This is set after the first dialog and never cleared, so each instance shows at most one
        /// user-facing message from Log.
        /// </summary>
        private bool isShowingMessage = false;
        public void Log(string text, LogType type, bool showToUser = false, [CallerMemberName] string methodName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            try
            {
                var systemTime = DateTime.Now;
                systemTime = DateTime.Parse(systemTime.ToString());
                var appendingTime = systemTime.ToString() + " " + DateTime.Now.ToString("tt", CultureInfo.InvariantCulture);

                // Without a log file, which CreateLog has already reported, nothing is written.
                if (LogFilePath != null)
                {
                    // The file is opened and closed for each entry, so no handle stays open
                    // between calls.
                    using (TextWriter writer = new StreamWriter(LogFilePath, true))
                    {
                        // Entry layout is time:type::file_method:(line):text, for example
                        // "...:Error::Saver.cs_Save:(42):disk full".
                        writer.WriteLine("{0}:{1}::{2}_{3}:({4}):{5}", appendingTime, type, Path.GetFileName(sourceFilePath), methodName, sourceLineNumber, text);
                    }
                }
                if (showToUser && isShowingMessage == false)
                {
                    MessageBox.Show(text, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    isShowingMessage = true;
                }

            }
            catch (FileNotFoundException ex)
            {
                MessageBox.Show("Invalid file path " + Environment.NewLine + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show("error in writing to log file " + Environment.NewLine + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Unlike Log, this has no try block, so write errors propagate to the caller, including
        /// Dispose.
        /// </summary>
        public void AppendClosingLines()
        {
            if (LogFilePath == null)
            {
                return;
            }
            using (TextWriter writer = new StreamWriter(LogFilePath, true))
            {
                // WriteLine of a newline emits two line breaks, so the two calls leave four
                // between sessions.
                writer.WriteLine(Environment.NewLine);
                writer.WriteLine(Environment.NewLine);
            }
        }

        private T Deserializer<T>(string xmlString)
        {
            try
            {
                var xmlDocument = new XmlDocument();
                // With no resolver, external entities and DTD references in the config are not
                // fetched.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(xmlString);
                // Reading from the document element skips the XML declaration and hands the
                // serializer the root that maps onto T.
                var reader = new XmlNodeReader(xmlDocument.DocumentElement);
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(reader);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This only appends the closing lines; the logger holds no open file to release.
        /// </summary>
        public void Dispose()
        {
            AppendClosingLines();
        }
    }

    
}
