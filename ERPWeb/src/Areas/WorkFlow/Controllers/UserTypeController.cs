/*
 * Manages workflow user types through the workflow API service. It covers listing them in a Kendo
 * grid and in a plain list, add, edit and delete, and picking the disclaimer conditions attached
 * to a user type. The disclaimer GET stores the chosen user type code in Session. The POST and
 * Read actions read that code back, so the GET has to come first in the same session. Save and
 * delete turn API failures into JSON messages and log exceptions.
 */
using Models.WorkFlow;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class UserTypeController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;

        #region -- UserType --

        public UserTypeController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        #endregion

        #region -- UserType Index --

        /// <summary>
        /// Access is decided by the permission attribute; the action itself does no check.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)WorkFlowPrivileges.UserTypesIndex})]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Kendo grid source. Paging, sorting and filtering are applied in memory by
        /// ToDataSourceResult to the full list from the API.
        /// </summary>
        public async Task<ActionResult> UserType_Read([DataSourceRequest] DataSourceRequest request)
        {
            var result = await _apiWorkFlowService.GetAllUserType();
            var lstData = result.Response;
            return Json(lstData.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region -- UserType CRUD --

        /// <summary>
        /// A present id means editing: it needs the edit privilege and loads the existing record. A
        /// missing id needs the add privilege and starts from an empty model.
        /// </summary>
        public async Task<ActionResult> Save(int? id)
        {
            var privilegeCode = id.HasValue ? (int)WorkFlowPrivileges.EditUserType: (int)WorkFlowPrivileges.AddUserType;
            if (!CheckAuthorization(privilegeCode))
                return View(UnAuthorized);

            ApiUserTypeModel model = id.HasValue ? (await _apiWorkFlowService.GetUserTypeById(id.GetValueOrDefault())).Response : new ApiUserTypeModel();

            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)WorkFlowPrivileges.SaveUserType})]
        public async Task<ActionResult> Save(ApiUserTypeModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { res = false, message = GetModelError() });

            try
            {
                // For codes below 50 only: code 15 sets HaveEmployee to false, and any other code
                // such as 20 sets it to true. A code of 60 keeps the posted value, and a null code
                // skips this rule.
                if (model.UserTypeCode < 50  && model.UserTypeCode != null)
                    if (model.UserTypeCode == 15)
                        model.HaveEmployee = false;
                    else
                        model.HaveEmployee = true;

                var result = new WebApiResponse<int>();
                // A null code means a new user type. It is set to 0 before AddUserType, while a
                // non-null code goes to EditUserType.
                if (model.UserTypeCode != null)
                    result = await _apiWorkFlowService.EditUserType(model);
                else
                {
                    model.UserTypeCode = 0;
                    result = await _apiWorkFlowService.AddUserType(model);
                }

                // On API failure, the API's message and status code are passed to
                // ResponseFailedMessage.
                return result.IsSucceded ? Json(new { res = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception e)
            {
                BLL.Base.LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save UserType Error");
            }
            // Reached only after an exception has been logged, and returns the general error
            // message.
            return Json(new { res = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)WorkFlowPrivileges.DeleteUserType })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {

                // The delete privilege is enforced by the attribute. A failed API result or an
                // exception gives a JSON error, not an HTTP error.
                var result = await _apiWorkFlowService.DeleteUserType(id);
                return result.IsSucceded ? Json(new { res = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(result.Message, result.StatusCode);
            }
            catch (Exception e)
            {
                BLL.Base.LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete UserType Error");
            }
            return Json(new { res = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion

        /// <summary>
        /// Returns the unpaged user type list as JSON, for example for drop-downs.
        /// </summary>
        public async Task<ActionResult> GetUserTypes()
        {
            var result = await _apiWorkFlowService.GetAllUserTypeLst();
            var lstData = result.Response;
            return Json(lstData, JsonRequestBehavior.AllowGet);
        }

        #region -- UserType Disclaimer Condition --

        public ActionResult UserTypeDisclaimerCondition(int userTypeCode)
        {
            // Stores the code for the POST and Read actions below, which take it from Session
            // instead of the request.
            Session["UserTypeCode"] = userTypeCode;
            if (Request.IsAjaxRequest())
                return PartialView();
            else
                return View();
        }

        [HttpPost]
        public async Task<ActionResult> UserTypeDisclaimerCondition(int[] selectedIds)
        {
            try
            {
                // Unboxing a missing Session entry throws NullReferenceException. The catch below
                // logs it and returns the general error.
                int userTypeCode = (int)Session["UserTypeCode"];
                var result = await _apiWorkFlowService.SaveUserTypeDisclaimerCondition(userTypeCode, selectedIds);
                return result.IsSucceded ? Json(new { res = true, message = ValidationMessageRes.SaveSuccess}) : this.ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception e)
            {
                BLL.Base.LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save User Type Disclaimer Condition  Error");
            }
            return Json(new { res = false, message = ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> UserTypeDisclaimerCondition_Read([DataSourceRequest] DataSourceRequest request)
        {
            // This action has no try block, so a missing Session entry fails the request here.
            int userTypeCode = (int)Session["UserTypeCode"];
            var result = await _apiWorkFlowService.UserTypeDisclaimerCondition_Read(userTypeCode);
            var lstData = result.Response;
            return Json(lstData.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
