using System.Collections.Generic;

namespace Selvania.Model
{
    /// <summary>
    /// 快速设置打印机的商品
    /// </summary>
    public class RapidSetProcutModel
    {
        public long PrinterId { get; set; }

        public List<long> ProductIds { get; set; } = new List<long>();
    }
}
