/*
 * Handles maintenance of academic committee roles by forwarding listing, loading, creating,
 * updating and deleting to the injected academic workflow API service. Grid reads take the
 * complete role list from the service and apply the Kendo request's paging, sorting and filtering
 * in memory. The GET Save prepares the form, and the POST Save edits when a role code is posted
 * and adds otherwise; both writes reply with a JSON success flag and message. Exceptions in Save
 * and Delete are logged and reported as a general error, and the lookup list action can be held by
 * the browser for 60 seconds.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.UI;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class CommitteeRoleController : BaseController
    {
        /// <summary>
        /// Holds the service client that every action in this controller calls.
        /// </summary>
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public CommitteeRoleController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOAuthorizationActionFilterBefore]

        public async Task<ActionResult> AcademicCommitteeRole_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The full role list comes back on every grid read; the DataSourceRequest then decides
            // which page and order reach the grid.
            WebApiResponse<System.Collections.Generic.IList<AcademicCommitteeRoleModel>> apiResult = await _apiWorkFlowAcademicService.GetAcademicCommitteeRole();
            if (!apiResult.IsSucceded)
            {
                // Service failures are not thrown; they are passed with their message and status
                // code to the base-class failure helper.
                return ResponseFailedMessage<AcademicCommonRes>(apiResult.Message, apiResult.StatusCode);
            }

            return Json(apiResult.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicCommitteeRoleModel model;

            // Opening the form for an existing role fetches it first; a failed fetch returns the
            // error rather than an empty form.
            if (id.HasValue)
            {
                WebApiResponse<AcademicCommitteeRoleModel> apiResult = await _apiWorkFlowAcademicService.GetAcademicCommitteeRole(id);
                if (!apiResult.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(apiResult.Message, apiResult.StatusCode);
                }

                model = apiResult.Response;
            }
            else
            {
                model = new AcademicCommitteeRoleModel();
            }

            // Script-driven requests get the bare form for embedding; other requests get it inside
            // the full layout.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicCommitteeRoleModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, errorMessage = GetModelError() });
            }

            try
            {
                // CommitteeRoleCode drives the choice: set means update the existing role, null
                // means create a new one.
                if (model.CommitteeRoleCode != null)
                {
                    WebApiResponse<AcademicCommitteeRoleModel> result = await _apiWorkFlowAcademicService.EditAcademicCommitteeRole(model, model.CommitteeRoleCode);

                    return result.IsSucceded
                        ? Json(new { success = true, successMessage = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<AcademicCommonRes>(result.Message, result.StatusCode);
                }
                else
                {
                    WebApiResponse<AcademicCommitteeRoleModel> result = await _apiWorkFlowAcademicService.AddAcademicCommitteeRole(model);

                    return result.IsSucceded
                        ? Json(new { success = true, successMessage = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<AcademicCommonRes>(result.Message, result.StatusCode);
                }

            }
            catch (Exception e)
            {
                // Logs the full exception text; the user sees only the general error returned
                // below.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Committee Role Error");
            }

            // Each successful or reported-failure path returns inside the try block, so only a
            // caught exception arrives here.
            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Success is judged only by IsSucceded; the bool carried in the response is not
                // read.
                WebApiResponse<bool> apiResult = await _apiWorkFlowAcademicService.RemoveAcademicCommitteeRole(id);
                return apiResult.IsSucceded
                        ? Json(new { success = true, successMessage = ValidationMessageRes.DeleteSuccess })
                        : ResponseFailedMessage<AcademicCommonRes>(apiResult.Message, apiResult.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Committee Role Error");
            }

            return Json(new { success = false, errorMessage = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may answer repeat calls from its own cache for 60 seconds, so new or edited
        /// roles can appear late here.
        /// </summary>
        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicCommitteeRole()
        {
            WebApiResponse<System.Collections.Generic.IList<AcademicCommitteeRoleModel>> apiResult = await _apiWorkFlowAcademicService.GetAcademicCommitteeRole();
            if (!apiResult.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(apiResult.Message, apiResult.StatusCode);
            }

            return Json(apiResult.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
