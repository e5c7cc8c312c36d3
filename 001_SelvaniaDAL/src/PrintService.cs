/*
 * Wraps the kitchen-printer web API calls and returns each outcome as a ResultInfo. Each static
 * method builds a relative URL with the token as the key query parameter and calls HttpHelper with
 * GET or POST, expecting a CheckResult back. A transport failure (IsSucc false) and a server-side
 * failure (succeed false) both end up as Msg with IsSucc left false. Only a successful reply sets
 * IsSucc true and fills Data. The class holds no state, and each call creates its own HttpHelper.
 */
using Selvania.Model;
using Selvania.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Selvania.DAL
{
    /// <summary>
    /// 打印数据访问
    /// </summary>
    public static class PrintService
    {
        #region 打印机配置
        /// <summary>
        /// Data is non-null only on success; any exception, including the JArray cast when values
        /// is not a JSON array, is logged and replaced by a fixed Msg.
        /// </summary>
        public static ResultInfo<List<PrinterConfig>> GetPrinterConfigs(string token)
        {
            var result = new ResultInfo<List<PrinterConfig>>();
            try
            {
                var url = "/api/Login/GetCateringKitchenPrinterPageList?key=" + token;
                var resultInfo = new HttpHelper().HttpGet<CheckResult>(url);
                // The request itself failed, so HttpHelper's message is passed through unchanged.
                if (!resultInfo.IsSucc)
                {
                    result.Msg = resultInfo.Msg;
                    return result;
                }

                var checkResult = resultInfo.Data;
                // The server answered but reported failure, so its error text is appended to a
                // fixed prefix.
                if (!checkResult.succeed)
                {
                    result.Msg = "获取打印机配置失败" + checkResult.ToErrorMsg();
                    return result;
                }

                // A successful reply without values gives an empty list rather than null, so
                // callers can iterate without a null check.
                if (checkResult.values != null)
                {
                    var arrs = (Newtonsoft.Json.Linq.JArray)checkResult.values;
                    result.Data = ModelConvertHelper.ParseJson<PrinterConfig>(arrs);
                }
                else
                {
                    result.Data = new List<PrinterConfig>();
                }
                result.IsSucc = true;
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex, true);
                result.Msg = "获取打印机配置信息期间，应用程序发生错误";
                return result;
            }
        }

        /// <summary>
        /// 删除打印机配置
        /// </summary>
        /// <param name="token"></param>
        /// <param name="printerId"></param>
        /// <returns></returns>
        public static ResultInfo<bool> DeletePrinterModel(string token, long printerId)
        {
            // Unlike the two list readers, this method has no try/catch, so an exception thrown
            // during the request reaches the caller instead of becoming a Msg.
            var result = new ResultInfo<bool>();
            string url = string.Format("/api/Login/DeleteCateringKitchenPrinter?key={0}&printerId={1}", token, printerId);
            // The body is empty; the printer id travels only in the query string.
            var resultInfo = new HttpHelper().HttpPost<CheckResult>(url, string.Empty);
            if (!resultInfo.IsSucc)
            {
                result.Msg = resultInfo.Msg;
                return result;
            }

            var checkResult = resultInfo.Data;
            if (!checkResult.succeed)
            {
                result.Msg = checkResult.ToErrorMsg();
                return result;
            }

            // Data becomes true only here, so on every failure path it keeps its default false and
            // matches IsSucc.
            result.IsSucc = result.Data= true;
            return result;
        }

        /// <summary>
        /// 新增或者修改打印机配置
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public static ResultInfo<bool> OperateCateringKitchenPrinter(string token, PrinterConfig printer)
        {
            var result = new ResultInfo<bool>();
            var url = "/api/Login/OperateCateringKitchenPrinter?key=" + token;
            // The same call serves both adding and editing; this method does not inspect the
            // printer to tell which one it is.
            var json = ModelConvertHelper.SerializeObject(printer);
            var res = new HttpHelper().HttpPost<CheckResult>(url, json);
            if (!res.IsSucc)
            {
                result.Msg = res.Msg;
                return result;
            }

            var data = res.Data;
            if (!data.succeed)
            {
                result.Msg = data.ToErrorMsg();
                return result;
            }

            result.IsSucc = result.Data = true;
            return result;
        }
        #endregion

        #region 厨打方案
        public static ResultInfo<List<PrinterAssociation>> GetPrinterAssociated(string token)
        {
            // Follows the same flow as GetPrinterConfigs, except that a server failure reports the
            // server's text with no prefix.
            var result = new ResultInfo<List<PrinterAssociation>>();
            try
            {
                var url = "Print/GetPrinterAssociated?key=" + token;
                var resultInfo = new HttpHelper().HttpGet<CheckResult>(url);
                if (!resultInfo.IsSucc)
                {
                    result.Msg = resultInfo.Msg;
                    return result;
                }

                var checkResult = resultInfo.Data;
                if (!checkResult.succeed)
                {
                    result.Msg = checkResult.ToErrorMsg();
                    return result;
                }

                if (checkResult.values != null)
                {
                    var arrs = (Newtonsoft.Json.Linq.JArray)checkResult.values;
                    result.Data = ModelConvertHelper.ParseJson<PrinterAssociation>(arrs);
                }
                else
                {
                    result.Data = new List<PrinterAssociation>();
                }
                result.IsSucc = true;
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex, true);
                result.Msg = "读取厨打方案期间，应用程序发生错误";
                return result;
            }
        }

        /// <summary>
        /// 快速产品设置
        /// </summary>
        /// <param name="token"></param>
        /// <param name="operateInfo"></param>
        /// <returns></returns>
        public static ResultInfo<bool> RapidSetProcut(string token, RapidSetProcutModel operateInfo)
        {
            var result = new ResultInfo<bool>();
            var url = "Print/RapidSetProcut?key=" + token;
            // The model is serialized with JsonConvert directly here, whereas
            // OperateCateringKitchenPrinter goes through ModelConvertHelper.SerializeObject.
            var resultInfo = new HttpHelper().HttpPost<CheckResult>(url, JsonConvert.SerializeObject(operateInfo));
            if (!resultInfo.IsSucc)
            {
                result.Msg = resultInfo.Msg;
                return result;
            }

            var checkResult = resultInfo.Data;
            if (!checkResult.succeed)
            {
                result.Msg = checkResult.ToErrorMsg();
                return result;
            }
            result.Data = result.IsSucc = true;
            return result;
        }
        #endregion

        #region 获取产品绑定打印机id
        /// <summary>
        /// 获取产品绑定打印机id
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<long> GetPrinterId(string token, long productId)
        {
            var result = new ResultInfo<long>();
            // The product id is sent under the query name product.
            var url = string.Format("api/TakeOutFood/GetPrinterId?key={0}&product={1}", token, productId.ToString());
            var resultInfo = new HttpHelper().HttpGet<CheckResult>(url);
            if (!resultInfo.IsSucc)
            {
                result.Msg = resultInfo.Msg;
                return result;
            }

            var checkResult = resultInfo.Data;
            // Stays 0 unless parsing succeeds; Data also keeps its default 0 on every failure
            // path, so callers must check IsSucc before using the id.
            long id = 0; 
            // One branch covers three failures: the server reports failure, values is missing, or
            // its text is not a whole number in long range. For example, values 42 gives the text
            // "42" and an id of 42, while 4.5 or "abc" fail the parse.
            if (!checkResult.succeed || checkResult.values == null || !long.TryParse(checkResult.values.ToString(), out id))
            {
                // This message comes from ToErrorMsg even when the server reported success and
                // only the parse failed.
                result.Msg = checkResult.ToErrorMsg();
                return result;
            }
            result.Data = id;
            result.IsSucc = true;
            return result;
        }
        #endregion

    }
}
