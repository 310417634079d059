/*
 * Maintains academic program title types through a Kendo grid read, an add/edit form, deletion and
 * a short-cached list, each backed by a call to IApiWFAcademicService. Every reply is tested with
 * IsSucceded, and a failed one becomes ResponseFailedMessage typed with AcademicCommonRes, using
 * the service message and status code. The form's GET action supplies either a fresh model or one
 * loaded by id. Its POST action edits when ProgramTitleTypeCode is present and adds when it is
 * null. Exceptions thrown during save or delete are logged and answered with a general error
 * instead of propagating.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.WorkFlow.AcademicDto;
using Models.WorkFlow.AcademicResources;
using Models.WorkFlow.ApiDto;
using Models.Base.Resources;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using DALTATO.Integration.Filters;

using BLL.Base;
using Models.Base;

namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class ProgramTitleTypeController : BaseController
    {

        /// <summary>
        /// Set once by the constructor and used by every action.
        /// </summary>
        readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public ProgramTitleTypeController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;

        }


        #region Access
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }
        #endregion
        #region Get Academic Program Title Types

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicProgramTitleType_Read([DataSourceRequest] DataSourceRequest request)
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicProgramTitleType();

            // The whole list is fetched each time; Kendo's ToDataSourceResult trims it to the
            // page, sort and filter the grid asked for before it is serialized.
            return !response.IsSucceded ?
                    ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode) :
                     Json(response.Response.ToDataSourceResult(request),
                         JsonRequestBehavior.AllowGet);


        }
        #endregion

        #region Save Program Title Type
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicProgramTitleTypeModel academicProgramTitleTypeModel;
            // With no id the form opens empty for a new entry; with an id the record is fetched,
            // and a service failure ends the action before any view is built.
            if (id != null)
            {

                    var response = await _apiWorkFlowAcademicService.GetAcademicProgramTitleType(id);
                    if (!response.IsSucceded)
                    {
                        return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                    }
                    academicProgramTitleTypeModel = response.Response;
            }
            else
            {
                academicProgramTitleTypeModel = new AcademicProgramTitleTypeModel();
            }


            // The same model is rendered as a partial for AJAX requests and as a full view
            // otherwise.
            return Request.IsAjaxRequest() ? PartialView(academicProgramTitleTypeModel) : View(academicProgramTitleTypeModel);
        }

        [DALTATOAuthorizationActionFilterBefore]
        [HttpPost]
        public async Task<ActionResult> Save(AcademicProgramTitleTypeModel model)
        {

            // Binding or validation errors are returned at once as success=false, so the service
            // is not reached.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {

                // The code decides the operation: a present code means edit the record with that
                // code, and null means add a new one.
                if (model.ProgramTitleTypeCode != null)
                {

                    var response = await _apiWorkFlowAcademicService.EditAcademicProgramTitleType(model, model.ProgramTitleTypeCode);
                    return response.IsSucceded
                            ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                            : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);


                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicProgramTitleType(model);

                    return response.IsSucceded
                            ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                            : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception exception)
            {
                // The exception is logged and swallowed, and execution continues to the
                // general-error JSON after the catch.
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save  Logistic Error");
            }


            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete Program Title Type

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {

                // Only reachable by POST; the id is passed straight to the service, and its
                // outcome decides between the delete-success message and the failure result.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicProgramTitleType(id);

                return response.IsSucceded
                            ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess })
                            : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);


            }
            catch (Exception exception)
            {
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Delete Logistic Error");
            }


            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #endregion



        #region GetProgramTitleTypes
        /// <summary>
        /// Cached in the browser for 60 seconds, so repeated calls within that time do not reach
        /// the service.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]

        public async Task<ActionResult> GetAcademicProgramTitleType()
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicProgramTitleType();

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
