/*
 * Runs the letter type screen with the same flow as the letter authority controller: index, grid
 * read, form GET, save POST, delete, and a full-list lookup, all backed by the workflow API
 * service. The form GET stamps creation or modification audit fields with the client date and user
 * code before rendering. The POST treats a set letterTypeCode as an edit and a null one as an add.
 * Each write returns a { success, message } object, using resource messages only when the service
 * message is empty.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class LetterTypesController : BaseController
    {
        /// <summary>
        /// The only data dependency, injected once and never reassigned.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;
        public LetterTypesController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }
        [Audit()]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15262 })]
        // GET: WorkFlow/LetterTypes
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// The service filters by the quick search, and the Kendo request then pages and sorts that
        /// result in memory before it is serialized.
        /// </summary>
        public async Task<ActionResult> letterTypes_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            var letterTypes = (await _apiWfService.GetLetterType_Read(search: search)).Response;
            return Json(letterTypes.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15263, 15264 })]
        public async Task<ActionResult> Save(int? id)
        {
            // This is the form model for create or edit, decided by whether an id is given.
            letterTypeModel letterTypeModel;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            if (id.HasValue)
            {

                // The nullable id is passed straight to the service; this branch runs only when it
                // has a value.
                letterTypeModel = (await _apiWfService.GetLetterType(id: id)).Response;
                letterTypeModel.Audit_ModifiedBy = CurrentUser.UserCode;
                letterTypeModel.Audit_ModificationDate = clientDateTime;
            }
            else
            {
                letterTypeModel = new letterTypeModel();
                letterTypeModel.Audit_CreatedBy = CurrentUser.UserCode;
                letterTypeModel.Audit_CreationDate = clientDateTime;
            }
            // An Ajax request gets the form as a partial view, and any other request gets the full
            // page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(letterTypeModel);
            }
            return View(letterTypeModel);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15266 })]
        [HttpPost]
        public async Task<ActionResult> Save(letterTypeModel letterTypes)
        {
            // An invalid model returns its errors at once and never calls the service.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            try
            {
                bool IsSuccess;
                string message;

                // The nullable code is handed to EditLetterType as-is, with no GetValueOrDefault,
                // since it is known to be non-null here.
                if (letterTypes.letterTypeCode != null) //Edit
                {
                    var response = await _apiWfService.EditLetterType(letterTypes, id: letterTypes.letterTypeCode);
                    IsSuccess = response.IsSucceded;
                    message = response.Message;
                }
                else // Add 
                {
                    var response = await _apiWfService.AddLetterType(letterTypes);
                    IsSuccess = response.IsSucceded;
                    message = response.Message;
                }


                // An empty service message is replaced by SaveSuccess or SaveFailed, depending on
                // the flag; a non-empty one is returned unchanged.
                if (IsSuccess)
                {
                    IsSuccess = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : message;
                }
                else
                {
                    IsSuccess = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message;
                }


                return Json(new { success = IsSuccess, message = message });
            }
            catch (Exception ex)
            {

                // The exception is logged, and execution falls through to the GeneralError JSON
                // after the catch.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save letter Type Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15265 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Any exception from the remove call is caught below and answered with the general
                // error message.
                var response = await _apiWfService.RemoveLetterType(id: id);
                var IsSuccess = response.IsSucceded;
                var message = response.Message;

                if (IsSuccess)
                {
                    IsSuccess = true;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteSuccess : message;
                }
                else
                {
                    IsSuccess = false;
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.DeleteFailed : message;
                }


                return Json(new { success = IsSuccess, message = message });
            }
            catch (Exception ex)
            {

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete letter Types Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns every letter type as JSON, without the grid's paging or filtering.
        /// </summary>
        public async Task<JsonResult> GetletterTypes()
        {
            var letterTypesModel = (await _apiWfService.GetLetterTypes()).Response;

            return Json(letterTypesModel, JsonRequestBehavior.AllowGet);
        }
    }
}
