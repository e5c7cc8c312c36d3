/*
 * Brings the local SQLite schema in line with a table list bundled as a WPF resource, then tidies
 * expired file cache rows and outdated print templates; it also wraps the login, login history,
 * user configuration and password web calls. Every method reports its outcome through a
 * ResultInfo: a failure sets Msg and leaves IsSucc false. Local-data methods open a DataBase per
 * call inside a using block. Remote methods call a fresh HttpHelper and then check the succeed
 * flag of the returned CheckResult. UpdateDatabase drops and recreates any table whose stored SQL
 * differs, so the rows of that table, login history included, are lost when it runs.
 */
using Selvania.Common;
using Selvania.Model;
using Selvania.Model.Map;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows;

namespace Selvania.DAL
{
    public static class LoginService
    {
        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <returns></returns>
        public static ResultInfo<bool> UpdateDatabase()
        {
            // IsSucc is set only after every step has passed, so an early return or a caught
            // exception reports failure.
            ResultInfo<bool> result = new ResultInfo<bool>();
            try
            {
                // The resource is a JSON array of objects with name and sql, the same pair the
                // sqlite_master query below returns.
                var file_source = Application.GetResourceStream(new Uri("/SelvaNia_WPF;component/Res/sql.json", UriKind.Relative));
                string str = null;
                using (StreamReader sr = new StreamReader(file_source.Stream))
                {
                    str = sr.ReadToEnd();
                }
                JArray jar = JArray.Parse(str);
                // Counts failed drop-and-create commands; tables already rebuilt stay rebuilt even
                // when a later one fails.
                int count = 0;
                // The snapshot is taken before any drop, so both loops compare against the schema
                // as it stood on entry.
                DataTable dt = SQLiteHelper.ExecuteDataTable("select name,sql from sqlite_master where type='table'");
                // Single quotes in a name are doubled before formatting, so a name such as o'x
                // becomes 'o''x' and stays one quoted identifier.
                string format = "DROP TABLE IF EXISTS 'main'.'{0}';";
                foreach (var t in jar)
                {
                    string name = t.GetString("name");
                    string sql = t.GetString("sql");
                    // sqlite_sequence is SQLite's internal AUTOINCREMENT counter table and cannot
                    // be created by a CREATE statement.
                    if (name.Equals("sqlite_sequence", StringComparison.OrdinalIgnoreCase)) continue;
                    // Becomes true only when a table of the same name exists and its stored CREATE
                    // text matches ignoring case; a missing table or any other text difference,
                    // even in whitespace, leads to drop and recreate, which loses that table's
                    // rows.
                    bool hasAndEquals = false;
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (name.Equals(dr["name"].ToObject<string>(), StringComparison.OrdinalIgnoreCase))
                        {
                            hasAndEquals = sql.Equals(dr["sql"].ToObject<string>(), StringComparison.OrdinalIgnoreCase);
                            break;
                        }
                    }
                    if (hasAndEquals) continue;
                    //先删除表
                    var new_sql = string.Format(format, name.Replace("'", "''")) + sql;
                    var r = SQLiteHelper.ExecuteNonQuery(new_sql);
                    if (!r.IsSucc) count++;
                }
                //删除没用表
                foreach (DataRow dr in dt.Rows)
                {
                    // Local tables that the JSON list does not name are dropped; failures here are
                    // not counted and do not fail the method.
                    string name = dr["name"].ToObject<string>();
                    if (jar.Any(q => q.GetString("name").Equals(name, StringComparison.OrdinalIgnoreCase))) continue;
                    var sql = string.Format(format, name.Replace("'", "''"));
                    SQLiteHelper.ExecuteNonQuery(sql);
                }
                //成功，清理数据
                if (count > 0)
                {
                    // Returning here skips the cleanup below, so cache and template rows stay as
                    // they were when any table failed to rebuild.
                    result.Msg = "更新数据库失败";
                    return result;
                }
                using (DataBase db = new DataBase())
                {
                    // Taken once so every FileCache row is compared with the same instant; rows
                    // that expired before it are deleted one by one.
                    DateTime now = DateTime.Now;
                    var delList = db.Set<FileCache>().Where(q => q.ExpireDate < now).ToList();
                    delList.ForEach(q => db.Delete(q));
                    // Only templates whose Code is exactly SingleStation are checked; an
                    // unparsable version or one below Global.Version is deleted. Version counts a
                    // missing component as lower, so a stored 1.3 is older than an app version of
                    // 1.3.0.
                    var list = db.Set<PrintTemplate>().Where(q => "SingleStation".Equals(q.Code, StringComparison.Ordinal)).ToList();
                    foreach (var t in list)
                    {
                        Version per_version;
                        if (!Version.TryParse(t.Version, out per_version) || per_version < Global.Version)
                            db.Delete(t);
                    }
                }
                result.IsSucc = true;
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed; the caller sees only the generic message.
                AppLogger.Error(ex.Message, ex);
                result.Msg = "更新数据库期间发成错误";
            }
            return result;
        }

        public static ResultInfo<LoginHistory> GetLastUser()
        {
            var result = new ResultInfo<LoginHistory>();
            try
            {
                using (DataBase db = new DataBase())
                {
                    // The whole table is loaded and sorted newest first. An empty table leaves
                    // IsSucc false with no Msg, while an error sets Msg, which is how the two
                    // cases differ.
                    var list = db.Set<LoginHistory>().OrderByDescending(q => q.LastLoginTime).ToList();
                    if (list.Count > 0)
                    {
                        result.Data = list[0];
                        result.IsSucc = true;
                    }
                }
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                result.Msg = "获取用户登录历史记录时发出错误";
            }
            return result;
        }

        public static ResultInfo<Tuple<sv_userinfo, Check>> Userlogin(L_LoginBasis user)
        {
            var result = new ResultInfo<Tuple<sv_userinfo, Check>>();

            // There is no try/catch here, so an exception thrown while serializing, building the
            // error text or converting values reaches the caller.
            var r = new HttpHelper().HttpPost<CheckResult>("/api/Login/UserLogin",
                Newtonsoft.Json.JsonConvert.SerializeObject(user));
            if (!r.IsSucc)
            {
                result.Msg = r.Msg;
                return result;
            }
            var check = r.Data;
            // A reply that reports success but carries no values object is also treated as a login
            // error.
            if (!check.succeed || check.values == null)
            {
                // The callback turns a message that parses as a LoginEnum name or number into the
                // member's name, and anything else into an empty string.
                result.Msg = "登陆错误" + check.ToErrorMsg(msg =>
                {
                    LoginEnum temp;
                    return Enum.TryParse<LoginEnum>(msg, out temp) ? temp.ToString() : string.Empty;
                });
                return result;
            }

            JObject values = check.values;
            // userInfo is taken from the reply as is; values is converted to Check by Json.NET.
            result.Data = new Tuple<sv_userinfo, Check>(check.userInfo, values.ToObject<Check>());
            result.IsSucc = true;
            return result;
        }

        public static ResultInfo<bool> UpdateLoginHistory(LoginHistory user)
        {
            var result = new ResultInfo<bool>();
            try
            {
                // The passed object itself is changed, so the caller's instance gets the new time
                // and, when not saved, a null password.
                user.LastLoginTime = DateTime.Now;
                if (!user.IsSave)
                    user.Password = null;
                int rowCount = 0;
                using (DataBase db = new DataBase())
                {
                    // Matches on both Account and UserId; when several rows match, the OfflineId
                    // of the newest one is copied onto user before Update, so older duplicates are
                    // left in place.
                    var list = db.Set<LoginHistory>().Where(q => q.Account == user.Account && q.UserId == user.UserId).
                        OrderByDescending(q => q.LastLoginTime).ToList();
                    if (list.Count == 0)
                    {
                        //没有，添加
                        rowCount = db.Add(user);
                    }
                    else
                    {
                        //有，更新
                        user.OfflineId = list[0].OfflineId;
                        rowCount = db.Update(user);
                    }
                }
                // Success means at least one row was added or updated.
                result.IsSucc = rowCount > 0;
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                result.Msg = "更新用户登录记录期间，程序发生错误";
                return result;
            }
        }

        public static ResultInfo<sv_userinfo> GetUserConfig(string token)
        {
            string url = "/api/Login/Islogin?key=" + token + "&isFind=true";
            // Posts an empty body and returns HttpHelper's result unchanged, including its Msg on
            // failure.
            return new HttpHelper().HttpPost<sv_userinfo>(url, string.Empty);
        }
        public static ResultInfo<bool> SaveUserConfigs(string token, List<UserModuleConfigdetailModel> model)
        {
            var result = new ResultInfo<bool>();
            // A null or empty list is rejected before any request is made.
            if (model == null || model.Count == 0)
            {
                result.Msg = "配置不能为空";
                return result;
            }
            // The whole list goes to SaveConfigdetailByList, while the single-item methods post
            // one object to SaveConfigdetailList.
            string url = "/api/TakeOutFood/SaveConfigdetailByList?key=" + token;
            var r = new HttpHelper().HttpPost<CheckResult>(url,
                Newtonsoft.Json.JsonConvert.SerializeObject(model));
            if (!r.IsSucc)
            {
                result.Msg = r.Msg;
                return result;
            }
            var check = r.Data;
            if (!check.succeed)
            {
                // No translator is passed here, unlike the login error text.
                result.Msg = "保存配置失败" + check.ToErrorMsg();
                return result;
            }
            result.IsSucc = true;
            return result;
        }

        public static ResultInfo<bool> UpdateUserConfigValue(string token, string module_code, string config_code, string value)
        {
            var result = new ResultInfo<bool>();
            // A null model means the detail for this module and config code could not be read, and
            // no request is sent.
            var model = DataHelper.GetOrCreateUserConfigDetail(module_code, config_code);
            if (model == null)
            {
                result.Msg = "读取用户功能配置失败";
                return result;
            }
            // Only the value is changed; the other fields keep what GetOrCreateUserConfigDetail
            // returned.
            model.sv_detail_value = value;
            string url = "/api/TakeOutFood/SaveConfigdetailList?key=" + token;
            var r = new HttpHelper().HttpPost<CheckResult>(url,
                Newtonsoft.Json.JsonConvert.SerializeObject(model));
            if (!r.IsSucc)
            {
                result.Msg = r.Msg;
                return result;
            }
            var check = r.Data;
            if(!check.succeed) result.Msg = "保存配置失败 " + check.ToErrorMsg();
            else result.IsSucc = true;
            return result;
        }

        /// <summary>
        /// Item1 is the module code, Item2 the config code and Item3 the new value.
        /// </summary>
        public static ResultInfo<bool> UpdateUserConfigsValue(string token, List<Tuple<string, string, string>> tuples)
        {
            var result = new ResultInfo<bool>();
            if (tuples == null || tuples.Count == 0)
            {
                result.Msg = "配置不能为空";
                return result;
            }
            try
            {
                List<UserModuleConfigdetailModel> list = new List<UserModuleConfigdetailModel>();
                foreach (var t in tuples)
                {
                    var model = DataHelper.GetOrCreateUserConfigDetail(t.Item1, t.Item2);
                    if (model == null)
                    {
                        result.Msg = "读取用户功能配置失败";
                        // One unreadable detail aborts the batch before anything is sent, so no
                        // part of the batch reaches the server.
                        return result;
                    }
                    model.sv_detail_value = t.Item3;
                    list.Add(model);
                }
                // result is replaced by SaveUserConfigs' own result, so its messages reach the
                // caller unchanged.
                result = SaveUserConfigs(token, list);
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                result.Msg = "更新用户配置期间，应用程序发出错误";
                return result;
            }
        }

        /// <summary>
        /// Same flow as UpdateUserConfigValue, but it sets sv_detail_is_enable instead of the
        /// value.
        /// </summary>
        public static ResultInfo<bool> UpdateUserConfigIsEnable(string token, string module_code, string config_code, bool value)
        {
            var result = new ResultInfo<bool>();
            var model = DataHelper.GetOrCreateUserConfigDetail(module_code, config_code);
            if (model == null)
            {
                result.Msg = "读取用户功能配置失败";
                return result;
            }
            model.sv_detail_is_enable = value;
            string url = "/api/TakeOutFood/SaveConfigdetailList?key=" + token;
            var r = new HttpHelper().HttpPost<CheckResult>(url,
                Newtonsoft.Json.JsonConvert.SerializeObject(model));
            if (!r.IsSucc)
            {
                result.Msg = r.Msg;
                return result;
            }
            var check = r.Data;
            if(!check.succeed) result.Msg = "保存配置失败 " + check.ToErrorMsg();
            else result.IsSucc = true;
            return result;
        }

        /// <summary>
        /// Batch form of UpdateUserConfigIsEnable, with the same empty-list and abort-on-null rules
        /// as UpdateUserConfigsValue.
        /// </summary>
        public static ResultInfo<bool> UpdateUserConfigsIsEnable(string token, List<Tuple<string, string, bool>> tuples)
        {
            var result = new ResultInfo<bool>();
            if (tuples == null || tuples.Count == 0)
            {
                result.Msg = "配置不能为空";
                return result;
            }
            try
            {
                List<UserModuleConfigdetailModel> list = new List<UserModuleConfigdetailModel>();
                foreach (var t in tuples)
                {
                    var model = DataHelper.GetOrCreateUserConfigDetail(t.Item1, t.Item2);
                    if (model == null)
                    {
                        result.Msg = "读取用户功能配置失败";
                        return result;
                    }
                    model.sv_detail_is_enable = t.Item3;
                    list.Add(model);
                }
                result = SaveUserConfigs(token, list);
                return result;
            }
            catch (Exception ex)
            {
                AppLogger.Error(ex.Message, ex);
                result.Msg = "更新用户配置期间，应用程序发出错误";
                return result;
            }
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="token"></param>
        /// <param name="old_pwd"></param>
        /// <param name="new_pwd"></param>
        /// <param name="phone"></param>
        /// <param name="salesclerkId"></param>
        /// <returns></returns>
        public static ResultInfo<bool> ChangePassword(string token, string old_pwd, string new_pwd, string phone, string salesclerkId)
        {
            var result = new ResultInfo<bool>();

            // Each value is escaped, so characters such as & or = in a password cannot split the
            // query string.
            string url = string.Format("/api/User/ChangePwd?key={0}&oldPassword={1}&newPassword={2}&mobile={3}&sp_salesclerkid={4}",
                HttpHelper.EscapeQueryValue(token), HttpHelper.EscapeQueryValue(old_pwd), HttpHelper.EscapeQueryValue(new_pwd),
                HttpHelper.EscapeQueryValue(phone), HttpHelper.EscapeQueryValue(salesclerkId));
            var r = new HttpHelper().HttpGet<CheckResult>(url);
            if (!r.IsSucc)
            {
                result.Msg = r.Msg;
                return result;
            }
            var check = r.Data;
            if (!check.succeed)
            {
                result.Msg = "修改密码失败" + check.ToErrorMsg();
                return result;
            }
            // The chained assignment sets both Data and IsSucc to true.
            result.Data = result.IsSucc = true;
            return result;
        }
    }
}
