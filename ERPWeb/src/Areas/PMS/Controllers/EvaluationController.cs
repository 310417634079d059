/*
 * Manages final-evaluation levels with a flow like the competency screens: an index page, a paged
 * grid read, a Save GET that loads or creates the form model, a Save POST that adds or edits, a
 * delete action and a client-cached list. Each action forwards to the injected performance-system
 * API service and wraps its result as a view, a failure response or JSON carrying Status and
 * Message. The Save GET renders the form, and the posted model then goes to add or edit depending
 * on whether EvaluationCode is set.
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
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.PMS.Controllers
{
    /// <summary>
    /// متحكم خاص بمستويات التقييم النهائي
    /// </summary>
    public class EvaluationController : BaseController
    {
        /// <summary>
        /// Set once by the constructor; it is the only state the actions share.
        /// </summary>
        private readonly IApiPerformanceSystemService _apiService;

        public EvaluationController(IApiPerformanceSystemService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        #region Evaluation

        /// <summary>
        /// مستويات التقييم النهائي ندخل من خلالها الى الشاشة الرئيسية
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26055 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// جلب بيانات مستويات التقييم النهائي في الشاشة الرئيسيةى
        /// </summary>
        /// <param name="request"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26055 })]
        public async Task<ActionResult> Evaluation_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The grid request is converted to the API's paging form and carried on the search
            // model together with the quick-search values.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // A null Response is swapped for an empty paging result, so the grid gets zero rows
            // rather than a null to convert.
            var data = (await _apiService.GetEvaluations_Read(search)).Response ?? new DALTATOArchitectureBase.Paging.PagingResult<EvaluationModel>();

            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// حفظ بيانات مستويات التقييم النهائي في الشاشة الرئيسيةى
        /// </summary>
        /// <param name="id">الكود الخاص بمستوى التقييم النهائي</param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26057, 26056 })]
        public async Task<ActionResult> Save(int? id)
        {
            EvaluationModel model;
            // An id loads that level for editing; with no id the form opens empty for adding a
            // level.
            if (id.HasValue)
            {
                var result = await _apiService.GetEvaluation(id);
                // If the level cannot be loaded, the service's message and status code are
                // returned instead of a form.
                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                model = new EvaluationModel();
            }

            // Ajax requests receive the partial view without layout; other requests get the full
            // page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// حفظ بيانات مستويات التقييم النهائي في الشاشة الرئيسيةى
        /// </summary>
        /// <param name="model">مستويات التقييم النهائي التي يجب حفظ بياناتها</param> 
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26057, 26059 })]
        public async Task<ActionResult> Save(EvaluationModel model)
        {
            // Invalid input is reported as JSON with Status false and the model errors, not by
            // re-rendering the form.
            if (!ModelState.IsValid)
                return Json(new { Status = false, Message = GetModelError() });

            try
            {
                // For example, a posted EvaluationCode of 3 calls EditEvaluation for level 3,
                // while a null EvaluationCode calls AddEvaluation.
                if (model.EvaluationCode != null)
                {

                    var EditResult = await _apiService.EditEvaluation(model);
                    return EditResult.IsSucceded ? Json(new { Status = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(EditResult.Message, EditResult.StatusCode);
                }
                else
                {
                    var AddResult = await _apiService.AddEvaluation(model);

                    return AddResult.IsSucceded ? Json(new { Status = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(AddResult.Message, AddResult.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed so the client still gets JSON; control
                // continues to the general error below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Evaluation Error");
            }

            // Reached only when an exception was caught, since both branches of the try return.
            return Json(new { Status = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// حذف بيانات مستويات التقييم النهائي في الشاشة الرئيسيةى
        /// </summary>
        /// <param name="id">الكود الخاص بمستوى التقييم النهائي</param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 26058 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // On success the reply carries the delete message rather than the save message; on
                // failure the service's message and status code are passed through.
                var DeleteResult = await _apiService.RemoveEvaluation(id);

                return DeleteResult.IsSucceded ? Json(new { Status = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(DeleteResult.Message, DeleteResult.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Evaluation Error");
            }

            return Json(new { Status = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// جلب قائمة مستويات تقييم نهائي
        /// </summary>
        /// <returns> قائمة مستويات تقييم نهائي</returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetEvaluationList()
        {
            // OutputCache with Location Client lets the browser reuse this response for up to 60
            // seconds, so a level saved or deleted in that time may not show in the list until the
            // cached copy expires.
            var result = await _apiService.GetEvaluationList();
            // A null Response becomes an empty list, so the client always receives a JSON array.
            var data = result.Response ?? new List<EvaluationModel>();


            return Json(data, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
