/*
 * Serves the qualification screens: a grid page, paged grid data, an add/edit form, JSON save and
 * delete handlers, and a cached list for dropdowns. All data is read and written through the
 * injected API service. For a new record, the form is pre-filled with the next serial number the
 * service reports. Save chooses between edit and add by whether the model carries a
 * QualificationCode. Failures are reported as JSON with isSuccess false or through the base
 * controller's failure response.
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
    public class QualificationController : BaseController
    {
        #region constructor
        /// <summary>
        /// Assigned once by the constructor; every action uses it for its service calls.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public QualificationController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #endregion constructor
        #region methods
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Qualification.SecurityPrivilegeIDs.Preview })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> Qualification_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The Kendo grid request is converted to the service's paging request first, because
            // the service reads paging, sorting and filtering from the search model.
            searchModel.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);
            // فراخوانی اکشن سرویس با درخواست پیجینگ داینامیک
            var result = (await _apiPersonlaService.Qualification_Read(searchModel)).Response;
            // در صورت نال بودن نتیجه، نتیجه خالی قرار میدهیم
            if (result == null)
                result = new DALTATOArchitectureBase.Paging.PagingResult<QualificationModel>();
            // تبدیل نتیجه به دیتاسورس استاندارد کندو
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// فرم افزودن و ویرایش 
        /// </summary>
        /// <param name="id">کد مدرک تحصیلی</param>
        /// <returns>ویوی فرم افزودن و ویرایش</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Qualification.SecurityPrivilegeIDs.Add, (int)Qualification.SecurityPrivilegeIDs.Modify })]
        public async Task<ActionResult> Save(int? id)
        {
            // A missing id means the form opens for a new qualification.
            if (!id.HasValue)
            {
                // The serial is fetched only for new records. An edited qualification keeps the
                // serial returned by GetQualification.
                var serial = await _apiPersonlaService.GetNextSerialQualification();

                // The braces below are an ordinary block, not an object initializer; Serial is
                // assigned after construction.
                QualificationModel model = new QualificationModel();
                {
                    // The serial from the service is turned into text before it is placed on the
                    // model.
                    model.Serial = serial.Response.ToString();
                };

                return PartialView(model);
            }
            else
            {
                // فراخوانی سرویس جستجو
                WebApiResponse<QualificationModel> result = await _apiPersonlaService.GetQualification(id);

                // A failed lookup of an existing qualification returns the failure response in
                // place of the form.
                if (!result.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);

                return PartialView(result.Response);
            }
        }

        /// <summary>
        /// ذخیره مدرک تحصیلی
        /// </summary>
        /// <param name="model">مدرک تحصیلی</param>
        /// <returns>پاسخ جیسون</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4163 })]
        public async Task<ActionResult> Save(QualificationModel model)
        {
            try
            {
                // بررسی صحت مدل ورودی
                if (!ModelState.IsValid)
                    return Json(new { isSuccess = false, message = GetModelError() });

                var ClientFDateTime = GetClientDateTime(DateTime.UtcNow);

                // افزودن یا ویرایش
                WebApiResponse<QualificationModel> result;
                // A model with a QualificationCode is edited under that code. Without one, it is
                // added.
                if (model.QualificationCode.HasValue)
                {
                    result = await _apiPersonlaService.EditQualification(model, model.QualificationCode);
                }
                else
                {
                    result = await _apiPersonlaService.AddQualification(model);
                }

                // The "priorityExist" failure gets its text from CommonRes and a plain JSON
                // failure. Any other failure goes through ResponseFailedMessage below.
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
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.UnHandledException, "Save Qualification  Error");
            }

            // Returned only when the try block threw; the exception has already been written to
            // the log.
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// حذف مدرک تحصیلی
        /// </summary>
        /// <param name="id">کد مدرک تحصیلی</param>
        /// <returns>جیسون پاسخ</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Qualification.SecurityPrivilegeIDs.Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id is passed straight to the service. Failure text is resolved against
                // OrganizationCategoryRes.
                var result = await _apiPersonlaService.RemoveQualification(id);

                return result.IsSucceded ? Json(new { isSuccess = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<OrganizationCategoryRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // ثبت در گزارش خطا
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.UnHandledException, "Delete Qualification   Error");
            }

            // Fallback after a logged exception: the general error message with isSuccess false.
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Browsers may reuse this list for 60 seconds after fetching it.
        /// </summary>
        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public async Task<JsonResult> GetQualifications()
        {
            var lst = (await _apiPersonlaService.GetQualificationList()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

        #endregion methods
    }
}
