/*
 * Maintains academic sponsor roles through IApiWFAcademicService, with actions to list, load, add,
 * edit, delete and fill a combo box. Every API failure goes through ResponseFailedMessage with
 * AcademicCommonRes, which passes on the API message and status code. A success returns JSON with
 * Status and Message, or a view.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using DALTATOArchitectureBase.Paging;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class SponserRoleController : BaseController
    {
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public SponserRoleController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }

        #region Views
        /// <summary>
        /// Academic Sponser Role View
        /// </summary>
        /// <returns></returns>
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region CRUD Methods

        /// <summary>
        /// get all Academic Sponser Role
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicSponserRole_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The full list is fetched from the API. ToDataSourceResult then applies the grid's
            // paging, sorting and filtering in memory.
            var apiResponse = await _apiWorkFlowAcademicService.GetAcademicSponserRole();
            if (!apiResponse.IsSucceded)
            {
                return this.ResponseFailedMessage<AcademicCommonRes>(apiResponse.Message, apiResponse.StatusCode);
            }
            return Json(apiResponse.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Get or Edit Academic Sponser Role
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicSponserRoleModel model;
            // A non-null id loads the existing role; otherwise an empty model is shown for
            // creation.
            if (id != null)
            {
                var apiResponse = await _apiWorkFlowAcademicService.GetAcademicSponserRole(id);

                if (!apiResponse.IsSucceded)
                {
                    return this.ResponseFailedMessage<AcademicCommonRes>(apiResponse.Message, apiResponse.StatusCode);
                }

                model = apiResponse.Response;
            }
            else
            {
                model = new AcademicSponserRoleModel();
            }
            // Ajax requests get a partial view for a popup; other requests get the full view.
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);

        }

        /// <summary>
        /// save Academic Sponser Role
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicSponserRoleModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Status = false, Message = GetModelError() });
            }

            try
            {
                // A present SponserRoleCode selects edit, and the same code is passed as the
                // target id; a null code selects add.
                if (model.SponserRoleCode != null)
                {
                    var apiResponse = await _apiWorkFlowAcademicService.EditAcademicSponserRole(model,model.SponserRoleCode);

                    return apiResponse.IsSucceded ? Json(new { Status = true, Message = ValidationMessageRes.SaveSuccess }) : this.ResponseFailedMessage<AcademicCommonRes>(apiResponse.Message, apiResponse.StatusCode);
                }
                else
                {
                    var apiResponse = await _apiWorkFlowAcademicService.AddAcademicSponserRole(model);

                    return apiResponse.IsSucceded ? Json(new { Status = true, Message = ValidationMessageRes.SaveSuccess }) : this.ResponseFailedMessage<AcademicCommonRes>(apiResponse.Message, apiResponse.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // After logging, execution falls through to the GeneralError JSON below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save  Sponser Role Error", false);
            }

            return Json(new { Status = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// delete Academic Sponser Role
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Only the API decides whether the role can be removed. Its failure message is
                // passed back unchanged.
                var apiResponse = await _apiWorkFlowAcademicService.RemoveAcademicSponserRole(id);

                return apiResponse.IsSucceded ? Json(new { Status = true, Message = ValidationMessageRes.DeleteSuccess }) : this.ResponseFailedMessage<AcademicCommonRes>(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete  Sponser Role Error", false);
            }

            return Json(new { Status = false, Message = ValidationMessageRes.GeneralError });
        }

        #endregion

        #region Combo Boxs Autocomplete 

        /// <summary>
        /// Get  Academic Sponser Role combo
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicSponserRole()
        {
            var apiResponse = await _apiWorkFlowAcademicService.GetAcademicSponserRole();
            if (!apiResponse.IsSucceded)
            {
                return this.ResponseFailedMessage<AcademicCommonRes>(apiResponse.Message, apiResponse.StatusCode);
            }
            // Unlike the grid read, the raw list is returned without Kendo data-source shaping.
            return Json(apiResponse.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
