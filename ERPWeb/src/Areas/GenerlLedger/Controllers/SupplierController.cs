/*
 * Serves the supplier screens of the general ledger area by passing each request to the injected
 * API service and returning a view, a partial view or JSON built from its wrapped response. It
 * follows the customer controller's flow for reading, the form, saving and deleting, but uses
 * supplier calls, RowType 1 and its own privilege IDs. Failed results go to ResponseFailedMessage
 * with the service's message and status code; exceptions in save and delete are logged and
 * answered with a general error. GetSupplier(int?) backs both the edit form and GetSupplierByCode.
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
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class SupplierController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and shared by every action; all supplier reads and writes go
        /// through it.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiGenerlLedgerService;

        public SupplierController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiGenerlLedgerService = apiGenerlLedgerService;
        }

        /// <summary>
        /// Loads supplier groups into ViewBag.SupplierGroups for the list view. IsSucceded is not
        /// checked, so a null Response becomes an empty list.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14061 })]
        public async Task<ActionResult> Index()
        {
            WebApiResponse<IList<PersonGroupModel>> personsGroupsResult = await _apiGenerlLedgerService.GetSupplierGroup();
            ViewBag.SupplierGroups = personsGroupsResult.Response ?? new List<PersonGroupModel>();
            return View();
        }

        /// <summary>
        /// Places the Kendo grid request in searchModel as its PagingRequest, so the search fields
        /// and the page travel together, then converts the paged result back into the grid's
        /// format. AllowGet lets the grid read the result with GET.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14061 })]
        public async Task<ActionResult> Supplier_Read([DataSourceRequest] DataSourceRequest request, PersonSearch searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var resultObj = await _apiGenerlLedgerService.GetSupplierPaged(searchModel);
            if (!resultObj.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(resultObj.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Prepares the form: an id loads the stored supplier, while no id starts a blank one.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14062, 14063 })]
        public async Task<ActionResult> Save(int? id)
        {
            PersonModel obj;
            if (id.HasValue)
            {
                var resultObj = await _apiGenerlLedgerService.GetSupplier(id);
                if (!resultObj.IsSucceded)
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);

                obj = resultObj.Response;
            }
            else
            {
                obj = new PersonModel();
                // A new supplier receives its next serial from the service before it is first
                // saved and starts out active; the serial response is used as returned.
                var newCode = await _apiGenerlLedgerService.GetNextSupplierSerialNo();
                obj.PersonSerial = newCode.Response;

                obj.IsActive = true;
            }

            // An AJAX call gets only the partial form, and a normal request gets the full view.
            if (Request.IsAjaxRequest())
                return PartialView(obj);
            else
                return View(obj);
        }

        /// <summary>
        /// Model-state errors are returned as JSON before any service call. A non-null PersonCode
        /// sends the record to EditSupplier, and a null one sends it to AddSupplier. Each branch
        /// replies with SaveSuccess or passes on the service's failure.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14062, 14063, 14065 })]
        public async Task<ActionResult> Save(PersonModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });
            try
            {
                model.RowType = 1; // SUPPLIER
                if (model.PersonCode != null)
                {
                    // Every contact row sent with the edit is given this supplier's code. A null
                    // PersonContactData throws here and ends in the catch below.
                    model.PersonContactData.ForEach(x => x.PersonCode = (int)model.PersonCode);
                    var result = await _apiGenerlLedgerService.EditSupplier(model, model.PersonCode);
                    if (!result.IsSucceded)
                        return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
                    
                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    var result = await _apiGenerlLedgerService.AddSupplier(model);
                    if (!result.IsSucceded)
                        return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);

                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
            }
            catch (Exception exc)
            {
                // Exceptions from the service calls are logged in full and fall through to the
                // general-error JSON below.
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Save Supplier Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Removes one supplier by id. A service failure keeps its message and status code; a
        /// thrown exception is logged and answered with GeneralError.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14064 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var resultObj = await _apiGenerlLedgerService.RemoveSupplier(id);
                if (!resultObj.IsSucceded)
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Delete Supplier Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns every supplier the service gives, unpaged, as JSON.
        /// </summary>
        public async Task<ActionResult> GetSupplier()
        {
            var resultObj = await _apiGenerlLedgerService.GetSupplier();
            if (!resultObj.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);
            return Json(resultObj.Response, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Builds a list where Name is the serial plus the name and Arabic_Name is the code plus
        /// the Arabic name. For PersonSerial "0007", PersonCode 30 and Name "North Depot", the
        /// entry has Name "0007 - North Depot" and an Arabic_Name starting "30 - ". Apart from
        /// PersonCode, every other field keeps its default.
        /// </summary>
        public async Task<ActionResult> GetSupplierWithSerial()
        {
            var resultObj = await _apiGenerlLedgerService.GetSupplier();
            if (!resultObj.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);
            var result = resultObj.Response.Select(s => new PersonModel
            {
                PersonCode = s.PersonCode,
                Name = s.PersonSerial + " - " + s.Name,
                Arabic_Name = s.PersonCode + " - " + s.Arabic_Name


            }).ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Fetches one supplier by code with the same call the edit form uses. Response is read
        /// before the IsSucceded check, but it is returned only on success.
        /// </summary>
        public async Task<ActionResult> GetSupplierByCode(int? supplierCode)
        {
            var resultObj = await _apiGenerlLedgerService.GetSupplier(supplierCode);
            var result = resultObj.Response;
            if (!resultObj.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Uses GetSuppliersList, a separate service call from GetSupplier, and returns its
        /// response unchanged.
        /// </summary>
        public async Task<ActionResult> GetListSuppliers()
        {
            var resultObj = await _apiGenerlLedgerService.GetSuppliersList();
            if (!resultObj.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);

            return Json(resultObj.Response, JsonRequestBehavior.AllowGet);
        }

    }
}
