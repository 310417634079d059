/*
 * Runs the admin screens for military records. The Kendo grid, the partial form and the save and
 * delete posts all call the injected personal API service and turn its responses into views or
 * JSON. Save (GET) for a new record first asks the service for the next serial and writes it into
 * the model, so the form opens numbered. Save (POST) routes by MilitaryCode to edit or add and
 * returns a resource message for the "priorityExist" failure. Any other failure, or a thrown
 * exception, ends in an error reply.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Personal;

namespace ERPWeb.Areas.Personal.Controllers
{
    #region Military

    public class MilitaryController : BaseController
    {
        /// <summary>
        /// Set by the constructor; all reads and writes in this controller go through it.
        /// </summary>
        readonly IApiPersonalService _apiPersonlaService;
        public MilitaryController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        #region Config

        /// <summary>
        /// Audited and gated by the Military privilege; returns the default view with no model.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.Military })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion
        #region Military_Read

        /// <summary>
        /// The grid's paging state is placed in the search model before the service call.
        /// </summary>
        public async Task<ActionResult> Military_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResult = await _apiPersonlaService.Military_Read(searchModel);

            var result = apiResult.Response;

            // A null response becomes an empty paging result, so the grid shows no rows instead of
            // failing on null.
            if (result == null)
                result = new DALTATOArchitectureBase.Paging.PagingResult<MilitaryModel>();

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        #endregion
        #region Save

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.Military_Edit, (int)Privileges.Military_New })]
        public async Task<ActionResult> Save(int? id)
        {
            // A null id starts a new record: the service's next serial is converted to a string
            // and placed in Serial before the form renders.
            if (id == null)
            {
                var apiResultnew = await _apiPersonlaService.GetMilitaryNextSerial();
                var mod = new MilitaryModel();
                mod.Serial = apiResultnew.Response.ToString();
                return PartialView(mod);
            }
            var apiResult = await _apiPersonlaService.GetMilitary(id);
            // When the lookup fails, the service's message and status code are returned instead of
            // the form.
            if (!apiResult.IsSucceded)
                return ResponseFailedMessage<CommonRes>(apiResult.Message, apiResult.StatusCode);

            return PartialView(apiResult.Response);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.Military_Edit, (int)Privileges.Military_New })]
        public async Task<ActionResult> Save(MilitaryModel model)
        {
            try
            {
                // Invalid input returns the model errors before any add or edit call.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }

                DateTime? clientDateTime = GetClientDateTime(DateTime.UtcNow);

                DALTATO.Integration.Dto.WebApiResponse<MilitaryModel> apiResult;
                // MilitaryCode selects the call: a code of 12 calls EditMilitary(model, 12), and a
                // null code calls AddMilitary(model).
                if (model.MilitaryCode != null)
                {
                    apiResult = await _apiPersonlaService.EditMilitary(model, model.MilitaryCode);
                }
                else
                {
                    apiResult = await _apiPersonlaService.AddMilitary(model);
                }
                // "priorityExist" is answered with its CommonRes resource text before the general
                // failure handling runs.
                if (!apiResult.IsSucceded && apiResult.Message == "priorityExist")
                {
                    return Json(new { success = false, message = ResourceMessage<CommonRes>(apiResult.Message) }, JsonRequestBehavior.AllowGet);
                }
                if (!apiResult.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(apiResult.Message, apiResult.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception ex)
            {
                // The exception is logged as an error, and control falls to the general-error
                // reply; successful and failed calls in the try have already returned.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Log_Error, $"Save Military Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion
        #region Delete

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Privileges.Military_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed removal returns the service's message, resolved through
                // OrganizationCategoryRes resources.
                var apiResult = await _apiPersonlaService.RemoveMilitary(id);
                if (!apiResult.IsSucceded)
                    return ResponseFailedMessage<OrganizationCategoryRes>(apiResult.Message, apiResult.StatusCode);

                return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Log_Error, $"Delete Military Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        }

        #endregion
        /// <summary>
        /// The browser may cache this response for 60 seconds, so a change made in that time may
        /// not show up in the list until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetMilitary()
        {
            // Returns every military record from the service as a JSON list, without paging.
            var apiResult = await _apiPersonlaService.GetMilitaryList();
            IList<MilitaryModel> lst = apiResult.Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }


    }
    #endregion
}
