/*
 * Fetches the employee list from the system endpoint with the token as key and returns it in a
 * ResultInfo, passing helper failures through and logging any exception behind a fixed message.
 */
using Selvania.Common;
using Selvania.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Selvania.DAL
{
    public static class EmployeeService
    {
        public static ResultInfo<List<Employee>> GetEmployeePageList(string token)
        {
            var result = new ResultInfo<List<Employee>>();
            try
            {
                string requestUrl = "/System/GetEmployeePageList?key=" + token;
                var resultModel = new HttpHelper().HttpGet<CheckResult>(requestUrl);
                if (!resultModel.IsSucc)
                {
                    result.Msg = resultModel.Msg;
                    return result;
                }

                var data = resultModel.Data;
                // Unlike the catering queries, a null values is not treated as failure here.
                if (!data.succeed)
                {
                    result.Msg = "查询员工信息失败" + data.ToErrorMsg();
                    return result;
                }

                JArray jarr;
                // Anything other than a JArray in values, including null, yields an empty list
                // while still reporting success.
                if ((jarr = data.values as JArray) != null)
                    result.Data = jarr.ParseJson<Employee>();
                else
                    result.Data = new List<Employee>();
                result.IsSucc = true;
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                result.Msg = "查询员工信息期间，应用程序发生错误";
                return result;
            }
        }
    }
}
