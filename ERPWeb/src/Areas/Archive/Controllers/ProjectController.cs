/*
 * Serves the archive project screens: an index page, a paged grid feed, an add/edit form with save
 * and delete posts, and a project list cached on the client. It also manages the privilege groups
 * attached to a project. All work goes through the injected archive company service. Reads replace
 * null responses with empty results, and posts reply with a JSON Success flag and a message. The
 * privilege group actions are keyed by the project code, passed as entityCode or id. Exceptions
 * thrown during posts are logged and turned into the general error message.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Archive;
using Models.Base;
using Models.Security;
using Models.Base.Resources;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Archive.Controllers
{
    public class ProjectController : BaseController
    {
        /// <summary>
        /// interface for archive company service
        /// </summary>
        private readonly IApiArchiveCompanyService _apiService;

        /// <summary>
        /// ProjectController constructor
        /// </summary>
        /// <param name="apiPMSService">interface for archive company service</param>
        public ProjectController(IApiArchiveCompanyService apiPMSService)
        {
            // Set once per controller instance; the project and privilege group actions all use
            // it.
            _apiService = apiPMSService;
        }

        /// <summary>
        /// Index action of ProjectController.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Project_Read })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Read a page of Projects from the archive service
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Project_Read })]
        public async Task<ActionResult> Project_Read([DataSourceRequest] DataSourceRequest request, ArchiveCompanyCommonSearchModel search)
        {
            // The grid request's paging, sorting and filtering are folded into the search model
            // before the service is asked for the page.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var apiResult = await _apiService.GetProjects_Read(search);
            PagingResult<ProjectGridModel> model = apiResult.Response;
            // A null response is swapped for an empty page, so the grid receives an empty result
            // set.
            if (model == null)
            {
                model = new PagingResult<ProjectGridModel>();
            }

            return Json(ConvertPagingResultToDataSourceResult(model), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Save View for add or edit Project
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Project_Edit, (int)SecurityPrivilegeEnum.Project_Add })]
        public async Task<ActionResult> Save(int? id)
        {
            ProjectModel model;
            // An id means an existing project is fetched for editing; no id means a new project is
            // being added.
            if (id.HasValue)
            {
                var apiResult = await _apiService.GetProject(id);
                if (!apiResult.IsSucceded)
                {
                    // If the fetch fails, the service's message and status are returned and no
                    // form is shown.
                    return ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
                }
                else
                    model = apiResult.Response;
            }
            else
            {
                model = new ProjectModel();
                // A new project is pre-filled with the next serial from the service; unlike the
                // category form, no city list is loaded.
                var apiResut = await _apiService.GetProjectNextSerial();
                model.SerialNo = apiResut.Response;
            }

            // Ajax requests get the partial form, for example for a popup; other requests get the
            // full page.
            if(Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        /// <summary>
        /// save Action for add or update Project's data
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Project_Save, (int)SecurityPrivilegeEnum.Project_Add})]
        public async Task<ActionResult> Save(ProjectModel model)
        {
            // An invalid posted model is answered with its errors and is never sent to the
            // service.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, Message = GetModelError() });
            }

            try
            {
                // ProjectCode decides the operation: a model posted with ProjectCode 12 is edited,
                // while a null ProjectCode means a new project that AddProject creates.
                if (model.ProjectCode!=null)
                {
                    var apiResult = await _apiService.EditProject(model);
                    return apiResult.IsSucceded
                        ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
                }
                else
                {
                    var apiResult = await _apiService.AddProject(model);
                    return apiResult.IsSucceded
                        ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
                }
            }
            catch (Exception ex)
            {

                // Logging is the only handling here; execution continues to the general error
                // reply.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error,
                              "Save Project Error", false);
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Delete action for remove Project
        /// </summary>
        /// <param name="id">primary key of Project</param>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Project_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The service result chooses between the delete success message and the service's
                // failure message and status code.
                var apiResult = await _apiService.RemoveProject(id);
                return apiResult.IsSucceded
                   ? Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess })
                   : ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Project Error", false);
            }
            // Reached only when RemoveProject threw.
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Get Project List
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetProjectList()
        {
            // The response is cached on the client for 60 seconds; a null list is returned as an
            // empty JSON array.
            var apiResult = await _apiService.GetProjectList();
            IList<ProjectListModel> list = apiResult.Response;
            if (list == null)
            {
                list = new List<ProjectListModel>();
            }

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Read privilege groups of a project
        /// </summary>
        /// <param name="entityCode">project code</param>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Project_Read })]
        public async Task<ActionResult> ProjectPrivilegeGroup_Read([DataSourceRequest] DataSourceRequest request, int entityCode)
        {
            // entityCode selects the project whose privilege groups are listed, and the service
            // response is handed to a base controller helper to build the JSON reply.
            var apiResult = await _apiService.GetProjectPrivilegeGroup_Read(entityCode);
            return GetJsonResultFromResponseList(apiResult);
        }

        /// <summary>
        /// view for create new privilege group of a project
        /// </summary>
        /// <param name="id">project code</param>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Project_Edit, (int)SecurityPrivilegeEnum.Project_Add })]
        public ActionResult SaveProjectPrivilegeGroup(int id)
        {
            // Only EntityCode is set, which ties the new group to the project given by id; the
            // remaining fields come from the form.
            PrivilegeGroupAddModel model = new PrivilegeGroupAddModel
            {
                EntityCode = id
            };
            // Ajax requests get the partial form, other requests get the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// Sends the posted group, with the EntityCode carried over from the form, to the service;
        /// the success flag selects either the save message or the service's failure message and
        /// status code.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Project_Save, (int)SecurityPrivilegeEnum.Project_Add })]
        public async Task<ActionResult> SaveProjectPrivilegeGroup(PrivilegeGroupAddModel model)
        {
            try
            {
                var response = await _apiService.SaveProjectPrivilegeGroup(model);
                return response.IsSucceded
                    ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged, then control falls through to the general error reply.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save  Security Group And User Error", false);
            }
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The id is passed unchanged to RemoveProjectPrivilegeGroup; its success flag selects the
        /// delete message or the service's failure reply.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Project_Edit, (int)SecurityPrivilegeEnum.Project_Delete })]
        public async Task<ActionResult> DeletePrivilegeGroup(int id)
        {
            try
            {
                var apiResult = await _apiService.RemoveProjectPrivilegeGroup(id);
                return apiResult.IsSucceded
                   ? Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess })
                   : ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Privilege Group", false);
            }
            // Reached only when RemoveProjectPrivilegeGroup threw.
            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }
    }
}
