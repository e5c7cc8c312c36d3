using System;

namespace Selvania.Model
{
    /// <summary>
    /// 后台接口的统一回复。
    /// </summary>
    public class CheckResult
    {
        public bool succeed { get; set; }

        public string errmsg { get; set; }

        /// <summary>
        /// 回复数据：对象、数组，或字符串、数字等简单值。
        /// </summary>
        public dynamic values { get; set; }

        public sv_userinfo userInfo { get; set; }

        public string Result { get; set; }

        /// <summary>
        /// 错误文本：errmsg 或 values 经映射后的文字，映射返回 null 时用原文。
        /// </summary>
        public string ToErrorMsg(Func<string, string> errmsgMapper = null, Func<object, string> valuesMapper = null)
        {
            string msg = errmsg;
            if (errmsgMapper != null && !string.IsNullOrEmpty(errmsg))
                msg = errmsgMapper(errmsg) ?? errmsg;
            if (valuesMapper != null && values != null)
                msg = valuesMapper((object)values) ?? msg;
            return msg;
        }
    }
}
