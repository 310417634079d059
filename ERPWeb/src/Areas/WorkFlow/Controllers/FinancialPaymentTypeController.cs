/*
 * Serves the grid screen and edit form for financial payment type records, passing every read and
 * write to the injected workflow API service. Index returns the page and FinancialPaymentType_Read
 * supplies its rows. The GET Save builds the form model, either a loaded record stamped as
 * modified or a new one stamped as created. The POST Save adds or edits depending on whether the
 * record code is set, and Delete removes a record by id. Both write actions answer with a
 * Success/Message JSON object, and the lookup actions return plain lists as JSON.
 */
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.DALTATOWebClients;
using ERPWeb.Helper;
using Microsoft.AspNet.SignalR;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using System.Threading.Tasks;

using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.BasicData;
using static BLL.Base.LogInterface;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class FinancialPaymentTypeController : BaseController
    {
        /// <summary>
        /// The controller's only dependency; no action touches data except through this service.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;

        /// <summary>
        /// Receives the workflow API service through the constructor; the controller keeps no other
        /// state between requests.
        /// </summary>
        public FinancialPaymentTypeController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }


        /// <summary>
        /// Returns the view without a model, behind the audit filter and a privilege check.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3575 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// This Method will load the Financial Payment Type data in key grid.
        /// </summary>
        public async Task<ActionResult> FinancialPaymentType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            
            // The quick search filter is applied by the service; ToDataSourceResult then applies
            // the grid's paging, sorting and filtering in memory to the list it returns.
            var result = (await _apiWfService.GetFinancialPaymentType_Read(search)).Response;

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3576,
                                                                3577 })]
        public async Task<ActionResult> Save(int? id)
        {
            // Converts the current UTC time to the client's local time, so the creation or
            // modification stamp reflects the user's clock.
            var clientTime = GetClientDateTime(DateTime.UtcNow);
            FinancialPaymentTypeModel FinancialPaymentType;

            // A supplied id means edit: the stored record is fetched and its modification fields
            // are stamped. Without an id, a blank model gets creation fields instead.
            if (id != null)
            {
                FinancialPaymentType = (await _apiWfService.GetFinancialPaymentType(id.Value)).Response;
                FinancialPaymentType.ModifiedBy = CurrentUser.UserCode;
                FinancialPaymentType.ModificationDate = clientTime;
            }
            else
            {
                FinancialPaymentType = new FinancialPaymentTypeModel();
                FinancialPaymentType.CreationDate = clientTime;
                FinancialPaymentType.CreatedBy = CurrentUser.UserCode;
            }

            // AJAX callers get a partial view that can be embedded in an existing page; other
            // requests get the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(FinancialPaymentType);
            }

            return View(FinancialPaymentType);
        }

        // POST: WorkFlow/FinancialPaymentType/Save
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3579 })]
        public async Task<ActionResult> Save(FinancialPaymentTypeModel FinancialPaymentType)
        {
            // TrackId is kept only when RelatedTo equals 2. Any other value clears it before
            // saving, so no track is stored for those records.
            if (FinancialPaymentType.RelatedTo != 2)
            {
                FinancialPaymentType.TrackId = null;
            }

            if (!ModelState.IsValid)
            {
                return Json(new
                {
                    Success = false,
                    Message = GetModelError()
                });
            }
            try
            {
                bool succ = false;
                string msg = "";
                // A non-null FinancialPaymentTypeCode marks an existing record and routes to Edit
                // with that code; a null code routes to Add.
                if (FinancialPaymentType.FinancialPaymentTypeCode != null)
                {
                    var updateFinancialPaymentType = await _apiWfService.EditFinancialPaymentType(FinancialPaymentType, FinancialPaymentType.FinancialPaymentTypeCode.GetValueOrDefault());
                    succ = updateFinancialPaymentType.IsSucceded;
                    msg = updateFinancialPaymentType.Message;
                }
                else
                {

                    var addFinancialPaymentType = await _apiWfService.AddFinancialPaymentType(FinancialPaymentType);
                    succ = addFinancialPaymentType.IsSucceded;
                    msg = addFinancialPaymentType.Message;
                }

                // The service's own message is discarded here. The client always receives either
                // the SaveSuccess or the SaveFailed resource text.
                if (succ == true)
                {
                    succ = true;
                    msg = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    succ = false;
                    msg = ValidationMessageRes.SaveFailed;
                }

                return Json(new { Success = succ, Message = msg });

            }
            catch (Exception error)
            {
                // The full exception text is logged, and control falls through to the general
                // error response below.
                BLL.Base.LogInterface.WriteLog(error.ToString(), LogCategory.Error, "Save Financial Payment Type Error");
            }

            // Reached only when the try block threw.
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        // POST: WorkFlow/FinancialPaymentType/Delete
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3578 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Uses the same pattern as Save: the service result is reduced to a flag plus a
                // fixed DeleteSuccess or DeleteFailed resource message.
                var deleteFinancialPaymentType = await _apiWfService.RemoveFinancialPaymentType(id);
                bool IsSucceded = deleteFinancialPaymentType.IsSucceded;
                string message = deleteFinancialPaymentType.Message;
                if (IsSucceded == true)
                {
                    IsSucceded = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    IsSucceded = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                return Json(new { Success = IsSucceded, Message = message });
            }
            catch (Exception error)
            {
                BLL.Base.LogInterface.WriteLog(error.ToString(), LogCategory.Error, "Delete Financial Payment Type Error"); }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns the complete list without filtering, allowed over GET for client-side lookups.
        /// </summary>
        public async Task<JsonResult> GetFinancialPaymentTypes()
        {
            var data = (await _apiWfService.GetFinancialPaymentTypeLst()).Response;

            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Projects each record into a LookUpModel; a null code becomes 0 through
        /// GetValueOrDefault. If the query string omits haveDifferentTrack, it defaults to true.
        /// </summary>
        public async Task<JsonResult> GetFinancialPaymentTypeThatHaveDifferentTrack(bool haveDifferentTrack = true)
        {
            var data = (await _apiWfService.GetFinancialPaymentTypeThatHaveDifferentTrack(haveDifferentTrack)).Response.Select(s => new LookUpModel() { LookUpCode = s.FinancialPaymentTypeCode.GetValueOrDefault(), Name = s.Name,Arabic_Name =s.Arabic_Name});
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Passes relatedTo to the service unchanged and returns its response as it comes back.
        /// </summary>
        public async Task<JsonResult> GetFinancialPaymentTypeRelated(int relatedTo)
        {
            var data = (await _apiWfService.GetFinancialPaymentTypeRelated(relatedTo)).Response;

            return Json(data, JsonRequestBehavior.AllowGet);
        }
    }
}
