/*
 * Serves the vacation type setup screen, passing its reads and saves to an injected workflow API
 * service and returning that service's Response payload as JSON or as a partial view. Index and
 * GetVacationType fill the same three ViewBag lookups before rendering, so the dropdowns in the
 * page and in the partial can bind. The two save actions turn every outcome into a {success,
 * message} JSON object rather than letting an error reach the client. Two lookup reads are cached
 * in the browser.
 */
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Web.Mvc;
    using BLL.Base;
    using ERPWeb.Helper;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Models.Base;
    using Models.Base.Resources;
    using Models.WorkFlow;
    using DALTATOWeb.Helper;

    public class VacationTypeApiController : ERPWeb.Controllers.BaseController
    {
        /// <summary>
        /// Set once by the constructor and shared by every action except Index; the constructor
        /// does no null check.
        /// </summary>
        private readonly IApiWorkFlowService _apiWfService;

        public VacationTypeApiController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3545 })]
        public ActionResult Index()
        {
            ViewBag.Gender = CommonHelper.GetGender();
            ViewBag.RepeatVacationType = CommonHelper.GetRepeatVacationType();
            ViewBag.CalcVacationYearlyFrom = CommonHelper.GetCalcVacationYearlyFrom();
            return View();
        }
        public async Task<ActionResult> VacationType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            var post1 = await _apiWfService.GetSearchVacationType(searchModel);
            List<VacationTypeSettingModel> model = post1.Response;
            // The grid receives an empty JSON array instead of null when the service returns no
            // list.
            if (model == null)
            {
                model = new List<VacationTypeSettingModel>();
            }

            // Without AllowGet, MVC rejects a JSON result for a GET request, which is how this
            // grid read may arrive.
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15495 })]
        [JsonFilter(Param = "VacationTypeList", JsonDataType = typeof(List<VacationTypeSettingModel>))]
        public async Task<ActionResult> Edit(List<VacationTypeSettingModel> VacationTypeList)
        {
            bool isSuccess;
            string successMessage;
            try
            {
                // There are three outcomes: a succeeded response gives SaveSuccess, a failed
                // response gives SaveFailed, and an exception gives GeneralError. On an exception
                // the full exception text is logged under DbException, but the client sees only
                // the message.
                var response = await _apiWfService.EditVacationType(VacationTypeList);
                var id = response.Response;
                if (response.IsSucceded)
                {
                    isSuccess = true;
                    successMessage = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    isSuccess = false;
                    successMessage = ValidationMessageRes.SaveFailed;
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                successMessage = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DbException, "Save Vacation Type Error");
            }

            return Json(new
            {
                success = isSuccess,
                message = successMessage
            });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15495 })]
        public async Task<ActionResult> EditSingle(VacationTypeSettingModel vacationType)
        {
            bool isSuccess;
            string successMessage;
            try
            {

                // VacationCode is read from the posted model before the call. If the binder yields
                // a null model, that read throws, and the catch reports GeneralError.
                var response = await _apiWfService.EditVacationTypeSingle(vacationType, vacationType.VacationCode);
                var id = response.Response;
                if (response.IsSucceded)
                {
                    isSuccess = true;
                    successMessage = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    isSuccess = false;
                    successMessage = ValidationMessageRes.SaveFailed;
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
                successMessage = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DbException, "Save Vacation Type Error");
            }

            return Json(new
            {
                success = isSuccess,
                message = successMessage
            });
        }
        public async Task<JsonResult> GetVacationTypeInfo(byte vacationTypeId)
        {

            // The id is a byte, so only 0–255 can be bound. A null Response is serialized as-is,
            // with no fallback.
            var response = await _apiWfService.GetVacationTypeInfo(vacationTypeId);
            VacationTypeModel authority = response.Response;
            return Json(authority, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetVacationType(byte vacationTypeId)
        {
            // The same lookups as in Index are repeated here because the partial view is requested
            // on its own and needs its own dropdown data.
            ViewBag.Gender = CommonHelper.GetGender();
            ViewBag.RepeatVacationType = CommonHelper.GetRepeatVacationType();
            ViewBag.CalcVacationYearlyFrom = CommonHelper.GetCalcVacationYearlyFrom();

            var response = await _apiWfService.GetVacationTypeInfo(vacationTypeId);

            VacationTypeModel authority = response.Response;

            return PartialView("_VacationType", authority);
        }
        /// <summary>
        /// With Location set to Client, the browser reuses the response for 60 seconds, so a type
        /// saved through Edit may not appear in this list until that time has passed.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetAllVacationTypesName()
        {
            var response = await _apiWfService.GetAllVacationTypesName();
            var model = response.Response;
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetVacationTypes()
        {
            var response = await _apiWfService.GetVacationTypeList();
            var model = response.Response;
            return Json(model, JsonRequestBehavior.AllowGet);
        }
    }
}
