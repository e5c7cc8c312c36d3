namespace Selvania.Model
{
    /// <summary>
    /// 用户功能配置明细
    /// </summary>
    public class UserModuleConfigdetailModel
    {
        public string sv_module_code { get; set; }

        public string sv_config_code { get; set; }

        public string sv_detail_value { get; set; }

        public bool sv_detail_is_enable { get; set; }
    }
}
