using System;
using System.Threading.Tasks;
using Models.Base;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.SlipsThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Tried through the running site (scripts/start-web.sh) as its screens post: a save on the security users screen, whose
    /// menu has no module, is listed on the audit log screen.
    /// </summary>
    public class SecurityUserAuditThroughSiteTests
    {
        [Fact]
        public async Task A_user_saved_on_the_security_users_screen_is_listed_on_the_audit_log_screen()
        {
            var admin = await Session("admin");
            Func<Task<int>> logged = async () => (int)JObject.Parse(await Post(admin, "/Logging/Logging_Read", "MenuCode", ((int)SystemMenus.SecurityUser).ToString(),
                "FromDate", DateTime.Today.ToString("yyyy-MM-dd"), "pageSize", "1"))["Total"];
            var before = await logged();

            // the screen's form with the manager's code typed in, its first-data values kept and its password left as stored
            Assert.Contains("\"Item1\":true", await Post(admin, "/SecurityUser/Save", "SecurityUserCode", "2", "UserName", "manager", "Password", "*****",
                "Name", "Manager", "Arabic_Name", "Manager", "Email", "manager@erp.localhost", "EmployeeCode", "2", "SecurityGroupCode", "1", "SecurityLevel", "0",
                "IsActive", "true", "IsEditable", "true", "AllLocations", "true", "RecieveEmailNotifications", "true", "Lang", "en", "MobileLang", "en", "Skin", "default"));

            // the audit row is written by a thread of its own
            var after = before;
            for (var i = 0; i < 20 && after == before; i++, await Task.Delay(500))
                after = await logged();
            Assert.Equal(before + 1, after);
        }
    }
}
