/*
 * Serves the MVC pages and JSON endpoints for managing transaction templates and the users allowed
 * to use each template. Most actions build a search or data model from request values and pass it
 * to the injected admin-comm API service. They then turn the service's response into a Kendo grid
 * result, a view, or a success/failure JSON object. Grid reads return JSON with GET allowed, while
 * the POST write actions catch exceptions, log them and fall back to a general error message.
 * Privilege checks come from the DALTATOPermissionAction attribute or, in Save(int?), from a
 * CheckAuthorization call chosen by whether an id was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using ERPWeb.Areas.AdminComm.IServices;
using Models.AdminComm;
using Models.Base.Resources;
using System.Threading.Tasks;
using Models.Base;
using Models.Common;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class TransactionTemplateController : BaseController
    {

        /// <summary>
        /// API client shared by every action; it is set once in the constructor, and each call's
        /// outcome is read through its Response, IsSucceded, Message and StatusCode members.
        /// </summary>
        private readonly IApiAdminCommService _apiService;
        public TransactionTemplateController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.Email })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Feeds the Kendo grid by converting the grid's request into the API's paging form, so
        /// paging happens in the API and the returned Count, not the number of items on the page,
        /// becomes the grid Total.
        /// </summary>
        public async Task<ActionResult> TransactionTemplate_Read([DataSourceRequest] DataSourceRequest request, int? srchEmailTemplateTypeCode)
        {
            var model = new TransactionTemplateSearchModel() { SrchEmailTemplateTypeCode = srchEmailTemplateTypeCode };
            model.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var res = await _apiService.GetAllTransactionTemplateSearch(model);
            var result = new DataSourceResult() { Data = res.Response.Items, Total = res.Response.Count };
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Save(int? id)
        {
            // Opening without an id means creating a template and needs the add/edit privilege,
            // while opening an existing one needs only the view privilege; for example, id = 5
            // checks ViewTransactionTemplate.
            var privilege = id == null ? AdminCommPrivileges.AddEditTransactionTemplate : AdminCommPrivileges.ViewTransactionTemplate;

            if (!CheckAuthorization((int)privilege))
            {
                return View(UnAuthorized);
            }

            TransactionTemplateModel model;

            if (id != null)
            {
                var res = await _apiService.GetTransactionTemplateById(id.Value);
                model = res.Response;
            }
            else
            {
                model = new TransactionTemplateModel();
            }

            // Ajax requests get the partial view so it can be loaded into part of a page, and
            // direct navigation gets the full view.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.DeleteEmailTemplate })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {

                var result = await _apiService.DeleteTransactionTemplate(id);
                // Failures reported by the API go through ResponseFailedMessage with the API's own
                // message and status code; only thrown exceptions reach the generic error below.
                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);


            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.E, "Delete Email Template Error");
            }

            // Reached only when the API call threw, after the exception has been logged.
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> SecurityUserTemplatePrivilege_Read([DataSourceRequest] DataSourceRequest request, List<int> groupIdz, int transactionTemplateCode, int emailTemplateTypeCode)
        {
            // With no groups selected there are no users to show, so an empty list is returned
            // without calling the API.
            if (groupIdz == null)
                return Json(new List<SecurityUserTemplateModel>(), JsonRequestBehavior.AllowGet);

            // Users are filtered by the selected groups, both template codes and the current
            // user's location.
            var model = new SecurityUserTemplatePrivilegeSearchModel()
            {
                GroupIdz = groupIdz,
                EmailTemplateTypeCode = emailTemplateTypeCode,
                TransactionTemplateCode = transactionTemplateCode,
                LocationCode = (int)CurrentUser.LocationCode
            };

            var result = await _apiService.SecurityUserTemplatePrivilegeRead(model);
            // Unlike TransactionTemplate_Read, paging, sorting and filtering here are applied in
            // memory by ToDataSourceResult to the full list the API returned.
            return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.AssignEmailTemplate })]
        public async Task<ActionResult> TemplatePrivilege(int transactionTemplateCode, int emailTemplateTypeCode)
        {
            var groupRepository = new BLL.Common.SecurityGroupRepository(ConnectionString, CurrentLanguage);


            // All security groups go into ViewBag for the view to list.
            ViewBag.Groups = groupRepository.GetAll();

            var result1 = await _apiService.GetSecurityUserListByTemplateCode(transactionTemplateCode, emailTemplateTypeCode);
            var userList = result1.Response;

            // Defaults to an empty string so the view has a value when no users are assigned;
            // otherwise it holds the repository's groups for the assigned users.
            ViewBag.UserGroups = "";

            if (userList.Count > 0)
            {
                // Only the user codes are needed to look up their groups.
                var userIds = userList.Select(p => p.SecurityUserCode).ToList();
                ViewBag.UserGroups = groupRepository.GetGroupsBySecurityUserList(userIds);
            }

            var res = await _apiService.GetTemplateDetail(transactionTemplateCode);
            var model = res.Response;



            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.SaveAssignEmailTemplate })]
        public async Task<ActionResult> Save(TransactionTemplateModel model)
        {
            // Invalid input returns the model errors as JSON without calling the API.
            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });
            try
            {

                // A template code means an existing template that is edited under that code; null
                // means a new template is added.
                if (model.TransactionTemplateCode != null)
                {
                    var result = await _apiService.EditTransactionTemplate(model, model.TransactionTemplateCode.Value);

                    return result.IsSucceded ?

                        Json(new
                        {
                            success = true,
                            message = ValidationMessageRes.SaveSuccess
                        }) :
                        ResponseFailedMessage(result.Message, result.StatusCode);

                }
                else
                {
                    // New templates are sent with code 0 rather than null to the add call.
                    model.TransactionTemplateCode = 0;
                    var result = await _apiService.AddTransactionTemplate(model);

                    return result.IsSucceded ?

                         Json(new
                         {
                             success = true,
                             message = ValidationMessageRes.SaveSuccess
                         })
                         :
                         ResponseFailedMessage(result.Message, result.StatusCode);


                }

            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.E, "Save Transaction Template Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.AssignEmailTemplate })]
        public async Task<ActionResult> SaveUserTemplatePrivilege(List<SecurityUserTemplateModel> userTransactionTemplateLst)
        {

            try
            {
                // The whole list is sent in one call, so the success or failure message covers the
                // batch as a whole.
                var res = await _apiService.SaveUserTemplatePrivilege(userTransactionTemplateLst);
                return res.IsSucceded ?
                    Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) :
                    ResponseFailedMessage(res.Message, res.StatusCode);

            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.E, "Save User Email Template Privilege Error");

            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });


        }

        /// <summary>
        /// Returns a one-item list when a specific user is given; otherwise it loads every user of
        /// the group at the current user's location from the repository. For example, userId 7
        /// yields [7] with no repository call.
        /// </summary>
        private List<int> GetUsers(int groupCode, int? userId)
        {
            var userIdz = new List<int>();

            if (userId != null)
                userIdz.Add(userId.GetValueOrDefault());
            else
            {
                var userRepository = new BLL.Common.SecurityUserRepository(ConnectionString, CurrentLanguage);
                userIdz = userRepository.GetUsersByGroup((int)CurrentUser.LocationCode, groupCode);
            }

            return userIdz;
        }

        /// <summary>
        /// Output is cached for 60 seconds, so the type list served to clients can lag changes in
        /// the API by up to that long.
        /// </summary>
        [OutputCache(Duration = 60)]
        public async Task<JsonResult> GetTransactionTemplateTypes()
        {
            var request = new List<int>();

            // The two type IDs requested are fixed in code, so only these types are returned.
            request.Add(118);
            request.Add(119);


            var res = await _apiService.GetTransactionTemplateTypeByIDz(request);
            var result = res.Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

    }
}
