using System;
using System.IO;

namespace Helper
{
    /// <summary>
    /// Appends time-stamped lines to AppDataPath\Log\yyyyMMdd.log; a failed write is dropped.
    /// </summary>
    public static class LogUtil
    {
        static readonly object locker = new object();

        public static void WriteLine(string msg)
        {
            try
            {
                lock (locker)
                {
                    string file = FileHelper.GetFullPath(FileHelper.AppDataPath, "Log", DateTime.Now.ToString("yyyyMMdd") + ".log");
                    File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + msg + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
        public static void WriteExcption(Exception ex)
        {
            WriteLine(ex?.ToString());
        }
    }
}
