/*
 * Manages which sections are related between a department and a related department, through the
 * appraisal API service. The grid read asks the service only when the department, the related
 * department and the section are all given, scoped to the current user's location. Save wraps the
 * posted section list and the two department codes into one DepartmentRelationshipModel and sends
 * it in a single call. A lookup action returns the departments related to a given department.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Appraisal;
using Models.Base;
using Models.Base.Resources;
using ERPWeb.Helper;
using ERPWeb.Controllers;
using ERPWeb.Areas.Appraisal.IServices;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class DepartmentRelationshipApiController : BaseController
    {
        private readonly IApiAppraisalService _apiAppraisalService;
        public DepartmentRelationshipApiController(IApiAppraisalService apiAppraisalService)
        {
            _apiAppraisalService = apiAppraisalService;
        }

        #region Index

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.DepartmentRelationship))
                return View(UnAuthorized);
            return View();
        }

        /// <summary>
        /// If any of the three codes is null or empty, an empty grid is returned without calling
        /// the service. A user with no location code is queried with location 0.
        /// </summary>
        public async Task<ActionResult> SectionRelationship_Read([DataSourceRequest] DataSourceRequest request, string departmentCode, string relatedDepartmentCode, string sectionCode)
        {
            var result = new List<SectionRelationshipModel>();
            if (!string.IsNullOrEmpty(departmentCode) && !string.IsNullOrEmpty(relatedDepartmentCode) && !string.IsNullOrEmpty(sectionCode))
            {
                var srvResult = await _apiAppraisalService.GetByDepartment(CurrentUser.LocationCode.GetValueOrDefault(), sectionCode, departmentCode, relatedDepartmentCode);
                return GetJsonResultFromResponseList(srvResult);
            }
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion


        #region Save
        /// <summary>
        /// The JsonFilter attribute is declared to supply sectionRelationshipLst as a
        /// List&lt;SectionRelationshipModel&gt;, taken from the posted JSON.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "sectionRelationshipLst", JsonDataType = typeof(List<SectionRelationshipModel>))]
        public async Task<ActionResult> Save(List<SectionRelationshipModel> sectionRelationshipLst, string departmentCode, string relatedDepartmentCode)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.DeleteRelationship))
                return View(UnAuthorized);
            try
            {
                // The department pair and all section rows are sent together, so the service
                // receives the whole relationship set in one request.
                var wrapper = new DepartmentRelationshipModel();
                wrapper.DepartmentCode = departmentCode;
                wrapper.RelatedDepartmentCode = relatedDepartmentCode;
                wrapper.SectionRelationships = sectionRelationshipLst;
                var result = await _apiAppraisalService.SaveDepartmentRelationship(wrapper);
                return GetJsonResultFromResponse(result);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Department Relationships Error", false);
            }
            return Json(new { IsSuccess = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion Save


        /// <summary>
        /// Returns the related departments as JSON, or null when the service call fails.
        /// </summary>
        public async Task<JsonResult> GetRelatedDepartment(string departmentCode)
        {
            var result = await _apiAppraisalService.GetRelatedDepartmentLst(departmentCode);
            return Json(result.IsSucceded ? result.Response : null, JsonRequestBehavior.AllowGet);
        }

    }
}
