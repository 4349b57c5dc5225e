/*
 * Each log entry becomes one row in dbo.Logs, and every call opens a new SQL connection. The first
 * call on an instance that succeeds also creates the table if it is missing; after that,
 * _tableChecked skips the check. Any failure, such as a failed connection or insert, is written to
 * Trace and swallowed, so Log does not throw to its caller.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace Meldetra.Logger
{
    /// <summary>
    /// Writes FileLogger's entry as a row of the Logs table in the plug-in's database, creating
    /// the table on first use.
    /// </summary>
    public class DatabaseLogger : ILogger
    {
        /// <summary>
        /// Connects to the local default SQL Server instance using Windows authentication.
        /// </summary>
        private const string ConnectionString = "Data Source=.;Initial Catalog=MeldetraPluginDB;Integrated Security=true";
        /// <summary>
        /// Set only after the CREATE statement succeeds, so a failure before then repeats the check
        /// on the next call.
        /// </summary>
        private bool _tableChecked;

        public void Log(string text, LogType type = LogType.Information, bool showToUser = false, [CallerMemberName] string methodName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            try
            {
                using (var connection = new SqlConnection(ConnectionString))
                {
                    connection.Open();
                    if (!_tableChecked)
                    {
                        // The OBJECT_ID guard turns this into a no-op when the table already
                        // exists, so it is harmless for other instances to run it again.
                        using (var create = new SqlCommand("IF OBJECT_ID('dbo.Logs') IS NULL CREATE TABLE dbo.Logs (Id int IDENTITY PRIMARY KEY, [Time] datetime NOT NULL, [Type] nvarchar(20) NOT NULL, SourceFile nvarchar(260), Method nvarchar(200), Line int NOT NULL, [Text] nvarchar(max))", connection))
                        {
                            create.ExecuteNonQuery();
                        }
                        _tableChecked = true;
                    }
                    using (var insert = new SqlCommand("INSERT INTO dbo.Logs ([Time], [Type], SourceFile, Method, Line, [Text]) VALUES (@time, @type, @file, @method, @line, @text)", connection))
                    {
                        insert.Parameters.AddWithValue("@time", DateTime.Now);
                        insert.Parameters.AddWithValue("@type", type.ToString());
                        insert.Parameters.AddWithValue("@file", Path.GetFileName(sourceFilePath));
                        insert.Parameters.AddWithValue("@method", methodName);
                        insert.Parameters.AddWithValue("@line", sourceLineNumber);
                        // A null text is stored as an empty string.
                        insert.Parameters.AddWithValue("@text", text ?? string.Empty);
                        insert.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in writing to log table " + ex.Message);
            }
        }
    }
}
