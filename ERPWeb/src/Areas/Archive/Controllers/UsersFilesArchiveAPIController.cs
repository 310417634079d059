/*
 * Serves the archive screens: a folder tree, file grids, folder and file editing, inline file
 * viewing, zipped folder download and folder privilege grids. Most actions pass their arguments to
 * the injected archive API service and turn its response into a view, a Kendo data source result
 * or a JSON flag with a message. Write actions share one pattern: a failed response goes through
 * ResponseFailedMessage, while an exception is logged and answered with the general error message.
 * The expanded tree nodes are kept in the web cache per user code, written by SaveTreeViewState
 * and read back by UserFolders_Read. File bytes are read from the current branch's local archive
 * folder, not through the service.
 */
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Archive;
using Models.Archive.Resources;
using DALTATOUtils;
using DALTATO.Integration.Dto;
using Kendo.Mvc.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Models.Base.Resources;
using Models.Common;
using ERPWeb.Helper;
using DALTATOWebClients.Services;
using EASendMail;
namespace ERPWeb.Areas.Archive.Controllers
{
    public class UsersFilesArchiveAPIController : BaseController
    {
        /// <summary>
        /// Archive API client through which the folder, file, storage, compression and privilege
        /// calls below go.
        /// </summary>
        private readonly IApiArchiveService _apiService;

        /// <summary>
        /// Reads stored file bytes from disk for ShowArchiveFile; it is created here for each
        /// controller instance rather than injected.
        /// </summary>
        private readonly LocalStorageManagement _localStorageManagement;
        public UsersFilesArchiveAPIController(IApiArchiveService apiPMSService)
        {
            _apiService = apiPMSService;
            _localStorageManagement = new LocalStorageManagement();
        }
        #region Edit DALTATO Default implementation
        /// <summary>
        /// ProgressDetails is awaited only for the ViewBag values it sets; its JSON result is
        /// discarded, and View() renders with those values because both use this controller's
        /// ViewBag.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ArchieveSecurityPermissions.ArcShow })]
        [Audit]
        public async Task<ActionResult> Index()
        {

            await ProgressDetails();
            return View();
        }
        #endregion

        #region Screen Functions Functions
        /// <summary>
        /// Fills ViewBag for the storage display, and answers with a JSON true when it is requested
        /// on its own. UserDontHaveMaxStorage is set only when the maximum is 0, so in every other
        /// case the view finds it absent. Ratio holds the decimal the service returns for the
        /// user's file size.
        /// </summary>
        public async Task<ActionResult> ProgressDetails() 
        {
            var userMaxStorageResponse = await _apiService.GetMaxStorageForUser();
            var maxStorageForUser = userMaxStorageResponse.Response;

            if (maxStorageForUser == 0)
            {
                ViewBag.UserDontHaveMaxStorage = 0;
            }
            try
            {
                var response = await _apiService.GetFileSizeForEachUser();
                decimal result = response.Response;

                ViewBag.Ratio = result;
            }
            catch (Exception)
            { 
                // A failure of the size call shows as a 0 ratio instead of failing the page; the
                // max-storage call above has no such guard, and its exception propagates.
                ViewBag.Ratio = 0;
            }
            return Json(new AjaxResult<bool>(true), JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region Arc Tree
        /// <summary>
        /// Null userCode and createdByUserId are sent as 0, while id and sortFoldersBy are passed
        /// as given. After loading, each node whose id is in the cached expanded list for this user
        /// code is flagged expanded, so the tree reopens as it was left; with no cache entry the
        /// nodes keep the values the service returned.
        /// </summary>
        public async Task<ActionResult> UserFolders_Read([DataSourceRequest] DataSourceRequest request, int? userCode, int? createdByUserId, int? id,int? sortFoldersBy)
        { 
            var folderTreeResponse = await _apiService.GetAllUserFolders(userCode ?? 0, createdByUserId ?? 0, id, sortFoldersBy);

            var lstTreeViewFolder = folderTreeResponse.Response;
            var expandedNodes = HttpContext.Cache.Get($"ArchiveTree{userCode}") as List<int>;

            if (expandedNodes != null)
            {
                foreach (var node in lstTreeViewFolder.Where(node => expandedNodes.Any(p => p == node.id)))
                {
                    node.expanded = true;
                }
            }

            // The tree data goes back as plain JSON, not through ToDataSourceResult, so the grid
            // request's paging and sorting are not applied here.
            return Json(lstTreeViewFolder, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Records one node being expanded or collapsed, and the list works as a set: expanding an
        /// id already present or collapsing an absent one changes nothing. Example: with [3, 7],
        /// expanding 9 gives [3, 7, 9], and then collapsing 3 gives [7, 9].
        /// </summary>
        public ActionResult SaveTreeViewState(int? userCode, int id, bool isExpand)
        {
            // Without a userCode the current user's code is used, giving the same ArchiveTree key
            // form that UserFolders_Read looks up.
            userCode = userCode ?? CurrentUser.UserCode;
            var cacheKey = $"ArchiveTree{userCode}";
            var expandedNodes = HttpContext.Cache.Get(cacheKey) as List<int> ?? new List<int>();

            if (isExpand)
            {
                if (!expandedNodes.Contains(id))
                    expandedNodes.Add(id);
            }
            else
            {
                if (expandedNodes.Contains(id))
                    expandedNodes.Remove(id);
            }

            // The entry is removed and inserted again so its absolute expiry restarts one day
            // after this change; with no sliding expiry, a day without tree changes drops the
            // saved state.
            HttpContext.Cache.Remove(cacheKey);
            HttpContext.Cache.Insert(cacheKey, expandedNodes, null, DateTime.UtcNow.AddDays(1), System.Web.Caching.Cache.NoSlidingExpiration);

            return Json(new AjaxResult<bool>(true), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Either the new-folder or the edit-folder permission admits this form. With an id the
        /// existing folder is loaded for editing; otherwise an empty model carries only parentId,
        /// which stays null when none is given. Ajax requests get the partial view and others the
        /// full page.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ArchieveSecurityPermissions.ArcNewFolder, (int)ArchieveSecurityPermissions.ArcEditFolder })]
        public async Task<ActionResult> SaveFolder(int? id, int? parentId)
        {
            var currentDate = GetClientDateTime(DateTime.UtcNow);

            FolderModel folderModel;
            if (id.HasValue)
            {
                var folderModelResponse = await _apiService.GetById(id);
                folderModel = folderModelResponse.Response;
            }
            else
            {
                folderModel = new FolderModel();
                folderModel.ParentID = parentId;
            }

            return Request.IsAjaxRequest() ? PartialView(folderModel) : View(folderModel);
        }

        /// <summary>
        /// Model validation errors return false with the collected message before any service call.
        /// A failed service response goes to ResponseFailedMessage with its message and status
        /// code.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9006 })]
        public async Task<ActionResult> SaveFolder(FolderModel model)
        {

            if (!ModelState.IsValid)
            {
                return Json(new ResultWithData<bool, String>(false,this.GetModelError()));
            }
            try
            { 
                var folderResultModelResponse = await _apiService.SaveFolder(model);
                 
                return folderResultModelResponse.IsSucceded ? Json(new ResultWithData<bool, String>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage(folderResultModelResponse.Message, folderResultModelResponse.StatusCode);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Folder Error");
            }
            // Reached only after an exception, because both outcomes inside the try return
            // directly.
            return Json(new ResultWithData<bool, String>(false, ValidationMessageRes.GeneralError));
        }


        /// <summary>
        /// Handles results the same way as the folder save, but reports the delete success message.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ArchieveSecurityPermissions.ArcDelFolder })]
        public async Task<ActionResult> DeleteFolder(int id)
        {
            try
            {
                var folderResultModelResponse = await _apiService.DeleteArcFolder(id);

                 return folderResultModelResponse.IsSucceded ? Json(new ResultWithData<bool, String>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage(folderResultModelResponse.Message, folderResultModelResponse.StatusCode);


            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, " Delete Arc Folder Error");
            }
            return Json(new ResultWithData<bool, String>(false, ValidationMessageRes.GeneralError));
        }
        #endregion



        #region Files
        /// <summary>
        /// With no search object or no folder code, the grid is empty and the service is not
        /// called; a null response or list is also treated as empty. ToDataSourceResult then
        /// applies the grid request's paging, sorting and filtering to the list in memory.
        /// </summary>
        public async Task<ActionResult> FolderFiles_Read([DataSourceRequest] DataSourceRequest request, FileSearch fileSearch)
        {
            List<FileAPIModel> result;

            if (fileSearch?.FolderCode != null) 
            {
                var response = await _apiService.GetFolderFiles_Read(fileSearch); 
                result = response?.Response ?? new List<FileAPIModel>();
            }
            else
            {
                result = new List<FileAPIModel>();
            }

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Runs the same service query as FolderFiles_Read but requires isSearch to be true and a
        /// search object to be present instead of a folder code; a null or false isSearch gives an
        /// empty grid.
        /// </summary>
        public async Task<ActionResult> FolderFilesSearch_Read([DataSourceRequest] DataSourceRequest request, FileSearch fileSearch, bool? isSearch)
        {
            List<FileAPIModel> result;
            if (isSearch == true && fileSearch != null)
            {
                var response = await _apiService.GetFolderFiles_Read(fileSearch);
                result = response.Response ?? new List<FileAPIModel>();
            }
            else
            {
                result = new List<FileAPIModel>();
            }


            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Prepares a new file record for the scan form inside the given folder, dated with the
        /// client's current date at midnight.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ArchieveSecurityPermissions.ArcScan })]
        public ActionResult ScanFile(int folderCode)
        {

            var currentDate = GetClientDateTime(DateTime.UtcNow);

            var model = new FileAPIModel();
            model.FileDate = currentDate.Date;
            model.FolderCode = folderCode;
            return Request.IsAjaxRequest() ? PartialView(model) : View(model);
        }
        /// <summary>
        /// isDirectory and srcType reach the view only through ViewBag. An id loads the existing
        /// file, and a missing record becomes an empty model instead of an error; without an id a
        /// new model is placed in folderCode and dated with the client's current date and time.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ArchieveSecurityPermissions.ArcNewFileVersion, (int)ArchieveSecurityPermissions.ArcScan })]

        public async Task<ActionResult> SaveFile(int? id, int folderCode, bool isDirectory, int srcType)
        {
            ViewBag.IsDirectory = isDirectory;
            ViewBag.SrcType = srcType;

            var currentDate = GetClientDateTime(DateTime.UtcNow);
            FileAPIModel model;
            if (id.HasValue)
            {
                var response = await _apiService.GetArcFileById(id);
                model = response?.Response ?? new FileAPIModel();
            }
            else
            {
                model = new FileAPIModel();
                model.FileDate = currentDate.Date;
                model.FolderCode = folderCode;
                model.FileDate = currentDate;
            }

            return Request.IsAjaxRequest() ? PartialView(model) : View(model);
        }

        /// <summary>
        /// The JsonFilter attributes name each parameter together with the list type it is read as.
        /// Files and tags are sent to the service together in one save model in a single call, and
        /// the result is handled as in the folder save.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstFiles", JsonDataType = typeof(List<FileAPIModel>))]
        [JsonFilter(Param = "lstTages", JsonDataType = typeof(List<TageModel>))]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ArchieveSecurityPermissions.ArcSave }) ]
        public async Task<ActionResult> SaveFile(List<FileAPIModel> lstFiles, List<TageModel> lstTages)
        {
            try
            {
                var fileSaveModel = new FileSaveModel
                {
                    SaveFiles = lstFiles,
                    SaveTags = lstTages
                };
                var folderResultModelResponse = await _apiService.SaveFile(fileSaveModel);
                return folderResultModelResponse.IsSucceded ? Json(new ResultWithData<bool, String>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage(folderResultModelResponse.Message, folderResultModelResponse.StatusCode);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Save File Error");
            }
            return Json(new ResultWithData<bool, String>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Deletes one file by id and handles results the same way as DeleteFolder.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ArchieveSecurityPermissions.ArcDelFile })]
        public async Task<ActionResult> DeleteFile(int id)
        {
            try
            { 
                var folderResultModelResponse = await _apiService.DeleteFile(id);
                return folderResultModelResponse.IsSucceded ? Json(new ResultWithData<bool, String>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage(folderResultModelResponse.Message, folderResultModelResponse.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  File Error");
            }
            return Json(new ResultWithData<bool, String>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Sends the stored file inline so the browser can display it, with the MIME type chosen
        /// from the extension of fileName. Any exception, including a name rejected by
        /// ReadArchiveFileNotAzure, is logged and answered with empty content.
        /// </summary>
        public ActionResult ShowArchiveFile(int userCode, int folderCode, string fileName)
        {
            try
            {
                var bytes = ReadArchiveFileNotAzure( folderCode, fileName);
                 
                Response.AppendHeader("content-disposition", "inline; filename=" + fileName);
                return new FileContentResult(bytes, MimeMapping.GetMimeMapping(fileName));
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Show Archive File Error");
            }
            return Content(string.Empty);
        }
         
        /// <summary>
        /// Resolves the file as root, then folderCode, then fileName, and throws for any name that
        /// normalizes to a place outside that folder. GetFullPath collapses '..' segments, and a
        /// rooted fileName replaces the combined path entirely, so both cases reach the prefix
        /// test. Example: with root C:\arc and folderCode 12, 'a.pdf' becomes C:\arc\12\a.pdf and
        /// passes, while '..\13\a.pdf' becomes C:\arc\13\a.pdf and throws.
        /// </summary>
        private byte[] ReadArchiveFileNotAzure(int folderCode, string fileName)
        {        
            // The root is the current user's selected branch archive folder, mapped from an
            // application path to a physical one.
            var archiveRoot = Server.MapPath(CommonHelper.CurrentUser.SelectedBranch.ArchiveFolder);
            var folderPath = Path.GetFullPath(Path.Combine(archiveRoot, folderCode.ToString()));
            var filePath = Path.GetFullPath(Path.Combine(folderPath, fileName));
            // The added trailing separator keeps folder 12 from matching a sibling such as 123:
            // C:\arc\123\x starts with C:\arc\12 but not with C:\arc\12\. The comparison below
            // ignores case.
            var folderPrefix = folderPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!filePath.StartsWith(folderPrefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The requested file is outside the archive folder.");
            }
            // The read receives the root, folder code and name separately rather than the full
            // path that was checked.
            return _localStorageManagement.ReadFile(archiveRoot, folderCode.ToString(), fileName);
             
        }
        #endregion
        /// <summary>
        /// Returns the folder's full path name as text; a null response or value becomes an empty
        /// string.
        /// </summary>
        public async Task<ActionResult> FileDetails(int folderCode)
        {
            var folderResultModelResponse = await _apiService.GetFolderNameFullPath(folderCode);

            string resultData = folderResultModelResponse?.Response?.ToString() ?? string.Empty;
            return Json(new AjaxResult<string>(resultData), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Moving a folder under itself is rejected before the service is called; only that direct
        /// case is checked in this method. Other outcomes follow the folder save pattern.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ArchieveSecurityPermissions.ArcEditFolder })]
        public async Task<ActionResult> ChangeFolderParent(int folderCode, int newParentCode)
        {
            try
            {
                if (folderCode == newParentCode)
                {
                    return Json(new ResultWithData<bool, String>(false, UsersFilesArchiveRes.MsgParentProblem), JsonRequestBehavior.AllowGet);
                }
                var folderResultModelResponse = await _apiService.ChangeFolderParent(folderCode, newParentCode);

                return folderResultModelResponse.IsSucceded ? Json(new ResultWithData<bool, String>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage(folderResultModelResponse.Message, folderResultModelResponse.StatusCode);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Change Folder Parent Error");
            }
            return Json(new ResultWithData<bool, String>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// The service returns the path of a zip file, and that file must exist on this web
        /// server's file system. A failed response, an empty path or an absent file gives empty
        /// content, and the download name is the last segment of the path.
        /// </summary>
        public async Task<ActionResult> CompressDirectory(int folderCode)
        { 
            var response = await _apiService.CompressDirectory(folderCode);
            if (!response.IsSucceded || string.IsNullOrEmpty(response.Response)){ 
                return Content(string.Empty);
            }
            var compressedFilePath = response.Response;  
            string fileName = Path.GetFileName(compressedFilePath);

            if (!System.IO.File.Exists(compressedFilePath))
            { 
                 return Content(string.Empty);
            }

            var compressedFile = System.IO.File.ReadAllBytes(compressedFilePath);
            // The bytes are already in memory, so the file can be removed before the response is
            // built and the download still gets the full content.
            System.IO.File.Delete(compressedFilePath);
            return new FileContentResult(compressedFile, "application/zip") { FileDownloadName = fileName };
        }

        /// <summary>
        /// Passes folderCode to the service as given, null included, and shows the returned rows in
        /// the grid; a null response gives an empty grid.
        /// </summary>
        public async Task<ActionResult> FolderPrivilegeGroup_Read([DataSourceRequest] DataSourceRequest request, int? folderCode)
        {
            var response = await _apiService.FolderPrivilegeGroup_Read(folderCode);
            List<ArcFolderPrivilegeAPIModel> result = response?.Response ?? new List<ArcFolderPrivilegeAPIModel>();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #region Rights

        /// <summary>
        /// With no group codes selected, returns an empty grid without calling the service.
        /// Otherwise the service gets the selected groups and the folder, and a null result becomes
        /// an empty list.
        /// </summary>
        public async Task<ActionResult> FolderPrivilegeUser_Read([DataSourceRequest]DataSourceRequest request, List<int> groupCodeLst, int? folderCode)
        {
            if (groupCodeLst == null || groupCodeLst.Count == 0) {
                return Json(new List<FolderPrivilegeDetailModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            var response = await _apiService.FolderPrivilegeUser_Read(groupCodeLst, folderCode);
            var result = response?.Response ?? new List<ArcFolderPrivilegeDetailAPIModel>();

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }
        #endregion
    }
}
