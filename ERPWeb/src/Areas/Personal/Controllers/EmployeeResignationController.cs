/*
 * Serves the employee resignation screens: a list page, a grid read, a form load, a save post and
 * a delete post, each handing its work to the personal API service and turning the reply into a
 * view or JSON. The grid read turns the Kendo grid request into a paging request, sends the search
 * model, and converts the paged reply back for the grid. The form load builds a blank model dated
 * today when no id is given, and otherwise loads the stored record and marks it for edit or view.
 * Save and delete posts answer with a success flag and a message; any exception is logged and
 * replaced by the general error message.
 */
using Models.Security;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Personal;
using Models.DALTATOWebClients;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class EmployeeResignationController : BaseController
    {
        /// <summary>
        /// Set once in the constructor; every data-bound action in this controller goes through it.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public EmployeeResignationController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.EmployeeResignationShowList })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion


        #region Get

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.EmployeeResignationShowList })]
        public async Task<ActionResult> GetEmployeeResignation_Read([DataSourceRequest] DataSourceRequest request, EmployeeResignationSearcModel searchModel)
        {
            // The service receives only the search model, so the grid's paging, sorting and
            // filtering must be copied onto it before the call.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiPersonlaService.GetEmployeeResignation_Read(searchModel);
            // A reply with no payload becomes an empty page, so the grid gets an empty data set
            // rather than null.
            var result = response.Response ?? new PagingResult<EmployeeResignationGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.EmployeeResignationAdd, (int)SecurityPrivilegeEnum.EmployeeResignationEdit })]
        public async Task<ActionResult> Save(string strId, string strIsEdit)
        {
            bool isEdit = false;
            // A null or empty strId means a new record; otherwise strId goes through
            // GetDecryptedParam to give the int id used for the lookup.
            int? id = string.IsNullOrEmpty(strId) ? (int?)null : GetDecryptedParam(strId);

            // isEdit stays false unless strIsEdit is supplied, in which case the value returned by
            // GetDecryptedBoolParam replaces it.
            if (!string.IsNullOrEmpty(strIsEdit))
            { isEdit = GetDecryptedBoolParam(strIsEdit, ref isEdit); }

            if (!id.HasValue)
            {
                // Only the date part of the current UTC time is kept, so the new form opens with
                // today at midnight, and the Hijri field is derived from that same value so the
                // two dates agree.
                var dateNow = DateTime.UtcNow.Date;
                var obj = new EmployeeResignationModel()
                {
                    ResignationDate = dateNow,
                    ResignationDateHijri = DALTATO.Utilities.DateTimeUtilities.ConvertDateToHijri(dateNow)
                };

                return View(obj);
            }

            // The id from strId is the argument to this lookup.
            var response = await _apiPersonlaService.GetEmployeeResignationReasonByEmployeeCode(id.Value);

            // The edit flag is set on the loaded model after the call, because the model comes
            // from the API without it.
            response.Response.IsEdit = isEdit;
            return View(response.Response);
        }
        #endregion


        #region Save

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.EmployeeResignationAdd, (int)SecurityPrivilegeEnum.EmployeeResignationSave })]
        public async Task<ActionResult> Save(EmployeeResignationSaveModel model)
        {
            try
            {
                // Invalid posts are answered with the model errors before any API call is made.
                if (!ModelState.IsValid)
                    return Json(new { success = false, message = GetModelError() });

                WebApiResponse<EmployeeResignationSaveModel> response = await _apiPersonlaService.SaveEmployeeResignation(model);

                // A "priorityExist" failure has its message looked up in the CommonRes resources
                // and is returned with GET allowed; every other failure goes through
                // ResponseFailedMessage together with the status code.
                if (!response.IsSucceded && response.Message == "priorityExist")
                    return Json(new { success = false, message = ResourceMessage<global::Models.Base.Resources.CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);

                return response.IsSucceded ? Json(new { success = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<global::Models.Base.Resources.CommonRes>(response.Message, response.StatusCode);
            }

            catch (Exception ex)
            {
                // The full exception text is logged under the Controller category, then control
                // falls through to the general error reply.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Controller, "Save Employee Resignation Error", false);
            }
            // Reached only after an exception, because every path inside the try returns.
            return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion


        #region Delete

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.EmployeeResignationDelete })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiPersonlaService.RemoveEmployeeResignation(id);

                // Failure messages here are looked up in the OrganizationCategoryRes resources
                // rather than CommonRes.
                return response.IsSucceded ? Json(new { success = true, message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<global::Models.BasicData.Resources.OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogCategory.Controller, "Delete Employee Resignation   Error", false);
            }
            return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        #endregion


    }
}
