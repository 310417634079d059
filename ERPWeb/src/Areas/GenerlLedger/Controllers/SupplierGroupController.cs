/*
 * Serves the supplier-group screens: an index page, a paged grid read, a save form that either
 * loads an existing group or starts a blank one, JSON endpoints for add, edit and delete, and an
 * unpaged list of all groups. Every data operation goes to the injected general-ledger service.
 * Each response's IsSucceded flag decides the result: success becomes JSON or a view, and failure
 * is passed to ResponseFailedMessage with the service's message and status code.
 */
using AutoMapper;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.Common;
using Models.ERP.Resources.Common;
using Models.ERP.Resources.GL;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class SupplierGroupController : BaseController
    {
        #region Property
        /// <summary>
        /// Set once in the constructor and used by every action for all reads and writes; the
        /// controller holds no other state between requests.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiGenerlLedgerService;
        #endregion

        public SupplierGroupController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiGenerlLedgerService = apiGenerlLedgerService;
        }

        #region Index Page
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14019 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// func to get and display Supplier Group
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14019 })]
        public async Task<ActionResult> SupplierGroup_Read([DataSourceRequest] DataSourceRequest request, PersonSearch search)
        {
            // The Kendo grid request is converted and attached to the search object, so the
            // service receives the filter fields and the paging together in one argument.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResponse = await _apiGenerlLedgerService.GetSupplierGroup_Read(search);
            if (!apiResponse.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>
                 (apiResponse.Message, apiResponse.StatusCode);
            }

            // The service's paging result is converted back into a Kendo DataSourceResult.
            // AllowGet is needed because MVC otherwise refuses to return JSON to a GET request.
            return Json(ConvertPagingResultToDataSourceResult(apiResponse.Response), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save Page
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14020, 14021 })]
        public async Task<ActionResult> Save(int? id)
        {
            PersonGroupModel model;
            // A null id means a new group, so the form gets an empty PersonGroupModel and no
            // service call is made. A value loads that group, and a failed load returns the error
            // result before any view is rendered.
            if (id != null)
            {
                var apiResponse = await _apiGenerlLedgerService.GetSupplierGroup(id);
                if (!apiResponse.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>
                        (apiResponse.Message, apiResponse.StatusCode);
                }
                model = apiResponse.Response;
            }
            else
            {
                model = new PersonGroupModel();
            }
            // Ajax requests receive only the partial markup, while a direct request gets the full
            // page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14020, 14021, 14023 })]
        public async Task<ActionResult> Save(PersonGroupModel model)
        {
            // Invalid input is rejected before any service call, and the model errors are returned
            // in the JSON message.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // RowType is set to 1 on every save, both add and edit, before the model is sent.
                model.RowType = 1;
                //Edit
                if (model.PersonGroupCode != null)
                {
                    // A non-null PersonGroupCode means the group already exists, so it is edited
                    // under that code. A null code falls through to the add call.
                    var apiResponse = await _apiGenerlLedgerService.EditSupplierGroup(model, model.PersonGroupCode);
                    return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) :
                        ResponseFailedMessage<GenerlLedgerCommonRes>(apiResponse.Message, apiResponse.StatusCode);
                }

                //Add
                var apiResponseAdd = await _apiGenerlLedgerService.AddSupplierGroup(model);
                return apiResponseAdd.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) :
                ResponseFailedMessage<GenerlLedgerCommonRes>(apiResponseAdd.Message, apiResponseAdd.StatusCode);
            }
            catch (Exception e)
            {
                // This is reached only when a service call throws. After logging, control drops to
                // the generic error below. Failures that the service reports are returned above
                // and are not logged.
                BLL.Base.LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Supplier Group Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14022 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id goes straight to the service. Success and failure are answered the same
                // way as in Save, and a thrown exception is logged and turned into the generic
                // error.
                var apiResponse = await _apiGenerlLedgerService.RemoveSupplierGroup(id);
                return apiResponse.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<GenerlLedgerCommonRes>(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception e)
            {
                BLL.Base.LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Supplier Group Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region GetSupplierGroup

        /// <summary>
        /// get all Supplier Group
        /// </summary>
        public async Task<ActionResult> GetSupplierGroups()
        {
            // Returns every supplier group, unpaged and without any search filter, after the same
            // success check as the grid read.
            var apiResponse = await _apiGenerlLedgerService.GetSupplierGroups();
            if (!apiResponse.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>
                (apiResponse.Message, apiResponse.StatusCode);
            }
            return Json(apiResponse.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion

    }

}
