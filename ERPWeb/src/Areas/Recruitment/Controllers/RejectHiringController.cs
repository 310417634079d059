/*
 * Manages the list of reasons for rejecting a hire. It provides a grid page with its paged read,
 * an add/edit dialog with its save, delete, and a client-cached full list for other screens, all
 * delegated to IApiRecruitmentService. Every action except GetRejectHiring carries
 * DALTATOAuthorizationActionFilterBefore. A failed grid read returns an error through
 * ResponseFailedMessage rather than an empty grid. Saves edit when RejectHiringCode is set and add
 * otherwise. Changing actions reply with an isSuccess/message JSON object, and exceptions are
 * logged.
 */
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.Recruitment;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Logging;
using Models.Base;
using System.Transactions;
using Models.Recruitment.Resources;
using Models.Common;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class RejectHiringController : BaseController
    {
        private readonly IApiRecruitmentService _recruitmentService;

        public RejectHiringController(IApiRecruitmentService recruitmentService)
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
        public async Task<ActionResult> RejectHiring_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel search)
        {
            // Paging and sorting from the Kendo grid are copied onto the search model before the
            // service call.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _recruitmentService.GetReasonsRejectHirings_Read(search);

            // On failure the service's message and status code are returned, so the grid receives
            // an error instead of data.
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }

            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            RejectHiringModel model;

            // With an id the stored reason is loaded for editing; without one the dialog opens on
            // a blank model.
            if (id.HasValue)
            {
                var result = await _recruitmentService.GetReasonsRejectHirings(id);

                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                }

                model = result.Response;
            }
            else
            {
                model = new RejectHiringModel();
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(RejectHiringModel model)
        {
            // Validation errors are returned as JSON before any service call is made.
            if (!ModelState.IsValid)
            {
                return Json(new { isSuccess = false, message = GetModelError() });
            }
            try
            {
                // A non-null RejectHiringCode means the reason already exists and is edited under
                // that code; otherwise it is added.
                if (model.RejectHiringCode != null)
                {
                    var result = await _recruitmentService.EditReasonsRejectHiring(model, model.RejectHiringCode);

                    return result.IsSucceded
                    ? Json(new { isSuccess = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
                }

                var resultAdd = await _recruitmentService.AddReasonsRejectHiring(model);
                return resultAdd.IsSucceded
                    ? Json(new { isSuccess = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(resultAdd.Message, resultAdd.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions are logged, and control then reaches the general error reply below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.BLL, "Save Reject Hiring Error", false);
            }
            return Json(new { isSuccess = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });

        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The service decides whether the reason can be removed, and its message is passed
                // back to the caller on failure.
                var result = await _recruitmentService.RemoveReasonsRejectHiring(id);

                return result.IsSucceded
                    ? Json(new { isSuccess = true, message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) 
                    : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.BLL, "Delete Reasons Reject Hiring Error", false);
            }
            return Json(new { isSuccess = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so reasons saved or deleted above
        /// can take up to a minute to appear in this list.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetRejectHiring()
        {
            // This overload takes no argument and returns the whole list, unlike the id overload
            // used by Save.
            var result = await _recruitmentService.GetReasonsRejectHirings();

            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
