using System;

namespace Selvania.Model.Map
{
    /// <summary>
    /// 本地打印模板（表 PrintTemplate）
    /// </summary>
    public class PrintTemplate : IDBModelBase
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

        /// <summary>
        /// 模板代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 模板所属程序版本
        /// </summary>
        public string Version { get; set; }
    }
}
