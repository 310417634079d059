/*
 * Serves the project document archive screens. A Kendo grid reads paged records, the Save pair
 * shows and submits an add-or-edit form, and Delete, Details and the request action pass an id to
 * the archive service. Every action delegates to the injected IApiArchiveCompanyService and turns
 * its WebApiResponse into JSON or a view, falling back to an empty result when Response is null or
 * to ResponseFailedMessage when IsSucceded is false. The lookup actions at the end return city,
 * category and project lists as JSON, and ShowFiles streams a stored file from the branch's
 * archive folder.
 */
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Archive;
using Models.Base.Resources;
using Models.Common;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.Archive.Controllers
{
    public class ProjectDocumentController : ERPWeb.Controllers.BaseController
    {
        /// <summary>
        /// The only field here; it is set once by the constructor and shared by every action.
        /// </summary>
        private readonly IApiArchiveCompanyService _apiService;
        public ProjectDocumentController(IApiArchiveCompanyService apiPMSService)
        {
            _apiService = apiPMSService;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9070 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9070 })]
        public async Task<ActionResult> ProjectDocument_Read([DataSourceRequest] DataSourceRequest request, ArchiveCompanyCommonSearchModel search)
        {
            // The grid's DataSourceRequest is converted by the base helper and stored on the
            // search model, so the service receives filters and paging in one object.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // A null Response becomes an empty PagingResult, so the grid gets an empty page
            // instead of a null.
            var result = (await _apiService.GetProjectDocuments_Read(search)).Response ?? new DALTATOArchitectureBase.Paging.PagingResult<ProjectDocumentGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9071, 9072 })]
        #region Save
        public async Task<ActionResult> Save(int? id)
        {

            // Lookup lists are fetched for both add and edit, with a null Response replaced by an
            // empty model; its Categories and Projects are narrowed below depending on the mode.
            var resultProjectDocumentCustomData = (await _apiService.GetProjectDocumentCustomData()).Response ?? new ProjectDocumentCustomDataModel();
            ProjectDocumentModel model;
            // With an id the form edits an existing record; without one it prepares a new record.
            if (id.HasValue)
            {
                var resultModel = await _apiService.GetProjectDocument(id);
                // A failed fetch stops here and returns the service's message and status code
                // instead of a form.
                if (!resultModel.IsSucceded)
                    return ResponseFailedMessage(resultModel.Message, resultModel.StatusCode);
                model = resultModel.Response;
                // In edit mode ViewBag.Cities holds just the record's own city.
                var resultCities = await _apiService.GetCityById(model.CityCode);
                ViewBag.Cities = new List<CityModel> { resultCities.Response };
                // Categories keep the active ones plus the record's current category, limited to
                // its city, so a category that is now inactive still appears when it is the one
                // the record uses.
                resultProjectDocumentCustomData.Categories = resultProjectDocumentCustomData.Categories.Where(x => (x.IsActive || x.CategoryCode == model.CategoryCode) && x.CityCode == model.CityCode).ToList();
                // Projects follow the same rule one level down: active, or the record's current
                // project, limited to the record's category.
                resultProjectDocumentCustomData.Projects = resultProjectDocumentCustomData.Projects.Where(x => (x.IsActive || x.ProjectCode == model.ProjectCode) && x.CategoryCode == model.CategoryCode).ToList();
                ViewBag.ProjectDocumentCustomData = resultProjectDocumentCustomData;

            }
            else
            {
                model = new ProjectDocumentModel();

                // A new record gets its serial number from the service before the form opens, and
                // its creation date from the current UTC time passed through GetClientDateTime.
                var resultProjectDocumentNextSerial = await _apiService.GetProjectDocumentNextSerial();
                model.SerialNo = resultProjectDocumentNextSerial.Response;
                model.CreationDate = GetClientDateTime(DateTime.UtcNow);

                // New records start with an empty city list and only active categories and
                // projects.
                ViewBag.Cities = new List<CityModel>();
                resultProjectDocumentCustomData.Categories = resultProjectDocumentCustomData.Categories.Where(x => x.IsActive).ToList();
                resultProjectDocumentCustomData.Projects = resultProjectDocumentCustomData.Projects.Where(x => x.IsActive).ToList();
                ViewBag.ProjectDocumentCustomData = resultProjectDocumentCustomData;

            }

            // AJAX callers get a partial view and direct navigation gets the full page, both built
            // from the same model.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9074, 9072 })]
        public async Task<ActionResult> Save(ProjectDocumentModel model)
        {
            // Invalid input returns the collected model errors as JSON without calling the
            // service.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, error = GetModelError() });
            }
            try
            {
                // A null ProjectDocumentCode marks a new record to add; any code value routes to
                // edit.
                if (model.ProjectDocumentCode != null)
                {
                    var result = await _apiService.EditProjectDocument(model);
                    return result.IsSucceded ? (ActionResult)Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }
                else
                {
                    var result = await _apiService.AddProjectDocument(model);
                    return result.IsSucceded ? (ActionResult)Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
                }

            }
            catch (Exception ex)
            {
                // An exception from either call is logged and falls through to the generic error
                // JSON below.
                WriteLog(ex.ToString(), LogCategory.Error, "Save Project Document Error");
            }

            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }
        #endregion

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9073 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The service result decides success or failure; an exception is logged and falls
                // through to the generic error JSON.
                WebApiResponse<bool> result = await _apiService.RemoveProjectDocument(id);
                return result.IsSucceded ? (ActionResult)Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Error, "Delete  Project Document Error");
            }
            return Json(new { success = false, error = ValidationMessageRes.GeneralError });

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9070 })]
        #region Details
        public async Task<ActionResult> Details(int id)
        {
            // A failed detail fetch is reported through ResponseFailedMessage rather than replaced
            // with an empty model.
            WebApiResponse<ProjectDocumentDetailModel> result = await _apiService.GetProjectDocumentDetail(id);
            if (!result.IsSucceded)
                return ResponseFailedMessage(result.Message, result.StatusCode);

            ProjectDocumentDetailModel model = result.Response;

            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }
        #endregion

        [HttpPost]
        public async Task<ActionResult> AddRequestProjectDocument(int projectDocumentCode)
        {
            // ModelState here can only reflect binding of the single integer parameter.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, error = GetModelError() });
            }
            try
            {
                // Returns the same success and error JSON shape as Save.
                WebApiResponse<bool> result = await _apiService.AddRequestProjectDocument(projectDocumentCode);
                return result.IsSucceded ? (ActionResult)Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Error, "Save Project Document Error");
            }

            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 9070 })]
        public Task<ActionResult> ShowFiles(int code, string filePath, string extention, string fileDesc)
        {
            // The work is synchronous; each result is wrapped with Task.FromResult to fit the
            // Task<ActionResult> signature.
            try
            {
                // The folder is the branch's ProjectDocument archive root plus the code padded to
                // seven digits, e.g. code 42 gives 0000042; GetFullPath normalises it for the
                // prefix comparison below.
                var baseFolder = Path.GetFullPath(Path.Combine(Server.MapPath(Helper.CommonHelper.SelectedBranch.BranchFolder + "/Archive/ArcCorp/ProjectDocument/"), code.ToString("0000000")));
                // The trailing separator keeps the prefix check from matching a sibling folder
                // whose name begins with the same characters.
                if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    baseFolder += Path.DirectorySeparatorChar;
                // filePath is resolved against that folder, and if the result lies outside it, for
                // example through .. segments, an empty response is returned and nothing is read.
                var fullPath = Path.GetFullPath(Path.Combine(baseFolder, filePath));
                if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                    return Task.FromResult<ActionResult>(Content(string.Empty));
                var fileContents = System.IO.File.ReadAllBytes(fullPath);
                // The served name and MIME type come from fileDesc plus extention, not from the
                // file on disk; e.g. fileDesc plan and extention .pdf give plan.pdf, served inline
                // as application/pdf.
                var fullName = $"{fileDesc}{extention}";
                Response.AppendHeader("content-disposition", "inline; filename=" + fullName);
                return Task.FromResult(new FileContentResult(fileContents, MimeMapping.GetMimeMapping(fullName)) as ActionResult);
            }
            catch (Exception ex)
            {
                // A missing file or read error is logged and answered with empty content, the same
                // as a path outside the folder.
                WriteLog(ex.ToString(), LogCategory.Error, "Show  File Error");
            }

            return Task.FromResult<ActionResult>(Content(string.Empty));
        }
        /// <summary>
        /// Each lookup below forwards one call to the service and returns its list as JSON over
        /// GET, substituting an empty list when Response is null.
        /// </summary>
        public async Task<ActionResult> GetProjectListByPrivileg()
        {
            var result = await _apiService.GetProjectListByPrivileg();
            var resultModel = result.Response ?? new List<ProjectListModel>();
            return Json(resultModel, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetDocomentTypeListByPrivileg()
        {
            var result = await _apiService.GetDocomentTypeListByPrivileg();
            var resultModel = result.Response ?? new List<ArcCorpDocumentTypeListModel>();
            return Json(resultModel, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The parameters chain country to city, city to category and category to project, the same
        /// hierarchy Save uses to narrow its lists.
        /// </summary>
        public async Task<ActionResult> GetCityListByCountryAndPrivileg(int countryCode)
        {
            var result = await _apiService.GetCityListByCountryAndPrivileg(countryCode);
            var resultModel = result.Response ?? new List<CityModel>();
            return Json(resultModel, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetCategoryListByCity(int cityCode)
        {
            var result = await _apiService.GetCategoryListByCity(cityCode);
            var resultModel = result.Response ?? new List<CategoryModel>();
            return Json(resultModel, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetProjectListByCategory(int categoryCode)
        {
            var result = await _apiService.GetProjectListByCategory(categoryCode);
            var resultModel = result.Response ?? new List<ProjectModel>();
            return Json(resultModel, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetProjectDocumentCustomData()
        {
            var result = await _apiService.GetProjectDocumentCustomData();
            // Returns the unfiltered lookup data that Save narrows by active flag and by city or
            // category.
            var resultModel = result.Response ?? new Models.Archive.ProjectDocumentCustomDataModel();
            return Json(resultModel, JsonRequestBehavior.AllowGet);
        }
    }
}
