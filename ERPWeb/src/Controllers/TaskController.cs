/*
 * Manages tasks through IApiWorkFlowService with a paged grid, a create/edit form, save and
 * delete. Task_Read lets the API do the paging, and ToDataSourceResultPaging adapts that single
 * page to Kendo's grid. Save reads each attachment's bytes from the user's temp archive folder, or
 * failing that from the task's own folder, and stores them as base64 before the model goes to the
 * API.
 */
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Helper;

using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;

using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Security;
using Models.WorkFlow;
using DALTATO.Integration.Dto;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.IO;
using Models.ERP;

namespace ERPWeb.Controllers
{
    public class TaskController : BaseController
    {
        private readonly IApiWorkFlowService _apiService;   
        
        public TaskController(IApiWorkFlowService apiService)
        {
            _apiService = apiService;
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 1244 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> Task_Read([DataSourceRequest] DataSourceRequest request, TaskSearchModel search)
        {
            // The grid's page, page size and sorts become the API's paging request, so only the
            // requested page comes back.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            DALTATOArchitectureBase.Paging.PagingResult<TaskModel> taskList = (await _apiService.GetTaskSearch(search)).Response;       

            return Json(ToDataSourceResultPaging(taskList, request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Wraps one API page for Kendo. Page is forced to 1 so Kendo does not skip rows the server
        /// already skipped, and the grid's sorts are replaced by Date descending. The list is
        /// reversed first, and because the sort is stable, tasks with the same Date end up in the
        /// reverse of the API's order. Total is replaced by the API's full count so the pager
        /// covers every page; for example, 95 tasks at 10 per page gives 10 pages.
        /// </summary>
        public DataSourceResult ToDataSourceResultPaging(DALTATOArchitectureBase.Paging.PagingResult<TaskModel> pagingResult, DataSourceRequest request)
        {
            // A null Items gives an empty result with Total 0.
            if (pagingResult.Items == null)
            {
                return new DataSourceResult();
            }
            var sortDescriptorList = new List<SortDescriptor>();

            sortDescriptorList.Add(new SortDescriptor { Member = "Date", SortDirection = ListSortDirection.Descending });

            var list = new List<TaskModel>(pagingResult.Items);

            list.Reverse();

            request.Page = 1;
            request.Sorts = sortDescriptorList;

            var dataSourceResult = list.ToDataSourceResult(request);


            dataSourceResult.Total = pagingResult.Count;




            return dataSourceResult;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 1248 })]
        public async Task<ActionResult> Save(int? id)
        {
            TaskModel model;
            var currentDate = GetClientDateTime(DateTime.UtcNow);
            // Existing tasks are loaded from the API; new ones start dated at the client's local
            // time.
            if (id.HasValue)
            {
                model = (await _apiService.GetTaskById(id.Value)).Response;

                // if the task date is before today and the user may not edit previous tasks => cannot edit and delete
                if (DateTime.Now.Date > model.Date.Date && !CommonHelper.CheckAuthorization((int)SecurityPrivilegeEnum.AllowEditAndDeletePreviousTask))
                {
                    model.CanNotEditAndDelete = true;
                }
            }
            else
            {
                model = new TaskModel();
                model.Date = currentDate;
            }

            // Ajax requests get the form as a partial view; others get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Add, (int)SecurityPrivilegeEnum.Edit })]
        public async Task<ActionResult> Save(TaskModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                WebApiResponse<int> result;


                //Read my attachment files
                var filePath=string.Empty;
                var filePath2= string.Empty;
                if (model.TaskFiles !=null && model.TaskFiles.Count > 0)
                {
                    foreach (var taskFile in model.TaskFiles)
                    {
                        // Path.GetFileName drops any directory from the posted name, so only the
                        // bare file name is looked up, first in the current user's temp archive
                        // folder.
                        filePath = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder  + CurrentUserFolderName), Path.GetFileName(taskFile.FileName) );
                        // The second place is the task's folder, named by the task code padded to
                        // seven digits; for example, 42 gives 0000042, and a new task without a
                        // code uses 0000000.
                        filePath2 = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TasksFolder+ $@"{model.TaskCode.GetValueOrDefault():0000000}"), Path.GetFileName(taskFile.FileName));
                        byte[] attachment = null;
                        if (System.IO.File.Exists(filePath))
                        {
                            attachment = System.IO.File.ReadAllBytes(filePath);
                        }
                        else if(System.IO.File.Exists(filePath2))
                        {
                            attachment = System.IO.File.ReadAllBytes(filePath2);
                        }
                      
                        // A file found in neither folder keeps whatever FileBase64 the client
                        // sent.
                        if (attachment != null)
                        {
                            taskFile.FileBase64 = Convert.ToBase64String(attachment);
                        }
                    }
                }

                // A TaskCode means edit and none means add. A failure returns the API's message
                // and status code, and an exception is logged and falls through to the general
                // error below.
                if (model.TaskCode.HasValue)
                {
                    result = await _apiService.EditTask(model);
                }
                else
                {
                    result = await _apiService.AddTask(model);
                }

                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                                        : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Save Task Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failure passes through ResponseFailedMessage, and an exception is logged
                // before the general error is returned.
                WebApiResponse<int> result = await _apiService.DeleteTask(id);

                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                                        : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Delete  Task Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
    }
}
