using System;
using System.IO;

namespace Selvania.Common
{
    /// <summary>
    /// 错误日志，写入程序目录下 Logs 中按日期命名的文件；写日志本身出错时忽略
    /// </summary>
    public static class AppLogger
    {
        private static readonly object locker = new object();

        public static void Error(string msg, Exception ex, bool isDetail = false)
        {
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                string text = string.Format("{0:yyyy-MM-dd HH:mm:ss} [Error] {1}{2}{3}", DateTime.Now, msg, Environment.NewLine,
                    ex == null ? string.Empty : (isDetail ? ex.ToString() : ex.GetType().FullName + ": " + ex.Message) + Environment.NewLine);
                lock (locker)
                {
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"), text);
                }
            }
            catch
            {
            }
        }
    }
}
