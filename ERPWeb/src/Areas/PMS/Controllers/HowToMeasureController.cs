/*
 * Renders the how-to-measure page and returns the how-to-measure entries as JSON. The data comes
 * through the PMS API service, and any API failure becomes a failure response.
 */
using AutoMapper;
using BLL.Base;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.ERP;
using Models.PMS;
using Models.PMS.PerformanceSystem;
using Models.PMS.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.PMS.Controllers
{
    public class HowToMeasureController : BaseController
    {
        private readonly IApiPMSService _apiService;

        public HowToMeasureController(IApiPMSService apiPMSService)
        {			
            _apiService = apiPMSService;
        }        

        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> GetHowToMeasureForList()
        {
            var result = await _apiService.GetHowToMeasures();

            // On failure, the message and status code go through the generic ResponseFailedMessage
            // with PMSCommonRes. On success, the response is sent as JSON over GET.
            return !result.IsSucceded
                ? ResponseFailedMessage<PMSCommonRes>(result.Message, result.StatusCode)
                : Json(result.Response,JsonRequestBehavior.AllowGet);
        }

    }
}
