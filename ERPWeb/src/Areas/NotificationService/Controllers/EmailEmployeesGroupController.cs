/*
 * Manages the employee groups used by the notification service. It lists groups as plain JSON or
 * as Kendo grid data, and reads one group's member details filtered by section codes and employee
 * type. It also serves the create/edit form and handles the save and delete posts. Each action
 * builds its own NotifEmployeesGroupRepository from the connection string and current language.
 * Save and delete read the repository's OperationResult afterwards and turn it into a JSON success
 * flag with a localized message.
 */
#region Namespaces

using ERPWeb.Controllers;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Models.NotificationService;

using BLL.NotificationService;
using Models.Base;
using Models.Authentication;
using Kendo.Mvc.UI;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using BLL.Common;
using Models.Common;

#endregion

namespace ERPWeb.Areas.NotificationService.Controllers
{
    public class EmailEmployeesGroupController : BaseController
    {
        #region Actions

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 16021  })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public JsonResult GetEmailEmployeesGroup()
        {
            List<NotifEmployeesGroupModel> emailEmployeesGroupList = new NotifEmployeesGroupRepository(ConnectionString, CurrentLanguage).GetAll();
            return Json(emailEmployeesGroupList, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Kendo grid read: GetAll loads every group into a list, and ToDataSourceResult then
        /// applies the grid's paging, sorting and filtering to that list in memory.
        /// </summary>
        public ActionResult EmailEmployeesGroup_Read([DataSourceRequest] DataSourceRequest request)
        {
            NotifEmployeesGroupRepository repository = new NotifEmployeesGroupRepository(ConnectionString, CurrentLanguage);
            return Json(repository.GetAll().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

       public ActionResult EmailEmployeesGroupDetails_Read([DataSourceRequest] DataSourceRequest request, int notifEmployeesGroupId, List<string> sectionCode, byte employeeType)
        {
            NotifEmployeesGroupRepository repository = new NotifEmployeesGroupRepository(ConnectionString, CurrentLanguage);
            // The current user's own employee code is appended to their UserEmployees list, and
            // the combined list goes to the details query. A missing EmployeeCode is added as 0
            // through GetValueOrDefault.
            List<int> userEmployees = CurrentUser.UserEmployees; userEmployees.Add(CurrentUser.EmployeeCode.GetValueOrDefault());            
            return Json(repository.GetNotifEmployeesGroupDetails(notifEmployeesGroupId, sectionCode, employeeType, userEmployees).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// One GET action serves both the create form and the edit form. Which one depends on
        /// whether an id is supplied.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 16022, 16023 })]
        public ActionResult Save(int? id)
        {
            NotifEmployeesGroupRepository repository = new NotifEmployeesGroupRepository(ConnectionString, CurrentLanguage);

            NotifEmployeesGroupModel model;
            // Editing loads the stored group and also its section codes, so the form opens with
            // the current sections selected.
            if (id != null)
            {
                model = repository.GetById((int)id);
                model.ListSectionCode = repository.GetEmailGroupSections((int)id);
            }
            else
            {
                model = new NotifEmployeesGroupModel();
                // A new group starts with EmployeeType set to UserEmployees, which gives the form
                // a default choice.
                model.EmployeeType = (byte)Models.NotificationService.NotifEmployeesGroupEmployeeTypes.UserEmployees;
            }
             // Ajax callers get a partial view for loading inside a page; direct navigation gets
             // the full view.
             if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 16025 })]
        public ActionResult Save(NotifEmployeesGroupModel model)
        {
           

            // Validation failures are returned as the same JSON shape as a save result, so the
            // client handles both with one success/message check.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() } );
            }

            string message;
            bool result;

            try
            {
                NotifEmployeesGroupRepository repository = new NotifEmployeesGroupRepository(ConnectionString, CurrentLanguage);
                // A null NotifEmployeesGroupId marks a new group. In that case the value returned
                // by Add is stored back into the model.
                if (model.NotifEmployeesGroupId != null)
                {
                    repository.Edit(model);
                }
                else
                {
                    model.NotifEmployeesGroupId = repository.Add(model);
                }
                // Success is judged only by OperationResult. For example, 1 yields SaveSuccess,
                // while 0 or a negative value yields SaveFailed even though no exception occurred.
                if (repository.OperationResult > 0)
                {
                    result = true;
                    message = Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    result = false;
                    message = Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }
            }
            catch (Exception)
            {
                // Any exception becomes the generic GeneralError message, and no exception detail
                // reaches the client.
                result = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
            }
            return Json(new { success = result, message = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 16024 })]
        public ActionResult Delete(int id)
        {
            // An exception skips the return inside the try and falls through to the final
            // DeleteFailed response. The client therefore sees the same message for an error as
            // for an OperationResult of 0 or less.
            try
            {
                NotifEmployeesGroupRepository repository = new NotifEmployeesGroupRepository(ConnectionString, CurrentLanguage);
                repository.Delete(id);
                string message;
                bool result;

                if (repository.OperationResult > 0)
                {
                    result = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    result = false;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }

                return Json(new { success = result, message = message });
            }
            catch (Exception)
            {
            }

            return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.DeleteFailed });
        }

        public JsonResult GetEmployeesTypes()
        {
            // GetEmployeesTypes is called on the repository type, so this lookup needs no
            // connection string or language.
            List<Models.Base.LookupModel> employeesTypes = NotifEmployeesGroupRepository.GetEmployeesTypes();
            return Json(employeesTypes, JsonRequestBehavior.AllowGet);
        }


        #endregion
    }
}
