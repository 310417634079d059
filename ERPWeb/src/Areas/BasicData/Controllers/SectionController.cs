/*
 * Serves section lookups as JSON for dropdowns and filters. Each action creates a
 * SectionRepository with the base controller's ConnectionString and CurrentLanguage and returns
 * its result as is. Sections are looked up by department, by location, by lists of departments or
 * group codes, or by a text filter. User-scoped variants also pass CurrentUser.UserSections or
 * CurrentUser.LocationCode, so their results depend on who is signed in. The DropDownTextKinds
 * argument chooses whether entries show the name alone or the code and name. No state is kept
 * between calls, and the actions that take lists accept POST only.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base;
using Models.Common;
using Models.BasicData;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public class SectionController : BaseController
    {
        #region Views

        #region Selects

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetSections(string departmentCode)
        {
            var repository = new SectionRepository(ConnectionString, CurrentLanguage);

            // Passing NameOnly here, against CodeAndName in GetSectionsWithCodes, is the only
            // difference between these two actions; both are cached on the client for 60 seconds.
            var sections = repository.GetSections(departmentCode, DropDownTextKinds.NameOnly);

            return Json(sections, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetSectionsWithCodes(string departmentCode)
        {
            var repository = new SectionRepository(ConnectionString, CurrentLanguage);

            var sections = repository.GetSections(departmentCode, DropDownTextKinds.CodeAndName);

            return Json(sections, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The department codes are bound from the POST body; Json without AllowGet matches because
        /// GET never reaches this action.
        /// </summary>
        [HttpPost]
        public JsonResult GetSectionsWithCodeByDepartments(List<string> departmentCodes)
        {
            var repository = new SectionRepository(ConnectionString, CurrentLanguage);

            var locations = repository.GetSectionsWithCodeByDepartments(departmentCodes);

            return Json(locations);
        }

        public JsonResult GetSectionsByDepartment(string departmentCode)
        {
            var repository = new SectionRepository(ConnectionString, CurrentLanguage);

            // This is the same repository call as GetSectionsWithCodes but without the client
            // cache, so every request reaches the server.
            var sections = repository.GetSections(departmentCode, DropDownTextKinds.CodeAndName);

            return Json(sections, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetSectionsByLocation(byte locationCode)
        {
            var repository = new SectionRepository(ConnectionString, CurrentLanguage);

            // The byte argument selects the location overload of GetSections, and its second
            // argument is passed as null.
            var sections = repository.GetSections(locationCode, null);

            return Json(sections, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetUserSectionsByLocation(byte locationCode)
        {
            SectionRepository repository = new SectionRepository(ConnectionString, CurrentLanguage);

            // Results are filtered by both the location and the section list held on CurrentUser.
            List<SectionModel> sections = repository.GetUserSectionsByLocation(CurrentUser.UserSections, locationCode);

            return Json(sections, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetUserSectionsByLocationForApi(byte locationCode)
        {
            SectionRepository repository = new SectionRepository(ConnectionString, CurrentLanguage);

            // This takes the same inputs as GetUserSectionsByLocation but calls a separate
            // repository method, whose result is passed back untyped.
            var sections = repository.GetUserSectionsByLocationForApi(CurrentUser.UserSections, locationCode);

            return Json(sections, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetUserSections(string departmentCode)
        {
            var repository = new SectionRepository(ConnectionString, CurrentLanguage);

            var sections = repository.GetUserSections(CurrentUser.UserSections, departmentCode, DropDownTextKinds.CodeAndName);

            return Json(sections, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetSectionsByDepartmentFilter(string departmentCode, string filter)
        {
            var repository = new SectionRepository(ConnectionString, CurrentLanguage);

            // The location comes from CurrentUser, not from the client; the department code and
            // the text filter narrow the result further.
            var section = repository.GetSectionsByDepartmentFilter(CurrentUser.LocationCode, CurrentUser.UserSections, departmentCode, filter);

            return Json(section, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Division and department default to empty strings when omitted, and those empty values go
        /// to the repository unchanged.
        /// </summary>
        public JsonResult GetFilterSection(string filter, string divisionCode = "", string departmentCode = "")
        {
            var repository = new SectionRepository(ConnectionString, CurrentLanguage);

            var section = repository.GetSectionsByFilter(CurrentUser.LocationCode, filter, divisionCode, departmentCode);

            return Json(section, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetSectionEmpManger(string sectionCode)
        {
            var repository = new SectionRepository(ConnectionString, CurrentLanguage);

            // CurrentLanguage is passed again here, even though the repository was already built
            // with it.
            var sections = repository.GetManagerEmpSection(sectionCode, CurrentLanguage);

            return Json(sections, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetCostCenterBySectionCode(string sectionCode)
        {
            var repository = new SectionRepository(ConnectionString, CurrentLanguage);

            var sections = repository.GetCostCenterBySectionCode(sectionCode);

            return Json(sections, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAllSectionsGroup()
        {
            SectionRepository repository = new SectionRepository(ConnectionString, CurrentLanguage);

            var sections = repository.GetSectionsGroupList();

            return Json(sections, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Both lists are bound from the POST body and passed unchanged to the repository; group
        /// codes may contain nulls.
        /// </summary>
        [HttpPost]
        public JsonResult GetSectionsByDepartmentsAndGroups(List<string> departmentCodes, List<int?> groupCodes)
        {
            var repository = new SectionRepository(ConnectionString, CurrentLanguage);

            var sections = repository.GetSectionsByDepartmentsAndGroups(departmentCodes, groupCodes);

            return Json(sections);
        }

        #endregion

        #endregion
    }
}
