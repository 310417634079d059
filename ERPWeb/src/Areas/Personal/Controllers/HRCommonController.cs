/*
 * Serves read-only lookup lists to the personal screens. Each list action awaits one call on the
 * injected API service and returns only that call's Response as JSON that GET requests may read.
 * The browser may cache each list for 60 seconds. One action differs: it computes a document's
 * expiration duration from a document code and an issue date, is not cached, and wraps the service
 * result in a small JSON object.
 */
using ERPWeb.Areas.Personal.IServices;
using Microsoft.CSharp;
using ERPWeb.Controllers;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.Personal.BasicData.Educational;
using Models.Personal.BasicData.JobOrg;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class HRCommonController : BaseController
    {
        #region constructor
        /// <summary>
        /// Set once in the constructor and used by every action; the actions keep no other state.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;

        public HRCommonController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }
        #endregion constructor

        #region methods

        /// <summary>
        /// لیست درجه اصلی از سرویس
        /// </summary>
        /// <returns> لیست درجه اصلی </returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetMainGrade()
        {
            // فراخوانی اکشن سرویس 
            var lst = (await _apiPersonlaService.GetMainGrade()).Response;
            // IsSucceded and Message from the service are dropped. A client receives whatever
            // Response holds, with no way to tell a failed call apart.
            return Json(lst, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// گرفتن نوع تحصیلی
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetEducationTypeList()
        {
            // Same pattern as the other lookups: one awaited service call, and its Response
            // returned unchanged.
            var lst = (await _apiPersonlaService.GetEducationTypeList()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// نحوه وصول مرخصی
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetVacationCollectType()
        {
            // Because of the client cache, two requests within 60 seconds from one browser reach
            // this action only once.
            var lst = (await _apiPersonlaService.GetVacationCollectTypeList()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// نوع مرخصی مرکزی
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCentralVacationType()
        {
            // The service method name carries a List suffix here, while the action name does not.
            var lst = (await _apiPersonlaService.GetCentralVacationTypeList()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// لیست نحوه محاسبه
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCalculateAccord()
        {
            // The response shape is decided entirely by the service; this action adds no mapping
            // or filtering.
            var lst = (await _apiPersonlaService.GetCalculateAccord()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// لیست روال ترازکاری
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPostingBalance()
        {
            // Cached like the other lookups; changes to the underlying list can take up to a
            // minute to appear in the browser.
            var lst = (await _apiPersonlaService.GetPostingBalance()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// لیست  لیست روش محاسبه
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCalculateWay()
        {
            // Same forward-and-serialize pattern as GetCalculateAccord.
            var lst = (await _apiPersonlaService.GetCalculateWay()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// نوع محل بيمه
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetInsuranceLocal()
        {
            // Returns the service list as is; null is serialized as a JSON null.
            var lst = (await _apiPersonlaService.GetInsuranceLocal()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// نوع معافيت بيمه
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetAbate()
        {
            // Cached on the client for 60 seconds, like the neighbouring insurance lookups.
            var lst = (await _apiPersonlaService.GetAbate()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// نوع اختياری
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetVoluntary()
        {
            // Same pattern as GetAbate, reading a different service list.
            var lst = (await _apiPersonlaService.GetVoluntary()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// نحوه پرداخت حقوق
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetSalaryPaymentMethod()
        {
            // Only the payload is returned; service errors are not reported to the caller.
            var lst = (await _apiPersonlaService.GetSalaryPaymentMethod()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// docCode and issueDate are bound from the request. With no output cache, every call
        /// reaches the service.
        /// </summary>
        public async Task<ActionResult>GetExpirationDurationDocument(int docCode,DateTime issueDate)
        {
           var result= await _apiPersonlaService.GetExpirationDurationDocument(docCode,issueDate);

            // The key is spelled isSucess, and the client must read it under that name. message
            // carries the computed Response, not an error text. Because Json is called without
            // AllowGet, ASP.NET MVC refuses to return this result to a GET request, so callers
            // must POST.
            return Json(new { isSucess = result.IsSucceded, message = result.Response });
        }
        /// <summary>
        /// ميزان مدارک
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetDocumentationDone()
        {
            // Last lookup in the controller, cached for 60 seconds like the others.
            var lst = (await _apiPersonlaService.GetDocumentationDone()).Response;
            return Json(lst, JsonRequestBehavior.AllowGet);
        }

        #endregion methods
    }
}
