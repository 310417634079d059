/*
 * Handles the academic logistic lookup: a grid page, its JSON data source, an add-or-edit form and
 * delete, with all data work done by the injected IApiWFAcademicService. Every action tests the
 * wrapper's IsSucceded flag. On failure it returns the base controller's ResponseFailedMessage,
 * built from the wrapper's Message and StatusCode. The POST Save relies on LogisticCode to tell
 * edit from add.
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
    public class LogisticController : ERPWeb.Controllers.BaseController
    {
        /// <summary>
        /// Assigned once in the constructor and the only field, so each action works purely through
        /// this service.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public LogisticController(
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
        public async Task<ActionResult> AcademicLogistic_Read([DataSourceRequest] DataSourceRequest request)
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicLogistic();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            // ToDataSourceResult pages, sorts and filters the full list by the grid's request;
            // AllowGet lets the JSON go back to a GET, which MVC otherwise refuses.
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicLogisticModel model;

            // Editing loads the record by id and stops with the failure result if the service
            // cannot supply it; adding starts from a new empty model.
            if (id.HasValue)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicLogistic(id);

                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new AcademicLogisticModel();
            }

            // AJAX requests get only the form's partial view, other requests the full page.
            if (Request.IsAjaxRequest()) return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicLogisticModel model)
        {
            // Validation failures skip the service entirely and go to the else branch, which
            // returns the model errors as JSON.
            if (ModelState.IsValid)
            {
                try
                {
                    // A set LogisticCode selects edit, with the code passed as the key; null
                    // selects add. Either success returns SaveSuccess.
                    if (model.LogisticCode != null)
                    {
                        var response = await _apiWorkFlowAcademicService.EditAcademicLogistic(model, model.LogisticCode);
                        if (!response.IsSucceded)
                        {
                            return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                        }
                        return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                    }

                    var model1 = await _apiWorkFlowAcademicService.AddAcademicLogistic(model);
                    if (!model1.IsSucceded)
                    {
                        return ResponseFailedMessage<AcademicCommonRes>(model1.Message, model1.StatusCode);
                    }
                    return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                }
                catch (Exception exception)
                {
                    // Logged and swallowed, so execution continues after the if and returns the
                    // GeneralError JSON.
                    BLL.Base.LogInterface.WriteLog(exception.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save  Logistic Error");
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
                var model = await _apiWorkFlowAcademicService.RemoveAcademicLogistic(id);
                // A service failure is reported with the service's message; only an exception
                // reaches the GeneralError reply below.
                return model.IsSucceded
                    ? Json(new { success = true, responseText = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<AcademicCommonRes>(model.Message, model.StatusCode);
            }
            catch (Exception exception)
            {
                BLL.Base.LogInterface.WriteLog(exception.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Logistic Error");
            }
            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may cache this list for 60 seconds, so changes saved meanwhile can be
        /// missing from it until the cache runs out; AllowGet is what permits the plain GET.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicLogistic()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicLogistic();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
