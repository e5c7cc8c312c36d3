using System.Collections.Generic;

namespace Selvania.Model
{
    /// <summary>
    /// 厨打方案：打印机及其绑定的商品
    /// </summary>
    public class PrinterAssociation
    {
        public long PrinterId { get; set; }

        public string Name { get; set; }

        public List<long> ProductIds { get; set; } = new List<long>();
    }
}
