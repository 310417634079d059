/*
 * Backs the maintenance screens for academic institute records, passing every read and write to
 * the injected IApiWFAcademicService. Each service call returns a wrapper whose IsSucceded flag
 * picks the branch. Failures hand Message and StatusCode to the base controller's
 * ResponseFailedMessage, while successes return the payload or a success JSON. Index serves the
 * page, AcademicInstitute_Read feeds its grid, and the GET and POST Save actions show and submit
 * the form.
 */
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
    public class InstituteController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public InstituteController(
            IApiWFAcademicService apiWorkFlowAcademicService
            )
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicInstitute_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The service takes no grid request, so the full list comes back and
            // ToDataSourceResult applies the grid's paging, sorting and filtering to it in memory
            // here.
            var response = await _apiWorkFlowAcademicService.GetAcademicInstitute();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicInstituteModel model;

            // An id loads the existing record for editing, and a failed load returns the failure
            // result instead of a view; no id gives an empty model for a blank form.
            if (id.HasValue)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicInstitute(id);

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new AcademicInstituteModel();
            }

            if (Request.IsAjaxRequest()) return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicInstituteModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // A non-null InstituteCode is treated as an existing record and sent to edit,
                    // keyed by that code; a null code, as left by a blank form, goes to add. Both
                    // paths reply with the same SaveSuccess text.
                    if (model.InstituteCode != null)
                    {
                        var response = await _apiWorkFlowAcademicService.EditAcademicInstitute(model, model.InstituteCode);
                        if (!response.IsSucceded)
                        {
                            return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                        }
                        return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                    }

                    var model1 = await _apiWorkFlowAcademicService.AddAcademicInstitute(model);
                    if (!model1.IsSucceded)
                    {
                        return ResponseFailedMessage<AcademicCommonRes>(model1.Message, model1.StatusCode);
                    }
                    return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                }
                catch (Exception exception)
                {
                    // The exception is logged and swallowed, and control falls out of the if to
                    // the GeneralError reply, so the client still gets JSON with success false.
                    BLL.Base.LogInterface.WriteLog(exception.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Institute Error");
                }
            }
            else
            {
                return Json(new { success = false, responseText = GetModelError() });
            }
            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }


        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var model = await _apiWorkFlowAcademicService.RemoveAcademicInstitute(id);
                // A failed removal passes the service's own message and status on; GeneralError is
                // left for exceptions.
                return model.IsSucceded
                    ? Json(new { success = true, responseText = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<AcademicCommonRes>(model.Message, model.StatusCode);
            }
            catch (Exception exception)
            {
                BLL.Base.LogInterface.WriteLog(exception.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Institute Error");
            }
            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Location Client lets the browser reuse this response for 60 seconds, so a list fetched
        /// through here may not show a save or delete made in that window.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicInstitute()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicInstitute();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
