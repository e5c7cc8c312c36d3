namespace Selvania.Model
{
    /// <summary>
    /// 产品分类统计
    /// </summary>
    public class ProductCategoryAnalysisModel
    {
        public long productcategory_id { get; set; }

        public string sv_pc_name { get; set; }

        public decimal sv_count { get; set; }

        public decimal sv_money { get; set; }
    }
}
