namespace Selvania.Model
{
    /// <summary>
    /// 商品分类；一级分类的上级Id为0
    /// </summary>
    public class ProductCategory
    {
        public long productcategory_id { get; set; }

        public string sv_pc_name { get; set; }

        public long sv_pc_parentid { get; set; }

        public bool sv_pc_isenable { get; set; }
    }
}
