namespace Selvania.Model
{
    /// <summary>
    /// 外卖平台接口配置
    /// </summary>
    public enum EnumTakeOutFoodConfig
    {
        MeiTuan = 1,
        EleMe = 2,
    }
}
