using System;
using System.IO;
using Selvania.Model;

namespace Selvania.Common.Global
{
    /// <summary>
    /// 运行期设置，由宿主程序在登录后填写
    /// </summary>
    public static class Setting
    {
        /// <summary>
        /// 后台服务地址，相对地址的请求拼接在它后面
        /// </summary>
        public static string ServerUrl { get; set; }

        public static string Token { get; set; }

        /// <summary>
        /// 当前导购员（收银员）
        /// </summary>
        public static Salesclerk Salesclerk { get; set; } = new Salesclerk();

        /// <summary>
        /// 登录用户资料及功能配置（GetUserConfig 的结果）
        /// </summary>
        public static sv_userinfo UserInfo { get; set; }

        /// <summary>
        /// 本地 SQLite 数据库文件
        /// </summary>
        public static string DatabasePath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Selvania.db");
    }
}
