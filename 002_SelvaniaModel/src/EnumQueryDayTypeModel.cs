namespace Selvania.Model
{
    /// <summary>
    /// 查询时间类型
    /// </summary>
    public enum EnumQueryDayTypeModel
    {
        All = -1,
        Today = 0,
        Yesterday = 1,
        ThisWeek = 2,
        ThisMonth = 3,
        Custom = 4,
    }
}
