/*
 * Checks the system configuration screen against the branch database's ConfigParameter table. A
 * save is accepted only when the user has the maker flag and the privilege. Neither the privilege
 * on its own nor the flag on its own opens Index or allows a save. The accepted save is checked by
 * reading the stored value directly with Dapper, and the old value is written back in a finally
 * block.
 */
using TestSupport;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using DALTATO.Dapper;
using ERPWeb.Areas.Systems.Controllers;
using Models.Base;
using Models.Base.Resources;
using Xunit;

namespace Areas.Tests
{
    /// <summary>
    /// The system's work settings (SystemConfigController, ConfigParameterRepository, the branch database): only the
    /// maker's own users with the privilege see or change them, and a change is written to the branch's parameters.
    /// </summary>
    public class SystemsTests
    {
        /// <summary>
        /// Single fails if the key is missing or stored twice, so the test also confirms the key
        /// exists exactly once.
        /// </summary>
        private static string Value(string key) => DapperDataLayer.Query<string>(Site.BranchDatabase,
            "SELECT [ConfigValue] FROM [dbo].[ConfigParameter] WHERE [ConfigKey] = @Key", new Dictionary<string, object> { { "Key", key } }).Single();

        [Fact]
        public void A_setting_saved_by_a_maker_user_is_written_to_the_branch()
        {
            using (var site = new Site(1227))
            {
                Site.LeaveStaticRequest();
                site.User.IsDALTATO = true;
                // The current value is kept so the finally block can restore it whatever the
                // asserts do.
                string before = Value("AlternateReceiveEmail");
                try
                {
                    var saved = site.Controller(new SystemConfigController()).Save(new Dictionary<string, string> { { "AlternateReceiveEmail", "hr@example.com" } });

                    // The answer is a Pair, not a tuple, so its First and Second are compared as
                    // one value.
                    var answer = Assert.IsType<Pair<bool, string>>(((JsonResult)saved).Data);
                    Assert.Equal((true, ValidationMessageRes.SaveSuccess), (answer.First, answer.Second));
                    Assert.Equal("hr@example.com", Value("AlternateReceiveEmail"));
                }
                finally
                {
                    // The old value is restored through the same controller path that changed it.
                    site.Controller(new SystemConfigController()).Save(new Dictionary<string, string> { { "AlternateReceiveEmail", before } });
                }
            }
        }

        [Fact]
        public void The_privilege_alone_does_not_open_or_change_the_settings()
        {
            using (var site = new Site(1226, 1227))
            {
                Site.LeaveStaticRequest();
                var index = site.Controller(new SystemConfigController()).Index();
                var save = site.Controller(new SystemConfigController()).Save(new Dictionary<string, string> { { "AlternateReceiveEmail", "x@example.com" } });
                // The flag is set and every privilege is cleared, so this third save checks the
                // flag on its own.
                site.User.IsDALTATO = true;
                site.User.UserPrivileges.Clear();
                var withoutPrivilege = site.Controller(new SystemConfigController()).Save(new Dictionary<string, string> { { "AlternateReceiveEmail", "x@example.com" } });

                Assert.Equal("Security/UnAuthorized", ((ViewResult)index).ViewName);
                Assert.Equal("Security/UnAuthorized", ((ViewResult)save).ViewName);
                Assert.Equal("Security/UnAuthorized", ((ViewResult)withoutPrivilege).ViewName);
            }
        }
    }
}
