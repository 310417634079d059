/*
 * Manages academic partner records by passing every action through the academic workflow API
 * service: an index page, a Kendo grid read, a form that opens either blank or loaded, a post that
 * either edits or adds, a post-only delete, and a client-cached JSON list. Each action checks the
 * service's IsSucceded flag. A failed call is turned into an error response by
 * ResponseFailedMessage with AcademicCommonRes. The two post actions also catch exceptions, log
 * them under the GENERAL category, and then return status false with the general error message.
 */
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.AppSettings;
using Models.Base.Lookups;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.AcademicDto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.WorkFlow;
using BLL.Base;
using ERPWeb.Areas.WorkFlow;
using Kendo.Mvc.Extensions;
namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class PartenerController : BaseController
    {
        /// <summary>
        /// The only dependency, given by the constructor; every action after Index reads or writes
        /// partners through it.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        /// <summary>
        /// Initializes a new instance of the <see cref="PartenerController"/> class.
        /// </summary>
        /// <param name="apiWorkFlowAcademicService">The API work flow academic service.</param>
        public PartenerController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        /// <summary>
        /// Index only renders the page; the grid on it loads its rows afterwards through
        /// AcademicPartener_Read.
        /// </summary>
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Acads the partener read.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicPartener_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Fetches the whole partner list; Kendo paging, sorting and filtering are then applied
            // in memory by ToDataSourceResult.
            var response = await _apiWorkFlowAcademicService.GetAcademicPartener();
            if (!response.IsSucceded)
            {
                // Returns before Response is touched, so a failed call never reaches the grid
                // conversion.
                return ResponseFailedMessage<Models.WorkFlow.AcademicResources.AcademicCommonRes>(response.Message, response.StatusCode);
            }

            // AllowGet is required because the grid reads with GET, and MVC refuses to serialize
            // JSON for GET requests without it.
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Saves the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
		[DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicPartenerModel model;
            // A null id opens a blank model for a new partner; any other id loads that partner and
            // stops on a failed lookup.
            if (id != null)
            {
                var cResponse = await _apiWorkFlowAcademicService.GetAcademicPartener(id);
                if (!cResponse.IsSucceded)
                    return ResponseFailedMessage<Models.WorkFlow.AcademicResources.AcademicCommonRes>(cResponse.Message, cResponse.StatusCode);

                model = cResponse.Response;
            }
            else
            {
                model = new AcademicPartenerModel();
            }
            // Ajax calls get the partial view for embedding in a dialog; direct navigation gets
            // the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        /// <summary>
        /// Saves the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicPartenerModel model)
        {
            // Invalid input is reported as status false with the collected model errors, and the
            // service is not called.
            if (!ModelState.IsValid)
            {
                return Json(new
                {
                    status = false,
                    message = GetModelError()
                });
            }

            try
            {
                // A non-null PartnerCode is taken to mean the partner already exists, so it goes
                // to edit, keyed by that code; otherwise the model is added as new.
                if (model.PartnerCode != null)
                {
                    var cResponse = await _apiWorkFlowAcademicService.EditAcademicPartener(model, model.PartnerCode);
                    return cResponse.IsSucceded ?
                         Json(new { status = true, message = ValidationMessageRes.SaveSuccess }) :
                         ResponseFailedMessage<Models.WorkFlow.AcademicResources.AcademicCommonRes>(cResponse.Message, cResponse.StatusCode);
                }
                var response = await _apiWorkFlowAcademicService.AddAcademicPartener(model);
                return response.IsSucceded ?
                    Json(new { status = true, message = ValidationMessageRes.SaveSuccess }) :
                    ResponseFailedMessage<Models.WorkFlow.AcademicResources.AcademicCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so control falls through to the general
                // error reply below.
                BLL.Base.LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.GENERAL,
                 $"Save  Partener Error");
            }
            // Reached only after a caught exception, because every path inside the try returns.
            return Json(new { status = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Delete accepts only POST, so a plain link or GET cannot remove a partner.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed service reply goes through ResponseFailedMessage; only a thrown
                // exception produces the general error below.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicPartener(id);
                return response.IsSucceded ?
                    Json(new { status = true, message = ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<Models.WorkFlow.AcademicResources.AcademicCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception queryException)
            {
                BLL.Base.LogInterface.WriteLog(queryException.ToString(), BLL.Base.LogInterface.LogCategory.GENERAL,
                 $"Delete Partener Error");
            }
            return Json(new { status = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Gets the academic partener.
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicPartener()
        {
            // The OutputCache attribute lets the browser reuse this list for up to 60 seconds, so
            // a partner added in that window may not appear yet in dropdowns fed by it.
            var response = await _apiWorkFlowAcademicService.GetAcademicPartener();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<Models.WorkFlow.AcademicResources.AcademicCommonRes>(response.Message, response.StatusCode);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
