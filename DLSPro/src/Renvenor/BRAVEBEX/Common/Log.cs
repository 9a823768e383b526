using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.IO;
using System.Threading;

namespace Renvenor.BRAVEBEX.Common
{
    /// <summary>
    /// Program log. Entries are queued and written by one background thread to DLSPro.log in the
    /// folder that the LogFilePath setting names, else in the Logs folder of the program's data folder.
    /// </summary>
    public static class Log
    {
        private static readonly BlockingCollection<string> entries = new BlockingCollection<string>();
        private static Thread loggingThread;
        private static readonly object threadLock = new object();

        /// <summary>
        /// True when the LogVerbose setting asks for the detailed entries.
        /// </summary>
        public static bool LogVerbose
        {
            get
            {
                bool verbose;
                return bool.TryParse(ConfigurationManager.AppSettings["LogVerbose"], out verbose) && verbose;
            }
        }

        /// <summary>
        /// The file the entries go to.
        /// </summary>
        public static string LogFile
        {
            get
            {
                string folder = ConfigurationManager.AppSettings["LogFilePath"];
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DLSPro", "Logs");
                }
                return Path.Combine(folder, "DLSPro.log");
            }
        }

        public static void Info(string message)
        {
            Write("INFO", message, null);
        }

        public static void Info(string message, Exception ex)
        {
            Write("INFO", message, ex);
        }

        public static void Warn(string message)
        {
            Write("WARN", message, null);
        }

        public static void Warn(string message, Exception ex)
        {
            Write("WARN", message, ex);
        }

        public static void Error(string message)
        {
            Write("ERROR", message, null);
        }

        public static void Error(string message, Exception ex)
        {
            Write("ERROR", message, ex);
        }

        /// <summary>
        /// Writes what is still queued and stops the logging thread; later entries start it again.
        /// </summary>
        public static void AbortLoggingThread()
        {
            lock (threadLock)
            {
                if (loggingThread == null)
                {
                    return;
                }
                entries.Add(null);
                loggingThread.Join(5000);
                loggingThread = null;
            }
        }

        private static void Write(string level, string message, Exception ex)
        {
            string entry = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level, message,
                ex == null ? "" : Environment.NewLine + ex);
            lock (threadLock)
            {
                if (loggingThread == null)
                {
                    loggingThread = new Thread(WriteEntries) { IsBackground = true, Name = "Log" };
                    loggingThread.Start();
                }
                entries.Add(entry);
            }
        }

        private static void WriteEntries()
        {
            string entry;
            while ((entry = entries.Take()) != null)
            {
                try
                {
                    string file = LogFile;
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.AppendAllText(file, entry + Environment.NewLine);
                }
                catch (IOException)
                {
                    // A log that cannot be written must not stop the program.
                }
            }
        }
    }
}
