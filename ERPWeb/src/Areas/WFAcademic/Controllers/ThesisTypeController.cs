/*
 * Exposes the thesis type lookup records of the academic workflow area. Index renders the page,
 * AcademicThesisType_Read supplies a Kendo grid, and the GET and POST Save overloads show and
 * submit an add/edit form. Delete removes an entry, and GetAcademicThesisType returns the full
 * list as client-cached JSON. Each action relies on the injected academic workflow service and
 * passes any failed response, one whose IsSucceded is false, to the base controller's
 * ResponseFailedMessage. Save and Delete answer with a Tuple serialized as Item1 and Item2.
 */
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using BLL.Base;
using DALTATO.Integration.Services.Interfaces;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class ThesisTypeController : BaseController
    {
        /// <summary>
        /// This is the shared service reference for all actions, assigned once from the constructor
        /// argument.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;
        public ThesisTypeController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        /// <summary>
        /// Audit marks this action alone; it renders the view without fetching anything.
        /// </summary>
        [Audit, DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicThesisType_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Every thesis type is fetched, and ToDataSourceResult applies the grid's paging,
            // sorting and filtering to it in memory.
            var response = await _apiWorkFlowAcademicService.GetAcademicThesisType();
            // No exception handling surrounds this call, so a throw leaves the action unhandled
            // here.
            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            var result = response.Response.ToDataSourceResult(request);
            // AllowGet is necessary because MVC's Json result forbids GET by default.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// A missing id gives an empty model for a new thesis type; a present id loads the record
        /// to edit.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            var model = new AcademicThesisTypeModel();

            if (id != null)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicThesisType(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                // The loaded record takes the place of the empty model.
                model = response.Response;
            }
            // An Ajax caller gets a partial view, and any other caller gets the full page.
            if (this.Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        /// <summary>
        /// ThesisTypeCode chooses between editing and adding. A code of 4 triggers Edit keyed by 4,
        /// and a null code triggers Add.
        /// </summary>
        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicThesisTypeModel model)
        {
            // This validation sits before the try, so failures return with false and the
            // model-state text without touching the service.
            if (!ModelState.IsValid)
            {
                return Json(new Tuple<Boolean, String>(false, GetModelError()));
            }
            try
            {
                if (model.ThesisTypeCode != null)
                {
                    var response = await _apiWorkFlowAcademicService.EditAcademicThesisType(model, model.ThesisTypeCode);
                    return response.IsSucceded ? Json(new Tuple<Boolean, String>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicThesisType(model);
                    return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }

            catch (Exception e)
            {
                // A caught exception is logged in full, after which execution reaches the generic
                // error response.
                LogInterface.WriteLog($"{e.ToString()}", LogInterface.LogCategory.Error, "Save Thesis Type Error");
            }
            // This is reachable only after an exception, since each branch returns.
            return Json(new Tuple<Boolean, String>(false, ValidationMessageRes.GeneralError));

        }

        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The service deletes by this integer id; there is no validation step.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicThesisType(id);
                return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }

            catch (Exception e)
            {
                LogInterface.WriteLog($"{e.ToString()}", LogInterface.LogCategory.Error, "Delete Thesis Type Error");
            }
            // A failed service response returns through ResponseFailedMessage above, so this
            // fallback follows only a logged exception.
            return Json(new Tuple<Boolean, String>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// The 60-second client cache means the browser may reuse an older list after a save or
        /// delete.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicThesisType()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicThesisType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            // This sends the whole list without grid shaping.
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
