/*
 * Serves the vacation type screens: a grid page, paged grid data, an add/edit form, JSON save and
 * delete handlers, and a cached list for dropdowns. Every operation calls the injected API
 * service. The form action differs from the similar controllers in two ways: it first loads three
 * lookup lists into ViewBag, and it renders a full view rather than a partial one. New records are
 * pre-filled with the next serial from the service. Save decides between edit and add by
 * VacationCode.
 */
using ERPWeb.Areas.Personal.IServices;
using Kendo.Mvc.Extensions;
using ERPWeb.Controllers;
using Models.Personal;
using Models.Personal.BasicData.JobOrg;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class VacationTypeController : BaseController
    {
        #region constructor
        /// <summary>
        /// Set by the constructor; all actions share it and keep no other state.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public VacationTypeController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #endregion constructor
        #region methods
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)VacationType.SecurityPrivilegeIDs.Preview })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> VacationType_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Grid paging, sorting and filtering are moved onto the search model before the
            // service call, overwriting any bound PagingRequest.
            searchModel.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);
            // فراخوانی اکشن سرویس با درخواست پیجینگ داینامیک
            var result = (await _apiPersonlaService.VacationType_Read(searchModel)).Response;
            // در صورت نال بودن نتیجه، نتیجه خالی قرار میدهیم
            if (result == null)
                result = new DALTATOArchitectureBase.Paging.PagingResult<VacationTypeModel>();
            // تبدیل نتیجه به دیتاسورس استاندارد کندو
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// فرم افزودن و ویرایش 
        /// </summary>
        /// <param name="id">کد نوع مرخصی</param>
        /// <returns>ویوی فرم افزودن و ویرایش</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)VacationType.SecurityPrivilegeIDs.Add, (int)VacationType.SecurityPrivilegeIDs.Modify })]
        public async Task<ActionResult> Save(byte? id)
        {
            // The gender, repeat-type and yearly-calculation lists are loaded before the add/edit
            // branch, so both forms have them. These are three sequential service round trips on
            // every form request.
            ViewBag.Gender = (await _apiPersonlaService.GetGender()).Response;
            ViewBag.RepeatVacationType = (await _apiPersonlaService.GetRepeatVacationType()).Response;
            ViewBag.CalcVacationYearlyFrom = (await _apiPersonlaService.GetCalcVacationYearlyFrom()).Response;

            if (!id.HasValue)
            {
                // The next serial is requested only for a new vacation type; edits show the stored
                // serial.
                var serial = await _apiPersonlaService.GetNextSerialVacationType();

                // The braces below form a plain block after construction, not an initializer.
                VacationTypeModel model = new VacationTypeModel();
                {
                    model.Serial = serial.Response.ToString();
                };

                // A full View is returned here, unlike the partial views of the sibling
                // controllers.
                return View(model);
            }
            else
            {
                // فراخوانی سرویس جستجو
                WebApiResponse<VacationTypeModel> result = await _apiPersonlaService.GetVacationType(id);

                // A failed lookup skips the form and returns the base failure response. The
                // ViewBag lists loaded above go unused in that case.
                if (!result.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);

                return View(result.Response);
            }
        }

        /// <summary>
        /// ذخیره نوع مرخصی
        /// </summary>
        /// <param name="model">نوع مرخصی</param>
        /// <returns>پاسخ جیسون</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4199 })]
        public async Task<ActionResult> Save(VacationTypeModel model)
        {
            try
            {
                // بررسی صحت مدل ورودی
                if (!ModelState.IsValid)
                    return Json(new { isSuccess = false, message = GetModelError() });

                var ClientFDateTime = GetClientDateTime(DateTime.UtcNow);

                // افزودن یا ویرایش
                WebApiResponse<VacationTypeModel> result;
                // VacationCode present means edit under that code; absent means add.
                if (model.VacationCode.HasValue)
                {
                    result = await _apiPersonlaService.EditVacationType(model, model.VacationCode);
                }
                else
                {
                    result = await _apiPersonlaService.AddVacationType(model);
                }

                // "priorityExist" is looked up in CommonRes and returned as plain JSON. Every
                // other failure uses ResponseFailedMessage.
                if (!result.IsSucceded && result.Message == "priorityExist")
                {
                    string TextMessage = ResourceMessage<CommonRes>(result.Message);
                    return Json(new { isSuccess = false, message = TextMessage }, JsonRequestBehavior.AllowGet);
                }

                return result.IsSucceded ? Json(new { isSuccess = true, message = ValidationMessageRes.SaveSuccess })
                : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // ثبت در گزارش خطا
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.UnHandledException, "Save Vacation Type  Error");
            }

            // Only reached after an exception was caught and logged.
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// حذف نوع مرخصی
        /// </summary>
        /// <param name="id">کد نوع مرخصی</param>
        /// <returns>جیسون پاسخ</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)VacationType.SecurityPrivilegeIDs.Delete })]
        public async Task<ActionResult> Delete(byte id)
        {
            try
            {
                // The byte id goes straight to the service. Failure text is resolved against
                // OrganizationCategoryRes.
                var result = await _apiPersonlaService.RemoveVacationType(id);

                return result.IsSucceded ? Json(new { isSuccess = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<OrganizationCategoryRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // ثبت در گزارش خطا
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.UnHandledException, "Delete Vacation Type   Error");
            }

            // Fallback after a logged exception, with the general error message.
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// This list is cached in the browser for 120 seconds, twice as long as the other lookups
        /// in these controllers.
        /// </summary>
        [OutputCache(Duration = 120, Location = OutputCacheLocation.Client)]
        public async Task<JsonResult> GetVacationTypes()
        {
            // Only Response is serialized; a failed service call cannot be told apart by the
            // client.
            var lst = (await _apiPersonlaService.GetVacationTypeList()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

        #endregion methods
    }
}
