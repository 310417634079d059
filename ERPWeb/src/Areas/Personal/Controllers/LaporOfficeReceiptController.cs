/*
 * Serves the Lapor office receipt screen, whose records are carried by WorkCube models: an index
 * view, a grid read paged by the personal API, a form action for new or existing receipts, and
 * JSON save and delete endpoints. Every call goes through the injected IApiPersonalService, and
 * API failures are shaped by ResponseFailedMessage<CommonRes>. The POST Save picks edit or add
 * from WorkCubeCode, which the form from the GET Save carries back. Exceptions in save or delete
 * are logged and answered with the general error message.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.Personal.PersonalApi;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class LaporOfficeReceiptController : BaseController
    {


        private readonly IApiPersonalService _apiService;

        public LaporOfficeReceiptController(IApiPersonalService apiService)
        {
            _apiService = apiService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4382 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4382 })]
        public async Task<ActionResult> LaporOfficeReceipt_Read([DataSourceRequest] DataSourceRequest request, WorkCubeSearchModel searchModel)
        {
            // The grid's paging request is attached to the search model so the API returns a
            // single page.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiService.LaporOfficeReceipt_Read(searchModel);

            // A null Response becomes an empty PagingResult so the grid still gets a valid, empty
            // result.
            var pagingResult = response.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<WorkCubeGridApiModel>();
            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4384, 4383 })]
        public async Task<ActionResult> Save(int? id)
        {
            if (!id.HasValue)
            {
                // A new receipt starts with both its issue and saved dates set to today's UTC date
                // at midnight.
                var model = new WorkCubeSaveApiModel();
                model.CubeIssueDate = DateTime.UtcNow.Date;
                model.CubeSavedDate = DateTime.UtcNow.Date;
                return PartialView(model);
            }

            // For an existing receipt the record is loaded by its id; a failed load returns the
            // API's message instead of the form.
            var response = await _apiService.GetLaporOfficeReceiptById(id.Value);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            // The loaded record's employee code is also put in ViewBag for the view to use.
            ViewBag.EmployeeCode = response.Response.EmployeeCode;
            return PartialView(response.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4384, 4383 })]
        public async Task<ActionResult> Save(WorkCubeSaveApiModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    // Invalid input is answered with the model errors before any API call.
                    return Json(new { success = false, errorMessage = GetModelError() });
                }

                WebApiResponse<int> response;
                // A WorkCubeCode selects edit, which gets only the model, so the code travels
                // inside it; no code means add.
                if (model.WorkCubeCode.HasValue)
                {
                    response = await _apiService.EditLaporOfficeReceipt(model);
                }
                else
                {
                    response = await _apiService.AddLaporOfficeReceipt(model);
                }

                return response.IsSucceded ? Json(new { success = true, errorMessage = ValidationMessageRes.SaveSuccess })
                    : this.ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions from the service calls are logged here and fall through to the
                // general error reply.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Save Lapor Office Receipt  Error");
            }

            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4385 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Only IsSucceded from the delete call decides the reply.
                var response = await _apiService.DeleteLaporOfficeReceipt(id);
                return response.IsSucceded ? Json(new { success = true, errorMessage = ValidationMessageRes.SaveSuccess })
                    : this.ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Logged exceptions end in the general error reply below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error,
                    "Delete Lapor Office Receipt  Error");
            }

            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }
    }
}
