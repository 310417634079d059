/*
 * Runs the day-rate screens through the injected personal service. The grid reads pages of
 * records. The form opens either blank with a fresh serial or filled from a stored record. Posts
 * and deletes are answered with a JSON object carrying IsValid and Message. A posted record with
 * DayRateCode set is edited under that code, and one without it is added. Service failures other
 * than priorityExist are turned into responses by the base class's ResponseFailedMessage, and
 * thrown exceptions are logged and answered with a general error.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using DALTATO.Integration.Dto;
using DALTATO.Utilities;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class DayRateController : BaseController
    {
        /// <summary>
        /// The one service instance, supplied by the constructor and used by every action; the
        /// controller keeps no other state between requests.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;
        public DayRateController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> DayRate_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // Kendo sends paging, sorting and filtering in DataSourceRequest, so it is converted
            // into the paging request the service takes before the call.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = (await _apiPersonlaService.DayRate_Read(searchModel)).Response;
            // A missing response becomes an empty PagingResult, so the grid gets an empty data set
            // rather than null.
            if (response == null)
                response = new PagingResult<DayRateModel>();
            // AllowGet is required because ASP.NET MVC refuses to return JSON to a GET request by
            // default.
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(byte? id)
        {

            // A null id means a new record, so the form is prefilled with the next serial from the
            // service instead of being loaded.
            if (id == null)
            {
                var resultSerial = await _apiPersonlaService.GetNextSerialDayRate();
              
                var model = new DayRateModel();
                model.Serial = resultSerial.Response.ToString();
                return PartialView(model);
            }
            else
            {
                var serviceResult = await _apiPersonlaService.GetDayRate(id);
                // On failure the service message and status code become the error result; on
                // success the stored record fills the same partial view.
                return !serviceResult.IsSucceded ? ResponseFailedMessage<CommonRes>(serviceResult.Message, serviceResult.StatusCode) : PartialView(serviceResult.Response);
            }
        }
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(DayRateModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                    return Json(new { IsValid = false, Message = GetModelError() });

                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<DayRateModel> result;
                // A set DayRateCode marks an existing record and is also the key handed to the
                // edit call.
                if (model.DayRateCode != null)
                {
                    result = await _apiPersonlaService.EditDayRate(model, model.DayRateCode);
                }
                else
                {
                    result = await _apiPersonlaService.AddDayRate(model);
                }

                // priorityExist is singled out so its text is looked up as a CommonRes resource
                // and sent back as an IsValid false JSON object, not through the general failure
                // path below.
                if (!result.IsSucceded && result.Message == "priorityExist")
                {
                    return Json(new { IsValid = false, Message = ResourceMessage<CommonRes>(result.Message) }, JsonRequestBehavior.AllowGet);
                }

                return result.IsSucceded ? Json(new { IsValid = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Day Rate   Error");
            }

            // Reached only after an exception was caught and logged, since every path in the try
            // block returns.
            return Json(new { IsValid = false, Message = ValidationMessageRes.GeneralError });

        }
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(byte id)
        {
            try
            {
                var serviceResult = await _apiPersonlaService.RemoveDayRate(id);
                // Failure messages on delete are resolved against OrganizationCategoryRes, not
                // CommonRes.
                return serviceResult.IsSucceded ? Json(new { IsValid = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(serviceResult.Message, serviceResult.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Day Rate   Error");
            }

            return Json(new { IsValid = false, Message = ValidationMessageRes.GeneralError });

        }
        /// <summary>
        /// The browser may reuse this response for 120 seconds, so rates changed in that window can
        /// stay out of the list until it expires.
        /// </summary>
        [OutputCache(Duration = 120, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetDayRates()
        {
            var result = await _apiPersonlaService.GetDayRateList();

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

    }
}
