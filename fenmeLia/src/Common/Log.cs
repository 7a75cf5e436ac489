using eLogoBanking.Common.Models.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace eLogoBanking.Common
{
    /// <summary>
    /// Appends one line per call to the plug-in's log file: time, status, calling method, message.
    /// </summary>
    public class Log
    {
        private readonly string _filePath;
        private readonly object _lock = new object();

        public Log(string filePath)
        {
            _filePath = filePath;
            Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
        }

        public void Write(string message, LogStatus status = LogStatus.Info, [CallerMemberName] string method = "")
        {
            lock (_lock)
            {
                File.AppendAllText(_filePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{status}] {method}: {message}{Environment.NewLine}");
            }
        }
    }

    public static class Constant
    {
        /// <summary>
        /// ERP currency numbers (KUR.NETSISSIRA) and their codes; the local currency, 0, is known
        /// both as TL and as TRY.
        /// </summary>
        public static readonly KeyValuePair<short, string>[] CurrencyTypes =
        {
            new KeyValuePair<short, string>(0, "TL"),
            new KeyValuePair<short, string>(0, "TRY"),
            new KeyValuePair<short, string>(1, "USD"),
            new KeyValuePair<short, string>(2, "EUR")
        };
    }
}

namespace eLogoBanking.Common.Models.Enums
{
    public enum LogStatus
    {
        Info,
        Success,
        Warning,
        Error
    }
}
