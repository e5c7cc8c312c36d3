/*
 * Wraps the server's intelligent-reporting endpoints for the POS client. Each method builds a
 * relative query URL, makes an HTTP call and turns the reply into a result object. Methods
 * returning ResultInfo catch exceptions, log them through AppLogger and report failure through
 * Msg, so callers must check IsSucc before reading Data. GetProductAnalysis and SuccessionAndExit
 * instead hand back the raw CheckResult from HttpUtils.Get. Several methods read
 * Setting.Salesclerk.SalesclerkId or Setting.Token, so those settings must be filled before
 * calling. ReportExport is the one POST path: it serializes a list and picks an export endpoint
 * from a numeric report type.
 */
using Selvania.Common;
using Selvania.Common.Global;
using Selvania.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;

namespace Selvania.DAL
{
    /// <summary>
    /// Holds no state of its own; each call builds its own URL and HTTP helper, so the methods can
    /// be called in any order.
    /// </summary>
    public static class IntelligentService
    {
        /// <summary>
        /// 获取店铺pos数据统计
        /// </summary>
        /// <param name="token"></param>
        /// <param name="operatorId">导购员Id</param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <param name="day">0：按时间点统计；1：按日统计；2：按月统计；3：按年统计</param>
        /// <returns></returns>
        public static ResultInfo<inteligemetemyzd> GetToolDian(string token, string operatorId, string beginDate, string endDate, int day)
        {
            // Every failure path returns this object with only Msg set; IsSucc is set to true only
            // after Data has been filled.
            var result = new ResultInfo<inteligemetemyzd>();

            try
            {
                // Values go into the query as given; unlike seachMemberStr in
                // GetIntelligentSalesList, none of them is passed through
                // HttpHelper.EscapeQueryValue.
                var url =
                string.Format("/intelligent/mrdzd?day={0}&key={1}&date={2}&date2={3}&operation={4}", day, token, beginDate, endDate, operatorId);

                var http = new HttpHelper();

                // The reply is read as a plain JObject rather than a CheckResult, so no
                // server-side succeed flag is checked here; only the transport result decides
                // failure.
                var resultInfo = http.HttpGet<JObject>(url);

                if (!resultInfo.IsSucc)
                {
                    result.Msg = resultInfo.Msg;
                    return result;
                }

                // Data is parsed from the string held under "values"; if that text is not valid
                // JSON for inteligemetemyzd, the exception is caught below and a fixed message is
                // returned.
                result.Data = JsonConvert.DeserializeObject<inteligemetemyzd>(resultInfo.Data.GetString("values"));
                result.IsSucc = true;
                return result;
            }
            catch (Exception ex)
            {
                // The exception detail goes only to the log; the caller sees just the fixed
                // message set next.
                AppLogger.Error(ex.Message, ex);
                result.Msg = "获取交接数据时出错";
                return result;
            }
        }

        /// <summary>
        /// 获取飞销统计：提货与销售比率分析
        /// </summary>
        /// <param name="token"></param>
        /// <param name="type"> 0:日报表，1：月报，2：年报</param>
        /// <returns></returns>
        public static CheckResult GetProductAnalysis(string token, int type, string beginDate, string endDate)
        {
            // The seller filter comes from the configured salesclerk, not from a parameter, and
            // pagesize is fixed at 0 in the query.
            string url = string.Format("/intelligent/GetIntelligentSalesList?type={0}&key={1}&beginDate={2}&endDate={3}&pagesize=0&seller={4}", type, token, beginDate, endDate, Setting.Salesclerk.SalesclerkId);
            // No wrapping or exception handling here; the caller receives the CheckResult from
            // HttpUtils.Get as is.
            return global::DAL.HttpUtils.Get(url);
        }

        /// <summary>
        /// 获取产品分类统计报表
        /// </summary>
        /// <param name="token"></param>
        /// <param name="day"></param>
        /// <param name="date_start"></param>
        /// <param name="date_end"></param>
        /// <param name="categoryids"></param>
        /// <returns></returns>
        public static ResultInfo<List<ProductCategoryAnalysisModel>> GetProductCategoryAnalysis(string token, int day, string date_start, string date_end, string categoryids)
        {
            var result = new ResultInfo<List<ProductCategoryAnalysisModel>>();

            try
            {
                // The day argument is sent as "type", and operateId always comes from
                // Setting.Salesclerk.SalesclerkId.
                var url = string.Format("/intelligent/GetProductCategoryAnalysis?type={0}&key={1}&date_start={2}&date_end={3}&categoryids={4}&operateId={5}", day, token, date_start, date_end, categoryids, Setting.Salesclerk.SalesclerkId);
                var http = new HttpHelper();

                // Failure is checked at two levels: first the transport result
                // (resultInfo.IsSucc), then the server's own succeed flag, and each level sets a
                // different Msg.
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
                        result.Msg = "查询产品分类报表失败" + checkResult.ToErrorMsg();
                    }
                    else
                    {
                        // If values is not a JArray (for example null), Data becomes an empty list
                        // and the call still succeeds, so "no rows" and an unexpected shape look
                        // the same to the caller.
                        if (checkResult.values is JArray)
                            result.Data = (checkResult.values as JArray).ToObject<List<ProductCategoryAnalysisModel>>();
                        else
                            result.Data = new List<ProductCategoryAnalysisModel>();

                        result.IsSucc = true;
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                result.Msg = "查询产品分类报表期间，应用程序发生错误！";
                return result;
            }
        }

        /// <summary>
        /// 批量导出报表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="imgUrl"></param>
        /// <param name="list"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ResultInfo<string> ReportExport<T>(string imgUrl, List<T> list, int type)
        {
            var result = new ResultInfo<string>();
            // A null or empty list is rejected before any request is made.
            if (list == null || list.Count == 0)
            {
                result.Msg = "数据不能为空";
                return result;
            }

            string url = imgUrl;
            // The type selects the export endpoint, which is appended to imgUrl; for example type
            // 8 with imgUrl "host" gives "host/api/intelligent/ProductCategoryExportExecl". Types
            // 10 and 11 post to the same endpoints as 1 and 3, and any other value returns without
            // a request.
            switch (type)
            {
                //智能销售额报表
                case 1:
                    {
                        url += "/api/intelligent/SalesExportExecl";
                        break;
                    }
                //智能跑量报表
                case 2:
                    {
                        url += "/api/intelligent/MeteringExportExecl";
                        break;
                    }
                //智能进销存
                case 3:
                    {
                        url += "/api/intelligent/SavingsExportExecl";
                        break;
                    }
                //换款明细
                case 4:
                    {
                        url += "/api/intelligent/ChangExportExecl";
                        break;
                    }
                //退货
                case 5:
                    {
                        url += "/api/intelligent/ReturnSalesExportExecl";
                        break;
                    }
                //用户交易明细
                case 6:
                    {
                        url += "/api/intelligent/UserExportExecl";
                        break;
                    }
                //产品交易明细
                case 7:
                    {
                        url += "/api/intelligent/ProductExportExecl";
                        break;
                    }
                //产品分类统计报表
                case 8:
                    {
                        url += "/api/intelligent/ProductCategoryExportExecl";
                        break;
                    }
                //分析统计报表
                case 9:
                    {
                        url += "/api/intelligent/TableAnalysisExportExecl";
                        break;
                    }
                //分析统计报表-销售额
                case 10:
                    {
                        url += "/api/intelligent/SalesExportExecl";
                        break;
                    }
                //分析统计报表-进销存
                case 11:
                    {
                        url += "/api/intelligent/SavingsExportExecl";
                        break;
                    }
                default:
                    result.Msg = "该报表不支持导出";
                    return result;
            }

            var httpHelper = new HttpHelper();
            // The body is the list serialized as a JSON array, so the properties of T must match
            // what the chosen endpoint expects.
            var httpRes = httpHelper.HttpPost<string>(url, JsonConvert.SerializeObject(list));

            if (!httpRes.IsSucc)
            {
                result.Msg = httpRes.Msg;
                return result;
            }

            result.Data = "http://" + httpRes.Data.Replace('\\', '/').Replace("\"", string.Empty);
            result.IsSucc = true;
            return result;
        }

        /// <summary>
        /// 获取交接班数据
        /// </summary>
        /// <param name="token"></param>
        /// <param name="operatorId"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static CheckResult SuccessionAndExit(string token, string operatorId, string beginDate, string endDate)
        {
            // operatorId is sent as order_operator; as with GetProductAnalysis, the raw
            // CheckResult is returned without wrapping.
            string url = string.Format("/System/SuccessionAndExit?key={0}&order_operator={1}&startDate={2}&endDate={3}", token, operatorId, beginDate, endDate);
            return global::DAL.HttpUtils.Get(url);
        }

        /// <summary>
        /// 获取智能POS销售报表
        /// </summary>
        /// <param name="token"></param>
        /// <param name="payname">付款方式</param>
        /// <param name="type">类型 day，xm,mouth,year,times</param>
        /// <param name="day">日期类型0:按时间点统计 1:按日统计 2:按月统计 3:按年统计</param>
        /// <param name="seachMemberStr">会员姓名或会员卡</param>
        /// <param name="serial">订单流水号</param>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <param name="storeid">店铺id</param>
        /// <param name="seller">导购员id</param>
        /// <param name="product">产品id</param>
        /// <param name="page">页数</param>
        /// <param name="pagesize">每页条数</param>
        /// <param name="memberId">会员Id</param>
        /// <returns></returns>
        public static ResultInfo<IntelligentSalesModel> GetIntelligentSalesList(string token, string payname = null, string type = null, int? day = null, string seachMemberStr = null, string serial = null, string beginDate = null, string endDate = null, string storeid = null, string seller = null, string product = null, int page = 1, int pagesize = 1000, string memberId = null,int isexport=0,int orderSource=-1,bool isAntiSettlement=false)
        {
            var result = new ResultInfo<IntelligentSalesModel>();

            try
            {
                // The key comes from Setting.Token. Only seachMemberStr is escaped; serial goes
                // out as liushui and the dates as date/date2. Null optional values are formatted
                // as empty strings by string.Format, and isAntiSettlement appears as "True" or
                // "False".
                var url =
                string.Format("/Intelligent/GetIntelligentSalesLists?key={0}&type={1}&payname={2}&day={3}&seachMemberStr={4}&liushui={5}&date={6}&date2={7}&storeid={8}&seller={9}&product={10}&page={11}&pagesize={12}&memberId={13}&isexport={14}&orderSource={15}&isAntiSettlement={16}"
                , Setting.Token, type, payname, day, HttpHelper.EscapeQueryValue(seachMemberStr), serial, beginDate, endDate, storeid, seller, product, page, pagesize, memberId,isexport,orderSource,isAntiSettlement);

                var http = new HttpHelper();

                var resultInfo = http.HttpGet<CheckResult>(url);

                if (!resultInfo.IsSucc)
                {
                    result.Msg = resultInfo.Msg;
                    return result;
                }

                CheckResult checkResult = resultInfo.Data;
                if (!checkResult.succeed)
                {
                    result.Msg = "获取销售报表数据失败" + checkResult.ToErrorMsg();
                    return result;
                }

                // Here values is treated as one object mapped onto IntelligentSalesModel, unlike
                // the list endpoints, which expect an array.
                JObject values = checkResult.values;
                result.Data = values.ToObject<IntelligentSalesModel>();

                result.IsSucc = true;
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                result.Msg = "获取销售报表数据时，应用程序发生错误！";
                return result;
            }
        }
    }
}
