using System;

namespace Selvania.DAL
{
    /// <summary>
    /// 程序全局信息
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// 程序版本；默认取本程序集的版本，宿主程序可改为自己的版本
        /// </summary>
        public static Version Version { get; set; } = typeof(Global).Assembly.GetName().Version;
    }
}
