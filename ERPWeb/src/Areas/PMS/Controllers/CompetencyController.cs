/*
 * Serves the screens for annual-appraisal competencies: an index page, a paged grid read, a pair
 * of Save actions (GET and POST) that handle both adding and editing, a delete action, a details
 * view and a client-cached list. Each data action forwards to the injected performance-system API
 * service and turns its result into a view or JSON. The service held in the single readonly field
 * is the only state the actions share. The Save GET renders the form, and the posted model then
 * goes to add or edit depending on whether CompetencyCode is set.
 */
using Models.Base;
using Models.PMS.PerformanceSystem;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using ERPWeb.Controllers;
using ERPWeb.Areas.PMS.IServices;
using Models.Base.Resources;
using BLL.Base;

namespace ERPWeb.Areas.PMS.Controllers
{
    /// <summary>
    /// متحكم خاص بمهارات التقييم السنوي
    /// </summary>
    public class CompetencyController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and never reassigned; every action except Index reaches the
        /// API through it.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;

        public CompetencyController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        #region Competency

        /// <summary>
        /// مهارات التقييم السنوي ندخل من خلالها الى الشاشة الرئيسية
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26043 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// جلب بيانات مهارات التقييم السنوي في الشاشة الرئيسيةى
        /// </summary>
        /// <param name="request"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26043 })]
        public async Task<ActionResult> Competency_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The Kendo grid request is converted into the API's paging form and placed on the
            // search model, so the quick-search values and the requested page reach the API in one
            // call.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // A null Response is replaced by an empty paging result, so the conversion below
            // always gets an object and the grid shows no rows instead of failing.
            var data = (await _apiService.GetCompetency_Read(search)).Response ?? new DALTATOArchitectureBase.Paging.PagingResult<CompetencyModel>();

            // AllowGet is needed because MVC by default refuses to return a JSON result to a GET
            // request.
            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// حفظ بيانات مهارات التقييم السنوي في الشاشة الرئيسيةى
        /// </summary>
        /// <param name="id">الكود الخاص بمهارة التقييم السنوي</param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26045, 26044 })]
        public async Task<ActionResult> Save(int? id)
        {
            CompetencyModel model;
            // With an id the form opens in edit mode for that competency; without one it opens
            // empty for adding.
            if (id.HasValue)
            {
                var result = await _apiService.GetCompetency(id);
                // A failed lookup ends the action with the service's message and status code, so
                // no form is rendered for an id that could not be loaded.
                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                model = new CompetencyModel();
            }

            // Ajax requests get the partial view without layout; a normal browser request gets the
            // full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// حفظ بيانات مهارات التقييم السنوي في الشاشة الرئيسيةى
        /// </summary>
        /// <param name="model">مهارات التقييم السنوي التي يجب حفظ بياناتها</param> 
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26047, 26045 })]
        public async Task<ActionResult> Save(CompetencyModel model)
        {
            // Validation errors are returned as JSON with Status false rather than by redisplaying
            // the form, in the same shape as every other outcome of this action.
            if (!ModelState.IsValid)
                return Json(new { Status = false, Message = GetModelError() });

            try
            {
                // A set CompetencyCode marks an existing record and leads to an edit, while a null
                // one leads to an add; for example CompetencyCode 7 calls EditCompetency, and null
                // calls AddCompetency.
                if (model.CompetencyCode != null)
                {

                    var EditResult = await _apiService.EditCompetency(model);
                    return EditResult.IsSucceded ? Json(new { Status = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(EditResult.Message, EditResult.StatusCode);
                }
                else
                {
                    var AddResult = await _apiService.AddCompetency(model);

                    return AddResult.IsSucceded ? Json(new { Status = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(AddResult.Message, AddResult.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller falls through to the
                // general error JSON below instead of getting an error page.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Competency Type Error");
            }

            // Reached only after a caught exception, because both branches of the try return.
            return Json(new { Status = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// حذف بيانات مهارات التقييم السنوي في الشاشة الرئيسيةى
        /// </summary>
        /// <param name="id">الكود الخاص بمهارة التقييم السنوي</param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26046 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id is bound as a non-nullable int, so a request without it cannot reach this
                // call; success and failure are then reported as in Save, but with the delete
                // message.
                var DeleteResult = await _apiService.RemoveCompetency(id);

                return DeleteResult.IsSucceded ? Json(new { Status = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(DeleteResult.Message, DeleteResult.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Competency Type Error");
            }

            return Json(new { Status = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// عرض بيانات مهارة تقييم سنويي محددة
        /// </summary>
        /// <param name="id">الكود الخاص بمهارة التقييم السنوي</param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26045 })]
        public async Task<ActionResult> Details(int id)
        {
            var result = await _apiService.GetCompetencyDetails(id);
            var model = result.Response;
            // Same choice as Save: a partial view for Ajax requests, otherwise the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// جلب قائمة مهارات تقييمية
        /// </summary>
        /// <returns> قائمة مهارات تقييمية</returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCompetencyList()
        {
            // OutputCache with Location Client lets the browser reuse this response for up to 60
            // seconds, so competencies added or edited within that time may not appear in the list
            // yet.
            var result = await _apiService.GetCompetencyList();
            // A null Response becomes an empty list, so the client always receives a JSON array.
            var data = result.Response ?? new List<CompetencyModel>();


            return Json(data, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
