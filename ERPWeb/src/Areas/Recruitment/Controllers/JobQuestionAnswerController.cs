/*
 * Lets a signed-in foreign candidate answer a recruitment job's screening questions, saves each
 * answer with an automatic grade, and then submits the application. Index gathers the job's
 * questions, the candidate's stored answers and an experience record for the view. Save grades
 * each posted answer by its question type, stores it, and writes an audit entry on a background
 * thread. SubmitAnswers checks that mandatory questions have answers, marks the application
 * submitted with its total grade and killer-question status, then emails the candidate and, on the
 * non-killer path, the job's evaluators, who also get an in-app notification. The private helpers
 * build mailing lists and fill email templates with candidate and position fields.
 */
namespace ERPWeb.Areas.Recruitment.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Web.Mvc;
    using ERPWeb.Controllers;
    using ERPWeb.Helper;
    using Models.Base;
    using Models.Recruitment;
    using Models.Recruitment.Resources;
    using BLL.Base;
    using BLL.Recruitment;
    using BLL.Recruitment.Services;
    using NodaTime;
    using System.Net.Mail;
    using DALTATO.Dapper;
    using Models.Common;
    using BLL.Common;
    using Models.Personal;
    using Models.Base.Resources;
    using BLL.Personal;

    /// <summary>
    /// Every action works on data scoped by CurrentUser.ForeignerUserCode, so the calling candidate
    /// only sees and changes their own answers and application.
    /// </summary>
    [MyAuthorizeForeigner]
    public class JobQuestionAnswerController : BaseForeignerController
    {
        private readonly IRecruitJobQuestionService _recruitJobQuestionService;
        private readonly IJobQuestionAnswerService _recruitAnswerService;
        private readonly IApplyForJobService _applyForJobService;
        private readonly IEndorsementService _endorsementService;
        /// <summary>
        /// Not readonly because SubmitAnswers replaces it with a new RecruitJobService before it
        /// looks up the job's evaluators.
        /// </summary>
        private IRecruitJobService _recruitJobService;
        private readonly IRecruitEmployeeExperianceService _recruitEmployeeExperianceservice;
        private readonly IRecruitEmployeeService _recruitEmployeervice;
        /// <summary>
        /// All seven services come in through the constructor and are stored as they are, with no
        /// null checks.
        /// </summary>
        public JobQuestionAnswerController(IRecruitJobQuestionService recruitJobQuestionService, IJobQuestionAnswerService recruitAnswerService, IApplyForJobService applyForJobService, IEndorsementService endorsementService, IRecruitJobService recruitJobService, IRecruitEmployeeExperianceService recruitEmployeeExperianceservice, IRecruitEmployeeService recruitEmployeervice)
        {
            this._recruitJobQuestionService = recruitJobQuestionService;
            this._recruitAnswerService = recruitAnswerService;
            this._applyForJobService = applyForJobService;
            this._endorsementService = endorsementService;
            this._recruitJobService = recruitJobService;
            this._recruitEmployeeExperianceservice = recruitEmployeeExperianceservice;
            this._recruitEmployeervice = recruitEmployeervice;
        }
        /// <summary>
        /// Renders the question page for one job; recruitJobCode identifies the job whose questions
        /// are shown.
        /// </summary>
        [ForeignerAudit]
        public ActionResult Index(int recruitJobCode)
        {
            // When the recruitment module is not licensed, the page shows the unauthorized view
            // and loads no data.
            if (AppSettings.ModulesLicenses[SystemModules.RECRUIT] == false)
            {
                return View("Security/UnAuthorizedForeigner");
            }
            var count = this._recruitJobQuestionService.GetRecruitJobQuestionsCount(recruitJobCode);
            // A job with no questions has nothing to answer, so the candidate is sent back to job
            // search.
            if (count == 0)
            {
                return Redirect("JobSearch/Index");
            }
            var recruitAnswerList = this._recruitJobQuestionService.GetLstRecruitJobQuestion(this.CurrentLanguage, recruitJobCode);
            this.ViewBag.QuestionForRecruitJobAnswer = recruitAnswerList;

            // The view gets one less than the count, e.g. 5 questions give 4, which is the
            // zero-based index of the last question.
            this.ViewBag.CountQuestionForRecruit = count -1;

            var apply = this._applyForJobService.GetByAppliedJob(this.CurrentUser.ForeignerUserCode, recruitJobCode);
            // Counts as false when the candidate has no application row for this job yet.
            this.ViewBag.IsSubmitted = apply != null && apply.IsSubmitted;

            var lstAns = this._recruitAnswerService.GetLstRecruitJobAnswer(this.CurrentUser.ForeignerUserCode, recruitJobCode);

            var currentRecruitEmployee = this._recruitEmployeervice.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode);
            // The experience record is looked up per job and per candidate, using the recruit
            // employee found for the current foreign user.
            var employeeExperiance = this._recruitEmployeeExperianceservice.GetByRecruitJobCode(recruitJobCode, currentRecruitEmployee.RecruitEmployeeCode);
            if(employeeExperiance == null)
            {
                // An unsaved placeholder keyed to this candidate and job, so the view always has
                // an experience model to bind.
                employeeExperiance = new RecruitEmployeeExperianceModel() {RecruitEmployeeCode = currentRecruitEmployee.RecruitEmployeeCode , RecruitJobCode = recruitJobCode };
            }
            this.ViewBag.EmployeeExperianceForRecruitJob = employeeExperiance;

            List<JobQuestionAnswerModel> questionLst = new List<JobQuestionAnswerModel>();
            // Uses the stored answers when there are any; otherwise it seeds one blank answer with
            // the job and user codes so the view still gets a non-empty model.
            if (lstAns != null && lstAns.Count != 0)
            {
                questionLst = lstAns;
            }
            else
            {
                questionLst.Add(new JobQuestionAnswerModel()
                {
                    RecruitJobCode = recruitJobCode,
                    ForeignerUserCode = this.CurrentUser.ForeignerUserCode
                });
            }

            return View(questionLst);
        }
        /// <summary>
        /// The JsonFilter turns the posted JSON into the questionLst list before the action runs.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "questionLst", JsonDataType = typeof(List<JobQuestionAnswerModel>))]
        public ActionResult Save(List<JobQuestionAnswerModel> questionLst)
        {
            if (AppSettings.ModulesLicenses[SystemModules.RECRUIT] == false)
            {
                return View("Security/UnAuthorizedForeigner");
            }

            // Answers are handled one at a time and each is saved on its own, so a failure stops
            // the loop but keeps earlier saves. For example, with three answers where the second
            // fails, the first stays stored and the third is never tried.
            foreach (var q in questionLst)
            {
                // The user code from the session replaces whatever the client posted, so answers
                // are always stored against the signed-in candidate.
                q.ForeignerUserCode = this.CurrentUser.ForeignerUserCode;
                // Reset before grading, so posted answers of types outside 2 to 7 are saved
                // ungraded (null) whatever value the client sent.
                q.IsTrue = null;
                // Read before saving so the audit log can compare the old answer with the new one;
                // null means this is a first answer.
                var oldJobqustionAnswer = _recruitAnswerService.GetRecruitJobAnswer(q.ForeignerUserCode, q.QuestionTemplateCode, q.RecruitJobCode);

                // The try also covers the conversions below, so an answer that cannot be parsed,
                // such as "abc" for a type 3 question, ends the request with SaveFailed.
                try
                {
                    // Types 2, 5 and 6 send an answer id as text; type 3 sends a number, type 4 a
                    // date and type 7 a ranking list, and each goes to its own correctness check
                    // in the service.
                    if (q.QuestionTypeCode == 2)
                    {
                        int AnswerId = Convert.ToInt32(q.QuestionAnswer);
                        bool IsTrue = _recruitAnswerService.IsClosedAnswerCorrect(q.QuestionTemplateCode, AnswerId, q.RecruitJobCode);
                        q.IsTrue = IsTrue;
                    }
                    if (q.QuestionTypeCode == 3)
                    {
                        int Number = Convert.ToInt32(q.QuestionAnswer);
                        bool IsTrue = _recruitAnswerService.IsNumRangeAnswerCorrect(q.QuestionTemplateCode, Number, q.RecruitJobCode);
                        q.IsTrue = IsTrue;
                    }
                    if (q.QuestionTypeCode == 4)
                    {
                        DateTime date = Convert.ToDateTime(q.QuestionAnswer);
                        bool IsTrue = _recruitAnswerService.IsDateRangeAnswerCorrect(q.QuestionTemplateCode, date, q.RecruitJobCode);
                        q.IsTrue = IsTrue;
                    }
                    if (q.QuestionTypeCode == 5)
                    {
                        int AnswerId = Convert.ToInt32(q.QuestionAnswer);
                        bool IsTrue = _recruitAnswerService.IsMultiChoiceAnswerCorrect(q.QuestionTemplateCode, AnswerId, q.RecruitJobCode);
                        q.IsTrue = IsTrue;
                    }
                    if (q.QuestionTypeCode == 6)
                    {
                        int AnswerId = Convert.ToInt32(q.QuestionAnswer);
                        bool IsTrue = _recruitAnswerService.IsRatingAnswerCorrect(q.QuestionTemplateCode, AnswerId, q.RecruitJobCode);
                        q.IsTrue = IsTrue;
                    }
                    if (q.QuestionTypeCode == 7)
                    {
                        // Splits a comma list and drops blank pieces, so "3,1,,2" gives [3,1,2]
                        // and a null answer gives an empty list; a non-numeric piece makes
                        // int.Parse throw.
                        List<int> stringRankingAnsw = (q.QuestionAnswer ?? "").Split(',').Where(a => !string.IsNullOrWhiteSpace(a)).Select(int.Parse).ToList();
                        bool IsTrue = _recruitAnswerService.IsRankingAnswerCorrect(q.QuestionTemplateCode, stringRankingAnsw, q.RecruitJobCode);
                        q.IsTrue = IsTrue;
                    }
                    // A correct answer earns the Grade of the matching question in the job's list
                    // (null if none matches); a wrong or ungraded answer gets 0. The job's
                    // question list is loaded again for each correct answer.
                    q.AnswerGrade = q.IsTrue.GetValueOrDefault() ? this._recruitJobQuestionService.GetLstRecruitJobQuestion(this.CurrentLanguage, q.RecruitJobCode).FirstOrDefault(p => p.QuestionTemplateCode == q.QuestionTemplateCode)?.Grade : 0;

                    _recruitAnswerService.Save(q);

                    // The service reports success through OperationResult after Save, with a value
                    // above zero meaning a row was written.
                    if (_recruitAnswerService.OperationResult > 0)
                    {
                        var x = true;
                        var msg = ValidationMessageRes.SaveSuccess;

                        // Read back after saving so the audit log holds the stored state rather
                        // than the posted model.
                        var jobqustionAnswer = _recruitAnswerService.GetRecruitJobAnswer(q.ForeignerUserCode, q.QuestionTemplateCode, q.RecruitJobCode);

                        if (AppSettings.AuditingDataEnabled)
                        {
                            LogDataSave(jobqustionAnswer, oldJobqustionAnswer);
                        }
                    }
                    else
                    {
                        var x = false;
                        var msg = ValidationMessageRes.SaveFailed;

                        // The first failed save returns at once, and the answers after it are not
                        // processed.
                        return Json(new { result = x, message = msg });
                    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Job Question Answer Error");
                    return Json(new { result = false, message = ValidationMessageRes.SaveFailed });
                }
            }

            // Reached only when every answer saved, including when the posted list is empty.
            return Json(new { result = true, message = ValidationMessageRes.SaveSuccess });

        }

        /// <summary>
        /// Request, user and connection strings are read here on the request thread, so the
        /// background thread uses only these captured values.
        /// </summary>
        private void LogDataSave(JobQuestionAnswerModel newEntity, JobQuestionAnswerModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;

            // Fire-and-forget: IsBackground keeps the thread from holding the process open, and
            // the action does not wait for the log write or see its outcome.
            new Thread(t =>
            {
                var log = new LoggingModel();

                log.OldEntity = oldEntity;
                log.NewEntity = newEntity;
                // A null old entity marks an insert; the remarks, the Arabic remarks and the audit
                // type all follow that one test.
                log.Remarks = oldEntity == null ? "Inserting Job Question Answer" : "Updating Job Question Answer";
                log.RemarksAr = oldEntity == null ? "إضافة إجابات الإسئلة " : "تعديل إجابات الإسئلة ";
                log.AuditType = oldEntity == null ? AuditTypes.Create : AuditTypes.Update;

                this.LogAsync(request, userCode, new List<LoggingModel> { log }, connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// id is the recruit job code. The action finalises the candidate's application for that
        /// job and sends the follow-up emails.
        /// </summary>
        [HttpPost]
        public ActionResult SubmitAnswers(int id)
        {
            if (AppSettings.ModulesLicenses[SystemModules.RECRUIT] == false)
            {
                return View("Security/UnAuthorizedForeigner");
            }
            try
            {
                var recruitAnswerList = this._recruitJobQuestionService.GetLstRecruitJobQuestion(this.CurrentLanguage, id);

                var lstJobAnswer = _recruitAnswerService.GetLstRecruitJobAnswer(this.CurrentUser.ForeignerUserCode, id);

                // Only checks that each mandatory question has an answer row, not that the answer
                // is correct. It stops at the first one missing.
                foreach (var question in recruitAnswerList)
                {
                    if (question.IsMandatoryQuestion)
                    {
                        if (!lstJobAnswer.Any(p => p.QuestionTemplateCode == question.QuestionTemplateCode))
                        {
                            return Json(new { result = false, message = RecruitJobQuestionRes.MsgMustAnswerQuestionRequired });
                        }
                    }
                }

                var lstApplyFor = _applyForJobService.GetByAppliedJob(this.CurrentUser.ForeignerUserCode, id);

                // The submission timestamp is the current UTC time converted to the client's time.
                var date = GetClientDateTime(DateTime.UtcNow);

                var totalGrades = _recruitAnswerService.GetRecruitJobAnswersTotalGradeForUser(id, this.CurrentUser.ForeignerUserCode);

                // A status of 2 later selects the killer-question email path below.
                var KillerStatus = _recruitAnswerService.KillerAnswerStatus(id, this.CurrentUser.ForeignerUserCode);

                // A fresh model is built, so Edit receives only the fields set here, keyed by user
                // and job.
                ApplyForJobModel entityApplyFor = new ApplyForJobModel();
                entityApplyFor.ForeignerUserCode = this.CurrentUser.ForeignerUserCode;
                entityApplyFor.RecruitJobCode = id;
                entityApplyFor.IsSubmitted = true;
                entityApplyFor.SubmissionDate = date;
                entityApplyFor.SubmissionDateHijri = DateUtilities.ConvertDateToHijri(date, 0);
                entityApplyFor.TotalGrade = totalGrades;
                entityApplyFor.HaveQuestion = true;
                entityApplyFor.killerQuestion = KillerStatus ;

                _applyForJobService.Edit(entityApplyFor);

                bool x;
                var msg = "";
                if (_applyForJobService.OperationResult > 0)
                {
                    x = true;
                    msg = ValidationMessageRes.SaveSuccess;
                    var jobapply = _applyForJobService.GetByAppliedJob(this.CurrentUser.ForeignerUserCode, id);
                }
                else
                {
                    x = false;
                    msg = ValidationMessageRes.SaveFailed;
                }
                // Emails and notifications are sent only after the application update has
                // succeeded.
                if (x)
                {
                    List<int> users = new List<int> { this.CurrentUser.ForeignerUserCode };
                    EmailTemplateRepository emailRepo = new EmailTemplateRepository(this.ConnectionString, this.CurrentLanguage);
                    // The KillerQuestion setting is read as text and later passed through
                    // Convert.ToBoolean: "True" gives true, a missing row (null) gives false, and
                    // any other text throws, which ends in GeneralError after the application has
                    // already been saved.
                    string sqlH = $"select ConfigValue from ConfigParameter where ConfigKey='KillerQuestion'";
                    var lstAns = DapperDataLayer.Query<string>(this.ConnectionString, sqlH, null);
                    string hrmsettings = lstAns.FirstOrDefault();

                    // On the killer path the candidate gets the killer-question template, with
                    // their names filled in, and the evaluators are not contacted.
                    if (KillerStatus == 2 && Convert.ToBoolean(hrmsettings))
                    {
                        var notificationType = EmailTemplateCodes.RecruitmentEvaluationKillerQuestions;
                        EmailTemplateModel emailTemplate = emailRepo.GetEmailTemplate((int)notificationType);
                        var toUserList = this.GetToMailingList(users);

                        if (toUserList != null && toUserList.Any())
                        {
                            var newEmailTemplateBody = GetEmailBodyFields(this.CurrentUser.ForeignerUserCode, emailTemplate.Body);
                            SendMailWithEmbeddedImagesAsync(ConnectionString, toUserList, null, null, emailTemplate.Subject, newEmailTemplateBody, Server.MapPath(CommonHelper.CurrentForeignerSelectedBranch.EmailFilesFolder ?? ""), "RecruitmentEvaluation", id, 4);
                        }
                    }

                    else
                    {
                        // On the normal path the candidate gets the personal-data template body as
                        // stored, with no field substitution.
                        var notificationType = EmailTemplateCodes.CandidatePersonalData;
                        EmailTemplateModel emailTemplate = emailRepo.GetEmailTemplate((int)notificationType);

                        var toUserList = this.GetToMailingList(users);
                        if (toUserList != null && toUserList.Any())
                        {
                            SendMailWithEmbeddedImagesAsync(ConnectionString, toUserList, null, null, emailTemplate.Subject, emailTemplate.Body, Server.MapPath(CommonHelper.CurrentForeignerSelectedBranch.EmailFilesFolder ?? ""), "RecruitmentEvaluation", id, 4);

                        }
                        //Get responsible persons Evaluation
                        _recruitJobService = new RecruitJobService();

                        var recruitModel = _recruitJobService.GetById(entityApplyFor.RecruitJobCode, this.CurrentLanguage);
                        // UserCodeResponsibleEvaluation is a comma-separated list of user codes,
                        // e.g. "12,40" becomes [12,40]; when it is empty, no evaluator is
                        // contacted.
                        if (!string.IsNullOrEmpty(recruitModel.UserCodeResponsibleEvaluation))
                        {

                            // Reloaded so the evaluator email and notification use the stored
                            // application, including its ApplyForJobCode and SubmissionDate.
                            var applyForJob = this._applyForJobService.GetByAppliedJob(this.CurrentUser.ForeignerUserCode, entityApplyFor.RecruitJobCode);
                            //Send Email To responsible persons Evaluation
                            var notificationType2 = EmailTemplateCodes.RecruitmentEvaluationStage;
                            EmailTemplateModel emailTemplate2 = GetEmailTemplateForEvaluationStage(recruitModel, applyForJob, notificationType2);
                            var lstUserCode = recruitModel.UserCodeResponsibleEvaluation.Split(',').Select(int.Parse).ToList();
                            // Evaluators are internal users, so their addresses come from the
                            // security user store, not from the foreign user store.
                            var toMailList2 = GetToUserMailingList(lstUserCode);
                            if (toMailList2 != null && toMailList2.Any())
                            {
                                SendMailWithEmbeddedImagesAsync(CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection, toMailList2, null, null, emailTemplate2.Subject, emailTemplate2.Body, Server.MapPath(CommonHelper.CurrentForeignerSelectedBranch.EmailFilesFolder ?? ""), "RecruitmentUserEvaluation", id, 4);
                                // x is replaced by the notification result, so the response can
                                // report false even though the submission and emails went through.
                                // It is reached only when at least one evaluator has a valid email
                                // address.
                                x = SendNotificationToUsers(GetClientDateTime(DateTime.UtcNow), applyForJob.ApplyForJobCode.GetValueOrDefault(), emailTemplate2, notificationType2, lstUserCode);
                            }
                        }
                    }


                }

                return Json(new { result = x, message = msg });

            }
            catch (Exception ex) { LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Job Question Answer Error"); }
            // Any exception in the flow is logged and answered with GeneralError, even if the
            // application update had already been stored.
            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Resolves internal user codes to mail addresses through the branch's app connection.
        /// Users whose email fails IsValidEmailAddress are dropped, so the result can be empty.
        /// </summary>
        private List<MailAddress> GetToUserMailingList(List<int> lstUser)
        {
            SecurityUserRepository securityUserRepository = new SecurityUserRepository(CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection, this.CurrentLanguage);
            var lstForeignerUser = securityUserRepository.GetUsersByIds(lstUser);

            return lstForeignerUser.Where(p => IsValidEmailAddress(p.Email)).Select(user => new MailAddress(user.Email, user.Name)).ToList();
        }

        /// <summary>
        /// Loads the template, then renders its body with the candidate's names in both languages,
        /// the position's names and the submission date. It returns the same template object with
        /// its Body replaced.
        /// </summary>
        private EmailTemplateModel GetEmailTemplateForEvaluationStage(RecruitJobModel recruitModel, ApplyForJobModel applyForJob, EmailTemplateCodes emailTemplateCodes)
        {
            EmailTemplateRepository emailRepo = new EmailTemplateRepository(this.ConnectionString, this.CurrentLanguage);
            EmailTemplateModel emailTemplate = emailRepo.GetEmailTemplate((int)emailTemplateCodes);

            PositionRepository positionRepository = new PositionRepository(this.ConnectionString, this.CurrentLanguage);
            var position = positionRepository.GetById(recruitModel.PositionCode);

            ForeignerUserRepository foreignerUserRepository = new ForeignerUserRepository(this.ConnectionString, this.CurrentLanguage);
            var foreignerModel = foreignerUserRepository.GetForeignerById(applyForJob.ForeignerUserCode);

            EvaluationStageFields fields = new EvaluationStageFields();
            fields.CandidateName = foreignerModel.Name;
            fields.CandidateNameAr = foreignerModel.Arabic_Name;
            fields.RecruitmentJobNameAr = position.Arabic_Name;
            fields.RecruitmentJobNameEn = position.Name;
            // Formatted as yyyy-MM-dd; a missing submission date renders as 0001-01-01.
            fields.DateApply = applyForJob.SubmissionDate.GetValueOrDefault().ToString("yyyy-MM-dd");

            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);

            return emailTemplate;
        }

        /// <summary>
        /// One notification record carries the email subject and body, with a user row for each
        /// recipient. An empty or null user list returns true without storing anything.
        /// </summary>
        private bool SendNotificationToUsers(DateTime clientDateTime, int applyForJobCode, EmailTemplateModel emailTemplate,EmailTemplateCodes notificationType, List<int> users)
        {
            if (users == null || !users.Any())
                return true;

            NotificationModel notification = new NotificationModel();
            notification.NotificationTypeCode = (int)notificationType;
            notification.EntityCode = applyForJobCode;
            notification.Subject = emailTemplate.Subject;
            notification.Body = emailTemplate.Body;
            notification.CreatedBy = 1;
            notification.CreationDate = clientDateTime;
            // The link opens the candidates screen filtered to this application, with the
            // application code passed in encrypted form in the query string.
            notification.NotificationUrl = Url.Action("Index", "RecruitJobCandidates", new { area = "Recruitment" }) + "?SrchApplyForJobCode=" + BLL.Base.EncryptionManagerNew.EncryptUrl(applyForJobCode.ToString());

            foreach (var user in users)
            {
                // Each recipient starts with the notification unread.
                notification.NotificationUsers.Add(new NotificationUserModel() { UserCode = user, IsReaded = false });
            }

            NotificationRepository notificationRepository = new NotificationRepository(ConnectionString, CurrentLanguage);
            notificationRepository.Add(notification);

            return notificationRepository.OperationResult > 0;
        }


        /// <summary>
        /// Renders the template body with the candidate's English and Arabic names and returns the
        /// rendered text; the template itself is left unchanged.
        /// </summary>
        private string GetEmailBodyFields(int foreignerUserCode, string body)
        {
            ForeignerUserRepository foreignerUserRepository = new ForeignerUserRepository(this.ConnectionString, this.CurrentLanguage);
            var foreignerModel = foreignerUserRepository.GetForeignerById(foreignerUserCode);


            RecruitmentEvaluationFields fields = new RecruitmentEvaluationFields();
            fields.CandidateName = foreignerModel.Name;
            fields.CandidateNameAr = foreignerModel.Arabic_Name;

            body = body.RazorParse(fields);

            return body;
        }
        /// <summary>
        /// Follows the same background-thread audit pattern as LogDataSave, but with fixed remarks
        /// for an application update.
        /// </summary>
        private void LogApplyForJobDataSave(ApplyForJobModel newEntity, ApplyForJobModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;

            new Thread(t =>
            {
                var log = new LoggingModel();

                log.OldEntity = oldEntity;
                log.NewEntity = newEntity;
                log.Remarks = "Updating Apply For Job After Save Job Question Answer";
                log.RemarksAr = "تعديل التقدم على الوظيفة بعد إجابات الإسئلة ";
                log.AuditType = oldEntity == null ? AuditTypes.Create : AuditTypes.Update;

                this.LogAsync(request, userCode, new List<LoggingModel> { log }, connectionString, loggingConnectionString);
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// Resolves foreign user codes to mail addresses through the controller's ConnectionString,
        /// dropping any invalid email.
        /// </summary>
        private List<MailAddress> GetToMailingList(List<int> lstForeignerUser)
        {
            ForeignerUserRepository foreignerUserRepository = new ForeignerUserRepository(this.ConnectionString, this.CurrentLanguage);
            var lstForeigner = foreignerUserRepository.GetEmailForeignerUser(lstForeignerUser);

            return lstForeigner.Where(p => IsValidEmailAddress(p.Email)).Select(user => new MailAddress(user.Email, user.Name)).ToList();
        }

       
        /// <summary>
        /// Shows the endorsement text as a partial view. When none is stored, an empty model is
        /// used, and the job code goes to the view through ViewBag.
        /// </summary>
        public ActionResult Endorsement(int id)
        {
            var obj = _endorsementService.GetEndorsement(this.CurrentLanguage);

            if (obj == null)
                obj = new EndorsementModel();
            this.ViewBag.RecruitJobCode = id;


            return PartialView(obj);
        }
    }
}
