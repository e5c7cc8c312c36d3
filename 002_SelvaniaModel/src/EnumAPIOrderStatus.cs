namespace Selvania.Model
{
    /// <summary>
    /// 接口订单状态
    /// </summary>
    public enum EnumAPIOrderStatus
    {
        All = -1,
    }
}
