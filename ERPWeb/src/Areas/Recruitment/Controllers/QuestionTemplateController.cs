/*
 * Serves the recruitment question-template screens: a grid page with its paged read, a filtered
 * list of system menus, a form for each question type, one save action per type, and a shared
 * delete. Every data operation is forwarded to the injected recruitment service. The service's
 * result carries IsSucceded, Message, StatusCode and Response, and the controller turns it into
 * JSON, a partial view or a ResponseFailedMessage. SaveQuestion picks a partial view by the
 * numeric question type, and those views share their names with the POST actions that save each
 * type. Each save edits when the model carries a QuestionTemplateCode and adds a new record
 * otherwise.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Recruitment;
using Models.Recruitment.Resources;
using DALTATO.Integration.Dto;
using DALTATO.WebHelper.LogResult;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    /// <summary>
    /// Controller : QuestionTemplate
    /// </summary>
    public class QuestionTemplateController : BaseController
    {
        #region Fields
        /// <summary>
        /// The controller's only dependency, set once in the constructor. Every action except Index
        /// and GetSystemMenu calls it.
        /// </summary>
        private readonly IApiRecruitmentService _recruitmentService;
        #endregion

        #region Constructors

        /// <summary>
        /// The service is stored as given and shared by all actions of this controller instance.
        /// </summary>
        public QuestionTemplateController(IApiRecruitmentService recruitmentService)
        {
            _recruitmentService = recruitmentService;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Returns the view named after the action, with no model.
        /// </summary>
        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// QuestionTemplate_Read
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> QuestionTemplate_Read([DataSourceRequest] DataSourceRequest request, QuestionTemplateSearchModel search)
        {
            // The Kendo grid request (page, page size, sorts, filters) is translated by the
            // base-controller helper into the service's paging request. It is attached to the
            // search model, so the bound search fields and the paging travel to the service in one
            // object.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var dataQuestions = await _recruitmentService.GetQuestionTemplates_Read(search);
            // A failed service call is reported through IsSucceded rather than thrown. Its message
            // and status code go to ResponseFailedMessage instead of an empty grid result.
            if (!dataQuestions.IsSucceded)
            {
                return ResponseFailedMessage<CommonRes>(dataQuestions.Message, dataQuestions.StatusCode);
            }
            // The paged result is converted back into the DataSourceResult shape the Kendo grid
            // reads. AllowGet is needed because ASP.NET MVC refuses to return JSON to a GET
            // request without it.
            return Json(ConvertPagingResultToDataSourceResult(dataQuestions.Response), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Lists the current user's main menu entries whose code equals one of the
        /// AllowSystemMenuInQuestionTemplate values. Each entry is reduced to its code and its two
        /// names. Example: if the enum held 10 and 20 and the user's menu had codes 10, 15 and 20,
        /// the result would hold the entries for 10 and 20, in the menu list's order.
        /// </summary>
        public JsonResult GetSystemMenu()
        {
            // The enum values are cast to int so they can be compared with the menu codes. This
            // Cast works only while the enum's underlying type is int.
            var allowedCodes = Enum.GetValues(typeof(AllowSystemMenuInQuestionTemplate)).Cast<int>().ToList();
            // SystemMenuCode is nullable and is read through .Value, so every entry in
            // MainMenuList is required to carry a code. Only the three assigned fields are filled
            // in each SystemMenuModel.
            var menus = CommonHelper.CurrentUser.MainMenuList.Where(p => allowedCodes.Contains(p.SystemMenuCode.Value)).Select(p => new SystemMenuModel
            {
                SystemMenuCode = p.SystemMenuCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name,

            }).ToList();
            return Json(menus, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the form for one question type. With an id, it loads the stored question through
        /// that type's own service method and renders it. Without an id, it renders a new model
        /// preset with the type code. Example: the Rating type with id 5 calls GetRatingQuestion(5)
        /// and renders SaveRatingQuestion with the loaded model. The same type with no id renders
        /// SaveRatingQuestion with a new RatingQuestionTemplateModel.
        /// </summary>
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SaveQuestion(int? id, int questionType)
        {
            // DefaultMenue starts as the string "47" for new questions. When an existing question
            // is loaded, it is overwritten with that question's SystemMenuCode.
            ViewBag.DefaultMenue = Convert.ToString(47);
            switch (questionType)
            {
                case (int)(QuestionTypes.Open):
                    {
                        if (id.HasValue)
                        {
                            // The open type loads through GetQuestionTemplates with the nullable
                            // id, while the other types pass id.Value to their loaders. In every
                            // branch the response is read without checking IsSucceded, so when an
                            // id is given, Response and its SystemMenuCode must both be present.
                            var result = await _recruitmentService.GetQuestionTemplates(id);
                            ViewBag.DefaultMenue = Convert.ToString(result.Response.SystemMenuCode.Value);
                            return PartialView("SaveOpenQuestion", result.Response);
                        }
                        else
                        {
                            return PartialView("SaveOpenQuestion", new ClosedQuestionTemplateModel()
                            {
                                QuestionTypeCode = questionType,
                            });
                        }
                    }
                // Closed questions load through GetClosedQuestion and render in
                // SaveClosedQuestion.
                case (int)(QuestionTypes.Closed):
                    {
                        if (id.HasValue)
                        {
                            var result = await _recruitmentService.GetClosedQuestion(id.Value);
                            ViewBag.DefaultMenue = Convert.ToString(result.Response.SystemMenuCode.Value);
                            return PartialView("SaveClosedQuestion", result.Response);
                        }
                        else
                        {
                            return PartialView("SaveClosedQuestion", new ClosedQuestionTemplateModel()
                            {
                                QuestionTypeCode = questionType,
                            });
                        }
                    }
                // Numeric-range questions load through GetNumRangeQuestion and render in
                // SaveNumRangeQuestion.
                case (int)(QuestionTypes.NumericRange):
                    {
                        if (id.HasValue)
                        {
                            var result = await _recruitmentService.GetNumRangeQuestion(id.Value);
                            ViewBag.DefaultMenue = Convert.ToString(result.Response.SystemMenuCode.Value);
                            return PartialView("SaveNumRangeQuestion", result.Response);
                        }
                        else
                        {
                            return PartialView("SaveNumRangeQuestion", new NumRangeQuestionTemplateModel()
                            {
                                QuestionTypeCode = questionType,
                            });
                        }
                    }
                case (int)(QuestionTypes.DateRange):
                    {
                        if (id.HasValue)
                        {
                            var result = await _recruitmentService.GetDateRangeQuestion(id.Value);
                            ViewBag.DefaultMenue = Convert.ToString(result.Response.SystemMenuCode.Value);
                            return PartialView("SaveDateRangeQuestion", result.Response);
                        }
                        else
                        {
                            // Both dates of a new date-range question start at the current UTC
                            // time converted to the client's time. SaveDateRangeQuestion rejects
                            // ToDate <= FromDate, so at least one date must be moved before this
                            // form can be saved.
                            return PartialView("SaveDateRangeQuestion", new DateRangeQuestionTemplateModel()
                            {
                                QuestionTypeCode = questionType,
                                FromDate = GetClientDateTime(DateTime.UtcNow),
                                ToDate = GetClientDateTime(DateTime.UtcNow),
                            });
                        }
                    }
                // Multi-choice questions load through GetMultiChoiceQuestion and render in
                // SaveMultiChoiceQuestion.
                case (int)(QuestionTypes.MultiChoice):
                    {
                        if (id.HasValue)
                        {
                            var result = await _recruitmentService.GetMultiChoiceQuestion(id.Value);
                            ViewBag.DefaultMenue = Convert.ToString(result.Response.SystemMenuCode.Value);
                            return PartialView("SaveMultiChoiceQuestion", result.Response);
                        }
                        else
                        {
                            return PartialView("SaveMultiChoiceQuestion", new MultiChoiceQuestionTemplateModel()
                            {
                                QuestionTypeCode = questionType,
                            });
                        }
                    }
                case (int)(QuestionTypes.Rating):
                    {
                        if (id.HasValue)
                        {
                            var result = await _recruitmentService.GetRatingQuestion(id.Value);
                            ViewBag.DefaultMenue = Convert.ToString(result.Response.SystemMenuCode.Value);
                            return PartialView("SaveRatingQuestion", result.Response);
                        }
                        else
                        {
                            return PartialView("SaveRatingQuestion", new RatingQuestionTemplateModel()
                            {
                                QuestionTypeCode = questionType,
                            });
                        }
                    }
                // Ranking questions load through GetRankingQuestion and render in
                // SaveRankingQuestion.
                case (int)(QuestionTypes.Ranking):
                    {
                        if (id.HasValue)
                        {
                            var result = await _recruitmentService.GetRankingQuestion(id.Value);
                            ViewBag.DefaultMenue = Convert.ToString(result.Response.SystemMenuCode.Value);
                            return PartialView("SaveRankingQuestion", result.Response);
                        }
                        else
                        {
                            return PartialView("SaveRankingQuestion", new RankingQuestionTemplateModel()
                            {
                                QuestionTypeCode = questionType,
                            });
                        }
                    }
                // A type code that matches no case renders the partial view named after this
                // action, with no model and with DefaultMenue still "47".
                default:
                    return PartialView();

            }
        }

        /// <summary>
        /// SaveOpenQuestion
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SaveOpenQuestion(QuestionTemplateModel model)
        {
            // Model-binding and validation errors are returned as JSON with Success false before
            // any service call is made.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, ErrorMessage = GetModelError() });
            }

            try
            {
                // QuestionTemplateCode decides the operation. A value means the record exists and
                // is edited under that code; null means a new record is added.
                if (model.QuestionTemplateCode.HasValue)
                {
                    var modelResult = await _recruitmentService.EditQuestionTemplate(model, model.QuestionTemplateCode);

                    // Success comes back with the save message placed in the ErrorMessage field,
                    // so callers read success and failure from the same JSON shape. A service
                    // failure goes to ResponseFailedMessage with the service's message and status
                    // code.
                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);

                }
                else
                {
                    var modelResult = await _recruitmentService.AddQuestionTemplate(model);


                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);

                }
            }
            catch (Exception err)
            {
                // Only thrown exceptions reach here, not failed service results. They are logged
                // under the Database category, and execution falls through to the general-error
                // JSON below, so the exception text is not sent to the client.
                LogInterface.WriteLog(err.ToString(), LogInterface.LogCategory.Database, "Save Open Question Error");
            }

            return Json(new { Success = false, ErrorMessage = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Follows the same validate, edit-or-add, log-and-fall-through flow as SaveOpenQuestion,
        /// using the closed-question service methods and the closed-question model.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SaveClosedQuestion(ClosedQuestionTemplateModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, ErrorMessage = GetModelError() });
            }

            try
            {
                // The code chooses between EditClosedQuestion and AddClosedQuestion.
                if (model.QuestionTemplateCode.HasValue)
                {
                    var modelResult = await _recruitmentService.EditClosedQuestion(model, model.QuestionTemplateCode);
                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);

                }
                else
                {
                    var modelResult = await _recruitmentService.AddClosedQuestion(model);


                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);
                }
            }
            catch (Exception err)
            {
                LogInterface.WriteLog(err.ToString(), LogInterface.LogCategory.Database, "Save Closed Question Error");
            }

            return Json(new { Success = false, ErrorMessage = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Follows the same flow for numeric-range questions. Any rule relating the range bounds is
        /// left to model validation and the service, since no explicit check is made here.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SaveNumRangeQuestion(NumRangeQuestionTemplateModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, ErrorMessage = GetModelError() });
            }

            try
            {
                if (model.QuestionTemplateCode.HasValue)
                {
                    var modelResult = await _recruitmentService.EditNumRangeQuestion(model, model.QuestionTemplateCode);
                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);
                }
                else
                {
                    var modelResult = await _recruitmentService.AddNumRangeQuestion(model);


                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);

                }
            }
            catch (Exception err)
            {
                LogInterface.WriteLog(err.ToString(), LogInterface.LogCategory.Database, "Save Numeric Range Question Error");
            }

            return Json(new { Success = false, ErrorMessage = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The date-range save adds two checks of its own before the usual model validation and
        /// edit-or-add step.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SaveDateRangeQuestion(DateRangeQuestionTemplateModel model)
        {
            // The date rule runs before ModelState, so a bad range is reported even when other
            // fields are also invalid. Equal dates count as invalid: FromDate and ToDate both at
            // 09:00 on the same day give ToDate <= FromDate and return ToDateGreaterThanFromDate.
            if (model.ToDate <= model.FromDate)
            {
                return Json(new { Success = false, ErrorMessage = QuestionTemplateRes.ToDateGreaterThanFromDate });
            }

            // Only the QuestionKinds.Postive kind needs a grade. GetValueOrDefault turns a null
            // grade into 0, so null, 0 and negative grades all return QuestionGradeRequired.
            // Questions of any other kind skip this check.
            if (model.QuestionKind == (int)(QuestionKinds.Postive))
            {
                if (model.QuestionGrade.GetValueOrDefault() <= 0)
                {
                    return Json(new { Success = false, ErrorMessage = QuestionTemplateRes.QuestionGradeRequired });
                }
            }

            // General model validation runs only after both custom rules pass, so at most one
            // message is returned per request.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, ErrorMessage = GetModelError() });
            }

            try
            {
                if (model.QuestionTemplateCode.HasValue)
                {
                    var modelResult = await _recruitmentService.EditDateRangeQuestion(model, model.QuestionTemplateCode);
                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);
                }
                else
                {
                    var modelResult = await _recruitmentService.AddDateRangeQuestion(model);


                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);

                }
            }
            catch (Exception err)
            {
                LogInterface.WriteLog(err.ToString(), LogInterface.LogCategory.Database, "Save Date Range Question Error");
            }

            return Json(new { Success = false, ErrorMessage = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Follows the same flow for multi-choice questions, using the multi-choice service
        /// methods.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SaveMultiChoiceQuestion(MultiChoiceQuestionTemplateModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, ErrorMessage = GetModelError() });
            }

            try
            {
                // The code chooses between EditMultiChoiceQuestion and AddMultiChoiceQuestion.
                if (model.QuestionTemplateCode.HasValue)
                {
                    var modelResult = await _recruitmentService.EditMultiChoiceQuestion(model, model.QuestionTemplateCode);
                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);
                }
                else
                {
                    var modelResult = await _recruitmentService.AddMultiChoiceQuestion(model);


                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);

                }
            }
            catch (Exception err)
            {
                LogInterface.WriteLog(err.ToString(), LogInterface.LogCategory.Database, "Save Multi Choice Question Error");
            }

            return Json(new { Success = false, ErrorMessage = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Follows the same flow for ranking questions, using the ranking service methods.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SaveRankingQuestion(RankingQuestionTemplateModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, ErrorMessage = GetModelError() });
            }

            try
            {
                // The code chooses between EditRankingQuestion and AddRankingQuestion.
                if (model.QuestionTemplateCode.HasValue)
                {
                    var modelResult = await _recruitmentService.EditRankingQuestion(model, model.QuestionTemplateCode);
                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);
                }
                else
                {
                    var modelResult = await _recruitmentService.AddRankingQuestion(model);


                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);

                }
            }
            catch (Exception err)
            {
                LogInterface.WriteLog(err.ToString(), LogInterface.LogCategory.Database, "Save Ranking Question Error");
            }

            return Json(new { Success = false, ErrorMessage = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Follows the same flow for rating questions, using the rating service methods.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SaveRatingQuestion(RatingQuestionTemplateModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, ErrorMessage = GetModelError() });
            }

            try
            {
                // The code chooses between EditRatingQuestion and AddRatingQuestion.
                if (model.QuestionTemplateCode.HasValue)
                {
                    var modelResult = await _recruitmentService.EditRatingQuestion(model, model.QuestionTemplateCode);
                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);
                }
                else
                {
                    var modelResult = await _recruitmentService.AddRatingQuestion(model);


                    return modelResult.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.SaveSuccess })
                       : ResponseFailedMessage<CommonRes>(modelResult.Message, modelResult.StatusCode);
                }
            }
            catch (Exception err)
            {
                LogInterface.WriteLog(err.ToString(), LogInterface.LogCategory.Database, "Save Rating Question Error");
            }

            return Json(new { Success = false, ErrorMessage = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// One delete serves every question type, because removal goes through
        /// RemoveQuestionTemplate with the id alone. A service failure returns its message and
        /// status code. A thrown exception is logged and answered with the general error.
        /// </summary>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _recruitmentService.RemoveQuestionTemplate(id);
                // On success the delete message is sent in the ErrorMessage field, matching the
                // JSON shape of the save actions.
                return result.IsSucceded
                       ? Json(new { Success = true, ErrorMessage = ValidationMessageRes.DeleteSuccess })
                       : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception err)
            {
                LogInterface.WriteLog(err.ToString(), LogInterface.LogCategory.Database, "Delete Question Template Error");
            }

            return Json(new { Success = false, ErrorMessage = ValidationMessageRes.GeneralError });
        }
        #endregion
    }
}
