/*
 * Backs the resignation-reason screen: a Kendo grid, an add/edit dialog, delete, and a plain list
 * for dropdowns. Every data call goes through the injected IApiPersonalService. Each service
 * result becomes either a JSON message object or the failure response from ResponseFailedMessage,
 * keyed to a resource class. Opening the dialog without an id fetches the next serial. The submit
 * then edits or adds depending on whether ResignationCode is set, and it answers a "priorityExist"
 * failure with its own translated message.
 */
using Models.Security;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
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
    public class ResignationReasonController : BaseController
    {
        /// <summary>
        /// Every action except Index calls this service.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public ResignationReasonController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }


        #region Action

        /// <summary>
        /// Opening the page needs the ShowList privilege and is audited; the grid read below checks
        /// the same privilege but has no Audit attribute.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.ResignationReasonShowList })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region Get

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.ResignationReasonShowList })]
        public async Task<ActionResult> ResignationReason_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Copies the Kendo request's paging, sorting and filtering into searchModel so that
            // the service applies them.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiPersonlaService.ResignationReason_Read(searchModel);
            // A null Response becomes an empty page, so the grid still receives a valid
            // data-source shape.
            var result = response.Response ?? new PagingResult<ResignationReasonApiGridModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.ResignationReasonAdd, (int)SecurityPrivilegeEnum.ResignationReasonEdit })]
        public async Task<ActionResult> Save(int? id)
        {

            // No id means add mode: the form is prefilled with the next serial from the service.
            // ResignationCode stays unset, so the later submit adds a record rather than editing
            // one.
            if (!id.HasValue)
            {
                ///get next serial and fill model 
                var getNextSerial = await _apiPersonlaService.GetNextSerialResignationReason();
                return PartialView(new ResignationReasonApiSaveModel { Serial = getNextSerial.Response.ToString() });

            }

            // In edit mode, a failed load is answered with its message resolved through CommonRes
            // instead of the dialog.
            var response = await _apiPersonlaService.GetResignationReason(id);
            return !response.IsSucceded ? ResponseFailedMessage<global::Models.Base.Resources.CommonRes>(response.Message, response.StatusCode) : PartialView(response.Response);
        }
        #endregion

        #region Save

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.ResignationReasonAdd, (int)SecurityPrivilegeEnum.ResignationReasonEdit, (int)SecurityPrivilegeEnum.ResignationReasonSave })]
        public async Task<ActionResult> Save(ResignationReasonApiSaveModel model)
        {
            try
            {
                // Model validation runs inside the try, so an exception raised while building the
                // model error is also logged and answered with the general error.
                if (!ModelState.IsValid)
                    return Json(new { success = false, message = GetModelError() });

                WebApiResponse<ResignationReasonApiSaveModel> response;

                // A set ResignationCode means edit and is also used as the URL key; without it, a
                // new record is added.
                if (model.ResignationCode.HasValue)
                    response = await _apiPersonlaService.EditResignationReason(model, model.ResignationCode);

                else
                    response = await _apiPersonlaService.AddResignationReason(model);

                // The "priorityExist" message is translated through CommonRes and returned
                // directly, before the generic failure mapping below runs.
                if (!response.IsSucceded && response.Message == "priorityExist")
                    return Json(new { success = false, message = ResourceMessage<global::Models.Base.Resources.CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);

                return response.IsSucceded ? Json(new { success = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<global::Models.Base.Resources.CommonRes>(response.Message, response.StatusCode);
            }

            catch (Exception ex)
            {
                // After logging, control leaves the catch and reaches the general error reply
                // below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Controller,"Save Resignation Reason  Error", false);
            }
            // Reached only after an exception; every other path returns inside the try.
            return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
        #endregion
      
        #region Delete

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeEnum.ResignationReasonDelete })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiPersonlaService.RemoveResignationReason(id);

                // Delete failures are mapped through OrganizationCategoryRes, unlike Save, which
                // uses CommonRes.
                return response.IsSucceded ? Json(new { success = true, message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<global::Models.BasicData.Resources.OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogCategory.Controller, "Delete Resignation Reason   Error", false);
            }
            return Json(new { success = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        #endregion

        /// <summary>
        /// Cached in the browser for 60 seconds. The service Response is returned as it is, so a
        /// failed call sends null.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetResignationReasons()
        {
            var response = await _apiPersonlaService.GetResignationReasonList();
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

    }
}
