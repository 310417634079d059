/*
 * Checks SecurityRepository's menu filter, which keeps privileged menus of licensed modules
 * together with their parents, and its module licence check.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Common;
using DAL.Common;
using Xunit;

namespace Common.Tests
{
    public class MenuLicenseTests
    {
        /// <summary>
        /// The enum values 3 and 7 are the module numbers used in the lookup below.
        /// </summary>
        private enum Module
        {
            Payroll = 3,
            Recruitment = 7
        }

        private static SystemMenu Menu(int code, int? parent) => new SystemMenu { SystemMenuCode = code, ParentID = parent, IsVisible = true };

        [Fact]
        public void UserSeesOnlyPrivilegedMenusOfLicensedModulesWithTheirParents()
        {
            var menus = new List<SystemMenu>
            {
                Menu(1, null), Menu(10, 1), Menu(11, 1),   // payroll
                Menu(2, null), Menu(20, 2),                // recruitment
                Menu(3, null), Menu(30, 3)                 // no module: common pages
            };
            // Maps each menu code to its modules; menus 3 and 30 are in no module.
            var modules = new[] { (1, 3), (10, 3), (11, 3), (2, 7), (20, 7) }.ToLookup(p => p.Item1, p => p.Item2);
            var licences = new Dictionary<Module, bool> { { Module.Payroll, true }, { Module.Recruitment, false } };

            // Privileges cover menus 10, 20 and 30. Menu 20 drops out because its module is
            // unlicensed, and parents 1 and 3 are added, which gives 1, 3, 10 and 30. Menu 2 has
            // no visible child, so it stays out.
            var visible = SecurityRepository.FilterUserMenus(menus, new[] { 10, 20, 30 }, modules, licences);

            Assert.Equal(new[] { 1, 3, 10, 30 }, visible.Select(p => p.SystemMenuCode).OrderBy(p => p));
        }

        [Fact]
        public void WithoutLicencesOnlyMenusOfNoModulePass()
        {
            // A menu in no module passes even with null licences. Module 3 fails with null
            // licences, and also with a dictionary that licenses only module 7.
            Assert.True(SecurityRepository.IsModuleLicensed(new List<int>(), (IDictionary<Module, bool>)null));
            Assert.False(SecurityRepository.IsModuleLicensed(new List<int> { 3 }, (IDictionary<Module, bool>)null));
            Assert.False(SecurityRepository.IsModuleLicensed(new List<int> { 3 }, new Dictionary<Module, bool> { { Module.Recruitment, true } }));
        }
    }
}
