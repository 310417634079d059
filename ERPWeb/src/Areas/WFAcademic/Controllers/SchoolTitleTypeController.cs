/*
 * Handles academic school title types in the WFAcademic area, forwarding grid reads, form loads,
 * saves, deletes and the list lookup to IApiWFAcademicService. Each service reply carries
 * IsSucceded; a false value is turned into ResponseFailedMessage typed with AcademicCommonRes,
 * passing on the service message and status code. Saving posts the edited form back, where a
 * filled SchoolTitleTypeCode selects edit and a null one selects add. Save and delete catch
 * exceptions, log them and report a general error, so the exception does not reach the client.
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
    public class SchoolTitleTypeController : BaseController
    {

        /// <summary>
        /// Assigned in the constructor; it is the only dependency the actions use.
        /// </summary>
        readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public SchoolTitleTypeController(IApiWFAcademicService apiWorkFlowAcademicService)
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

        #region Get SchoolTitleType

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> GetAcademicSchoolTitleType_Read([DataSourceRequest] DataSourceRequest request)
        {
            var response = await _apiWorkFlowAcademicService.GetAcademicSchoolTitleType();

            // Kendo's ToDataSourceResult works on the full list returned by the service, cutting
            // it down to the grid's requested page with its sort and filters.
            return !response.IsSucceded ?
                    ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode) :
                     Json(response.Response.ToDataSourceResult(request),
                         JsonRequestBehavior.AllowGet);


        }
        #endregion

        #region Save SchoolTitleType
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicSchoolTitleTypeModel academicSchoolTitleTypeModel;
            // No id opens a blank model for creation; an id loads the stored record, and a failed
            // load returns the failure result instead of the form.
            if (id != null)
            {

                var response = await _apiWorkFlowAcademicService.GetAcademicSchoolTitleType(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
                academicSchoolTitleTypeModel = response.Response;
            }
            else
            {
                academicSchoolTitleTypeModel = new AcademicSchoolTitleTypeModel();
            }


            // A partial view without the layout answers AJAX requests; other requests receive the
            // complete page.
            return Request.IsAjaxRequest() ? PartialView(academicSchoolTitleTypeModel) : View(academicSchoolTitleTypeModel);
        }

        [DALTATOAuthorizationActionFilterBefore]
        [HttpPost]
        public async Task<ActionResult> Save(AcademicSchoolTitleTypeModel model)
        {

            // When validation fails, the form errors go back as success=false and nothing is sent
            // to the service.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            try
            {

                // Edit runs when SchoolTitleTypeCode holds a value, using it as the key; otherwise
                // the model is added as new.
                if (model.SchoolTitleTypeCode != null)
                {

                    var response = await _apiWorkFlowAcademicService.EditAcademicSchoolTitleType(model, model.SchoolTitleTypeCode);
                    return response.IsSucceded
                            ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                            : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);


                }
                else
                {
                    var response = await _apiWorkFlowAcademicService.AddAcademicSchoolTitleType(model);

                    return response.IsSucceded
                            ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                            : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (Exception exception)
            {
                // Errors are written to the log and swallowed, leaving the general-error reply
                // after the catch as the result.
                LogInterface.WriteLog(exception.ToString(), LogInterface.LogCategory.Error, "Save  Logistic Error");
            }


            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Delete SchoolTitleType

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {

                var response = await _apiWorkFlowAcademicService.RemoveAcademicSchoolTitleType(id);

                // A successful removal answers with the delete-success message; a reported failure
                // uses the shared failure result.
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



        #region GetAcademicSchoolTitleType
        /// <summary>
        /// Location Client lets the browser keep this response for 60 seconds, so list changes made
        /// in the meantime can stay unseen until it expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]

        public async Task<ActionResult> GetAcademicSchoolTitleType()
        {

            var response = await _apiWorkFlowAcademicService.GetAcademicSchoolTitleType();

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }

            // Unlike the grid read, the list is returned as is, with no Kendo paging applied.
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
