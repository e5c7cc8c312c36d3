/*
 * Describes printer setups. PrinterConfig is a bindable record of a printer's role, connection
 * mode, network address and the print templates it serves. PrintTemplateInfo is a bindable
 * template choice with a copy count, and PrinterInfo is a plain connection record. The two
 * bindable classes store every value through the inherited Set helper, while PrinterInfo's
 * auto-properties have no such hook. Templates are held both as a JSON string and as a list, and
 * this code does not keep the two in step.
 */
using System;
using System.Collections.Generic;

namespace Selvania.Model
{
    /// <summary>
    ///     打印配置
    /// </summary>
    public class PrinterConfig : PropertyChangedBase, IDBModelBase
    {
        private string creator;
        private DateTime createdDate;
        private bool isDeleted;
        private bool isEnabled;
        private int mode;
        private string modifier;
        private DateTime modifyDate;
        private string name;
        /// <summary>
        /// Defaults to 9100, the usual raw TCP printing port, so a new config that never sets Port
        /// still carries a port.
        /// </summary>
        private int port = 9100;

        private string printerIp;
        private string remarks;
        /// <summary>
        /// Starts empty, so Templates is non-null on a new config; adding items to this list
        /// bypasses the Templates setter.
        /// </summary>
        private List<PrintTemplateInfo> templates = new List<PrintTemplateInfo>();
        private string templatesJson;
        private int type;
        private string userId;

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
        public string UserId
        {
            get { return userId; }
            // Set gets the field by ref so it can assign it; every setter in these two bindable
            // classes passes true as the last argument.
            set { this.Set(ref userId, value, q => q.UserId, true); }
        }

        /// <summary>
        ///     创建人id
        /// </summary>
        public string Creator
        {
            get { return creator; }
            set { this.Set(ref creator, value, q => q.Creator, true); }
        }

        /// <summary>
        ///     创建时间
        /// </summary>
        public DateTime CreatedDate
        {
            get { return createdDate; }
            set { this.Set(ref createdDate, value, q => q.CreatedDate, true); }
        }

        /// <summary>
        ///     修改人Id
        /// </summary>
        public string Modifier
        {
            get { return modifier; }
            set { this.Set(ref modifier, value, q => q.Modifier, true); }
        }

        /// <summary>
        ///     修改时间
        /// </summary>
        public DateTime ModifyDate
        {
            get { return modifyDate; }
            set { this.Set(ref modifyDate, value, q => q.ModifyDate, true); }
        }

        /// <summary>
        ///     是否已经被删除
        /// </summary>
        public bool IsDeleted
        {
            get { return isDeleted; }
            set { this.Set(ref isDeleted, value, q => q.IsDeleted, true); }
        }

        /// <summary>
        ///     是否可用
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { this.Set(ref isEnabled, value, q => q.IsEnabled, true); }
        }

        /// <summary>
        ///     备注
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set { this.Set(ref remarks, value, q => q.Remarks, true); }
        }

        /// <summary>
        ///     打印机类型,0 前台打印，1 后厨打印
        /// </summary>
        public int Type
        {
            get { return type; }
            // Per the summary, 0 is front desk and 1 is kitchen; PrinterInfo.Type documents 1 and
            // 2 for the same roles, so values copied between them need mapping.
            set { this.Set(ref type, value, q => q.Type, true); }
        }

        /// <summary>
        ///     打印方式,0 小票打印，1 网口打印
        /// </summary>
        public int Mode
        {
            get { return mode; }
            // Per the summary, 0 is receipt printing and 1 is network printing; nothing here
            // requires PrinterIp when Mode is 1 or clears it when Mode is 0.
            set { this.Set(ref mode, value, q => q.Mode, true); }
        }

        /// <summary>
        ///     配置名称，标识
        /// </summary>
        public string Name
        {
            get { return name; }
            set { this.Set(ref name, value, q => q.Name, true); }
        }

        /// <summary>
        ///     打印机IP
        /// </summary>
        public string PrinterIp
        {
            get { return printerIp; }
            set { this.Set(ref printerIp, value, q => q.PrinterIp, true); }
        }

        /// <summary>
        ///     端口号
        /// </summary>
        public int Port
        {
            get { return port; }
            // A plain int, and nothing here restricts it to the 1 to 65535 port range.
            set { this.Set(ref port, value, q => q.Port, true); }
        }

        /// <summary>
        ///     模板json
        /// </summary>
        public string TemplatesJson
        {
            get { return templatesJson; }
            // Setting this string does not rebuild Templates, and changing Templates does not
            // rewrite it, so loading and saving must convert between the two.
            set { this.Set(ref templatesJson, value, q => q.TemplatesJson, true); }
        }

        /// <summary>
        ///     模板信息
        /// </summary>
        public List<PrintTemplateInfo> Templates
        {
            get { return templates; }
            set { this.Set(ref templates, value, q => q.Templates, true); }
        }

        #endregion
    }


    /// <summary>
    /// Selection and copy count are bindable per template, and a PrinterConfig holds a list of
    /// these.
    /// </summary>
    public class PrintTemplateInfo : PropertyChangedBase
    {
        private string code;
        /// <summary>
        /// Starts at 1, so a template whose count is never set reports one copy rather than zero.
        /// </summary>
        private int copies = 1;
        private bool isSelected;
        private string name;

        /// <summary>
        ///     模板代码
        /// </summary>
        public string Code
        {
            get { return code; }
            set { this.Set(ref code, value, q => q.Code, true); }
        }

        /// <summary>
        ///     模板名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { this.Set(ref name, value, q => q.Name, true); }
        }

        /// <summary>
        ///     打印份数
        /// </summary>
        public int Copies
        {
            get { return copies; }
            set { this.Set(ref copies, value, q => q.Copies, true); }
        }

        /// <summary>
        ///     是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set { this.Set(ref isSelected, value, q => q.IsSelected, true); }
        }
    }

    /// <summary>
    /// Plain data with no change notification; Copies defaults to 0 here, unlike PrintTemplateInfo,
    /// which starts at 1.
    /// </summary>
    public class PrinterInfo
    {
        /// <summary>
        /// 打印机id
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// 打印机IP地址
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// 打印机端口
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// 打印份数
        /// </summary>
        public int Copies { get; set; }

        /// <summary>
        /// 1前台打印机，2后厨打印机
        /// </summary>
        public int Type { get; set; }
    }
}
