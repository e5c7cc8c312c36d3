/*
 * Fetches one page of a member's SMS send records from the server and returns them as a list of
 * sms_smslist. It follows the pattern of the reporting services: build the query, GET a
 * CheckResult, check transport and then server success, and map values. Exceptions are logged and
 * replaced by a fixed message.
 */
using Selvania.Common;
using Selvania.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Selvania.DAL
{
    public static class SmsService
    {
        /// <summary>
        /// 获取短信记录list(成功)
        /// </summary>
        /// <param name="token"></param>
        /// <param name="memberId"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static ResultInfo<List<sms_smslist>> GetSmsSmsListByMemberId(string token, long memberId, int pageIndex, int pageSize, string beginDate = null, string endDate = null, int state = 0)
        {
            var result = new ResultInfo<List<sms_smslist>>();

            try
            {
                // The numbers are converted to strings for the query, and null beginDate or
                // endDate become empty values; state defaults to 0.
                var url = string.Format("/api/user/GetGetSmsSmsTotal?key={0}&pageIndex={1}&pageSize={2}&memberId={3}&beginDate={4}&endDate={5}&state={6}", token, pageIndex.ToString(), pageSize.ToString(), memberId.ToString(), beginDate, endDate, state.ToString());
                var http = new HttpHelper();

                var resultInfo = http.HttpGet<CheckResult>(url);

                if (resultInfo.IsSucc == false)
                {
                    result.Msg = resultInfo.Msg;
                }
                else
                {
                    var checkResult = resultInfo.Data;
                    if (checkResult.succeed == false)
                    {
                        result.Msg = "获取发送短信记录失败" + checkResult.ToErrorMsg();
                    }
                    else
                    {
                        // A non-array values gives an empty list that still counts as success.
                        if ((checkResult.values as JArray) != null)
                            result.Data = (checkResult.values as JArray).ToObject<List<sms_smslist>>();
                        else result.Data = new List<sms_smslist>();

                        result.IsSucc = true;
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // The exception detail goes only to the log; the caller gets the fixed message.
                AppLogger.Error(ex.Message, ex);
                result.Msg = "获取发送短信记录期间，应用程序发生错误！";
                return result;
            }
        }
    }
}
