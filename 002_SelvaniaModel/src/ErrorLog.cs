using System;
using System.Linq.Expressions;

namespace Selvania.Model
{
    /// <summary>
    ///     错误日志记录实体
    /// </summary>
    public class ErrorLog : PropertyChangedBase, IDBModelBase
    {
        /// <summary>
        /// Backing field for IsUpload, so that changes to the upload flag raise a change notice.
        /// </summary>
        private bool isUpload;

        /// <summary>
        ///     主键,关键词自增长，与本地进行同步
        /// </summary>
        public long OfflineId { get; set; }

        /// <summary>
        ///     同步Id
        /// </summary>
        public long OnlineId { get; set; }

        /// <summary>
        ///     数据所属用户Id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        ///     创建人id
        /// </summary>
        public string Creator { get; set; }

        /// <summary>
        ///     创建时间
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        ///     修改人Id
        /// </summary>
        public string Modifier { get; set; }

        /// <summary>
        ///     修改时间
        /// </summary>
        public DateTime ModifyDate { get; set; }

        /// <summary>
        ///     是否已经被删除
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        ///     是否可用
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        ///     备注
        /// </summary>
        public string Remarks { get; set; }

        /// <summary>
        ///     日志前缀
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        ///     日志内容
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// 相同日志出现的次数如果 出现次数过多 忽略记录
        /// </summary>
        public int HashCode { get; set; }

        /// <summary>
        /// 1 自定义日志 2 异常日志 3 待扩展
        /// </summary>
        public int Type { get; set; }

        #region 同步标识

        /// <summary>
        ///     是否已经上传,false:未上传，true:已上传
        /// </summary>
        public bool IsUpload
        {
            get { return isUpload; }
            // Only IsUpload raises a change notice in this class; all other properties are plain
            // auto-properties that the screens never see change.
            set { this.Set(ref isUpload, value, q => q.IsUpload, true); }
        }

        /// <summary>
        ///     状态，1:同步完成，2:需要更新，3:需要新增
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 本地数据版本
        /// </summary>
        public string Version { get; set; }
        #endregion
    }
}
