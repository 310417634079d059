/*
 * Covers surveys in two ways. SurveyController saves to the REST back end through ApiSurveyService
 * and IntegrationManager: a save without a code adds, a save with code 1 edits, and Save(1) opens
 * the stored survey. With the back end unreachable, a save answers with the general error.
 * EmployeeSurveyController runs against a RecordingApi, and each recorded call carries the method
 * name, its arguments and the employee code 5 that it was made under.
 */
using TestSupport;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using DALTATO.Integration;
using ERPWeb.Areas.Survey;
using ERPWeb.Areas.Survey.Controllers;
using Models.Base.Resources;
using Models.Survey;
using Xunit;

namespace Areas.Tests
{
    /// <summary>
    /// Surveys are kept at the REST back end (SurveyController, ApiSurveyService, IntegrationManager); staff answer
    /// them under their own employee code, a first answer as an addition, a changed one as an edit.
    /// </summary>
    public class SurveyTests
    {
        private static SurveyController Surveys(Site site) => site.Controller(new SurveyController(new ApiSurveyService(new IntegrationManager()), null));

        [Fact]
        public async Task A_survey_is_added_then_edited_under_its_code_and_opens_with_the_change()
        {
            using (var site = new Site())
            {
                // There is no SurveyCode, so this save adds the survey.
                var added = await site.Ask(() => Surveys(site).Save(new SurveyModel { Name = "Staff survey", Arabic_Name = "استبيان", SurveyTypeCode = 2, EmployeeRuleFilterId = 1 }));
                // SurveyCode 1 makes this an edit of the survey just added; the test expects the
                // back end to give it that code.
                var edited = await site.Ask(() => Surveys(site).Save(new SurveyModel { SurveyCode = 1, Name = "Staff survey 2026", Arabic_Name = "استبيان", SurveyTypeCode = 2, EmployeeRuleFilterId = 1 }));
                // Saving with code 1 opens the form, and the view model is read from the back end.
                var opened = (ViewResult)await site.Ask(() => Surveys(site).Save(1));
                var all = await site.Ask(() => new ApiSurveyService(new IntegrationManager()).GetSurveys());

                Assert.Equal(Tuple.Create(true, ValidationMessageRes.SaveSuccess), ((JsonResult)added).Data);
                Assert.Equal(Tuple.Create(true, ValidationMessageRes.SaveSuccess), ((JsonResult)edited).Data);
                Assert.Equal("Staff survey 2026", Assert.IsType<SurveyModel>(opened.Model).Name);
                // Only one survey exists after the add and the edit, which shows the edit did not
                // add a second survey.
                Assert.Single(all.Response);
            }
        }

        [Fact]
        public async Task A_survey_is_not_saved_when_the_back_end_cannot_be_reached()
        {
            using (var site = new Site())
            {
                // Every API base address is pointed at loopback port 1, where nothing answers.
                site.User.Client.Apis.ForEach(a => a.ApiUrl = "http://127.0.0.1:1/");

                var result = await site.Ask(() => Surveys(site).Save(new SurveyModel { Name = "Staff survey", SurveyTypeCode = 2, EmployeeRuleFilterId = 1 }));

                // The failure comes back as a false/GeneralError tuple rather than as an
                // exception.
                Assert.Equal(Tuple.Create(false, ValidationMessageRes.GeneralError), ((JsonResult)result).Data);
            }
        }

        [Fact]
        public async Task Answers_go_under_the_signed_in_employee_first_as_an_addition_then_as_an_edit()
        {
            using (var site = new Site())
            {
                var api = new RecordingApi<IApiSurveyService>();
                var controller = site.Controller(new EmployeeSurveyController(api.Service));
                // The first list has no answer with a nonzero EmployeeSurveyQuestionAnswerCode,
                // because one is unset and one is 0. The changed list has an answer with code 8.
                var first = new List<EmployeeSurveyQuestionAnswerModel> { new EmployeeSurveyQuestionAnswerModel { SurveyCode = 3, AnswerText = "Yes" }, new EmployeeSurveyQuestionAnswerModel { SurveyCode = 3, EmployeeSurveyQuestionAnswerCode = 0 } };
                var changed = new List<EmployeeSurveyQuestionAnswerModel> { new EmployeeSurveyQuestionAnswerModel { SurveyCode = 3 }, new EmployeeSurveyQuestionAnswerModel { SurveyCode = 3, EmployeeSurveyQuestionAnswerCode = 8 } };

                await controller.ViewSurvey(first);
                await controller.ViewSurvey(changed);

                // The first list goes out as an addition and the changed list as an edit, each
                // with the same list instance and employee code 5.
                Assert.Equal(new object[] { "AddSurveyEmployeeAnswer", first, 5 }, api.Calls[0]);
                Assert.Equal(new object[] { "EditSurveyEmployeeAnswer", changed, 5 }, api.Calls[1]);
            }
        }

        [Fact]
        public async Task A_survey_opened_from_its_link_lists_its_questions_for_the_signed_in_employee()
        {
            using (var site = new Site())
            {
                var api = new RecordingApi<IApiSurveyService>();

                // The survey code travels encrypted, as in a link, and the controller decrypts it
                // back to the number 12 before asking for the questions.
                await site.Ask(() => site.Controller(new EmployeeSurveyController(api.Service)).ViewSurvey(EncryptionManager.EncryptUrl("12")));

                Assert.Equal(new object[] { "GetSurveyQuestionList", 12, 5 }, api.Calls[0]);
            }
        }
    }
}
