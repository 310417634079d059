/*
 * Serves the survey screens: an index page, a server-paged Kendo grid of surveys, a grid of one
 * survey's questions, and actions to load, save and delete a survey and to notify users about it.
 * Grid reads convert the Kendo DataSourceRequest into a paging request on the search model, ask
 * the injected survey service for that page, and return it as a DataSourceResult JSON. Write
 * actions answer with a Tuple of success flag and message, which serializes as Item1 and Item2.
 * Any exception is logged and then answered with a general error.
 */
using AutoMapper;
using Azure.Storage.Files.Shares.Models;
using BLL.Base;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Survey;
using NodaTime.Extensions;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWebClients;
using System;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading.Tasks;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using static BLL.Base.LogInterface;
using static System.Net.Mime.MediaTypeNames;

namespace ERPWeb.Areas.Survey.Controllers
{
    public class SurveyController : BaseController
    {
        #region Constructor and Objects
        // Make Object From Service
        private readonly IApiSurveyService _apiSurveyService;
        private readonly IApiRecruitmentService _apiRecruitmentService;

        public SurveyController(IApiSurveyService apiSurveyService, IApiRecruitmentService apiRecruitmentService)
        {
            _apiSurveyService = apiSurveyService;
            _apiRecruitmentService = apiRecruitmentService;
        }
        #endregion

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27019 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Fill Telerik Grid
        /// </summary>
        public async Task<ActionResult> Survey_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The converted Kendo request is stored on the search model, because that model is the
            // only search argument the service receives.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // Search Response
            var surveyResult = (await _apiSurveyService.GetSurveysSearch(search)).Response;
            // A null service response becomes an empty page, so the grid is still sent a result
            // object instead of null.
            if (surveyResult == null)
                surveyResult = new PagingResult<SurveyModel>();

            return Json(ConvertPagingResultToDataSourceResult(surveyResult), JsonRequestBehavior.AllowGet);
        }

        public ActionResult SurveyQuestion(string StrSurveyCode)
        {
            // The code is kept in its encrypted URL form here; GetSurveyQuestion is the one that
            // decrypts it.
            ViewBag.StrSurveyCode = StrSurveyCode;
            return View();
        }
        public async Task<ActionResult> GetSurveyQuestion(string StrSurveyCode, [DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The code arrives encrypted and is decrypted, then parsed as an integer: a null
            // decrypted value becomes 0, while non-numeric text makes Convert.ToInt32 throw
            // FormatException, which this action does not catch.
            var surveycode = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(StrSurveyCode));

            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // Search Response
            var surveyQuestionResult = (await _apiSurveyService.GetSurveyQuestionSearch(search, surveycode)).Response;
        
            return Json(ConvertPagingResultToDataSourceResult(surveyQuestionResult), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// return partial view depends on id
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27015 })]
        public async Task<ActionResult> Save(int id)
        {
            SurveyModel model;
            // Only a positive id loads an existing survey; Save?id=0 or a negative id opens a
            // blank model for creating one.
            if (id > 0)
            {
                model = (await _apiSurveyService.GetSurveyById(id)).Response;               
            }
            else
            {
                model = new SurveyModel();
            }

            // Ajax requests receive just the form as a partial view, while ordinary navigation
            // receives the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27016, 27017 })]
        public async Task<ActionResult> Save(SurveyModel model)
        {
            try
            {
                // Invalid input is answered with false and the collected model errors, and the
                // service is not called.
                if (!ModelState.IsValid)
                {
                    return Json(new Tuple<bool, string>(false, GetModelError()));
                }

                WebApiResponse<int> response;

                // A SurveyCode value means an edit of that survey; a null code means a new survey.
                if (model.SurveyCode.HasValue)
                {
                    response = await _apiSurveyService.EditSurvey(model, model.SurveyCode.Value);

                }
                else
                {
                    // New surveys are sent to the service with code 0 rather than null.
                    model.SurveyCode = 0;

                    response = await _apiSurveyService.AddSurvey(model);
                }


                // On failure the service's message and status code are passed to
                // ResponseFailedMessage with CommonRes as its resource type.
                return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception exp)
            {
                // The full exception text is logged, and control falls through to the
                // general-error reply below.
                LogInterface.WriteLog(exp.ToString(), LogCategory.ERROR, "Save Survey Error");
            }
            // Reached only after a caught exception.
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27018 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The id goes to the service as given; the service's IsSucceded flag decides which
                // reply is sent.
                var response = await _apiSurveyService.DeleteSurvey(id);

                return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogCategory.ERROR, "Delete Survey Error");
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }
        
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27016, 27017 })]
        public async Task<ActionResult> SendNotificationToUser(int surveyCode)
        {
            try
            {
                // Asks the survey service to notify users about this survey; on success the reply
                // carries the notification-sent message.
                var response = await _apiSurveyService.SendNotificationToUser(surveyCode);

                return response.IsSucceded ? Json(new Tuple<bool, string>(true, ValidationMessageRes.MsgTheNotificationSentToUserSuccessfully)) : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogCategory.ERROR, "The notification has been sent to the user successfully");
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

    }
}
