/*
 * Serves division lookups as JSON for dropdowns and filters. Each action builds a new
 * DivisionRepository from the base controller's ConnectionString and CurrentLanguage and returns
 * the repository result unchanged. Actions tied to the signed-in user pass CurrentUser data into
 * the repository, such as its division list or employee code, so their results differ by user. The
 * controller keeps no state between calls. Several reads carry a one-minute client-side output
 * cache, and the action that takes a list argument accepts POST only.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base;
using Models.Common;
using DALTATOArchitectureBase.Paging;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.BasicData.Controllers
{
    public class DivisionController : BaseController
    {
        #region Views

        #region Selects

        /// <summary>
        /// With Location Client the browser may reuse this response for 60 seconds for the same
        /// query string, so changes made in that window are not seen by that client.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetDivisions(byte? locationCode, string fatherCode)
        {
            var repository = new DivisionRepository(ConnectionString, CurrentLanguage);

            var divisions = repository.GetDivisions(locationCode, fatherCode);

            return Json(divisions, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetDivisionsWithCodes(byte? locationCode)
        {
            var repository = new DivisionRepository(ConnectionString, CurrentLanguage);

            var locations = repository.GetDivisionsWithCodes(locationCode);

            return Json(locations, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// The list of location codes is bound from the POST body; the Json call below omits
        /// AllowGet, which matches because a GET request never reaches this action.
        /// </summary>
        [HttpPost]
        public JsonResult GetDivisionsWithCodeByLocations(List<int?> locationCodes)
        {
            var repository = new DivisionRepository(ConnectionString, CurrentLanguage);

            var locations = repository.GetDivisionsWithCodeByLocations(locationCodes);

            return Json(locations);
        }

        public JsonResult GetUserDivisions()
        {
            DivisionRepository repository = new DivisionRepository(ConnectionString, CurrentLanguage);

            // Results are limited by the division list held on CurrentUser, and each entry's
            // display text is built from code and name.
            List<DivisionModel> divisions = repository.GetUserDivisions(CurrentUser.UserDivisions, DropDownTextKinds.CodeAndName);

            return Json(divisions, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAllDivisions()
        {
            DivisionRepository repository = new DivisionRepository(ConnectionString, CurrentLanguage);

            List<DivisionModel> divisions = repository.GetAllDivisions();

            return Json(divisions, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetFilterAllDivisions(string filter)
        {
            DivisionRepository repository = new DivisionRepository(ConnectionString, CurrentLanguage);

            var divisions = repository.GetFilterAllDivisions(filter);

            return Json(divisions, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetDivisionByCode(string code)
        {
            var repository = new DivisionRepository(ConnectionString, CurrentLanguage);

            var divisions = repository.GetDivisionByCode(code);

            return Json(divisions, JsonRequestBehavior.AllowGet);
        }


        public JsonResult GetDivisionEmpManger()
        {
            var repository = new DivisionRepository(ConnectionString, CurrentLanguage);

            // A missing employee code becomes 0 through GetValueOrDefault, so the repository is
            // queried with 0 rather than null.
            var response = repository.GetDivisionEmpManger(CurrentUser.EmployeeCode.GetValueOrDefault());

            return Json(response, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetDivisionsByUser(byte? locationCode)
        {
            DivisionRepository repository = new DivisionRepository(ConnectionString, CurrentLanguage);

            List<DivisionModel> divisions = repository.GetDivisionsByUser(CurrentUser.UserDivisions, locationCode);

            // When the division-list query finds nothing for this location, the employee-code
            // overload of GetUserDivisions is tried instead. A null employee code is passed to it
            // as 0.
            if (divisions.Count == 0)
            {
                divisions = repository.GetUserDivisions(CurrentUser.EmployeeCode.GetValueOrDefault());
            }

            return Json(divisions, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetAllProjects()
        {
            var repository = new DivisionRepository(ConnectionString, CurrentLanguage);

            var locations = repository.GetAllProjects();

            return Json(locations, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Also cached on the client for 60 seconds, so a group list fetched once is reused by that
        /// browser for a minute.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetDivisionsGroupList()
        {
            var repository = new DivisionRepository(ConnectionString, CurrentLanguage);

            var divisionsGroups = repository.GetDivisionsGroupList();

            return Json(divisionsGroups, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #endregion
    }
}
