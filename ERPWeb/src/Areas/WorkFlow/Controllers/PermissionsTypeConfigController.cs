/*
 * Backs the time-permission type configuration screen: dropdown sources, a partial and a JSON view
 * of one type, and an edit action, all through the workflow API service. The list actions swap a
 * null response for an empty list, so the client always receives a JSON array. The edit action
 * answers with a success flag and a message, preferring the API's own failure text and falling
 * back to generic resources.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class PermissionsTypeConfigController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiWorkFlowService _apiWfService;

        public PermissionsTypeConfigController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }
        [Models.Common.Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3360 })]
        public ActionResult Index()
        {
            return View();
        }

        #region DropDown
        public async Task<JsonResult> GetTimePermissionsTypeList()
        {
           IList<TimePermissionsTypeModel> timePermissionsTypeList =  (await _apiWfService.GetTimePermissionsTypesList()).Response;


            // A null Response becomes an empty list, so the dropdown binds to an empty array
            // rather than null.
            return Json(timePermissionsTypeList ?? new List<TimePermissionsTypeModel>(), JsonRequestBehavior.AllowGet);
        }
        public async Task<JsonResult> GetPermissionsTypesIsShowInVacations()
        {
            IList<TimePermissionsTypeModel> timePermissionsTypeList = (await _apiWfService.GetPermissionsTypesIsShowInVacations()).Response;

            return Json(timePermissionsTypeList ?? new List<TimePermissionsTypeModel>(), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Renders the shared _PermissionsType partial for one type; the next action returns the
        /// same record as JSON instead.
        /// </summary>
        public async Task<ActionResult> GetTimePermissionType(int timePermissionCode)
        {
            var permissionType  = (await _apiWfService.GetTimePermissionsType(timePermissionCode)).Response;

        return PartialView("_PermissionsType", permissionType);
        }

        public async Task<ActionResult> GetTimePermissionTypeData(int timePermissionCode)
        {
            var result = await _apiWfService.GetTimePermissionsType(timePermissionCode);
            // When the API reports failure the client receives JSON null, not whatever Response
            // held.
            var PermissionType = result.IsSucceded ? result.Response : null;
            return Json(PermissionType, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Edit TimePermissionsType
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3361 })]
        public async Task<ActionResult> EditTimePermissionsType(TimePermissionsTypeModel permissionType)
        {
            bool status;
            string message;
            try
            {


                // The edit is keyed by the model's own TimePermissionCode, so the posted model
                // must carry it.
                var response = await _apiWfService.EditTimePermissionsType(permissionType, permissionType.TimePermissionCode);
                
                status = response.IsSucceded;
                message = response.Message;
                if (status)
                {
                    message = ValidationMessageRes.SaveSuccess;
                }
               else
                {
                    // An empty API message falls back to SaveFailed, so a failure always carries
                    // some text.
                    message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message;
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and reported as the general error with status false.
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Edit Time Permissions Type Error", false);
            }

            return Json(new g<bool, string>(status, message));
        }
        #endregion
    }
}
