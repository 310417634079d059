/*
 * Maintains general terminated reasons through the injected personal service. The grid reads pages
 * of records. The form opens blank with a fresh serial or filled from a stored reason. Saves and
 * deletes reply with a JSON object carrying IsValid and Message. A list action returns all reasons
 * for lookups. A posted model with GeneralTerminatedCode set is edited under that code, and
 * otherwise it is added. Service failures go through the base class's ResponseFailedMessage except
 * priorityExist, and thrown exceptions are logged and answered with a general error. No action
 * here carries a privilege attribute.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class GeneralTerminatedReasonController : BaseController
    {
        /// <summary>
        /// The one service instance from the constructor, used by every action; the controller
        /// holds no other state.
        /// </summary>
        private readonly IApiPersonalService _apiPersonlaService;
        public GeneralTerminatedReasonController(IApiPersonalService apiPersonlaService)
        {
            _apiPersonlaService = apiPersonlaService;
        }

        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> GeneralTerminatedReason_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The Kendo grid request is turned into the service's paging request, so paging,
            // sorting and filters travel with the search model.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = (await _apiPersonlaService.GeneralTerminatedReason_Read(searchModel)).Response;
            // A null response becomes an empty PagingResult so the grid shows no rows rather than
            // receiving null.
            if (response == null)
                response = new PagingResult<GeneralTerminatedReasonGridModel>();
            // AllowGet lets the grid fetch this JSON with GET, which ASP.NET MVC blocks by
            // default.
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Save(int? id)
        {

            // A null id means a new reason, so the form is prefilled with the next serial from the
            // service instead of being loaded.
            if (id == null)
            {
                var resultSerial = await _apiPersonlaService.GetNextSerialGeneralTerminatedReason();
              
                var model = new GeneralTerminatedReasonModel();
                model.Serial = resultSerial.Response.ToString();
                return PartialView(model);
            }
            else
            {
                var serviceResult = await _apiPersonlaService.GetGeneralTerminatedReason(id);
                // A failed lookup becomes an error result built from the service message and
                // status code; a found reason fills the same partial view.
                return !serviceResult.IsSucceded ? ResponseFailedMessage<CommonRes>(serviceResult.Message, serviceResult.StatusCode) : PartialView(serviceResult.Response);
            }
        }
        [HttpPost]
        public async Task<ActionResult> Save(GeneralTerminatedReasonModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                    return Json(new { IsValid = false, Message = GetModelError() });

                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                WebApiResponse<GeneralTerminatedReasonModel> result;
                // A set GeneralTerminatedCode marks an existing reason and is also the key passed
                // to the edit call.
                if (model.GeneralTerminatedCode != null)
                {
                    result = await _apiPersonlaService.EditGeneralTerminatedReason(model, model.GeneralTerminatedCode);
                }
                else
                {
                    result = await _apiPersonlaService.AddGeneralTerminatedReason(model);
                }

                // priorityExist is looked up in CommonRes and returned as an IsValid false JSON
                // object, not through the general failure path.
                if (!result.IsSucceded && result.Message == "priorityExist")
                {
                    return Json(new { IsValid = false, Message = ResourceMessage<CommonRes>(result.Message) }, JsonRequestBehavior.AllowGet);
                }

                return result.IsSucceded ? Json(new { IsValid = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save General Terminated Reason  Error");
            }

            // Reached only after a caught and logged exception; every path in the try block
            // returns first.
            return Json(new { IsValid = false, Message = ValidationMessageRes.GeneralError });

        }
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var serviceResult = await _apiPersonlaService.RemoveGeneralTerminatedReason(id);
                // A failed delete takes its message from OrganizationCategoryRes rather than
                // CommonRes.
                return serviceResult.IsSucceded ? Json(new { IsValid = true, Message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(serviceResult.Message, serviceResult.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete General Terminated Reason   Error");
            }

            return Json(new { IsValid = false, Message = ValidationMessageRes.GeneralError });

        }
        /// <summary>
        /// Client caching for 60 seconds means a reason added or changed may not appear in this
        /// list until the cached copy expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetGeneralTerminatedReasonList()
        {
            var result = await _apiPersonlaService.GetGeneralTerminatedReasonList();

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

    }
}
