using System;

namespace Selvania.Model.Map
{
    /// <summary>
    /// 本地登录历史（表 LoginHistory）
    /// </summary>
    public class LoginHistory : IDBModelBase
    {
        public long OfflineId { get; set; }

        public long OnlineId { get; set; }

        public string UserId { get; set; }

        public string Creator { get; set; }

        public DateTime CreatedDate { get; set; }

        public string Modifier { get; set; }

        public DateTime ModifyDate { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsEnabled { get; set; }

        public string Remarks { get; set; }

        public string Account { get; set; }

        /// <summary>
        /// 不记住密码时为空
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 是否记住密码
        /// </summary>
        public bool IsSave { get; set; }

        public DateTime LastLoginTime { get; set; }
    }
}
