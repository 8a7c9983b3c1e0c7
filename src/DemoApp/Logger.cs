using System;
using System.IO;
using System.Text;

namespace DemoApp
{
    /// <summary>
    /// Writes the log file beside the program and keeps the error texts that are sent with an
    /// error report.
    /// </summary>
    public static class Logger
    {
        private static readonly object lockObject = new object();
        private static StringBuilder errorString = new StringBuilder();

        public static void Log(string message)
        {
            try
            {
                string folder = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                lock (lockObject)
                {
                    File.AppendAllText(Path.Combine(folder, "DemoApp.log"), DateTime.Now + " : " + message + Environment.NewLine);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("Logger : " + e.Message);
            }
        }

        public static void addErrorString(string message)
        {
            lock (lockObject)
            {
                errorString.AppendLine(message);
            }
        }

        public static string GetErrorString()
        {
            lock (lockObject)
            {
                return errorString.ToString();
            }
        }
    }
}
