namespace Selvania.Model
{
    /// <summary>
    /// 商品
    /// </summary>
    public class Product
    {
        public long product_id { get; set; }

        public string sv_p_name { get; set; }

        public decimal sv_p_unitprice { get; set; }

        /// <summary>
        /// 一级分类Id
        /// </summary>
        public long productcategory_id { get; set; }

        /// <summary>
        /// 二级分类Id
        /// </summary>
        public long producttype_id { get; set; }
    }
}
