namespace Selvania.Model
{
    /// <summary>
    /// 小票上的一行商品
    /// </summary>
    public class GoodsInfo
    {
    }
}
