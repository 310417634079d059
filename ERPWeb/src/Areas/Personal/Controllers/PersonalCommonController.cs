/*
 * Exposes personnel lookup lists as JSON for use on the client. Each action calls one method on
 * the injected personnel API service, returns that call's Response payload and allows GET
 * requests. Each action also caches its output on the client for 60 seconds, so the browser reuses
 * a response for that window and calls the service again only after it expires.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Models.Base;
using Models.Personal;
using Models.Personal.BasicData.Educational;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class PersonalCommonController : BaseController
    {
        private readonly IApiPersonalService _apiPersonlaService;

        public PersonalCommonController(IApiPersonalService apiPersonlaService)
        {
            this._apiPersonlaService = apiPersonlaService;
        }

        /// <summary>
        /// Location Client means only the browser caches the response and the server keeps no copy,
        /// so each user's browser triggers its own service call.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetMainGrade()
        {
            // The response's success flag is not checked here or in the other actions, so whatever
            // Response holds, including null, is serialized as it is.
            var response = await _apiPersonlaService.GetMainGrade();
            var mainGrades = response.Response;

            return Json(mainGrades, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetEducationTypeList()
        {
            var response = await _apiPersonlaService.GetEducationTypeList();
            var educationTypes = response.Response;

            return Json(educationTypes, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetBasis()
        {
            var response = await _apiPersonlaService.GetBasis();
            var basisList = response.Response;

            return Json(basisList, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetDayRate()
        {
            // The action is named GetDayRate while the service method is GetDayRateList; clients
            // request it by the action name.
            var response = await _apiPersonlaService.GetDayRateList();
            var dayRates = response.Response;

            return Json(dayRates, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetVacationCollectType()
        {
            var response = await _apiPersonlaService.GetVacationCollectTypeList();
            var vacationCollectTypes = response.Response;

            return Json(vacationCollectTypes, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCentralVacationType()
        {
            var response = await _apiPersonlaService.GetCentralVacationTypeList();
            var centralVacationTypes = response.Response;

            return Json(centralVacationTypes, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetCalculateAccord()
        {
            // Like the other actions, this one returns the payload as it is, with no mapping or
            // filtering.
            var response = await _apiPersonlaService.GetCalculateAccord();
            var calculateAccord = response.Response;

            return Json(calculateAccord, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPostingBalance()
        {
            var response = await _apiPersonlaService.GetPostingBalance();
            var postingBalance = response.Response;

            return Json(postingBalance, JsonRequestBehavior.AllowGet);
        }
    }
}
