/*
 * Serves the faculty screens: a grid page, paged grid data, an add/edit form, JSON save and delete
 * handlers, and a short cached list for dropdowns. Every read and write is forwarded to the
 * injected personal API service. The controller only converts requests and responses around those
 * calls. Kendo grid requests are turned into the service's paging request, and service paging
 * results are turned back into a Kendo data source. Save and delete answer with a JSON object
 * holding isSuccess and message, or the base controller's failure response.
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
    public class FacultyController : BaseController
    {
        #region constructor
        /// <summary>
        /// Assigned only in the constructor and shared by every action of this controller.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public FacultyController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #endregion constructor
        #region methods
        /// <summary>
        /// Returns the grid page with no model; the attributes gate and audit the request before
        /// the view is rendered.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Faculty.SecurityPrivilegeIDs.Preview })]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> Faculty_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Paging, sorting and filtering from the Kendo grid are copied onto the search model
            // before the service call, replacing any PagingRequest bound from the request.
            searchModel.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);
            // فراخوانی اکشن سرویس با درخواست پیجینگ داینامیک
            var result = (await _apiPersonlaService.Faculty_Read(searchModel)).Response;
            // در صورت نال بودن نتیجه، نتیجه خالی قرار میدهیم
            if (result == null)
                result = new DALTATOArchitectureBase.Paging.PagingResult<FacultyModel>();
            // تبدیل نتیجه به دیتاسورس استاندارد کندو
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// فرم افزودن و ویرایش 
        /// </summary>
        /// <param name="id">کد دانشکده</param>
        /// <returns>ویوی فرم افزودن و ویرایش</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Faculty.SecurityPrivilegeIDs.Add, (int)Faculty.SecurityPrivilegeIDs.Modify })]
        public async Task<ActionResult> Save(short? id)
        {
            // No id means a new faculty, so an empty model is rendered and nothing is fetched.
            if (!id.HasValue)
            {
                return PartialView(new FacultyModel());
            }
            else
            {
                // فراخوانی سرویس جستجو
                WebApiResponse<FacultyModel> result = await _apiPersonlaService.GetFaculty(id);

                // A failed lookup returns the base controller's failure response, built from the
                // service message and status code, instead of the form.
                if (!result.IsSucceded)
                    return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);

                return PartialView(result.Response);
            }
        }

        /// <summary>
        /// ذخیره دانشکده
        /// </summary>
        /// <param name="model">دانشکده</param>
        /// <returns>پاسخ جیسون</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 4143 })]
        public async Task<ActionResult> Save(FacultyModel model)
        {
            try
            {
                // بررسی صحت مدل ورودی
                if (!ModelState.IsValid)
                    return Json(new { isSuccess = false, message = GetModelError() });

                var ClientFDateTime = GetClientDateTime(DateTime.UtcNow);

                // افزودن یا ویرایش
                WebApiResponse<FacultyModel> result;
                // A model that already carries FacultyCode is sent as an edit of that code. A
                // model without one is added as a new faculty.
                if (model.FacultyCode.HasValue)
                {
                    result = await _apiPersonlaService.EditFaculty(model, model.FacultyCode);
                }
                else
                {
                    result = await _apiPersonlaService.AddFaculty(model);
                }

                // The "priorityExist" failure is handled here. Its text is looked up as a key in
                // CommonRes and sent back as a plain JSON failure, so it is not passed through
                // ResponseFailedMessage.
                if (!result.IsSucceded && result.Message == "priorityExist")
                {
                    string TextMessage = ResourceMessage<CommonRes>(result.Message);
                    return Json(new { isSuccess = false, message = TextMessage }, JsonRequestBehavior.AllowGet);
                }

                // Every other failure, including ones without a message, goes to
                // ResponseFailedMessage with CommonRes as the resource set.
                return result.IsSucceded ? Json(new { isSuccess = true, message = ValidationMessageRes.SaveSuccess })
                : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // ثبت در گزارش خطا
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.UnHandledException, "Save Faculty  Error");
            }

            // Reached only after an exception was caught and logged; the client gets the general
            // error text.
            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// حذف دانشکده
        /// </summary>
        /// <param name="id">کد دانشکده</param>
        /// <returns>جیسون پاسخ</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Faculty.SecurityPrivilegeIDs.Delete })]
        public async Task<ActionResult> Delete(short id)
        {
            try
            {
                // Failure messages for delete are resolved against OrganizationCategoryRes rather
                // than CommonRes.
                var result = await _apiPersonlaService.RemoveFaculty(id);

                return result.IsSucceded ? Json(new { isSuccess = true, message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<OrganizationCategoryRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // ثبت در گزارش خطا
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.UnHandledException, "Delete Faculty   Error");
            }

            return Json(new { isSuccess = false, message = ValidationMessageRes.GeneralError });
        }


        /// <summary>
        /// The browser may reuse this response for 60 seconds, so a faculty added or deleted in
        /// that time can be missing from dropdowns until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public async Task<JsonResult> GetFacultys()
        {
            // Only Response is serialized, so the client never sees the service's success flag or
            // message.
            var lst = (await _apiPersonlaService.GetFacultyList()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

        #endregion methods
    }
}
