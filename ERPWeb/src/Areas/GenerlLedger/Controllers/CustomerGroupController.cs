/*
 * Serves the customer group screens of the general ledger area through the injected API service,
 * following the same pattern as the customer screens. It provides a plain list view, a Kendo grid
 * read, a GET that prepares the form, a POST that saves it, a delete and a JSON list. Each service
 * result is checked through IsSucceded, and a failure is passed to ResponseFailedMessage with the
 * service's message and status code. The POST save chooses edit or add by whether PersonGroupCode
 * is set, and exceptions in save and delete are logged and answered with a general error.
 */
using Kendo.Mvc.UI;
using BLL.Base;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using global::Models.Base;
using global::Models.Base.Resources;
using global::Models.ERP.Common;
using global::Models.ERP.GL;
using global::Models.ERP.Resources.GL;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class CustomerGroupController : BaseController
    {
        /// <summary>
        /// Set once by the constructor; every action reads and writes groups only through it.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiGenerlLedgerService;

        public CustomerGroupController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiGenerlLedgerService = apiGenerlLedgerService;
        }

        /// <summary>
        /// Returns the list view without calling the service.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23162 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Places the Kendo grid request in the search model as its PagingRequest, asks for one
        /// page of groups and converts the paged result back to the grid's format. AllowGet lets
        /// the grid read the result with GET.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23162 })]
        public async Task<ActionResult> CustomerGroup_Read([DataSourceRequest] DataSourceRequest request, PersonSearch search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var resultObj = await _apiGenerlLedgerService.GetCustomerGroup_Read(search);
            if (!resultObj.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(resultObj.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// With an id the stored group is loaded for editing; without one an empty group is used.
        /// Unlike a new customer, a new group gets no serial and no default flags here.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23163, 23164 })]
        public async Task<ActionResult> Save(int? id)
        {
            PersonGroupModel obj;
            if (id.HasValue)
            {
                var resultObj = await _apiGenerlLedgerService.GetCustomerGroup(id);
                if (!resultObj.IsSucceded)
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);

                obj = resultObj.Response;
            }
            else
            {
                obj = new PersonGroupModel();
            }

            // AJAX requests get the partial form, and all others get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(obj);
            else
                return View(obj);
        }

        /// <summary>
        /// Model-state errors are returned as JSON before any service call. A set PersonGroupCode
        /// edits that group, passing the code along with the model; a null one adds a new group.
        /// Both branches reply with SaveSuccess or pass on the service's failure.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23163, 23164, 23166 })]
        public async Task<ActionResult> Save(PersonGroupModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });
            try
            {
                // Groups saved here are always written with RowType 2, as customers are; supplier
                // groups use 1.
                model.RowType = 2;
                if (model.PersonGroupCode != null)
                {
                    var result = await _apiGenerlLedgerService.EditCustomerGroup(model, model.PersonGroupCode);
                    if (!result.IsSucceded)
                        return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    var result = await _apiGenerlLedgerService.AddCustomerGroup(model);
                    if (!result.IsSucceded)
                        return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
            }
            catch (Exception exc)
            {
                // Any exception from the service calls is logged with its full text, and the
                // action then falls through to the general-error reply.
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Save Customer Group  Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Deletes one group by id. The service's failure message and status code reach the client,
        /// while exceptions are logged and answered with GeneralError.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23165 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var resultObj = await _apiGenerlLedgerService.RemoveCustomerGroup(id);
                if (!resultObj.IsSucceded)
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });

            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Delete Customer Group  Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns all customer groups from GetCustomerGroups, unpaged, as JSON.
        /// </summary>
        public async Task<ActionResult> GetCustomerGroups()
        {
            var resultObj = await _apiGenerlLedgerService.GetCustomerGroups();
            if (!resultObj.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);

            return Json(resultObj.Response, JsonRequestBehavior.AllowGet);
        }
    }


}
