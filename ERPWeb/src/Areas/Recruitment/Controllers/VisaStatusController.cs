/*
 * Manages the list of visa statuses through IApiRecruitmentService. It provides a grid page with
 * its paged read, an add/edit dialog with its save, delete, and a client-cached full list for
 * other screens. Every action except GetVisaStatus carries DALTATOAuthorizationActionFilterBefore.
 * Grid and dialog loads that fail return the service's message and status code through
 * ResponseFailedMessage. The POST Save edits when VisaStatusCode is set and adds otherwise. Save
 * and Delete reply with an isSuccess/message JSON object, log any exception, and then return a
 * general error.
 */
using BLL.Logging;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class VisaStatusController : BaseController
    {
        private readonly IApiRecruitmentService _recruitmentService;

        public VisaStatusController(IApiRecruitmentService recruitmentService)
        {
            _recruitmentService = recruitmentService;
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }


        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> VisaStatus_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel search)
        {
            // Paging and sorting from the Kendo grid are copied onto the search model before the
            // service call.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _recruitmentService.GetVisaStatuss_Read(search);

            // If the read fails, the grid receives the service's error instead of an empty page.
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }

            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            VisaStatusModel model;

            // With an id the stored status is loaded for editing, and a failed lookup returns the
            // error response; without an id a blank model is used.
            if (id.HasValue)
            {
                var result = await _recruitmentService.GetVisaStatus(id);

                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                }

                model = result.Response;
            }
            else
            {
                model = new VisaStatusModel();
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(VisaStatusModel model)
        {
            // Validation errors are returned as JSON before any service call is made.
            if (!ModelState.IsValid)
            {
                return Json(new { isSuccess = false, message = GetModelError() });
            }
            try
            {
                // A non-null VisaStatusCode means the status already exists and is edited under
                // that code; otherwise it is added.
                if (model.VisaStatusCode != null)
                {
                    var result = await _recruitmentService.EditVisaStatus(model, model.VisaStatusCode);

                    return result.IsSucceded
                        ? Json(new { isSuccess = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                }

                var resultAdd = await _recruitmentService.AddVisaStatus(model);
                return resultAdd.IsSucceded
                    ? Json(new { isSuccess = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(resultAdd.Message, resultAdd.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions are logged, and control then reaches the general error reply below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.BLL, "Save Visa Status Error", false);
            }
            return Json(new { isSuccess = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });

        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Whether the status can be removed is left to the service, and its message is
                // passed back on failure.
                var result = await _recruitmentService.RemoveVisaStatus(id);

                return result.IsSucceded
                ? Json(new { isSuccess = true, message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess })
                : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.BLL, "Delete  Visa Status Error", false);
            }
            return Json(new { isSuccess = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so statuses saved or deleted above
        /// can take up to a minute to appear here.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetVisaStatus()
        {
            // This overload takes no argument and returns the whole list, unlike the id overload
            // used by Save.
            var result = await _recruitmentService.GetVisaStatus();

            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
