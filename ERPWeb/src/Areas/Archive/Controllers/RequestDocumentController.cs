/*
 * Drives the document request screens: a grid reads paged requests, and the Save pair loads custom
 * data for one request and submits its files. Each action calls IApiArchiveCompanyService and maps
 * a failed WebApiResponse to ResponseFailedMessage.
 */
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Archive;
using Models.Base.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.Archive.Controllers
{
    public class RequestDocumentController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiArchiveCompanyService _apiService;
        public RequestDocumentController(IApiArchiveCompanyService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9080 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9080 })]
        public async Task<ActionResult> RequestDocument_Read([DataSourceRequest] DataSourceRequest request, ArchiveCompanyCommonSearchModel search)
        {
            // Grid paging is copied onto the search model before the call, as in the project
            // document grid.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiService.GetRequestDocument_Read(search)).Response;
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9081 })]
        #region Save
        public async Task<ActionResult> Save(int id)
        {
            // The id selects the request whose custom data fills the form; a failed fetch returns
            // the service message and status instead of a view.
            WebApiResponse<RequestDocumentCustomDataModel> result = await _apiService.GetRequestDocumentCustomData(id);
            if (!result.IsSucceded)
                return ResponseFailedMessage(result.Message, result.StatusCode);

            RequestDocumentCustomDataModel model = result.Response;

            // AJAX requests get the partial view and other requests the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9081 })]
        public async Task<ActionResult> Save(RequestDocumentSaveModel model)
        {
            // Invalid input returns the collected model errors without calling the service.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, error = GetModelError() });
            }
            try
            {
                // One service call saves the model's files; a failed result forwards its message
                // and status, and an exception is logged and answered with the generic error JSON
                // below.
                var result = await _apiService.SaveRequestDocumentFiles(model);
                return result.IsSucceded ? (ActionResult)Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Error, "Save Request Document Files Error");
            }

            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }

        #endregion

    }
}
