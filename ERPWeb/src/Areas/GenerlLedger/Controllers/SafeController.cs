/*
 * Serves the general ledger safe screens through MVC actions that pass each request to the
 * injected general ledger API service and turn its response into views or JSON. Lookups, paging
 * and saves are forwarded as-is. Every action that checks the response sends failures through
 * ResponseFailedMessage with the service's message and status code. Save, Delete,
 * DownloadTemplateFile and ImportFromFile catch exceptions, log them, and fall back to a JSON
 * general-error reply. The import reads a file the user uploaded earlier into a per-user temp
 * folder and forwards its bytes to the API.
 */
using Kendo.Mvc.UI;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using SharedKernel;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using static BLL.Base.LogInterface;
using System.IO;
using BLL.Common;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    #region Safe

    public class SafeController : BaseController
    {
        /// <summary>
        /// Single service through which every action reads or changes safe data; the controller
        /// itself holds no other state.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiService;

        public SafeController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }


        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] {
            23039
        })]
        public ActionResult Index()
        {
            // The currency list is loaded here, before the view renders, so the page reads it from
            // ViewBag rather than fetching it separately.
            CurrencyRepository currencyRepository = new CurrencyRepository(ConnectionString, CurrentLanguage);
            ViewBag.Currencies = currencyRepository.GetCurrencies();
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23039 })]
        public async Task<ActionResult> Safe_Read([DataSourceRequest] DataSourceRequest request, SafeSearchModel search)
        {
            // The Kendo grid's paging, sorting and filter request is converted into the API's
            // paging form, and the paged result is converted back so the grid can bind it
            // directly.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var responseResult = await _apiService.GetSafe_Read(search);
            if (!responseResult.IsSucceded)
                return ResponseFailedMessage<GenerlLedgerCommonRes>(responseResult.Message, responseResult.StatusCode);

            return Json(this.ConvertPagingResultToDataSourceResult(responseResult.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23040, 23041 })]
        public async Task<ActionResult> Save(int? id)
        {
            SafeModel model;

            // A null id means a new record, so an empty SafeModel is shown; otherwise the existing
            // safe is fetched and a failed fetch stops before any view is rendered.
            if (id != null)
            {
                var responseResult = await _apiService.GetSafe(id);
                if (!responseResult.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(responseResult.Message, responseResult.StatusCode);
                }
                model = responseResult.Response;
            }
            else
            {
                model = new SafeModel();
            }

            // Ajax callers get only the partial markup, for example to load it into a window,
            // while ordinary navigation gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23040, 23041, 23043 })]
        public async Task<ActionResult> Save(SafeModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // A non-null SafeCode decides edit versus add, so a model posted with a code
                // updates that safe and one without a code creates a new one.
                if (model.SafeCode != null)
                {
                    var responseEdit = await _apiService.EditSafe(model, model.SafeCode);
                    return responseEdit.IsSucceded
                        ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<GenerlLedgerCommonRes>(responseEdit.Message, responseEdit.StatusCode);
                }

                var responseAdd = await _apiService.AddSafe(model);

                return responseAdd.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<GenerlLedgerCommonRes>(responseAdd.Message, responseAdd.StatusCode);

            }
            catch (Exception ex)
            {
                // After logging, execution falls through to the general-error JSON below, so the
                // caller still gets a success=false reply.
                WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Safe Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23042 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var responseResult = await _apiService.RemoveSafe(id);
                return responseResult.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<GenerlLedgerCommonRes>(responseResult.Message, responseResult.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Safe Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23040 })]
        public async Task<ActionResult> DownloadTemplateFile()
        {
            try
            {

                var fileResponseResult = await _apiService.DownloadSafeTemplateFile();
                if (!fileResponseResult.IsSucceded)
                {
                    return Json(new { success = false, fileResponseResult.Message }, JsonRequestBehavior.AllowGet);
                }
                var fileInfo = fileResponseResult.Response;
                // The file name is forced to "safes" before FileFullName is read, so the saved
                // template gets that name whatever name the API returned.
                fileInfo.FileName = "safes";

                string returnFilePath = "~/Template/GenerlLedger/" + fileInfo.FileFullName;

                // The bytes are written under the site's Template folder, and the redirect then
                // lets the browser download that static file; a later download replaces the file
                // with the same name.
                System.IO.File.WriteAllBytes(Path.Combine(Server.MapPath(returnFilePath)), fileInfo.FileContent);

                return fileResponseResult.IsSucceded ? Redirect(returnFilePath) : ResponseFailedMessage<GenerlLedgerCommonRes>(fileResponseResult.Message, fileResponseResult.StatusCode);

            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Error, "Download Template File Safe Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23040, 23043 })]
        public async Task<ActionResult> ImportFromFile(string fileName)
        {
            try
            {
                // Each user has their own subfolder under the selected branch's temp archive
                // folder, and the upload window is expected to have placed the file there under
                // fileName.
                var userFolder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                var filePath = Path.Combine(userFolder, fileName);

                // fileName comes from the request, so the combined path is checked before reading;
                // a name such as "..\\other\\x.xlsx" resolves outside the user folder and is
                // refused.
                if (!IsInsideFolder(userFolder, filePath))
                {
                    return Json(new { success = false, message = ValidationMessageRes.GeneralError });
                }

                PostedFileDataModel postedFileModel = new PostedFileDataModel()
                {
                    FileExtension = ".xlsx",
                    FileContent = System.IO.File.ReadAllBytes(filePath)
                };

                var responseResult = await _apiService.ImportSafeFromFile(postedFileModel);
                return responseResult.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<GenerlLedgerCommonRes>(responseResult.Message, responseResult.StatusCode);

            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Error, "Import From File Safe Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // Both paths go through GetFullPath so that ".." segments are resolved before
            // comparing.
            var basePath = Path.GetFullPath(folder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;

            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        public ActionResult ImportFromUploadFile()
        {
            // The shared upload partial takes its settings as a plain string array in this order;
            // the last entry is 23043, the same privilege ID listed on ImportFromFile.
            var Model = new string[] { "safe", "UploadFileWindow", "gridSafe", $"{23043}" };

            return PartialView(Model);
        }

        public async Task<ActionResult> GetSafe()
        {
            var responseResult = await _apiService.GetSafeList();
            if (!responseResult.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(responseResult.Message, responseResult.StatusCode);
            }

            return Json(responseResult.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetSafebyId(int? safeCode)
        {
            // The response's IsSucceded is not checked here, so the Response value is serialized
            // as returned, whatever the call's outcome.
            var responseResult = await _apiService.GetSafe(safeCode);
            var model = responseResult.Response;

            return Json(model, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetSafeBalance(int safeCode)
        {
            // As with GetSafebyId, the Response is returned as JSON without checking IsSucceded.
            var responseResult = await _apiService.GetSafeBalance(safeCode);
            var model = responseResult.Response;

            return Json(model, JsonRequestBehavior.AllowGet);
        }
    }
    #endregion
}
