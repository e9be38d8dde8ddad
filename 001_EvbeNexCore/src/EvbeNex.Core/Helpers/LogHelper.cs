/*
 * Appends timestamped log lines to a text file named by the current date in a log folder under
 * local app data. SendLogs later uploads every such file through the log service and deletes them
 * once the upload reports success. One static lock guards the file writes, the listing and the
 * deletes, but the upload itself runs outside it. Failures are written to the console and never
 * thrown to the caller.
 */
using System;
using System.IO;
using System.Linq;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Services.Inteface;
using MvvmCross;

namespace EvbeNex.Core.Helpers
{
    /// <summary>
    /// Writes the app's log lines to one file a day in the app's log folder and sends those files to the server
    /// </summary>
    public class LogHelper : ILogHelper
    {
        private const string LogFileExtension = ".txt";
        /// <summary>
        /// Gives eight-digit year, month, day names, so each day's lines go to their own file.
        /// </summary>
        private const string LogFileDateFormat = "yyyyMMdd";
        private const string LogLineTimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Static, so every instance shares it and writes from any of them in this process never
        /// interleave.
        /// </summary>
        private static readonly object LockObject = new object();

        /// <summary>
        /// The Create option has the special folder made if it is absent. The log subfolder itself
        /// is made on each write.
        /// </summary>
        private readonly string _logFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            ConstVariables.LogFolder);

        public void Log(Exception exception)
        {
            // A null exception writes a line with the timestamp and an empty message.
            Log(exception?.ToString());
        }

        public void Log(string message)
        {
            try
            {
                lock (LockObject)
                {
                    // Does nothing if the folder exists, and recreates it if it was deleted since
                    // the last write.
                    Directory.CreateDirectory(_logFolder);
                    // Uses the local date at the moment of writing, so a line written after
                    // midnight starts the next day's file.
                    var logFile = Path.Combine(_logFolder, DateTime.Now.ToString(LogFileDateFormat) + LogFileExtension);
                    File.AppendAllText(logFile, $"{DateTime.Now.ToString(LogLineTimeFormat)} {message}{Environment.NewLine}");
                }
            }
            catch (Exception e)
            {
                // Swallowed on purpose of the catch: a failed write is only printed, so logging
                // never throws to the caller.
                Console.WriteLine($"LogHelper Log failed {e.Message}");
            }
        }

        /// <summary>
        /// Sends the log files; the ones sent are deleted
        /// </summary>
        public async void SendLogs()
        {
            try
            {
                string[] logFiles;
                // The file list is taken under the lock, so only files that existed at this moment
                // are uploaded and later deleted.
                lock (LockObject)
                {
                    logFiles = Directory.Exists(_logFolder)
                        ? Directory.GetFiles(_logFolder, "*" + LogFileExtension)
                        : new string[0];
                }

                // With no files, the service is not called at all.
                if (logFiles.Length == 0)
                {
                    return;
                }

                // Awaited outside the lock, so logging can go on during the upload.
                var isSent = await Mvx.IoCProvider.Resolve<ILogService>().SendLogs(logFiles.ToList());
                // On a failed upload the files stay and are sent again on the next call.
                if (!isSent)
                {
                    return;
                }

                lock (LockObject)
                {
                    foreach (var logFile in logFiles)
                    {
                        // Deletes only the listed files, and it happens only after the service
                        // reported them as sent.
                        File.Delete(logFile);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"LogHelper SendLogs failed {e.Message}");
            }
        }
    }
}
