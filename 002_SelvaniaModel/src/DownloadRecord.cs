using System;

namespace Selvania.Model
{
    /// <summary>
    /// One file download whose progress, size and status notify the screen as the transfer goes on.
    /// </summary>
    public class DownloadRecord : PropertyChangedBase, IDBModelBase
    {
        private string filePath;
        private string hash;
        private string name;

        private long size;
        private int status;
        private double schedule;

        private string url;

        #region 表信息及数据信息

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
        /// 下载链接
        /// </summary>
        public string Url
        {
            get { return url; }
            set { this.Set(ref url, value, q => q.Url, true); }
        }

        /// <summary>
        /// 保存文件名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { this.Set(ref name, value, q => q.Name, true); }
        }

        /// <summary>
        /// 本地路径
        /// </summary>
        public string FilePath
        {
            get { return filePath; }
            set { this.Set(ref filePath, value, q => q.FilePath, true); }
        }

        /// <summary>
        /// 下载进度
        /// </summary>
        public double Schedule
        {
            get { return schedule; }
            // Schedule is a double progress value that redraws the bound progress display each
            // time it is set.
            set { this.Set(ref schedule, value, q => q.Schedule, true); }
        }

        /// <summary>
        /// 文件大小
        /// </summary>
        public long Size
        {
            get { return size; }
            set { this.Set(ref size, value, q => q.Size, true); }
        }

        /// <summary>
        /// 下载状态 0 未下载，1 下载完成 2 下载中 3 下载失败
        /// </summary>
        public int Status
        {
            get { return status; }
            // Status 0 is not downloaded, 1 done, 2 in progress and 3 failed; 1 is done, not in
            // progress.
            set { this.Set(ref status, value, q => q.Status, true); }
        }

        /// <summary>
        /// 文件哈希
        /// </summary>
        public string Hash
        {
            get { return hash; }
            // The file hash, kept with the path and size of the saved file.
            set { this.Set(ref hash, value, q => q.Hash, true); }
        }
        #endregion
    }
}
