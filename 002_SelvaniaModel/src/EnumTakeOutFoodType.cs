namespace Selvania.Model
{
    /// <summary>
    /// 外卖平台类型
    /// </summary>
    public enum EnumTakeOutFoodType
    {
        All = -1,
        MeiTuan = 1,
        EleMe = 2,
    }
}
