/*
 * Manages employee groups and which employees belong to them. The GET and POST Save pair prepares
 * and then stores a group: the GET stamps creation or modification details, and the POST adds or
 * edits depending on whether the group code is set. Each write action picks its message from the
 * repository's OperationResult after the call, and a thrown exception is logged and answered with
 * a general error. SaveEmployeesGroup loads a group into ViewBag for its partial view, then its
 * POST saves a JSON-posted list of employee links. The two read actions feed Kendo grids, one
 * paged by the repository and one paged in memory.
 */
using BLL.Base;
using BLL.Personal;
using global::Models.Base;
using global::Models.Base.Resources;
using global::Models.Personal;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class EmployeeGroupController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)PersonalPrivileges.EmployeeGroup))
                return View(UnAuthorized);
            // Any model binding failure on this request is returned as a JSON false result with
            // the collected errors instead of the view.
            if (!ModelState.IsValid)
                return Json(new G<bool, string>(false, GetModelError()));

            return View();
        }
        public ActionResult EmployeeGroup_Read([DataSourceRequest] DataSourceRequest request,bool? isQuickSearch, string srchQuickSearch)
        {
            // Quick search is switched on whenever the parameter is present, so
            // isQuickSearch=false still sets it true; only an absent value leaves it off.
            EmployeeSearch search = new EmployeeSearch() { IsQuickSearch = isQuickSearch != null, SrchQuickSearch= srchQuickSearch };
            // The Kendo request is turned into a paging request so the repository pages the data
            // itself, and the paged result is turned back into the shape the grid expects.
            PagingResult<EmployeeGroupModel> locations = new EmployeeGroupRepositry(ConnectionString, CurrentLanguage).GetAllEmployeeGroup(search,ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(locations), JsonRequestBehavior.AllowGet);
        }
        public ActionResult Save(int? id)
        {
            // A present id means editing an existing group, so the edit privilege is checked; no
            // id means a new group and the add privilege.
            PersonalPrivileges privlege = id.HasValue ? PersonalPrivileges.EditEmployeeGroup : PersonalPrivileges.AddEmployeeGroup;
            if (!CheckAuthorization((int)privlege))
                return View(UnAuthorized);
            EmployeeGroupModel model;
            // The audit date is the client's local time derived from the current UTC time, not the
            // server's clock.
            var date = GetClientDateTime(DateTime.UtcNow);
            EmployeeGroupRepositry repository = new EmployeeGroupRepositry(ConnectionString, CurrentLanguage);
            if (id.HasValue)
            {
                // The stored group is loaded and only its modification fields are restamped;
                // creation fields keep their stored values.
                model = repository.GetById(id.Value);
                model.ModificationDate = date;
                model.ModifiedBy = CurrentUser.UserCode;
            }
            else
            {
                model = new EmployeeGroupModel();
                model.CreationDate = date;
                model.CreatedBy = CurrentUser.UserCode;

            }
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        public ActionResult Save(EmployeeGroupModel model) 
        {
            // A non-null EmployeeGroupCode marks an edit of an existing group, and a null one
            // marks a new group; the same test picks the branch below.
            PersonalPrivileges privlege = model.EmployeeGroupCode != null ? PersonalPrivileges.EditEmployeeGroup : PersonalPrivileges.AddEmployeeGroup;
            if (!CommonHelper.CheckAuthorization((int)privlege))
                return View(UnAuthorized);

            if (!ModelState.IsValid)
                return Json(new G<bool, string>(false, GetModelError()));

            EmployeeGroupRepositry repository= new EmployeeGroupRepositry(ConnectionString, CurrentLanguage);
            try
            {
                if (model.EmployeeGroupCode != null)
                {
                    repository.Edit(model);
                }
                else
                {
                    // Add returns the new group's code, which is written back onto the model.
                    model.EmployeeGroupCode = repository.Add(model);
                }

                bool result;
                string message;
                // OperationResult above zero means success, -2 means no more groups can be added,
                // and any other value, including zero, is reported as a failed save.
                if (repository.OperationResult > 0)
                {
                    result = true; message = ValidationMessageRes.SaveSuccess;
                }
                else if(repository.OperationResult == -2)
                {
                    result = false; message = ValidationMessageRes.MsgNotPossibleMoreGroup;
                }
                else
                {
                    result = false; message = ValidationMessageRes.SaveFailed;
                }
                    return Json(new G<bool, string>(result, message));
            }
            catch (Exception ex)
            {
                // After logging, control falls through to the general error response below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Debug, "Save Employee Group  Type Error", false);
            }
            return Json(new G<bool, string>(false, ValidationMessageRes.GeneralError));
        }
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CommonHelper.CheckAuthorization((int)PersonalPrivileges.DeleteEmployeeGroup))
                return View(UnAuthorized);
            try
            {
                EmployeeGroupRepositry repository = new EmployeeGroupRepositry(ConnectionString, CurrentLanguage);
                // Deletion success is read from OperationResult; a positive value reports the save
                // success message and anything else the save failed message.
                repository.Delete(id);
                bool result;
                string message;
                if (repository.OperationResult > 0)
                {
                    result = true; message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    result = false; message = ValidationMessageRes.SaveFailed;
                }
                return Json(new G<bool, string>(result, message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Debug, "Delete Orientation Error", false);
            }
            return Json(new G<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        public ActionResult SaveEmployeesGroup(int? id)
        {
            PersonalPrivileges privlege = id.HasValue ? PersonalPrivileges.EditEmployeeGroup : PersonalPrivileges.AddEmployeeGroup;
            if (!CheckAuthorization((int)privlege))
                return View(UnAuthorized);
            // A missing id is looked up as group 0.
            var model = new EmployeeGroupRepositry(ConnectionString, CurrentLanguage).GetById(id.GetValueOrDefault());

            ViewBag.EmployeeGroupModel = model;

            return PartialView();
                          
        }

         /// <summary>
         /// JsonFilter binds the listEmployee parameter by deserializing the posted JSON into a
         /// list of employee-to-group links.
         /// </summary>
         [HttpPost]
        [JsonFilter(Param = "listEmployee", JsonDataType = typeof(List<Employee_EmployeeGroupModel>))]
        public ActionResult SaveEmployeesGroup(List<Employee_EmployeeGroupModel> listEmployee)
        {
            if (!CommonHelper.CheckAuthorization((int)PersonalPrivileges.SaveEmployeesGroup))
                return View(UnAuthorized);
            EmployeeGroupRepositry repository = new EmployeeGroupRepositry(ConnectionString, CurrentLanguage);
            // The whole list is saved in one repository call, and its outcome is read from
            // OperationResult in the same way as Delete.
            repository.SaveEmployeesGroup(listEmployee);
            try
            {

                bool result;
                string message;
                if (repository.OperationResult > 0)
                {
                    result = true; message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    result = false; message = ValidationMessageRes.SaveFailed;
                }
                return Json(new G<bool, string>(result, message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Debug, "Save Employee Group Type Error", false);
            }
            return Json(new G<bool, string>(false, ValidationMessageRes.GeneralError));
        }
        public ActionResult GetEmployees_Read([DataSourceRequest] DataSourceRequest request,int? employeeGroupCode)
        {
            List<EmployeeModel> employeeGroups = new EmployeeGroupRepositry(ConnectionString, CurrentLanguage).GetEmployees(employeeGroupCode);
            // Unlike EmployeeGroup_Read, this loads the full list for the group code, which may be
            // null, and Kendo pages and filters it in memory.
            return Json(employeeGroups.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
