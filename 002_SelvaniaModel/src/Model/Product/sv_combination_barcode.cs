using Selvania.Model;
using System.Collections.Generic;

namespace Model.Product
{
    /// <summary>
    /// One component line of a combination product, with its add-on price, toppings and the printer
    /// it is routed to.
    /// </summary>
    public class sv_combination_barcode
    {
        /// <summary>
        /// 部件id
        /// </summary>
        public int combina_id { get; set; }
        /// <summary>
        /// 产品id
        /// </summary>
        public int product_id { get; set; }
        /// <summary>
        /// 关联表的主键id
        /// </summary>
        public int product_list_id { get; set; }
        /// <summary>
        /// 部件类型id
        /// </summary>
        public int? productcategory_id { get; set; }
        /// <summary>
        /// Marks whether this component must be chosen before the combination can be ordered.
        /// </summary>
        public bool is_required { get; set; }
        /// <summary>
        /// 部件类型id
        /// </summary>
        public int groupingid { get; set; }
        /// <summary>
        /// 产品份数
        /// </summary>
        public int product_number { get; set; }
        /// <summary>
        /// 附加价
        /// </summary>
        public decimal add_price { get; set; }
        /// <summary>
        /// 产品名字
        /// </summary>
        public string sv_p_name { get; set; }
        /// <summary>
        /// 加料的信息
        /// </summary>
        public List<CashierTasteInfoModel> listTaste { get; set; }
        /// <summary>
        /// 加料的价格
        /// </summary>
        public decimal tastePrice { get; set; }
        /// <summary>
        /// 打印机IP
        /// </summary>
        public string sv_printer_ip { get; set; }
        /// <summary>
        /// 打印机端空口号
        /// </summary>
        public string sv_printer_port { get; set; }
    }
}
