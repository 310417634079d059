/*
 * Handles log-exception file records through the workflow API and offers a browser view of files
 * on the server's file system. The grid read, detail and edit views load records from the API. The
 * POST Save sends a list of ids to be synchronized, and Delete removes one record. GetFile streams
 * a file from a given path for display, falling back to a not-found image, and OpenFolder lists
 * one directory level as JSON for browsing.
 */
using ERPWeb.Areas.WorkFlow;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;

namespace ERPWeb.Controllers
{
    public class LogExceptionFileController : BaseController
    {
        private readonly IApiWorkFlowService _apiService;
        // GET: LogExceptionFile
        public LogExceptionFileController(IApiWorkFlowService apiService)
        {
            _apiService = apiService;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.LogExceptionFile })]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> LogExceptionFile_Read([DataSourceRequest] DataSourceRequest request, LogExceptionFileSearcModel search)
        {
            // The grid request becomes the API's paging request, and the paged result is converted
            // back for the grid.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiService.GetLogExceptionFileSearch(search)).Response;
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

       

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.FollowLogExceptionFile })]
        public async Task<ActionResult> Save(int? id)
        {

            LogExceptionFileDetailModel model;
            // An id loads the record's detail from the API; without one, a blank model is shown.
            if (id.HasValue)
            {
                model = (await _apiService.GetLogExceptionFileDetailById(id.Value)).Response;
            }
            else
            {
                model = new LogExceptionFileDetailModel();
            }
            if (this.Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }


        /// <summary>
        /// Accepts a list of record ids, and only the response's success flag decides the reply.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.FollowLogExceptionFile, (int)SecurityPrivilegeIDs.LogExceptionFileFreeze })]
        public async Task<ActionResult> Save(List<int> id)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { state = false, message = GetModelError() });
            }
            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { state = false, message = GetModelError() });
                }

                // All the ids are sent to SyncLogExceptionFile in a single call.
                WebApiResponse<int> result = await _apiService.SyncLogExceptionFile(id);
                if (result.IsSucceded)
                {
                    return Json(new { state = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                  // Failures forward the API's message and status code, formatted against
                  // CommonRes.
                  return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged and fall through to the general-error reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Blocked Password Error", false);
            }

            return Json(new { state = false, message = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.LogExceptionFileManualSync })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The record id goes to DeleteLogExceptionFile, and success returns the
                // SaveSuccess message.
                WebApiResponse<int> result = await _apiService.DeleteLogExceptionFile(id);
                if (result.IsSucceded)
                {
                    return Json(new { state = true, message = ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Blocked Password Error", false);
            }

            return Json(new { state = false, message = ValidationMessageRes.GeneralError });
        }
        public async Task<ActionResult> Details(int id)
        {
            // Shows the same detail model as the edit view, as a partial for ajax callers.
            var result = (await _apiService.GetLogExceptionFileDetailById(id)).Response;
            if (this.Request.IsAjaxRequest())
            {
                return PartialView(result);
            }
            else
            {
                return View(result);
            }
        }





        /// <summary>
        /// Get the image file.
        /// </summary>
        /// <param name="path">The path of the image.</param>
        /// <returns>The image file.</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.LogExceptionFile })]
        public ActionResult GetFile(string path)
        {
            try
            {
                // Every failure path returns the placeholder image rather than an error status.
                if (string.IsNullOrEmpty(path))
                    return RedirectToNotFound();

                // Forward slashes become backslashes so URL-style paths resolve as Windows paths;
                // for example, "//srv/logs/a.png" becomes the UNC path "\\srv\logs\a.png". Trim
                // drops surrounding whitespace.
                path = path.Replace("/", @"\").Trim();

                if (!System.IO.File.Exists(path))
                    return RedirectToNotFound();

                // Extracting the file name.
                string fileName = Path.GetFileName(path);
                // Fetching file content to be downloaded.
                var fileBytes = System.IO.File.ReadAllBytes(path);

                // An inline disposition asks the browser to show the file instead of downloading
                // it, and the MIME type comes from the extension, so a.png gives image/png.
                Response.AppendHeader("content-disposition", "inline; filename=" + fileName);
                return new FileContentResult(fileBytes, MimeMapping.GetMimeMapping(fileName));
            }
            catch (Exception)
            {
                // Read errors such as denied access also end in the placeholder.
                return RedirectToNotFound();
            }
        }

        /// <summary>
        /// If file not available it'll redirect to notfound image.
        /// </summary>
        /// <returns></returns>
        private ActionResult RedirectToNotFound()
        {
            // No HTTP redirect is issued: the placeholder PNG bytes are returned directly, or
            // empty content when the placeholder file is missing.
            var iconPath = Server.MapPath(@"~/TemplateResources/Vuexy/assets/img/backgrounds/notfound.png");
            if (System.IO.File.Exists(iconPath))
                return new FileContentResult(System.IO.File.ReadAllBytes(iconPath), "image/png");
            else
                return Content(String.Empty);
        }

        /// <summary>
        /// Gets files and folders within the specified directory (supports network paths and mapped drives).
        /// </summary>
        /// <param name="path">Directory path (e.g., "\\\\server\\share" or "Z:\\share").</param>
        /// <returns>JSON result containing files and subfolders.</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.LogExceptionFile })]
        public ActionResult OpenFolder(string path)
        {
            try
            {
                // An empty path, or a path that is not an existing directory, gets success false
                // with a message rather than an exception.
                if (string.IsNullOrEmpty(path))
                {
                    return Json(new { success = false, message = "Path is empty" }, JsonRequestBehavior.AllowGet);
                }

                if (!Directory.Exists(path))
                {
                    return Json(new { success = false, message = "Folder not found: " + path }, JsonRequestBehavior.AllowGet);
                }

                // Each file entry carries its name, its extension lower-cased without the dot, the
                // full path, the size in bytes and an isImage flag from a fixed extension list.
                // For example, "Shot.PNG" gives extension "png" and isImage true, while a file
                // with no extension gives "" and false.
                var files = Directory.GetFiles(path)
                                     .Select(f => new
                                     {
                                         name = Path.GetFileName(f),
                                         extension = Path.GetExtension(f).TrimStart('.').ToLower(),
                                         path = f,
                                         size = new FileInfo(f).Length,
                                         isImage = new[] { "jpg", "jpeg", "png", "gif", "bmp", "webp", "svg", "ico", "tiff", "tif" }
                                                    .Contains(Path.GetExtension(f).TrimStart('.').ToLower())
                                     })
                                     .ToList();

                // Only the immediate subfolders are listed, each with its last path segment as the
                // name and its full path.
                var dirs = Directory.GetDirectories(path)
                                    .Select(d => new
                                    {
                                        name = Path.GetFileName(d),
                                        path = d
                                    })
                                    .ToList();

                return Json(new { success = true, files, dirs }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // Any exception, such as denied access, is reported in the JSON as success false
                // with the exception message.
                return Json(new { success = false, message = ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }


    }
}
