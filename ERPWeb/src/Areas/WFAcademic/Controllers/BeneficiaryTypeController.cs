/*
 * Manages the beneficiary type lookup records of the academic workflow area. Index renders the
 * page and AcademicBeneficiaryType_Read feeds a Kendo grid. The two Save overloads show and submit
 * the add/edit form, Delete removes a record, and GetAcademicBeneficiaryType returns the full list
 * as JSON. Each action calls the injected academic workflow service; when its IsSucceded is false,
 * the base controller's ResponseFailedMessage builds the reply from the service message and status
 * code. Save and Delete reply with a Tuple whose Item1 is the success flag and Item2 the message.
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
    public class BeneficiaryTypeController : BaseController
    {
        /// <summary>
        /// This is the single gateway to the service for all actions, set once in the constructor.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;
        public BeneficiaryTypeController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        /// <summary>
        /// The view is returned without a model or any service call; Audit appears only on this
        /// action.
        /// </summary>
        [Audit, DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicBeneficiaryType_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The full set is loaded and then shaped by ToDataSourceResult, which pages, sorts and
            // filters it in memory per the grid request.
            var response = await _apiWorkFlowAcademicService.GetAcademicBeneficiaryType();
            // Exceptions are not caught in this action, so a throwing service call escapes to
            // MVC's error handling.
            if (!response.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            var result = response.Response.ToDataSourceResult(request);
            // Without AllowGet, MVC's Json result would refuse this GET request.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// A null id yields an empty model for a new entry; a value loads that record for editing.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            var model = new AcademicBeneficiaryTypeModel();

            if (id != null)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicBeneficiaryType(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                // The loaded record replaces the blank model wholesale.
                model = response.Response;
            }
            // An Ajax request gets only the partial markup, while a normal request gets the full
            // page.
            if (this.Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        /// <summary>
        /// BeneficiaryTypeCode, not the id used to open the form, selects the path. A code of 3
        /// sends the model to Edit keyed by 3, and a null code sends it to Add.
        /// </summary>
        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicBeneficiaryTypeModel model)
        {
            // Validation runs before the try, so bad input returns the model errors with a false
            // flag and no service call.
            if (!ModelState.IsValid)
            {
                return Json(new Tuple<Boolean, String>(false, GetModelError()));
            }
            try
            {
                if (model.BeneficiaryTypeCode != null)
                {
                    var response = await _apiWorkFlowAcademicService.EditAcademicBeneficiaryType(model, model.BeneficiaryTypeCode);
                    return response.IsSucceded ? Json(new Tuple<Boolean, String>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicBeneficiaryType(model);
                    return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }

            catch (Exception e)
            {
                // A thrown exception is logged in full and control drops to the generic error
                // reply after the catch.
                LogInterface.WriteLog($"{e.ToString()}", LogInterface.LogCategory.Error, "Save  Beneficiary Type Error");
            }
            // Only an exception reaches this line, because both branches return directly.
            return Json(new Tuple<Boolean, String>(false, ValidationMessageRes.GeneralError));

        }

        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Deletion is by integer id with no model binding or validation.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicBeneficiaryType(id);
                return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }

            catch (Exception e)
            {
                LogInterface.WriteLog($"{e.ToString()}", LogInterface.LogCategory.Error, "Delete  Beneficiary Type Error");
            }
            // Reached solely after a logged exception; a failed service response returns earlier
            // through ResponseFailedMessage.
            return Json(new Tuple<Boolean, String>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// The client is allowed to cache this for 60 seconds, so saves or deletes may not appear
        /// in this list until that cache lapses.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicBeneficiaryType()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicBeneficiaryType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            // The whole list is returned as-is, not wrapped in a grid DataSourceResult.
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
