/*
 * Serves the approval screen for archived project documents: a paged grid, a form for recording an
 * approval decision, and inline display of stored document files. Grid and form data come from the
 * archive company service, and every action carries a privilege-ID permission attribute. The GET
 * Save loads one document and renders it as a partial view for AJAX calls or a full view
 * otherwise, and the POST Save forwards a decision only when a status has been chosen. ShowFiles
 * reads files from a per-branch folder derived from the document code and refuses any path that
 * resolves outside that folder.
 */
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Archive;
using Models.Base.Resources;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
namespace ERPWeb.Areas.Archive.Controllers
{
    public class ApproveDocumentController : BaseController
    {
        private readonly IApiArchiveCompanyService _apiService;

        public ApproveDocumentController(IApiArchiveCompanyService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9077 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9077 })]
        public async Task<ActionResult> ApproveDocument_Read([DataSourceRequest] DataSourceRequest request, ArchiveCompanyCommonSearchModel search)
        {
            // The Kendo grid's paging, sorting and filter request is converted into the service's
            // paging form and attached to the search model before the call.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var resultAll = await _apiService.GetApproveDocument_Read(search);
            // A null Response is replaced by an empty paging result, so the grid is sent an empty
            // page instead of null.
            var result = resultAll.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<ApproveDocumentGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9078 })]
        public async Task<ActionResult> Save(int id)
        {
            var result = await _apiService.GetApproveDocumentCustomData(id);
            // A failed lookup stops here and passes the service's message and status code back
            // instead of rendering the form.
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage(result.Message, result.StatusCode);
            }
            var model = result.Response;
            model.ProjectDocumentDetail.IsRequestDocumentDetail = true;
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);

        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9078 })]
        public async Task<ActionResult> Save(ApproveDocumentModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // Only a positive ApproveStatus reaches the service; 0 or a negative value means
                // no option was picked and returns the SelectAnotherOption message without saving.
                if (model.ApproveStatus > 0)
                {
                    var result = await _apiService.SaveApproveDocument(model);
                    return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }
                else
                {
                    return Json(new { success = false, message = ValidationMessageRes.SelectAnotherOption });
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the general error reply
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Approve Document Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9077 })]
        public async Task<ActionResult> ShowFiles(int projectDocumentCode, string filePath, string extention, string fileDesc)
        {
            try
            {
                // The folder is the branch folder plus a fixed archive path and the document code
                // padded to seven digits, so code 42 maps to folder 0000042.
                string savedDirectory = Path.Combine(Server.MapPath($"{CommonHelper.SelectedBranch.BranchFolder}/Archive/ArcCorp/ProjectDocument/" + projectDocumentCode.ToString("0000000")));

                // The trailing separator makes the prefix test below match whole folder names;
                // without it, a base of 0000042 would also accept a sibling folder such as
                // 0000042x.
                string baseDirectory = Path.GetFullPath(savedDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // GetFullPath resolves ".." segments, so the test checks where the file really
                // lands; a rooted filePath makes Path.Combine return it unchanged, and it then
                // fails the test.
                string fullFilePath = Path.GetFullPath(Path.Combine(savedDirectory, filePath));
                if (!fullFilePath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
                {
                    // A path outside the document folder gets an empty response, and no file is
                    // read.
                    return await Task.FromResult(Content(string.Empty));
                }

                byte[] FileByteArray = System.IO.File.ReadAllBytes(fullFilePath);
                var fileName = fileDesc + extention;
                // The name is fileDesc followed by extention, and the MIME type is looked up from
                // that same name, so "report" with ".pdf" gives report.pdf served as
                // application/pdf.
                Response.AppendHeader("content-disposition", $"inline; filename={fileName}");
                return await Task.FromResult(File(FileByteArray, MimeMapping.GetMimeMapping(fileName)));

            }
            catch (Exception ex)
            {

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Show  File Error");
            }
            return await Task.FromResult(Content(string.Empty));
        }
    }
}
