using System;

namespace Selvania.Model
{
    /// <summary>
    /// 本地表共有的字段；OfflineId 是本地主键。
    /// </summary>
    public interface IDBModelBase
    {
        long OfflineId { get; set; }
        long OnlineId { get; set; }
        string UserId { get; set; }
        string Creator { get; set; }
        DateTime CreatedDate { get; set; }
        string Modifier { get; set; }
        DateTime ModifyDate { get; set; }
        bool IsDeleted { get; set; }
        bool IsEnabled { get; set; }
        string Remarks { get; set; }
    }
}
