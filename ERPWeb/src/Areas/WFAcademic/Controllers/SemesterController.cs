/*
 * Maintains academic semester records through the academic API service. It offers a grid list, a
 * form that is blank for a new record or loaded for an edit, a save that edits or adds depending
 * on whether SemesterCode is set, a delete, and a JSON list the browser may cache. Every API
 * failure is answered through ResponseFailedMessage with the API's message and status code, while
 * exceptions in save and delete are logged and answered with a general error.
 */
using System;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Models.Base.Resources;
using ERPWeb.Helper;
using Models.Personal;
using BLL.Base;
using Kendo.Mvc.UI;
using BLL.Common;
using System.Web.UI;
using System.IO.Compression;
using DALTATO.Integration.Dto;
using System.Threading.Tasks;
using Models.WorkFlow.AcademicResources;
using System.Transactions;
using Kendo.Mvc.Extensions;
using Models.WorkFlow.AcademicDto;


namespace ERPWeb.Areas.WFAcademic.Controllers
{
    public class SemesterController : BaseController
    {
        #region -- Define Builder --
        private readonly IApiWFAcademicService _apiWorkFlowAcademicService;

        public SemesterController(IApiWFAcademicService apiWorkFlowAcademicService)
        {
            _apiWorkFlowAcademicService = apiWorkFlowAcademicService;
        }
        #endregion

        #region -- View Actions --
        /// <summary>
        /// Index
        /// </summary>
        /// <returns></returns>
        [Audit, DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }
        #endregion

        #region -- Ajax Actions --

        /// <summary>
        /// AcademicSemester_Read
        /// </summary>
        /// <returns></returns>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> AcademicSemester_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The API returns the full semester list, and Kendo's ToDataSourceResult then applies
            // the grid's paging, sorting and filtering in memory.
            var result = await _apiWorkFlowAcademicService.GetAcademicSemester();
            if (!result.IsSucceded)
                return ResponseFailedMessage<AcademicCommonRes>(result.Message, result.StatusCode);

            return Json(result.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            AcademicSemesterModel model;
            // A present id loads that semester for editing; an API failure is returned instead of
            // a form.
            if (id != null)
            {
                var result = await _apiWorkFlowAcademicService.GetAcademicSemester(id);
                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<AcademicCommonRes>(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                model = new AcademicSemesterModel();
            }

            // Ajax calls get the form as a partial for a popup, other calls get the full view.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(AcademicSemesterModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json((new { status = false, message = GetModelError() }));
            }
            try
            {
                // SemesterCode decides the operation: set means edit that record, null means add a
                // new one.
                if (model.SemesterCode != null)
                {
                    var responseEdit = await _apiWorkFlowAcademicService.EditAcademicSemester(model, model.SemesterCode);
                    return responseEdit.IsSucceded ? Json((new { status = true, message = ValidationMessageRes.SaveSuccess })) : ResponseFailedMessage<AcademicCommonRes>(responseEdit.Message, responseEdit.StatusCode);

                }
                var response = await _apiWorkFlowAcademicService.AddAcademicSemester(model);
                return response.IsSucceded ? Json((new { status = true, message = ValidationMessageRes.SaveSuccess })) : ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {
                // After logging, control falls out of the catch to the general-error response
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save  Semester Error");
            }

            return Json((new { status = false, message = ValidationMessageRes.GeneralError }));
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed delete returns the API's own message and status code rather than the
                // general error.
                var response = await _apiWorkFlowAcademicService.RemoveAcademicSemester(id);
                if (response.IsSucceded)
                {
                    return Json((new { status = true, message = ValidationMessageRes.DeleteSuccess }));
                }
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete  Semester Error");
            }
            return Json((new { status = false, message = ValidationMessageRes.GeneralError }));
        }

        /// <summary>
        /// GetAcademicSemester
        /// </summary>
        /// <returns></returns>
        [OutputCache(Duration = 60, Location = OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAcademicSemester()
        {
            // The OutputCache attribute lets the browser reuse this JSON for 60 seconds, so
            // changes from Save or Delete may not appear in it until then.
            var response = await _apiWorkFlowAcademicService.GetAcademicSemester();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<AcademicCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
