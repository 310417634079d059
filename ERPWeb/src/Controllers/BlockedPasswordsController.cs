/*
 * Serves the admin screens for blocked password entries: a page, a grid data endpoint, an edit
 * form, and save and delete actions. All data access goes through the injected workflow API
 * service. Grid reads turn the Kendo paging request into the service's paging request, then turn
 * the paged result back into a Kendo result. Save and Delete reply with JSON carrying Success and
 * Text. Exceptions are logged and answered with a general error message.
 */
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class BlockedPasswordsController : BaseController
    {
        /// <summary>
        /// Set once by the constructor; every read and write below is a call on this service.
        /// </summary>
        private readonly Areas.WorkFlow.IApiWorkFlowService _apiService;
        public BlockedPasswordsController(Areas.WorkFlow.IApiWorkFlowService apiService)
        {
            _apiService = apiService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15698 })]
        public ActionResult Index()
        {
            return View();
        }


        public async Task<ActionResult> BlockedPasswords_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // Replaces any paging already on the search with the grid's page, size and sort before
            // querying.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var searchResult = (await _apiService.GetBlockedPasswordsSearch(search)).Response;
            // AllowGet is needed because MVC's Json refuses GET requests without it.
            return Json(ConvertPagingResultToDataSourceResult(searchResult), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15702 })]
        public async Task<ActionResult> Save(int? id)
        {
            BlockedPasswordsModel md;
            // A null id means a new entry, so Save() returns an empty model and Save(5) loads
            // entry 5.
            if (id != null)
            {
                md = (await _apiService.GetBlockedPasswordsById(id.Value)).Response;
            }
            else
            {
                md = new BlockedPasswordsModel();
            }

            // Ajax callers get only the partial markup, while direct navigation gets the full
            // page.
            if (Request.IsAjaxRequest())
                return PartialView(md);
            else
                return View(md);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15700, 15699 })]
        public async Task<ActionResult> Save(BlockedPasswordsModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { Success = false, Text = GetModelError() });

            try
            {
                if (!ModelState.IsValid)
                    return Json(new { Success = false, Text = GetModelError() });
                WebApiResponse<int> response;
                // A non-null BlockedPasswordCode marks an existing entry to edit, and null means a
                // new one to add.
                if (model.BlockedPasswordCode != null)
                    response = await _apiService.EditBlockedPasswords(model);
                else
                    response = await _apiService.AddBlockedPasswords(model);
                if (response.IsSucceded)
                    return Json(new { Success = true, Text = ValidationMessageRes.SaveSuccess });
                else
                    return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERP, "Save Blocked Password Error", false);
            }
            // Reached only after an exception has been logged above.
            return Json(new { Success = false, Text = ValidationMessageRes.GeneralError });
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15701 })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<int> response = await _apiService.DeleteBlockedPasswords(id);
                if (response.IsSucceded)
                    return Json(new { Success = true, Text = ValidationMessageRes.SaveSuccess });
                else
                    return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERP, "Delete  Blocked Password Error", false);
            }
            // Reached only when DeleteBlockedPasswords threw.
            return Json(new { Success = false, Text = ValidationMessageRes.GeneralError });
        }


    }
}
