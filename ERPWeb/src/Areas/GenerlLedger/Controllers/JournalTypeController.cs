/*
 * Serves the journal type screens: a paged grid, the add/edit form and its save, delete, a JSON
 * list, and Excel template download and import, all through the injected general ledger API
 * service. Write actions reply with JSON carrying a Result flag and a message. API failures go
 * through ResponseFailedMessage, and thrown exceptions are logged, then answered with a general
 * error. Import expects the file to be present already in the current user's temp archive folder:
 * ImportFromFile reads it by name and sends its bytes to the API, while ImportFromUploadFile
 * renders the partial view with the upload window's settings.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using ERPWeb.WebModels;
using BLL.Base;
using SharedKernel;
using System.IO;
using Models.Base;
using Models.ERP.GL;
using System.Collections.Generic;
using Models.ERP.Resources.GL;
using Models.AdminComm;
using DALTATOWeb.Helper;
using Resources = Models.Base.Resources;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class JournalTypeController : BaseController
    {
        readonly IApiGenerlLedgerService _apiService;

        public JournalTypeController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.JournalTypes })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Converts the Kendo grid request into the API's paging request, then turns the paged
        /// result back into a DataSourceResult for the grid.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.JournalTypes })]
        public async Task<ActionResult> JournalType_Read([DataSourceRequest] DataSourceRequest request, global::Models.Base.QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiService.GetJournalType_Read(search);

            // When the API returns no page, a bare empty list is sent instead of a
            // DataSourceResult.
            if (result.Response == null)
            {
                return Json(new List<JournalTypeModel> { }, JsonRequestBehavior.AllowGet);
            }

            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Deletes by id. API failures keep their message and status code; exceptions are logged
        /// and fall through to the general error reply.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.DeleteJournalTypes })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiService.RemoveJournalType(id);

                return response.IsSucceded ?
                    Json(new { Result = true, Message = Resources.ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.E, "Delete JournalType Error", false);
            }

            return Json(new { Result = false, Message = Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns every journal type the API lists, unpaged, or the API's failure reply.
        /// </summary>
        public async Task<ActionResult> GetJournalType()
        {
            var response = await _apiService.GetJournalTypeList();

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// With id, loads the existing journal type; without id, starts a blank model numbered with
        /// the API's next serial number. AJAX callers get a partial view and other callers get the
        /// full page.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.AddJournalTypes, (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.EditJournalTypes })]
        public async Task<ActionResult> Save(int? id)
        {
            JournalTypeModel model;

            if (id != null)
            {
                var response = await _apiService.GetJournalType(id);

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }

                model = response.Response;
            }
            else
            {
                model = new JournalTypeModel();
                var response = await _apiService.GetJournalTypeNextSerialNo();
                model.SerialNo = response.Response;
            }

            return Request.IsAjaxRequest() ? PartialView(model) : (ActionResult)View(model);
        }

        /// <summary>
        /// A null JournalTypeCode means add; otherwise the journal type with that code is edited.
        /// Model validation errors return before any API call is made.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.AddJournalTypes, (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.EditJournalTypes, (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.SaveJournalTypes })]
        public async Task<ActionResult> Save(JournalTypeModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Result = false, Message = GetModelError() });
            }

            try
            {
                if (model.JournalTypeCode != null)
                {
                    var response = await _apiService.EditJournalType(model, model.JournalTypeCode);
                    return response.IsSucceded ?
                        Json(new { Result = true, Message = Resources.ValidationMessageRes.SaveSuccess }) :
                        ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiService.AddJournalType(model);
                    return response.IsSucceded ?
                      Json(new { Result = true, Message = Resources.ValidationMessageRes.SaveSuccess }) :
                      ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.E, "Save JournalType Error", false);
            }

            return Json(new { Result = false, Message = Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Gets the template from the API, writes it under ~/Template/GenerlLedger/ on the web
        /// server, then redirects the browser to that file so it is served as a static download.
        /// FileName is set to JournalTypes before FileFullName is read to build the path.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.AddJournalTypes })]
        public async Task<ActionResult> DownloadTemplateFile()
        {

            try
            {
                var response = await _apiService.DownloadJournalTypeTemplateFile();
                if (!response.IsSucceded)
                {
                    return Json(new { Result = false, response.Message }, JsonRequestBehavior.AllowGet);
                }

                var file = response.Response;
                file.FileName = "JournalTypes";

                var path = $"~/Template/GenerlLedger/{file.FileFullName}";
                // WriteAllBytes replaces any existing file with the same name, so each call
                // rewrites the template on disk.
                System.IO.File.WriteAllBytes(Path.Combine(Server.MapPath(path)), file.FileContent);
                return response.IsSucceded ?
                    Redirect(path) :
                    ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.E, "Download Template File JournalType Error", false);
            }

            return Json(new { Result = false, Message = Resources.ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Reads the named file from the current user's temp archive folder and sends its bytes to
        /// the API as an .xlsx import.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.AddJournalTypes, (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.SaveJournalTypes })]
        public async Task<ActionResult> ImportFromFile(string fileName)
        {

            try
            {
                var folder = Path.GetFullPath(Server.MapPath(Helper.CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName));
                var path = Path.GetFullPath(Path.Combine(folder, fileName));
                var folderPrefix = folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (!path.StartsWith(folderPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    return Json(new { Result = false, Message = Resources.ValidationMessageRes.GeneralError });
                }

                // The extension is fixed to .xlsx whatever the file's actual name is.
                var model = new PostedFileDataModel()
                {
                    FileExtension = ".xlsx",
                    FileContent = System.IO.File.ReadAllBytes(path)
                };

                var response = await _apiService.ImportJournalTypeFromFile(model);

                return response.IsSucceded ?
                   Json(new { Result = true, Message = Resources.ValidationMessageRes.SaveSuccess }) :
                   ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.E, "Import From File JournalType Error", false);
            }

            return Json(new { Result = false, Message = Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Hands the partial view four strings: three names, then the SaveJournalTypes privilege id
        /// formatted as text.
        /// </summary>
        public ActionResult ImportFromUploadFile()
        {
            return PartialView(new string[] {
                "JournalType",
                "UploadFileWindow",
                "gridJournalTypes",
                $"{(int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.SaveJournalTypes}"
            });
        }
    }
}
