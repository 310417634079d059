/*
 * Serves position lookups as JSON for dropdowns and client-side checks. Most actions build a new
 * PositionRepository per request from the controller's ConnectionString and CurrentLanguage. The
 * section-code and branch lookups go through the injected IApiPersonalService instead. The
 * department lookup feeds a SectionRepository result into the position repository. Two of the list
 * actions are cached in the browser for 60 seconds.
 */
using BLL.Personal;
using BLL.Common;
using Models.Base;
using Models.Common;
using Models.Personal;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Areas.Personal.IServices;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class PositionController : BaseController
    {
        /// <summary>
        /// Only the two async actions use this service; every other action reads through
        /// repositories.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;
        public PositionController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        public JsonResult GetPositions(string sectionCode)
        {
            var lstPosition = new PositionRepository(ConnectionString, CurrentLanguage).GetPositionsBySection(sectionCode);
            return Json(lstPosition, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so a position added in the meantime
        /// can be missing from the list until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetAllPositions()
        {
            var lstPosition = new PositionRepository(ConnectionString, CurrentLanguage).GetAllPositions();
            return Json(lstPosition, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetAllPositionsWithCodes()
        {
            // Returns the same list as GetAllPositions, but DropDownTextKinds.WithCodes asks the
            // repository for display text that includes the codes. It has its own 60-second client
            // cache.
            var lstPosition = new PositionRepository(ConnectionString, CurrentLanguage).GetAllPositions(DropDownTextKinds.WithCodes);
            return Json(lstPosition, JsonRequestBehavior.AllowGet);
        }

        public ActionResult CheckIsOverloadBudget(string positionCode, double totalSalary)
        {
            // The repository uses the out parameter to report how far the total exceeds the
            // budget; both values go back together as Result and OverloadAmount.
            var positionOverloadSalary = new PositionRepository(ConnectionString, CurrentLanguage).CheckIsOverloadBudget(positionCode, totalSalary, out int overloadAmount);
            // Without JsonRequestBehavior.AllowGet, MVC refuses to serialise this result for GET
            // requests, so callers must use another verb such as POST.
            return Json(new
            {
                Result = positionOverloadSalary,
                OverloadAmount = overloadAmount
            });
        }

        public JsonResult GetPositionsByEmpCode(int employeeCode)
        {
            var getPositon = new PositionRepository(ConnectionString, CurrentLanguage).GetPositionsByEmpCode(employeeCode);
            // English selects Name and every other language selects Arabic_Name; only the name
            // string is returned, not the position object.
            var positionName = CurrentLanguage == Languages.English ? getPositon.Name : getPositon.Arabic_Name;
            return Json(positionName, JsonRequestBehavior.AllowGet);
        }
        
        public async Task<JsonResult> GetAllPositionsBySectionCode(string sectionCode)
        {
            var lstPosition = (await _apiPersonlaService.GetAllPositionsBySectionCode(sectionCode)).Response;
            // A null Response becomes an empty list, so the client receives [] instead of null.
            if (lstPosition == null)
            {
                lstPosition = new List<PositionModel>();
            }
            return Json(lstPosition, JsonRequestBehavior.AllowGet);
        }
        public async Task<JsonResult> GetBranchPositionsByCentralCode(string sectionCentralCode, int branchId)
        {
            // The service sends branchId and the section's central code as query parameters. A
            // null result is replaced with an empty list, as in the action above.
            var lstPosition = (await _apiPersonlaService.GetPositionsForSectionByBranch(branchId, sectionCentralCode)).Response;
            if (lstPosition == null)
            {
                lstPosition = new List<PositionModel>();
            }
            return Json(lstPosition, JsonRequestBehavior.AllowGet);
        }
        public JsonResult GetAllPositionsBydepartmentCode(string departmentCode)
        {
            var positionList = new List<PositionModel>();

            var repoPosition = new PositionRepository(ConnectionString, CurrentLanguage);
            // Works in two steps: first the department's section codes are read, then the
            // positions of all those sections come back in one repository call.
            var sectionCodes = new SectionRepository(ConnectionString, CurrentLanguage).GetSectionCodes(departmentCode);
            positionList = repoPosition.GetAllPositionsBySectionsCode(sectionCodes);
            return Json(positionList, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// get all positions by groups
        /// </summary>
        [HttpPost]
        public JsonResult GetAllPositionsByGroupsCode(List<int?> positionGroupCodes)
        {
            // A POST action, because the list of group codes travels in the request body; the
            // parameter type allows null entries.
            var lstPosition = new PositionRepository(ConnectionString, CurrentLanguage).GetAllPositionsByGroupCode(positionGroupCodes);
            return Json(lstPosition, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// get all positions Group
        /// </summary>
        public JsonResult GetAllPositionsGroup()
        {
            var lstPositionGroup = new PositionRepository(ConnectionString, CurrentLanguage).GetPositionsGroupList();
            return Json(lstPositionGroup, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// get all positions by level code
        /// </summary>
        [HttpPost]
        public JsonResult GetAllPositionsByLevelCode(List<byte?> levelCodes)
        {
            // Level codes are bytes here; like the group variant, this is a POST action.
            var lstPosition = new PositionRepository(ConnectionString, CurrentLanguage).GetAllPositionsByLevelCode(levelCodes);
            return Json(lstPosition, JsonRequestBehavior.AllowGet);
        }
    }
}
