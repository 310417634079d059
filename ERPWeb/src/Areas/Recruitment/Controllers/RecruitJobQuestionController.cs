/*
 * Serves the pages and JSON endpoints for the questions attached to a recruit job, and sends every
 * read and write through the injected recruitment service. Index prepares the page state, and the
 * two read actions feed Kendo grids with paged data. Save, Delete and the posted
 * UpdateQuestionAnswer each check a privilege, call the service and reply with JSON of the form
 * {result, message}. The GET UpdateQuestionAnswer picks one of four typed loaders by question
 * type; each loader returns either the job's saved answer model or a template model with job
 * settings laid over it. The Log* helpers read request, user and connection data on the calling
 * thread and write audit records on a background thread.
 */
using BLL.Base;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using ERPWeb.WebModels;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Recruitment;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.Base.Resources;

// ReSharper disable Mvc.ActionNotResolved

namespace ERPWeb.Areas.Recruitment.Controllers
{


    public class RecruitJobQuestionController : BaseController
    {
        #region Constructors
        /// <summary>
        /// Set once in the constructor; every action reaches data only through this service.
        /// </summary>
        readonly IApiRecruitmentService _recruitmentService;

        public RecruitJobQuestionController(IApiRecruitmentService recruitmentService)
        {
            _recruitmentService = recruitmentService;
        }

        #endregion Constructors

        #region Actions

        /// <summary>
        /// Stops at the privilege check before any service call, then fills ViewBag with the job
        /// code, the position name and a submitted flag for the view to read.
        /// </summary>
        [Audit]
        public async Task<ActionResult> Index(int recruitJobCode)
        {

            if (!CheckAuthorization((int)RecruitmentPrivileges.SearchRecruitJobQuestion))
                return View(UnAuthorized);

            ViewBag.RecruitJobCode = recruitJobCode;

            var recruitService = await _recruitmentService.GetRecruitJobPositionName(recruitJobCode);
            // If the service call fails, the page gets an empty position name instead of an error.
            ViewBag.PositionName = recruitService.IsSucceded ? recruitService.Response : string.Empty;

            var result = await _recruitmentService.IsRecJobSubmitedInApplyForJob(recruitJobCode);
            // The property pattern is true only when the call succeeded and returned true, so a
            // failed call counts as not submitted.
            ViewBag.IsRecJobSubmitedInApplyForJob = result is { IsSucceded: true, Response: true };


            return View();


        }




        /// <summary>
        /// Turns the Kendo grid request into the service's paging request, so paging happens in the
        /// service, then converts the paged result back for the grid. The question type code is
        /// nullable and is passed through unchanged.
        /// </summary>
        public async Task<ActionResult> RecruitJobQuestion_Read([DataSourceRequest]DataSourceRequest request, int? jobQuestionTypeCode, int recruitJobCode)
        {
            var searchParams = new RecruitJobQuestionSearch()
            {
                QuestionTypeCode = jobQuestionTypeCode,
                RecruitJobCode = recruitJobCode,
                PagingRequest = ConvertDataSourceRequestToPagingRequest(request)
            };

            
            var result = await _recruitmentService.GetRecruitJobQuestionSearch(searchParams);
            // On failure the grid receives the raw Response serialized as JSON, not a
            // DataSourceResult.
            return result.IsSucceded ? Json(
                ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet)
                : Json(result.Response, JsonRequestBehavior.AllowGet);

        }


        /// <summary>
        /// Unlike the read above, the whole template list comes back from the service and
        /// ToDataSourceResult applies the grid's paging, sorting and filtering in memory.
        /// </summary>
        public async Task<ActionResult> QuestionTemplate_Read([DataSourceRequest] DataSourceRequest request, int? questionTypeCode, int recruitJobCode)
        {
            var questionTemplates = await _recruitmentService.GetQuestionTemplateForRecruitJob(questionTypeCode, recruitJobCode);

            return questionTemplates.IsSucceded ? Json(questionTemplates.Response.ToDataSourceResult(request),
                JsonRequestBehavior.AllowGet) : Json(questionTemplates.Response, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Builds an empty model tied only to the job code. An AJAX request gets a partial view,
        /// for example inside a dialog, and any other request gets the full page.
        /// </summary>
        public ActionResult Save(int id)
        {
            var privilege = RecruitmentPrivileges.AddRecruitJobQuestion;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            var lstRecruitJobQuestion = new RecruitJobQuestionModel() { RecruitJobCode = id };
            return Request.IsAjaxRequest() ? PartialView(lstRecruitJobQuestion)
                : View(lstRecruitJobQuestion);
        }


        /// <summary>
        /// JsonFilter builds the list parameter from the JSON request body. On success the message
        /// is the shared save resource; on failure it is the service's own message.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstRecruitJobQuestion", JsonDataType = typeof(List<RecruitJobQuestionModel>))]
        public async Task<ActionResult> Save(List<RecruitJobQuestionModel> lstRecruitJobQuestion)
        {
            if (!CheckAuthorization((int)RecruitmentPrivileges.AddRecruitJobQuestion))
                return View(UnAuthorized);
            try
            {
                var result = await _recruitmentService.AddRecruitJobQuestions(lstRecruitJobQuestion);

                return result.IsSucceded ? Json(new { result = result.IsSucceded, message =  ValidationMessageRes.SaveSuccess}) : Json(new { result = result.IsSucceded, message = result.Message});
            }
            catch (Exception e)
            {
                
                // The exception is logged and not rethrown, so control falls through to the
                // general error reply below.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.ERROR, "Save Recruit Job Question Error");
            }
        
            return Json(new {result = false, message = ValidationMessageRes.GeneralError });
        }
        

        /// <summary>
        /// Writes an audit record only for entries whose code is not in the old list, so only added
        /// questions are recorded. Example: old codes {1, 2} and new codes {1, 2, 3} give one
        /// record, for code 3.
        /// </summary>
        private void LogDataSave(List<RecruitJobQuestionModel> newEntityLst, List<RecruitJobQuestionModel> oldEntityLst)
        {
            // These four values are read on the calling thread and captured by the closure, so the
            // background thread uses these copies instead of reading the controller's request
            // state.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            // IsBackground lets the process exit without waiting for this thread, and the caller
            // returns without waiting for the log write.
            new System.Threading.Thread(t =>
            {
                var recruitJobQuestionLst = oldEntityLst.Select(p => p.RecruitJobQuestionCode).ToList();
                newEntityLst = newEntityLst.Where(p => !recruitJobQuestionLst.Contains(p.RecruitJobQuestionCode))
                    .ToList();
                List<LoggingModel> loggingModels = new List<LoggingModel>();
                foreach (RecruitJobQuestionModel entity in newEntityLst)
                {

                    // OldEntity stays null because each logged entry is treated as newly added.
                    loggingModels.Add(new LoggingModel
                    {
                        OldEntity = null,
                        NewEntity = entity,
                        Remarks = @"Save Question For Recruit Job",
                        RemarksAr = @"إضافة أسئلة للوظيفة ",
                        AuditType = AuditTypes.Update
                    });

                }

                //log to sql server
                LogAsync(request, userCode, SystemMenus.RecruitsJob, loggingModels, connectionString,
                    loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Follows the same pattern as the posted Save: privilege check, service call, JSON reply,
        /// with exceptions logged and turned into the general error. A successful delete also
        /// replies with the save-success resource message.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            if (!CheckAuthorization((int) RecruitmentPrivileges.DeleteRecruitJobQuestion))
                return View(UnAuthorized);
            try
            {
                var result = await _recruitmentService.RemoveRecruitJobQuestion(id);
                return result.IsSucceded ? Json(new { result = result.IsSucceded, message =  ValidationMessageRes.SaveSuccess}) : Json(new { result = result.IsSucceded, message = result.Message});
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.ERROR, "Delete Recruit Job Question Error");
            }
        
            return Json(new {result = false, message = ValidationMessageRes.GeneralError });
        }
        

        /// <summary>
        /// Builds one Delete audit record that holds only the old entity, then writes it on a
        /// background thread like the other log helpers.
        /// </summary>
        private void LogDataDelete(RecruitJobQuestionModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new System.Threading.Thread(t =>
            {
                var remarks = "Removing Recruit Job Question";
                var remarksAr = "حذف سؤال الوظيفة الشاغرة ";
                List<LoggingModel> loggingModels = new List<LoggingModel>();
                loggingModels.Add(new LoggingModel
                {

                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = AuditTypes.Delete
                });


                //log to sql server
                LogAsync(request, userCode, SystemMenus.RecruitsJob, loggingModels, connectionString,
                    loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }

        
        /// <summary>
        /// Renders the answer editor for one job question. It first asks the service whether an
        /// answer already exists for this job question, and that flag decides whether each loader
        /// reads the saved job-specific answer or starts from the template.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> UpdateQuestionAnswer(int recruitJobQuestionCode, int questionTemplateCode, int questionTypeCode)
        {
            ViewBag.RecruitJobQuestionCode = recruitJobQuestionCode;

            var checkRjAwnswer = await _recruitmentService.CheckRecruitJobAnswerExist(questionTypeCode, recruitJobQuestionCode);
            // The flag is read directly from Response and is passed to the loader for the chosen
            // type.
            bool isRecruitJobAnswerExist = checkRjAwnswer.Response;

            // The integer code is cast to the enum, and each case renders the partial view named
            // after its type. A code with no matching case reaches the default branch and renders
            // a partial view with no model.
            switch ((QuestionTypes)questionTypeCode)
            {
                case QuestionTypes.ClosedQuestion:
                    var closedQuestionModel = await ClosedQuestion(recruitJobQuestionCode, questionTemplateCode, isRecruitJobAnswerExist);
                    return PartialView("ClosedQuestion", closedQuestionModel);
                case QuestionTypes.NumRangeQuestion:
                    var numRangeQuestionModel = await NumRangeQuestion(recruitJobQuestionCode, questionTemplateCode, isRecruitJobAnswerExist);
                    return PartialView("NumRangeQuestion", numRangeQuestionModel);
                case QuestionTypes.DateRangeQuestion:
                    var dateRangeQuestionModel = await DateRangeQuestion(recruitJobQuestionCode, questionTemplateCode, isRecruitJobAnswerExist);
                    return PartialView("DateRangeQuestion", dateRangeQuestionModel);
                case QuestionTypes.MultiChoiceQuestion:
                    var multiChoiceQuestionModel = await MultiChoiceQuestion(recruitJobQuestionCode, questionTemplateCode, isRecruitJobAnswerExist);
                    return PartialView("MultiChoiceQuestion", multiChoiceQuestionModel);
                default:
                    return PartialView();
            }
        }
        


        /// <summary>
        /// When the call fails, the client receives 0 as the count.
        /// </summary>
        public async Task<ActionResult> GetRecruitJobQuestionsCount(int recruitJobCode)
        {
            var jobQuestionsCount = await _recruitmentService.GetRecruitJobQuestionsCount(recruitJobCode);
            return jobQuestionsCount.IsSucceded ? Json(jobQuestionsCount.Response, JsonRequestBehavior.AllowGet) : Json(0, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// When an answer exists, the job-specific model comes back directly. Otherwise it loads
        /// the template and copies IsMandatoryQuestion and QuestionGrade from the job question, so
        /// the form shows the job's settings before any answer is saved. The date-range and
        /// numeric-range loaders below follow the same shape.
        /// </summary>
        private async Task<MultiChoiceQuestionTemplateModel> MultiChoiceQuestion(int recruitJobQuestionCode,
            int questionTemplateCode, bool isRecruitJobAnswerExist)
        {
            MultiChoiceQuestionTemplateModel multiChoiceQuestionModel;
            if (isRecruitJobAnswerExist)
            {
                var recruitJobMultiChoiceQuestion = await _recruitmentService.GetRecruitJobMultiChoiceQuestion(recruitJobQuestionCode, questionTemplateCode);
                multiChoiceQuestionModel = recruitJobMultiChoiceQuestion.Response;
            }
            else
            {
                var multiChoiceQuestion = await _recruitmentService.GetMultiChoiceQuestion(questionTemplateCode);
                multiChoiceQuestionModel = multiChoiceQuestion.Response;
                var recruitJobQuestion = await _recruitmentService.GetRecruitJobQuestion(recruitJobQuestionCode);
                multiChoiceQuestionModel.IsMandatoryQuestion = recruitJobQuestion.Response.IsMandatoryQuestion;
                multiChoiceQuestionModel.QuestionGrade = recruitJobQuestion.Response.QuestionGrade;
            }

            return multiChoiceQuestionModel;
        }

        private async Task<DateRangeQuestionTemplateModel> DateRangeQuestion(int recruitJobQuestionCode,
            int questionTemplateCode, bool isRecruitJobAnswerExist)
        {
            DateRangeQuestionTemplateModel dateRangeQuestionModel;
            if (isRecruitJobAnswerExist)
            {
                var recruitJobDateRangeQuestion = await _recruitmentService.GetRecruitJobDateRangeQuestion(recruitJobQuestionCode, questionTemplateCode);
                dateRangeQuestionModel = recruitJobDateRangeQuestion.Response;
            }
            else
            {
                var dateRangeQuestion = await _recruitmentService.GetDateRangeQuestion(questionTemplateCode);
                dateRangeQuestionModel = dateRangeQuestion.Response;
                var recruitJobQuestion = await _recruitmentService.GetRecruitJobQuestion(recruitJobQuestionCode);
                dateRangeQuestionModel.IsMandatoryQuestion = recruitJobQuestion.Response.IsMandatoryQuestion;
                dateRangeQuestionModel.QuestionGrade = recruitJobQuestion.Response.QuestionGrade;
            }

            return dateRangeQuestionModel;
        }

        private async Task<NumRangeQuestionTemplateModel> NumRangeQuestion(int recruitJobQuestionCode,
            int questionTemplateCode, bool isRecruitJobAnswerExist)
        {
            NumRangeQuestionTemplateModel numRangeQuestionModel;
            if (isRecruitJobAnswerExist)
            {
                var recruitJobNumRangeQuestion = await _recruitmentService.GetRecruitJobNumRangeQuestion(recruitJobQuestionCode, questionTemplateCode);
                numRangeQuestionModel = recruitJobNumRangeQuestion.Response;
            }
            else
            {
                var numRangeQuestion = await _recruitmentService.GetNumRangeQuestion(questionTemplateCode);
                numRangeQuestionModel = numRangeQuestion.Response;
                var recruitJobQuestion = await _recruitmentService.GetRecruitJobQuestion(recruitJobQuestionCode);
                numRangeQuestionModel.IsMandatoryQuestion = recruitJobQuestion.Response.IsMandatoryQuestion;
                numRangeQuestionModel.QuestionGrade = recruitJobQuestion.Response.QuestionGrade;
            }

            return numRangeQuestionModel;
        }

        /// <summary>
        /// Same shape as the other loaders, but the template branch copies only QuestionGrade;
        /// IsMandatoryQuestion stays as the template returned it.
        /// </summary>
        private async Task<ClosedQuestionTemplateModel> ClosedQuestion(int recruitJobQuestionCode, int questionTemplateCode, bool isRecruitJobAnswerExist)
        {
            ClosedQuestionTemplateModel closedQuestionModel;
            if (isRecruitJobAnswerExist)
            {
                var recruitJobClosedQuestion = await _recruitmentService.GetRecruitJobClosedQuestion(recruitJobQuestionCode, questionTemplateCode);
                closedQuestionModel = recruitJobClosedQuestion.Response;
            }
            else
            {
                var closedQuestion = await _recruitmentService.GetClosedQuestion(questionTemplateCode);
                closedQuestionModel = closedQuestion.Response;
                var recruitJobQuestion = await _recruitmentService.GetRecruitJobQuestion(recruitJobQuestionCode);
                closedQuestionModel.QuestionGrade = recruitJobQuestion.Response.QuestionGrade;
            }

            return closedQuestionModel;
        }

        /// <summary>
        /// Saves the edited question and its answers. The model's own RecruitJobQuestionCode is
        /// passed as the key to edit.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> UpdateQuestionAnswer(RecruitJobQuestionModel model)
        {
            if (!CheckAuthorization((int)RecruitmentPrivileges.EditRecruitJobQuestion))
                return View(UnAuthorized);
            try
            {
                var result = await _recruitmentService.EditRecruitJobQuestion(model, model.RecruitJobQuestionCode);

                // The reply uses the same {result, message} shape as Save and Delete, so the
                // client can handle all three the same way.
                return result.IsSucceded ? Json(new { result = result.IsSucceded, message = ValidationMessageRes.SaveSuccess }) : Json(new { result = result.IsSucceded, message = result.Message });
        }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.ERROR, "Update Question Answer Error");
            }

            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds one Update audit record that holds both the old and the new entity, then writes
        /// it on a background thread with values captured on the calling thread.
        /// </summary>
        private void LogDataUpdateQuestionAnswer(RecruitJobQuestionModel newEntity,
            RecruitJobQuestionModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            new System.Threading.Thread(t =>
            {
                List<LoggingModel> loggingModels = new List<LoggingModel>();
                loggingModels.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = "Update Question Answer",
                    RemarksAr = "تعديل إجابة أسئلة الفحص ",
                    AuditType = AuditTypes.Update
                });
                //log to sql server
                LogAsync(request, userCode, SystemMenus.RecruitsJob, loggingModels, connectionString,
                    loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }
        #endregion Actions
    }
}
