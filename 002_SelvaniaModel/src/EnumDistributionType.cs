namespace Selvania.Model
{
    /// <summary>
    /// 配送类型 0商家自配送，1达达配送
    /// </summary>
    public enum EnumDistributionType
    {
        Merchant = 0,
        Dada = 1,
    }
}
