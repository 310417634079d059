/*
 * Serves the customer screens of the general ledger area by passing each request to the injected
 * API service and turning its wrapped response into a view, a partial view or JSON. Most service
 * results are checked through IsSucceded, and a failure is passed to ResponseFailedMessage with
 * the service's message and status code; the group list in Index and the next-serial lookup are
 * not checked this way. The grid read converts the Kendo request into the service's paging request
 * and converts the paged result back into a grid result. Saving is a GET that prepares the form
 * and a POST that marks the record as a customer and chooses edit or add by whether PersonCode is
 * set.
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
    public class CustomerController : BaseController
    {
        /// <summary>
        /// Set once by the constructor and shared by every action; all customer reads and writes go
        /// through it.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiGenerlLedgerService;

        public CustomerController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiGenerlLedgerService = apiGenerlLedgerService;
        }

        /// <summary>
        /// Fills ViewBag.CustomerGroups for the list view. IsSucceded is not checked here, so a
        /// call that returns a null Response gives the view an empty list instead of an error.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23156 })]
        public async Task<ActionResult> Index()
        {
            WebApiResponse<IList<PersonGroupModel>> personsGroupsResult = await _apiGenerlLedgerService.GetCustomerGroup();
            ViewBag.CustomerGroups = personsGroupsResult.Response ?? new List<PersonGroupModel>();
            return View();
        }

        /// <summary>
        /// Grid data source: the Kendo grid request is placed in searchModel as its PagingRequest,
        /// so the service gets the search fields and the page in one object. The paged result is
        /// then mapped back to the grid's format. AllowGet is required because MVC refuses to
        /// return JSON to a GET request without it.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23156 })]
        public async Task<ActionResult> Customer_Read([DataSourceRequest] DataSourceRequest request, PersonSearch searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var resultObj = await _apiGenerlLedgerService.GetCustomerPaged(searchModel);
            if (!resultObj.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);

            return Json(ConvertPagingResultToDataSourceResult(resultObj.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Prepares the form: with an id the stored customer is loaded for editing, and without one
        /// a blank customer is started.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23157, 23158 })]
        public async Task<ActionResult> Save(int? id)
        {
            PersonModel obj;
            if (id.HasValue)
            {
                var resultObj = await _apiGenerlLedgerService.GetCustomer(id);
                if (!resultObj.IsSucceded)
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);

                obj = resultObj.Response;
            }
            else
            {
                obj = new PersonModel();
                // A new customer gets its serial from the service before it is first saved and
                // starts out active; the serial response is used as returned.
                var newCode = await _apiGenerlLedgerService.GetNextCustomerSerialNo();
                obj.PersonSerial = newCode.Response;
                obj.IsActive = true;
            }

            // An AJAX call gets only the partial form for use inside an already loaded page; a
            // normal request gets the full view.
            if (Request.IsAjaxRequest())
                return PartialView(obj);
            else
                return View(obj);
        }

        /// <summary>
        /// Model-state errors are returned as JSON before any service call. A non-null PersonCode
        /// means an existing record and goes to EditCustomer; a null one goes to AddCustomer. Both
        /// branches either reply with SaveSuccess or pass on the service's failure.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23157, 23158, 23160 })]
        public async Task<ActionResult> Save(PersonModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });
            try
            {
                model.RowType = 2; // CUSTOMER
                if (model.PersonCode != null)
                {
                    // Every contact row sent with the edit is given this customer's code first. A
                    // null PersonContactData throws here and ends in the catch below.
                    model.PersonContactData.ForEach(x => x.PersonCode = (int)model.PersonCode);
                    var result = await _apiGenerlLedgerService.EditCustomer(model, model.PersonCode);
                    if (!result.IsSucceded)
                        return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    var result = await _apiGenerlLedgerService.AddCustomer(model);
                    if (!result.IsSucceded)
                        return ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);

                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
                }
            }
            catch (Exception exc)
            {
                // Exceptions, including any thrown inside the service calls, are logged with their
                // full text and fall through to the general-error JSON below rather than reaching
                // the client.
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Save Customer Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Removes one customer by id. A service failure reaches the client with its status code; a
        /// thrown exception is logged and answered with GeneralError.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23159 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var resultObj = await _apiGenerlLedgerService.RemoveCustomer(id);
                if (!resultObj.IsSucceded)
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception exc)
            {
                LogInterface.WriteLog(exc.ToString(), LogInterface.LogCategory.Error, "Delete Customer Error", false);
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Returns every customer the service gives, unpaged, as JSON.
        /// </summary>
        public async Task<ActionResult> GetCustomer()
        {
            var resultObj = await _apiGenerlLedgerService.GetCustomer();
            if (!resultObj.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);
            return Json(resultObj.Response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Builds a list from the customers where Name is the serial plus the name and Arabic_Name
        /// is the code plus the Arabic name. For PersonSerial "0005", PersonCode 12 and Name "Main
        /// Store", the entry has Name "0005 - Main Store" and an Arabic_Name starting "12 - ".
        /// Apart from PersonCode, every other field keeps its default.
        /// </summary>
        public async Task<ActionResult> GetSupplierWithSerial()
        {
            var resultObj = await _apiGenerlLedgerService.GetCustomer();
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
        /// Passes a fixed category code of 1 to the accounts-chart lookup and returns the result as
        /// JSON.
        /// </summary>
        public async Task<ActionResult> GetAccountsChartNotMainByCategoryCode()
        {
            var resultObj = await _apiGenerlLedgerService.GetAccountsChartNotMainByCategoryCode(1);
            if (!resultObj.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);
            return Json(resultObj.Response, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Uses GetCustomersList, a separate service call from GetCustomer, and returns its
        /// response unchanged.
        /// </summary>
        public async Task<ActionResult> GetListCustomers()
        {
            var resultObj = await _apiGenerlLedgerService.GetCustomersList();
            if (!resultObj.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(resultObj.Message, resultObj.StatusCode);

            return Json(resultObj.Response, JsonRequestBehavior.AllowGet);
        }

    }
}
