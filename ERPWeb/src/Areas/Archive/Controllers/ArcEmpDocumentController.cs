/*
 * Serves an employee document archive screen: a paged grid, single-document add and edit, delete,
 * file viewing and download, and a bulk upload flow. Grid reads and single saves pass straight to
 * IApiArchiveService and turn its responses into Kendo or JSON results. Bulk upload works in three
 * steps: files land in a per-user temporary folder, AddUploadedFileToGrid lists them in a
 * dictionary kept in TempData, and SaveImportEmployeefile sends the edited list to the API. The
 * upload, remove, edit and clear actions all share that TempData dictionary and the same folder
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using BLL.Common;
using BLL.Base;
using Models.Archive;
using Models.Archive.Resources;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.Archive.Controllers
{
    public class ArcEmpDocumentController : BaseController
    {
        private readonly IApiArchiveService _apiArchiveService;
        /// <summary>
        /// Upload rows kept across requests, keyed by a running integer from 1. Peek leaves the
        /// entry in TempData for the next request. When nothing is stored, the getter returns a
        /// fresh empty dictionary that is not saved until the setter runs.
        /// </summary>
        private Dictionary<int, EmpDocumentModel> EmpDocumentList
        {
            get { return (Dictionary<int, EmpDocumentModel>)TempData.Peek("EmpDocumentList") ?? new Dictionary<int, EmpDocumentModel>(); }
            set { TempData["EmpDocumentList"] = value; }
        }
        public ArcEmpDocumentController(IApiArchiveService apiArchiveService)
        {
            _apiArchiveService = apiArchiveService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9025 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// The search object arrives with the Srch-prefixed filter fields from the grid. They are
        /// copied into the fields the API reads, together with the paging taken from the Kendo
        /// request. Documents not available to employees are included only when privilege 9031
        /// passes. A null API response is treated as an empty page.
        /// </summary>
        public async Task<ActionResult> EmployeeDocument_Read([DataSourceRequest] DataSourceRequest request,
          ArcEmpDocumentSearch search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            search.ShowDocumentNotAvailable = CommonHelper.CheckAuthorization(9031);
            search.EmployeeCode = search.SrchEmployeeId;
            search.DocumentTypeCode = search.SrchDocumentTypeCode;
            var result = await _apiArchiveService.GetEmpDocument(search);
            var list = result.Response ?? new PagingResult<ArcEmpDocumentGridModel>();
            return Json(ToDataSourceResultPaging(list, request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The API has already returned a single page, so Kendo must only shape it and not page it
        /// again. Page is forced to 1 for that reason: with page 3 and size 10, Kendo would
        /// otherwise skip 20 of the 10 returned rows and show nothing. Total is then set to the
        /// server count so the pager still covers every record.
        /// </summary>
        public DataSourceResult ToDataSourceResultPaging(PagingResult<ArcEmpDocumentGridModel> pagingResult, DataSourceRequest request)
        {
            if (pagingResult.Items == null)
            {
                return new DataSourceResult();
            }

            var queryableData = pagingResult.Items.ToList();
            request.Page = 1;
            var result = queryableData.ToDataSourceResult(request);
            result.Total = pagingResult.Count;
            return result;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9026, 9027 })]
        public async Task<ActionResult> Save(int? id, int? srchEmployeeId)
        {
            EmpDocumentModel model;
            if (id.HasValue)
            {
                var resp = await _apiArchiveService.GetArcEmpDocument(id);
                if (!resp.IsSucceded)
                {
                    return Json(new { success = false, resp.Message }, JsonRequestBehavior.AllowGet);
                }
                model = resp.Response;
                if (resp.Response.DocumentCode != null)
                    model.StrdocumentCode = HttpUtility.UrlEncode(EncryptionManager.EncryptUrl(resp.Response.DocumentCode.ToString()));
            }
            else
            {
                model = new EmpDocumentModel();
                if (srchEmployeeId != null)
                    model.EmployeeCode = srchEmployeeId.GetValueOrDefault();
            }
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9029 })]
        public async Task<ActionResult> Save(EmpDocumentModel model)
        {
            // Invalid input is answered with the model errors as JSON, before any API call is
            // made.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                // A non-null DocumentCode marks an existing record, so it is edited. Otherwise a
                // new one is added.
                if (model.DocumentCode != null)
                {
                    var resp = await _apiArchiveService.EditArcEmpDocument(model, model.DocumentCode);
                    return resp.IsSucceded
                        ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : Json(new { success = false, message = resp.Message });
                }
                else
                {
                    var resp = await _apiArchiveService.AddArcEmpDocument(model);
                    return resp.IsSucceded
                        ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                        : Json(new { success = false, message = resp.Message });
                }
            }
            catch (Exception exp)
            {
                // Exceptions are logged and then fall through to the general error reply after the
                // try block.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Save Employee Document  Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Prepares the bulk upload form for the signed-in user. The document type list comes from
        /// the API, falling back to an empty list when the response has none.
        /// </summary>
        public async Task<ActionResult> SaveImportEmployeefile()
        {
            EmpDocumentModel model = new EmpDocumentModel();
            model.EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            WebApiResponse<IList<EmpDocumentTypeModel>> responseDocType = await _apiArchiveService.GetArcEmpDocumentType();
            ViewBag.EmpDocumentType = responseDocType.Response ?? new List<EmpDocumentTypeModel>();
            return View(model);
        }

        [HttpPost]
        public async Task<ActionResult> SaveImportEmployeefile(EmpDocumentModel model)
        {
            // The bulk form posts one type per row as a string, so the form-level DocumentTypeCode
            // error is dropped.
            ModelState.Remove("DocumentTypeCode");
            try
            {
                // The whole batch is refused if any row still has type "0" or no type at all.
                if (model.EmpDocumentModelList.Any(p => p.DocumentTypeCodeString == "0") || model.EmpDocumentModelList.Any(p => p.DocumentTypeCodeString == null))
                {
                    return Json(new { success = false, message = EmpDocumentRes.DocumentTypeCodeRequired });
                }
                var list = model.EmpDocumentModelList;
                foreach (var item in list)
                {
                    item.EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
                    // A non-numeric type string throws here, and the catch below turns that into
                    // the general error reply.
                    item.DocumentTypeCode = Convert.ToInt32(item.DocumentTypeCodeString);
                }

                // The upload list is reset before the API call, so it is cleared whether or not
                // the add succeeds.
                EmpDocumentList = new Dictionary<int, EmpDocumentModel>();

                var resp = await _apiArchiveService.AddArcEmpDocumentList(list);
                return resp.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                    : Json(new { success = false, message = resp.Message });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Save Employee Document  Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9025 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var resp = await _apiArchiveService.RemoveArcEmpDocument(id);
                return resp.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                    : Json(new { success = false, message = resp.Message });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error,
                    "Delete Employee Document  Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Opens a stored file in the browser. The encrypted code made by Save is decrypted, and a
        /// missing or zero code is sent to the API as null. The reply is an inline
        /// content-disposition, with the MIME type derived from the file's extension. Any exception
        /// is logged and yields empty content.
        /// </summary>
        public async Task<ActionResult> ShowArchiveFile(string strdocumentCode)
        {
            try
            {
                int? documentCode = 0;
                if (!string.IsNullOrEmpty(strdocumentCode))
                {
                    documentCode = GetDecryptedParam(strdocumentCode);
                }

                documentCode = documentCode == 0 ? null : documentCode;
                var resp = await _apiArchiveService.GetArcEmpDocument(documentCode);
                if (!resp.IsSucceded)
                {
                    return Json(new { success = false, resp.Message }, JsonRequestBehavior.AllowGet);
                }
                var fileName = resp.Response.FileDescription + resp.Response.FileExtension;
                Response.AppendHeader("content-disposition", "inline; filename=" + fileName);
                return new FileContentResult(resp.Response.Content, MimeMapping.GetMimeMapping(fileName));
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error,
                    "Show  File Error");
            }

            return Content(string.Empty);
        }

        /// <summary>
        /// Returns the file as a named download. It is refused unless the file belongs to the
        /// signed-in employee or privilege 9025 passes. An API failure without a message falls back
        /// to FailedShowingFile.
        /// </summary>
        public async Task<ActionResult> SaveFile(int documentCode)
        {
            try
            {
                var resp = await _apiArchiveService.GetArcEmpDocument(documentCode);
                if (!resp.IsSucceded)
                {
                    return Json(new { success = false, message = string.IsNullOrEmpty(resp.Message) ? EmpDocumentRes.FailedShowingFile : resp.Message }, JsonRequestBehavior.AllowGet);
                }
                if (resp.Response.EmployeeCode != CurrentUser.EmployeeCode && !CheckAuthorization(9025))
                {
                    return Json(new { success = false, message = EmpDocumentRes.FailedShowingFile }, JsonRequestBehavior.AllowGet);
                }
                var fileName = resp.Response.FileDescription + resp.Response.FileExtension;
                byte[] fileContent = resp.Response.Content;
                var mimeType = MimeMapping.GetMimeMapping(fileName);
                return File(fileContent, mimeType, fileName);
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error,
                    "Show  File Error");
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// Scans the user's temporary upload folder and adds each file not yet listed by name,
        /// giving it the chosen document type. Each new key is one more than the current maximum:
        /// with keys {1, 2, 5}, the next file gets 6. The dictionary is written back to TempData at
        /// the end.
        /// </summary>
        public ActionResult AddUploadedFileToGrid(int employeeDocumentType)
        {
            var absolutePath = Server.MapPath($"{CommonHelper.SelectedBranch.TempArchiveFolder}ArcUploadEmpFils/{CurrentUserFolderName}");
            if (Directory.Exists(absolutePath))
            {
                var dir = new DirectoryInfo(absolutePath);
                var files = dir.GetFiles();
                var list = EmpDocumentList;
                foreach (var file in files)
                {
                    if (!EmpDocumentList.Where(p => p.Value.FileName == file.Name).Any())
                    {
                        list.Add(list.Count == 0 ? 1 : list.Keys.Max() + 1,
                            new EmpDocumentModel
                            {
                                FileName = file.Name,
                                DocumentTypeCode = employeeDocumentType,
                                DocumentTypeCodeString = Convert.ToString(employeeDocumentType)
                            });
                    }
                }
                EmpDocumentList = list;
            }
            return Json(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Feeds the upload grid from the TempData rows, and Kendo does the paging and sorting in
        /// memory.
        /// </summary>
        public ActionResult UploadedFiles_Read([DataSourceRequest] DataSourceRequest request)
        {
            var people = EmpDocumentList.Select(p => p.Value);
            var dataSource = people.ToDataSourceResult(request);

            return Json(dataSource, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public JsonResult RemoveUploadedFile(string id)
        {
            try
            {
                var folderPath = Path.GetFullPath(Server.MapPath($"{CommonHelper.SelectedBranch.TempArchiveFolder}ArcUploadEmpFils/{CurrentUserFolderName}"));
                var filepath = Path.GetFullPath(Path.Combine(folderPath, id));
                var folderPrefix = folderPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (!filepath.StartsWith(folderPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    return Json(new { success = false, message = ValidationMessageRes.DeleteFailed }, JsonRequestBehavior.AllowGet);
                }
                System.IO.File.Delete(filepath);

                // If no row has this file name, FirstOrDefault gives key 0. Keys start at 1, so
                // ContainsKey then fails and nothing is removed. The change is made on the
                // dictionary returned by the getter, with no setter call after it.
                var itemToRemove = EmpDocumentList.Where(p => p.Value.FileName == id).ToList().Select(p => p.Key).FirstOrDefault();
                if (EmpDocumentList.ContainsKey(itemToRemove))
                {
                    EmpDocumentList.Remove(itemToRemove);
                }
                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }, JsonRequestBehavior.AllowGet);
            }
            catch
            {
                return Json(new { success = false, message = ValidationMessageRes.DeleteFailed }, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Updates the description and type of the upload row matched by file name. The numeric
        /// type and its string copy are kept equal, since SaveImportEmployeefile validates and
        /// parses the string.
        /// </summary>
        public JsonResult EditUploadedFileDescriptionAndType(string fileName, string fileDescription, int documentTypeCode)
        {
            var item = EmpDocumentList.Where(p => p.Value.FileName == fileName).ToList().FirstOrDefault();
            item.Value.FileDescription = fileDescription;
            item.Value.DocumentTypeCode = documentTypeCode;
            item.Value.DocumentTypeCodeString = Convert.ToString(documentTypeCode);
            return Json(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Discards a bulk upload: the user's temporary folder is deleted recursively, and the
        /// stored list is set to null, so the getter then returns an empty dictionary.
        /// </summary>
        public JsonResult ClearEmployeeUploadedFileDetail()
        {
            var strPath = Path.Combine(Server.MapPath($"{CommonHelper.SelectedBranch.TempArchiveFolder}ArcUploadEmpFils/{CurrentUserFolderName}"));
            if (Directory.Exists(strPath))
            {
                Directory.Delete(strPath, true);
            }

            EmpDocumentList = null;
            return Json(true, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 1270 })]
        public async Task<ActionResult> ArcEmpDocumentTypes()
        {
            if (!CheckAuthorization(1270))
            {
                return View(UnAuthorized);
            }

            var respDocumentType = await _apiArchiveService.GetArcEmpDocumentType();
            var hideDocuments = CommonHelper.CheckAuthorization(9031);
            IList<EmpDocumentTypeModel> documentTypes = respDocumentType.Response;
            if (!hideDocuments)
                documentTypes = respDocumentType.Response.Where(x => x.IsAvailableToEmployee).ToList();
            return PartialView("_ArcEmpDocumentTypes", documentTypes);
        }

        /// <summary>
        /// Lists the signed-in employee's documents of type id. The privilege 9031 result goes to
        /// the API as a flag, and a null response becomes an empty list.
        /// </summary>
        public async Task<ActionResult> ArcEmpDocumentsListView(int id)
        {
            if (!CheckAuthorization(1270))
            {
                return View(UnAuthorized);
            }
            var hideDocuments = CommonHelper.CheckAuthorization(9031);

            var resp = await _apiArchiveService.GetArcEmpDocument(CurrentUser.EmployeeCode, id, hideDocuments);
            var documents = resp.Response;
            if (documents == null)
            {
                documents = new List<EmpDocumentModel>();
            }

            return PartialView("_ArcEmpDocumentsListView", documents);
        }

        public ActionResult UsersTermAndConditionContent()
        {
            return PartialView("_UsersTermAndCondition");
        }

        public ActionResult DetailTermAndCondition(int id)
        {
            // Reads the term-and-condition record by id straight from the repository, using the
            // current connection and language.
            var model = new TermAndConditionRepository(ConnectionString, CurrentLanguage).GetById(id);
            return PartialView(model);
        }
    }
}
