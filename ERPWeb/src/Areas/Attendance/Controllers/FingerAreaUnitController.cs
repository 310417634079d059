/*
 * Manages the units of one finger-area project through the workflow API: a grid read by project
 * code, a form prefilled with the project's localized name, save, delete and a plain JSON list.
 * Save on POST first asks the API whether the unit's code already exists and stops with a message
 * if it does. Otherwise it edits when FingerAreaUnitCode has a value and adds when it does not.
 * Permissions on the form, save and delete actions are given as numeric privilege IDs.
 */
using BLL.Base;
using DAL;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Services;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Transactions;
using System.Web;
using System.Web.Mvc;


namespace ERPWeb.Areas.Attendance.Controllers
{
    public class FingerAreaUnitController : BaseController
    {
        /// <summary>
        /// Workflow API client from the constructor. Every operation here calls it.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;

        public FingerAreaUnitController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        public async Task<ActionResult> FingerAreaUnit_Read([DataSourceRequest] DataSourceRequest request, int? fingerAreaProjectCode)
        {
            // The whole unit list for the project is fetched. ToDataSourceResult then applies the
            // grid's paging, sorting and filtering in memory.
            var result = await _apiWorkFlowService.GetAllFingerAreaUnitByProjectCode(fingerAreaProjectCode.Value);
            var data = result.Response;
            // Null data becomes a grid result whose Errors holds the API message, or the generic
            // error when that message is empty.
            if (data == null)
                return Json(new DataSourceResult { Errors = !string.IsNullOrEmpty(result.Message) ? result.Message : ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13130 })]
        public async Task<ActionResult> Save(int fingerAreaProjectCode)
        {
            FingerAreaUnitModel viewmodel = new FingerAreaUnitModel();
            // The project is looked up only to show its name on the form. The name is Arabic or
            // English by the current language.
            var projectinfo = (await _apiWorkFlowService.GetFingerAreaProject(fingerAreaProjectCode)).Response;

            viewmodel.FingerAreaProjectCode = fingerAreaProjectCode;
            viewmodel.FingerAreaProjectName = CurrentLanguage == Languages.Arabic ? projectinfo.ArabicName : projectinfo.Name;

            if (Request.IsAjaxRequest())
            {
                return PartialView(viewmodel);
            }
            else
            {
                return View(viewmodel);
            }

        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13128, 13130 })]
        [HttpPost]
        public async Task<ActionResult> Save(FingerAreaUnitModel fingerAreaProject)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, Message = GetModelError() });
            }

            // The duplicate check runs before the try block, for both add and edit. A true
            // response blocks the save with the already-exists message, and an exception here is
            // not caught by the catch below.
            if ((await _apiWorkFlowService.IsFingerAreaUnitsCodeExist(fingerAreaProject)).Response)
            {
                return Json(new { Success = false, Message = AttendanceRes.ProjectUnitsAlreadyExistMsg });
            }

            try
            {
                WebApiResponse<int> response;
                // A FingerAreaUnitCode with a value means edit; a unit without one is added.
                if (fingerAreaProject.FingerAreaUnitCode.HasValue)
                {
                    response = await _apiWorkFlowService.EditFingerAreaUnit(fingerAreaProject);
                }
                else
                {
                    response = await _apiWorkFlowService.AddFingerAreaUnit(fingerAreaProject);
                }
                // Failures here are shaped with CommonRes as the resource type, while Delete uses
                // WFCommonRes.
                return response.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // The exception is logged and the generic error below is returned.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Finger Area Unit Error");
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13129 })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiWorkFlowService.DeleteFingerAreaUnit(id);
                return response.IsSucceded ? Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<WFCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Finger Area Unit Error");
            }

            return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
        }

        public async Task<JsonResult> GetAllFingerAreaUnitsByProjectCode(int fingerAreaProjectCode)
        {
            // The API response is returned as it is, with no null handling or error shaping,
            // unlike FingerAreaUnit_Read.
            var data = (await _apiWorkFlowService.GetAllFingerAreaUnitByProjectCode(fingerAreaProjectCode)).Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }
    }
}
