/*
 * Checks the local SQLite store. The constructor gives each test its own temporary database file,
 * built by running the statements listed in Res/sql.json, and the tests then use LoginService and
 * the DataBase context against it. The assembly attribute turns off parallel runs for the whole
 * test assembly; this matters because Setting.DatabasePath and Setting.ServerUrl are static and
 * shared by every test class.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Selvania.Common;
using Selvania.Common.Global;
using Selvania.DAL;
using Selvania.Model;
using Selvania.Model.Map;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selvania.Tests
{
    public class LocalStoreTests
    {
        public LocalStoreTests()
        {
            // A new SQLite file with the schema that Res/sql.json ships.
            Setting.DatabasePath = Path.Combine(Path.GetTempPath(), "selvania-" + Guid.NewGuid().ToString("N") + ".db");
            // The file is read from the build output folder, so Res/sql.json must be copied there;
            // each entry's sql field runs once and must succeed.
            string json = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Res", "sql.json"));
            foreach (var table in JArray.Parse(json))
                Assert.True(SQLiteHelper.ExecuteNonQuery(table.GetString("sql")).IsSucc);
        }

        [Fact]
        public void LastSignInIsRememberedAndUnsavedPasswordIsDropped()
        {
            Assert.True(LoginService.UpdateLoginHistory(new LoginHistory { Account = "a1", UserId = "u1", Password = "p1", IsSave = true }).IsSucc);
            // The second sign-in is not saved, so GetLastUser returns account a2 with a null
            // password.
            Assert.True(LoginService.UpdateLoginHistory(new LoginHistory { Account = "a2", UserId = "u2", Password = "p2", IsSave = false }).IsSucc);

            var last = LoginService.GetLastUser();
            Assert.True(last.IsSucc);
            Assert.Equal("a2", last.Data.Account);
            Assert.Null(last.Data.Password);

            // Signing in again with the first account, as a new record, updates its row.
            Assert.True(LoginService.UpdateLoginHistory(new LoginHistory { Account = "a1", UserId = "u1", Password = "p9", IsSave = true }).IsSucc);
            // The updated a1 row is now the last user with password p9, and the table holds two
            // rows, not three.
            last = LoginService.GetLastUser();
            Assert.Equal("p9", last.Data.Password);
            using (var db = new DataBase())
                Assert.Equal(2, db.Set<LoginHistory>().Count);
        }

        [Fact]
        public void DataBaseRemovesExpiredCacheAndOldTemplatesAsUpdateDatabaseDoes()
        {
            // now is taken once so the expiry filter and the final date check use the same
            // instant.
            var now = DateTime.Now;
            using (var db = new DataBase())
            {
                db.Add(new FileCache { Code = "old", ExpireDate = now.AddMinutes(-1), Bytes = new byte[] { 1, 2 } });
                db.Add(new FileCache { Code = "new", ExpireDate = now.AddDays(1) });
                db.Add(new PrintTemplate { Code = "SingleStation", Version = "0.0.0.1" });
                db.Add(new PrintTemplate { Code = "SingleStation", Version = Global.Version.ToString() });
                var kept = db.Set<FileCache>().Single(q => q.Code == "new");
                kept.Text = "changed";
                // Update returns the number of rows changed, 1 here.
                Assert.Equal(1, db.Update(kept));

                // The same steps that UpdateDatabase runs after the schema is applied.
                db.Set<FileCache>().Where(q => q.ExpireDate < now).ToList().ForEach(q => db.Delete(q));
                foreach (var t in db.Set<PrintTemplate>().Where(q => "SingleStation".Equals(q.Code, StringComparison.Ordinal)).ToList())
                {
                    Version version;
                    if (!Version.TryParse(t.Version, out version) || version < Global.Version)
                        db.Delete(t);
                }

                // Single proves the expired entry is gone and the kept one carries its edited
                // Text.
                var cache = db.Set<FileCache>().Single();
                Assert.Equal("changed", cache.Text);
                Assert.Equal(now.AddDays(1), cache.ExpireDate);
                Assert.Equal(Global.Version.ToString(), db.Set<PrintTemplate>().Single().Version);
            }
        }
    }
}
