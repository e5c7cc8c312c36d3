namespace Selvania.Model
{
    /// <summary>
    /// 商品扩展信息（沽清）
    /// </summary>
    public class sv_product
    {
        public long product_id { get; set; }

        /// <summary>
        /// 是否沽清
        /// </summary>
        public bool sv_p_soldout { get; set; }
    }
}
