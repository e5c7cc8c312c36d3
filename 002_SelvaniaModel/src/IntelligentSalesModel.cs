using System.Collections.Generic;

namespace Selvania.Model
{
    /// <summary>
    /// 销售报表
    /// </summary>
    public class IntelligentSalesModel
    {
        public List<order_list> list { get; set; } = new List<order_list>();

        public int total { get; set; }

        public decimal sv_order_money { get; set; }
    }
}
