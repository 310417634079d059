/*
 * Serves the survey pages for the signed-in employee. A grid read lists that employee's surveys, a
 * GET loads one survey's questions from an encrypted survey code, and a POST saves the employee's
 * answers. Every call goes through the injected survey service with CurrentUser.EmployeeCode, and
 * save results come back as JSON with a Success flag and a message.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Models.Base;
using Models.Survey;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Survey.Controllers
{
    public class EmployeeSurveyController : BaseController
    {
        private readonly IApiSurveyService _apiSurveyService;
        public EmployeeSurveyController(IApiSurveyService apiSurveyService)
        {
            _apiSurveyService = apiSurveyService;
        }

        #region Views
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27021 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        #endregion

        public async Task<ActionResult> EmployeeSurvey_Read([Kendo.Mvc.UI.DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request, QuickSearchModel search)
        {
            // The Kendo grid's paging, sorting and filtering are copied into the search model so
            // the service returns one page. A null service result becomes an empty page, so the
            // grid still gets a valid, empty data source.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = (await _apiSurveyService.GetEmployeeSurveys(CurrentUser.EmployeeCode, search)).Response;
            if (response == null)
                response = new PagingResult<SurveyModel>();

            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27023 })]
        public async Task<ActionResult> ViewSurvey(string StrSurveyCode)
        {
            // The route carries the survey code in encrypted form. It is decrypted and parsed as
            // an int before being used to load questions.
            int decrpytedValue = Convert.ToInt32(EncryptionManager.DecryptUrl(StrSurveyCode));
            var questionList = (await _apiSurveyService.GetSurveyQuestionList(decrpytedValue, CurrentUser.EmployeeCode.Value)).Response;
            // The same question list goes into ViewBag and is passed as the model. AJAX callers
            // get it as a partial view.
            ViewBag.QuestionForSurveyAnswer = questionList;
            if (Request.IsAjaxRequest())
                return PartialView(questionList);

            return View(questionList);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 27022 , 27025})]
        [JsonFilter(Param = "questionLst", JsonDataType = typeof(List<EmployeeSurveyQuestionAnswerModel>))]
        public async Task<ActionResult> ViewSurvey(List<EmployeeSurveyQuestionAnswerModel> questionLst)
        {
            // Any exception, including a null list reaching Any, is logged. It then falls through
            // to the general-error JSON below instead of propagating.
            try
            {
                WebApiResponse<int> x;
                // One call saves the whole list. If any answer already has a nonzero code, every
                // answer goes to the edit call; otherwise every answer goes to the add call. For
                // example, codes [null, 0] are added, while [0, 15] are edited together.
                if (questionLst.Any(q => q.EmployeeSurveyQuestionAnswerCode.HasValue &&  q.EmployeeSurveyQuestionAnswerCode.Value != 0))
                {
                    x= await _apiSurveyService.EditSurveyEmployeeAnswer(questionLst, CurrentUser.EmployeeCode.Value);
                }
                else
                {
                    x = await _apiSurveyService.AddSurveyEmployeeAnswer(questionLst, CurrentUser.EmployeeCode.Value);
                }

                if (x.IsSucceded)
                    return Json(new { Success = true, Message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                else
                    return ResponseFailedMessage<global::Models.Base.Resources.CommonRes>(x.Message, x.StatusCode);
            }
            catch (Exception er)
            {
                LogInterface.WriteLog(er.ToString(), LogInterface.LogCategory.Error, "Edit Survey Answer Error");
            }
            return Json(new { Success = false, Message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }
    }
}
