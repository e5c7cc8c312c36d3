/*
 * Checks the bindable models and CheckResult's error text without a server. The first test
 * collects PropertyChanged names from four models to show each setter raises its own name, and
 * that only SettleOfOrder raises again when set to an equal value. The second shows ToErrorMsg
 * returning errmsg as is, text from a message mapper or a value mapper, and errmsg again when both
 * mappers return null.
 */
using System.Collections.Generic;
using Selvania.Model;
using Xunit;

namespace Selvania.Tests
{
    public class ModelTests
    {
        [Fact]
        public void BoundPropertiesNotifyWithTheirNames()
        {
            var names = new List<string>();
            var table = new CateringTable();
            var printer = new PrinterConfig();
            var order = new SettleOfOrder();
            var counts = new RegionTableInfo();
            table.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            printer.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            order.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            counts.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            table.Status = 2;
            table.WithoutListId = 7;
            printer.PrinterIp = "printer.local";
            order.AmountOfPaid = 10m;
            counts.CountOfFree = 3;
            Assert.Equal(new[] { "Status", "WithoutListId", "PrinterIp", "AmountOfPaid", "CountOfFree" }, names);
            Assert.Equal(7, table.WithoutListId);

            // Models that pass true notify only on a change; SettleOfOrder notifies every time.
            names.Clear();
            table.Status = 2;
            order.AmountOfPaid = 10m;
            Assert.Equal(new[] { "AmountOfPaid" }, names);
        }

        [Fact]
        public void ErrorMessageUsesTheMapperOrFallsBackToPlainText()
        {
            var check = new CheckResult { errmsg = "-2", values = "3" };
            Assert.Equal("-2", check.ToErrorMsg());
            // The message mapper parses errmsg -2 as a LoginEnum and uses that value's name.
            Assert.Equal("密码错误", check.ToErrorMsg(msg => ((LoginEnum)int.Parse(msg)).ToString()));
            // A null message mapper leaves the value mapper to format values, giving the card text
            // with 3.
            Assert.Equal("卡号 3", check.ToErrorMsg(null, value => "卡号 " + (string)value));
            Assert.Equal("-2", check.ToErrorMsg(msg => null, value => null));
        }
    }
}
