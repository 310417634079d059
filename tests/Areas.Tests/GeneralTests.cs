/*
 * Tests the company regulations screen and repository against the branch database. Rows are added
 * directly through CompanyRegulationRepository with unique file names and deleted in finally
 * blocks. Site grants the privileges each test names. The listing and privilege checks go through
 * CompanyRegulationController; the duplicate-file rule is checked on the repository alone.
 */
using TestSupport;
using System;
using System.Collections;
using System.Linq;
using System.Web.Mvc;
using BLL.Common;
using ERPWeb.Areas.General.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using Xunit;

namespace Areas.Tests
{
    /// <summary>
    /// The company's published regulations (CompanyRegulationController, CompanyRegulationRepository, the branch
    /// database): each step needs its own privilege, and a file is published once.
    /// (Saving through the screen runs in a transaction scope; on Mono its rollback after a refusal fails in SqlClient,
    /// so the refusal is checked on the repository.)
    /// </summary>
    public class GeneralTests
    {
        /// <summary>
        /// Every test regulation is created by user 1 on the same date; only the file name varies.
        /// </summary>
        private static CompanyRegulationModel Regulation(string file) => new CompanyRegulationModel { FilePath = file, CreatedBy = 1, CreationDate = new DateTime(2026, 3, 1) };

        [Fact]
        public void A_published_regulation_is_listed_on_its_screen()
        {
            using (var site = new Site((int)CommonPrivileges.ViewCompanyRegulation))
            {
                Site.LeaveStaticRequest();
                var repository = new CompanyRegulationRepository(Site.BranchDatabase, Languages.English);
                // A unique file name per run, so the Single lookup below finds only this row.
                string file = "rules-" + Guid.NewGuid().ToString("N") + ".pdf";
                int code = repository.Add(Regulation(file));
                try
                {
                    var grid = site.Controller(new CompanyRegulationController()).CompanyRegulation_Read(new DataSourceRequest());

                    var listed = ((DataSourceResult)((JsonResult)grid).Data).Data.Cast<CompanyRegulationModel>().Single(r => r.FilePath == file);
                    // The listed row carries the code Add returned and creator 1.
                    Assert.Equal((code, 1), (listed.CompanyRegulationCode.Value, listed.CreatedBy));
                }
                finally
                {
                    repository.Delete(code);
                }
            }
        }

        [Fact]
        public void A_file_is_published_once_and_its_own_regulation_keeps_it_when_edited()
        {
            var repository = new CompanyRegulationRepository(Site.BranchDatabase, Languages.English);
            string file = "rules-" + Guid.NewGuid().ToString("N") + ".pdf";
            int code = repository.Add(Regulation(file));
            try
            {
                // Adding the same file again returns 0 and sets OperationResult to -1; it is read
                // before Edit overwrites it.
                int again = repository.Add(Regulation(file));
                var addResult = repository.OperationResult;
                var edited = Regulation(file);
                edited.CompanyRegulationCode = code;
                // Editing the regulation that already owns the file, with the same file, succeeds
                // (result 1), so the duplicate check leaves out that regulation's own row.
                repository.Edit(edited);

                Assert.Equal((0, -1), (again, addResult));
                Assert.Equal(1, repository.OperationResult);
            }
            finally
            {
                repository.Delete(code);
            }
        }

        [Fact]
        public void Viewing_saving_and_deleting_each_need_their_own_privilege()
        {
            // Grants view and modify only, so the outcomes below show which steps these two
            // privileges cover.
            using (var site = new Site((int)CommonPrivileges.ViewCompanyRegulation, (int)CommonPrivileges.ModifyCompanyRegulation))
            {
                Site.LeaveStaticRequest();
                var index = site.Controller(new CompanyRegulationController()).Index();
                // The cast picks the Save overload that opens the form rather than the one that
                // posts a model.
                var form = site.Controller(new CompanyRegulationController()).Save((int?)null);
                var save = site.Controller(new CompanyRegulationController()).Save(Regulation("rules.pdf"));
                var delete = site.Controller(new CompanyRegulationController()).Delete(1);

                // An empty ViewName means the index renders its default view.
                Assert.Equal("", ((ViewResult)index).ViewName);
                Assert.Equal(1, Assert.IsType<CompanyRegulationModel>(((ViewResult)form).Model).CreatedBy);
                // Posting a save and deleting are refused even with view and modify granted.
                Assert.Equal("Security/UnAuthorized", ((ViewResult)save).ViewName);
                Assert.Equal("Security/UnAuthorized", ((ViewResult)delete).ViewName);
            }
        }
    }
}
