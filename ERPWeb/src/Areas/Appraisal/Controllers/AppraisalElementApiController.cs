/*
 * Serves the appraisal element screens: a list page, grid read endpoints, and the add/edit/delete
 * form actions, all of which forward to the injected appraisal service. Each read action turns the
 * Kendo grid request or the selected codes into service arguments, and BaseController helpers turn
 * the service response into JSON. Positions depend on the chosen sections, and employees on the
 * chosen positions and sections; with nothing chosen, an empty grid result is sent without calling
 * the service. The GET Save loads an existing element or a blank one, and the POST Save picks edit
 * or add by whether the element code is set.
 */
using ERPWeb.Areas.Appraisal.IServices;
using ERPWeb.Controllers;
using Models.Appraisal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Base;
using Unity.Interception.Utilities;
using BLL.Common;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class AppraisalElementApiController : BaseController
    {
        /// <summary>
        /// Injected through the constructor and used by every data action in this controller.
        /// </summary>
        private readonly IApiAppraisalService _apiAppraisalService;
        public AppraisalElementApiController(IApiAppraisalService apiAppraisalService)
        {
            _apiAppraisalService = apiAppraisalService;
        }
        [Audit]
        public ActionResult Index()
        {
            // The list page is shown only to users holding the ViewElementList privilege; anyone
            // else gets the UnAuthorized view.
            if (CheckAuthorization((int)AppraisalPrivileges.ViewElementList))
                return View();
            else
                return View(UnAuthorized);
        }
        public async Task<ActionResult> AppraisalElement_Read([DataSourceRequest]DataSourceRequest request, AppraisalElementSearch search)
        {
            // User code and employee list are overwritten from the current user, so any values the
            // client sends for them are replaced and results are scoped to that user.
            search.UserCode = CurrentUser.UserCode;
            search.UserEmployees = CurrentUser.UserEmployees;
            // Converts the grid's paging and sorting request into the paging request the service
            // expects.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiAppraisalService.GetAppraisalElementesSearch(search);
            return this.GetJsonResultFromResponsePagingResult(result);
        }
        public async Task<ActionResult> AppraisalElementCategories_Read([DataSourceRequest]DataSourceRequest request, int elementTypeCode,int? appraisalElementCode)
        {
            // isManager is true when the current user's privilege list contains
            // IsElementForManager.
            var isManager = CurrentUser.UserPrivileges.Any(p => p == (int)AppraisalPrivileges.IsElementForManager);
            var result = await _apiAppraisalService.GetAppraisalElementCategories(appraisalElementCode, isManager);

            return this.GetJsonResultFromResponseList(result);
        }
        public async Task<ActionResult> AppraisalElementSections_Read([DataSourceRequest]DataSourceRequest request, int? appraisalElementCode)
        {
            // The user's sections are sent as one comma-joined string; sections 3 and 7 become
            // "3,7".
            var result = await _apiAppraisalService.GetAppraisalElementSections(appraisalElementCode, CurrentUser.UserSections.JoinStrings(","));
            return this.GetJsonResultFromResponseList(result);
        }
        public async Task<ActionResult> AppraisalElementLevels_Read([DataSourceRequest]DataSourceRequest request, int? appraisalElementCode)
        {
            var tt = (new LookupRepository(ConnectionString, CurrentLanguage)).GetLevels(CurrentLanguage, DropDownTextKinds.Title);
            // appraisalElementCode is nullable, so this read also serves a new element that has no
            // code yet.
            var result = await _apiAppraisalService.GetAppraisalElementLevels(appraisalElementCode);
            return this.GetJsonResultFromResponseList(result);
        }
        public async Task<ActionResult> AppraisalElementEmployees_Read([DataSourceRequest]DataSourceRequest request, int? appraisalElementCode, List<AppraisalElementPositionModel> lstPositions, List<AppraisalElementSectionModel> lstSections)
        {
            var returnResult = new List<AppraisalElementEmployeeModel>();
            // Employees are looked up only once at least one position is selected.
            if (lstPositions != null && lstPositions.Any())
            {
                var positionCodes = lstPositions.Select(p => p.PositionCode).ToList();
                // Sections are optional here: a null list is treated as empty and joins to an
                // empty string.
                var sectionCoedes = (lstSections ?? new List<AppraisalElementSectionModel>()).Select(p => p.SectionCode).ToList();

                var result = await _apiAppraisalService.GetAppraisalElementEmployees(appraisalElementCode, positionCodes.JoinStrings(","), sectionCoedes.JoinStrings(","));
                return this.GetJsonResultFromResponseList(result);
            }
            else
            {
                // An empty list turned into a DataSourceResult gives the grid zero rows. AllowGet
                // lets the result be returned to a GET request.
                var ret = returnResult.ToDataSourceResult(request);
                return Json(ret, JsonRequestBehavior.AllowGet);
            }
        }
        public async Task<ActionResult> AppraisalElementPositions_Read([DataSourceRequest]DataSourceRequest request, int? appraisalElementCode, List<AppraisalElementSectionModel> lstSections)
        {
            var returnResult = new List<AppraisalElementPositionModel>();
            // Positions are looked up only once at least one section is selected; otherwise the
            // same empty grid result as the employees read is returned.
            if (lstSections != null && lstSections.Any())
            {
                var sectionCodes = lstSections.Select(p => p.SectionCode).ToList();

                var result = await _apiAppraisalService.GetAppraisalElementPositions(appraisalElementCode, sectionCodes.JoinStrings(","));
                return this.GetJsonResultFromResponseList(result);
            }
            else
            {
                var ret = returnResult.ToDataSourceResult(request);
                return Json(ret, JsonRequestBehavior.AllowGet);
            }
        }
        public async Task<ActionResult> Save(int? id)
        {
            // A given id means editing an existing element, so the Edit privilege is checked; no
            // id means adding, which checks the Add privilege.
            var privilege = id.HasValue ? AppraisalPrivileges.EditElement : AppraisalPrivileges.AddElement;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            var model = new AppraisalElementModel();
            if (id.HasValue)
            {
                var result = await _apiAppraisalService.GetAppraisalElement(id.GetValueOrDefault());
                // If the load fails, a blank model is shown instead of an error.
                model = result.IsSucceded ? result.Response : new AppraisalElementModel();
            }
            // The form gets a flag telling whether the IsElementForManager privilege exists,
            // checked through a repository created with Arabic as its language.
            ViewBag.WorkingByElementForManager = new SecurityUserRepository(ConnectionString, Languages.Arabic).CheckPrivilageExist((int)AppraisalPrivileges.IsElementForManager);
            // Ajax requests get a partial view; other requests get the full page.
            return Request.IsAjaxRequest() ? PartialView(model) : (ActionResult)View(model);
        }
        [HttpPost]
        public async Task<ActionResult> Save(AppraisalElementModel model)
        {
            // Posting the form needs the SaveElement privilege, which is checked apart from the
            // Add/Edit privileges checked on the GET form.
            if (!CheckAuthorization((int)AppraisalPrivileges.SaveElement))
                return View(UnAuthorized);
            // Validation errors come back as JSON in the same shape the client reads for service
            // failures.
            if (!ModelState.IsValid)
                return Json(new { success = false, responseText = GetModelError() });
            try
            {
                // The manager flag is set on the server from the user's privileges, replacing any
                // value that was posted.
                model.IsElementForManager = CurrentUser.UserPrivileges.Any(p => p == (int)AppraisalPrivileges.IsElementForManager);
                // A posted element code means edit; no code means a new element.
                if (model.AppraisalElementCode.HasValue)
                {
                    var result = await _apiAppraisalService.EditAppraisalElement(model, model.AppraisalElementCode);
                    return this.GetJsonResultFromResponse(result);
                }
                else
                {
                    var result = await _apiAppraisalService.AddAppraisalElement(model);
                    return this.GetJsonResultFromResponse(result);
                }
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.System, "Save Appraisal Element Error");
            }
            // Reached only after an exception has been logged; the client gets the general error
            // message.
            return Json(new { success = false, responseText = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.DeleteElement))
                return View(UnAuthorized);
            try
            {
                var result = await _apiAppraisalService.RemoveAppraisalElement(id);
                // The removal result is turned into the same JSON response shape used by Save.
                return this.GetJsonResultFromResponse(result, true);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.System, "Delete Appraisal Element Error");
            }
            return Json(new { success = false, responseText = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
    }
}
