/*
 * Supports listing, adding, editing and deleting academic publication types by forwarding each
 * request to IApiWFAcademicService. The service returns a wrapper, and when its IsSucceded flag is
 * false the action returns ResponseFailedMessage with the wrapper's Message and StatusCode.
 * Otherwise the payload or a success message goes back. The GET Save prepares the form that the
 * POST Save receives, and PublicationTypeCode on the posted model decides between edit and add.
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
    public class PublicationTypeController : ERPWeb.Controllers.BaseController
    {
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public PublicationTypeController(
            IApiWFAcademicService apiWorkFlowAcademicService
            )
        {
            // Kept in the controller's only field for all later actions.
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

         [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicPublicationType_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The full list comes back unfiltered; ToDataSourceResult then applies the grid's
            // paging, sorting and filtering before it is returned as JSON.
            var response = await _apiWorkFlowAcademicService.GetAcademicPublicationType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicPublicationTypeModel model;

            // An id means a record is loaded for editing, and a failed load returns the failure
            // result rather than a view; no id gives a blank model for adding.
            if (id.HasValue)
            {
                var response = await _apiWorkFlowAcademicService.GetAcademicPublicationType(id);
                
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new AcademicPublicationTypeModel();
            }

            // AJAX requests get the partial view, others the full page.
            if (Request.IsAjaxRequest()) return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicPublicationTypeModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // A non-null PublicationTypeCode is edited under that code; a null one is
                    // added. Success in either case returns SaveSuccess.
                    if (model.PublicationTypeCode != null)
                    {
                        var response = await _apiWorkFlowAcademicService.EditAcademicPublicationType(model, model.PublicationTypeCode);
                        if (!response.IsSucceded)
                        {
                            return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                        }
                        return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                    }

                    var model1 = await _apiWorkFlowAcademicService.AddAcademicPublicationType(model);
                    if (!model1.IsSucceded)
                    {
                        return ResponseFailedMessage<AcademicCommonRes>(model1.Message, model1.StatusCode);
                    }
                    return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                }
                catch (Exception exception)
                {
                    // The exception is logged and not rethrown, so control reaches the
                    // GeneralError reply after the if.
                    BLL.Base.LogInterface.WriteLog(exception.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Publication Type Error");
                }
            }
            else
            {
                return Json(new { success = false, responseText = GetModelError() });
            }
            // Reached only through the catch above, since every other path returns earlier.
            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var model = await _apiWorkFlowAcademicService.RemoveAcademicPublicationType(id);
                // Service failure returns the service's message and status; success returns
                // DeleteSuccess.
                return model.IsSucceded
                    ? Json(new { success = true, responseText = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<AcademicCommonRes>(model.Message, model.StatusCode);
            }
            catch (Exception exception)
            {
                BLL.Base.LogInterface.WriteLog(exception.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Publication Type Error");
            }
            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so additions or deletions in that
        /// window may not appear in lists loaded from here; AllowGet permits the GET.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicPublicationType()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicPublicationType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
