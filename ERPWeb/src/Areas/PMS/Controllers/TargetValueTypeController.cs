/*
 * Serves the PMS target-value-type page and a lookup list. GetTargetValueTypeForList calls the
 * injected IApiPMSService and returns the list as JSON, or returns ResponseFailedMessage with the
 * service's message and status code when IsSucceded is false.
 */
using BLL.Base;
using BLL.Logging;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using Models.Base;
using Models.Base.Resources;
using Models.PMS.Resources;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.PMS;
using ERPWeb.Areas.PMS.IServices;
namespace ERPWeb.Areas.PMS.Controllers
{
    public class TargetValueTypeController : BaseController
    {
        private readonly IApiPMSService _apiService;
        #region Constractor
        public TargetValueTypeController(IApiPMSService apiPMSService)
        {
            _apiService = apiPMSService;
        }
        #endregion
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> GetTargetValueTypeForList()
        {
            var response = await _apiService.GetTargetValueTypes();
            // AllowGet lets the list be fetched with GET, which MVC's JsonResult otherwise
            // rejects.
            return !response.IsSucceded ? ResponseFailedMessage<PMSCommonRes>(response.Message, response.StatusCode) : Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
