/*
 * Serves the military data screens: a list page, a grid read, a form load, a save post and a
 * delete post, all backed by the personal API service. The grid read converts the Kendo grid
 * request into a paging request and converts the paged reply back, using an empty page when there
 * is no payload. The form load returns a partial view with a new model dated today, or with the
 * stored record for an id. The save post adds or edits depending on whether the model carries a
 * code. Save and delete reply with a success flag and a message, and any exception is logged and
 * answered with the general error.
 */
using Models.Security;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.Payroll;
using Models.Personal.PersonalApi;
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
    public class MilitaryDataController : BaseController
    {
        /// <summary>
        /// Set once in the constructor and shared by every action that needs data.
        /// </summary>
        private readonly IApiPersonalService _apiService;


        public MilitaryDataController(IApiPersonalService apiService)
        {
               _apiService = apiService;
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.MilitaryData })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        #region Get

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.MilitaryData })]
        public async Task<ActionResult> MilitaryData_Read([DataSourceRequest] DataSourceRequest request, MilitaryDataSearchModel searchModel)
        {
            // Paging, sorting and filtering from the grid must be on the search model, since that
            // model is all the service receives.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiService.MilitaryData_Read(searchModel);
            // A missing payload becomes an empty paging result, so the grid always gets a data
            // set.
            var result = response.Response ?? new PagingResult<MilitaryDataGridApiModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.MilitaryDataAdd, (int)SecurityPrivilegeEnum.MilitaryDataEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            if (!id.HasValue)
            {

                // A new form starts with all three dates set to today's UTC date, with the time
                // part removed.
                var obj = new MilitaryDataSaveApiModel()
                {
                    MilitaryDate = DateTime.UtcNow.Date,
                    MilitaryExpireDate = DateTime.UtcNow.Date,
                    StandbyExpireDate = DateTime.UtcNow.Date
                };

                // A partial view is returned, so the form renders inside the calling page rather
                // than as a full page.
                return PartialView(obj);
            }

            var response = await _apiService.GetMilitaryDataById(id.Value);
            // On failure the method returns before response.Response is read, so the record is
            // used only after a successful load.
            if (!response.IsSucceded)
                return ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);


            // EmployeeCode is passed through ViewBag as well as inside the model.
            ViewBag.EmployeeCode = response.Response.EmployeeCode;
            return PartialView(response.Response);
        }



        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.MilitaryDataAdd, (int)SecurityPrivilegeEnum.MilitaryDataEdit })]
        public async Task<ActionResult> Save(MilitaryDataSaveApiModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                    return Json(new { success = false, message = GetModelError() });
                // Both the add and the edit calls return this same response type, so one variable
                // serves both branches.
                WebApiResponse<int> response;

                // A present MilitaryDataCode means an existing record to update; for example, a
                // post with a null code goes to AddMilitaryData.
                if (model.MilitaryDataCode.HasValue)
                    response = await _apiService.EditMilitaryData(model);

                else
                    response = await _apiService.AddMilitaryData(model);

                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }

            catch (Exception ex)
            {
                // The full exception text is logged, then control falls through to the general
                // error reply.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Controller, "Save Military Data  Error", false);
            }
            // Reached only after an exception, because both outcomes inside the try return.
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.MilitaryDataDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiService.DeleteMilitaryData(id);

                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }

            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Controller, "Delete Military Data  Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion

    }
}
