/*
 * Handles the admin pages for recurrence types, with every read and write delegated to the
 * injected IApiWFAcademicService. The grid endpoint and the cached list endpoint both load the
 * full list from the service; the first shapes it with Kendo's ToDataSourceResult, and the second
 * returns it as is. The form flow is a GET Save that supplies an existing or new model, followed
 * by a POST Save that validates it and calls Edit or Add. Any response with IsSucceded false is
 * turned into a ResponseFailedMessage reply using AcademicCommonRes.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class RecurrenceTypeController : BaseController
    {
        /// <summary>
        /// The only field. It is set from the constructor and read by every data action.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;
        public RecurrenceTypeController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        #region Categories

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Loads every recurrence type and lets ToDataSourceResult apply the request's paging,
        /// sorting and filtering before returning the result as JSON.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicRecurrenceType_Read([DataSourceRequest] DataSourceRequest request)
        {
            WebApiResponse<System.Collections.Generic.IList<AcademicRecurrenceTypeModel>> response = await _apiWorkFlowAcademicService.GetAcademicRecurrenceType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            // AllowGet is set because MVC's Json result otherwise blocks GET requests.
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// An id such as 4 loads that record for editing, and a missing id gives an empty model for
        /// a new entry. A failed load returns the failure reply instead of the form.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicRecurrenceTypeModel model;
            if (id != null)
            {
                WebApiResponse<AcademicRecurrenceTypeModel> response = await _apiWorkFlowAcademicService.GetAcademicRecurrenceType(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new AcademicRecurrenceTypeModel();
            }
            // Script requests that send X-Requested-With get the partial form, and other requests
            // get the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }

        }

        /// <summary>
        /// The HttpPost attribute separates this overload from the GET loader. An invalid model
        /// state is answered with a JSON failure before the service is called.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicRecurrenceTypeModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, RetMsg = GetModelError() });
            }
            try
            {
                // RecurrenceTypeCode being set means an update: a code of 2 becomes
                // EditAcademicRecurrenceType(model, 2). A null code means an insert through
                // AddAcademicRecurrenceType.
                if (model.RecurrenceTypeCode != null)
                {
                    WebApiResponse<AcademicRecurrenceTypeModel> response = await _apiWorkFlowAcademicService.EditAcademicRecurrenceType(model, model.RecurrenceTypeCode);
                    return response.IsSucceded ? Json(new { Success = true, RetMsg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    WebApiResponse<AcademicRecurrenceTypeModel> response = await _apiWorkFlowAcademicService.AddAcademicRecurrenceType(model);
                    return response.IsSucceded ? Json(new { Success = true, RetMsg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception exp)
            {
                // The exception is logged, and execution continues to the GeneralError reply
                // instead of surfacing the exception.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Save Recurrence Type Error");
            }
            return Json(new { Success = false, RetMsg = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // IsSucceded alone picks the delete success message or the failure reply.
                WebApiResponse<Boolean> response = await _apiWorkFlowAcademicService.RemoveAcademicRecurrenceType(id);
                return response.IsSucceded ? Json(new { Success = true, RetMsg = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception exp)
            {
                // A thrown exception is logged, and the client receives the general error JSON
                // below.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Delete Recurrence Type Error");
            }
            return Json(new { Success = false, RetMsg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The unshaped list as JSON. The client may cache it for 60 seconds, so a recent change
        /// can stay invisible there until the cache expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicRecurrenceType()
        {
            WebApiResponse<System.Collections.Generic.IList<AcademicRecurrenceTypeModel>> response = await _apiWorkFlowAcademicService.GetAcademicRecurrenceType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);

        }

        #endregion

    }
}
