/*
 * Records one print job: two ids, creator and modifier fields, dates and flags, the content to
 * print with its data type, mode, printer type and copy count, success and error counts, and the
 * operator and printer address. It has no behaviour; every member is an auto-property that callers
 * fill.
 */
using System;

namespace Selvania.Model
{
    public class PrintRecord : IDBModelBase
    {
        public long OfflineId { get; set; }

        public long OnlineId { get; set; }

        public string UserId { get; set; }

        public string Creator { get; set; }

        /// <summary>
        /// CreatedDate and ModifyDate are non-nullable, so a record whose dates were never assigned
        /// reads DateTime.MinValue rather than null.
        /// </summary>
        public DateTime CreatedDate { get; set; }

        public string Modifier { get; set; }

        public DateTime ModifyDate { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsEnabled { get; set; }

        public string Remarks { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string PrintData { get; set; }

        public int DataType { get; set; }

        public int PrintMode { get; set; }

        public int PrinterType { get; set; }

        public int Copies { get; set; }

        public int Success { get; set; }

        public int Error { get; set; }

        public long PrintId { get; set; }
        /// <summary>
        /// 当前操作呢人。 对应 LogonUserName;
        /// </summary>
        public string PrintName { get; set; }

        /// <summary>
        /// 当前打印机的IP地址
        /// </summary>
        public string PrinterIp { get; set; }
        /// <summary>
        /// 当前打印机的端口
        /// </summary>
        public int PrinterPort { get; set; }
    }
}
