/*
 * Runs the orientation screens: the list grid, the add and edit form, the question templates,
 * employee answers, and orientation video and subtitle files. Every data call goes through the
 * injected _apiCommonService, whose WebApiResponse results carry Response, IsSucceded, Message and
 * StatusCode. Grid reads either pass Kendo's paging to the API or page the returned list in memory
 * with ToDataSourceResult. Post actions reply with JSON holding Success and Message, and they log
 * exceptions as a general error. File actions read bytes from the branch folder under
 * "OrientationFils" and serve them inline.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData.Resources;
using Models.Common;
using Models.Personal;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class OrientationController : BaseController
    {
        /// <summary>
        /// The only dependency of the controller, set once in the constructor; every data-reading
        /// or data-writing action calls it.
        /// </summary>
        private readonly IntegrationService.IApiCommonService _apiCommonService;

        public OrientationController(IntegrationService.IApiCommonService apiCommonService)
        {
            _apiCommonService = apiCommonService;
        }

        //
        // GET: /Orientation/
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Security.SecurityPrivilege.Orientation_Search })]
        [Audit]
        public ActionResult Index()
        {
            // Only renders the page; the grid on it fetches its rows afterwards through
            // Orientation_Read.
            return View();
        }

        /// <summary> Select All Orientation </summary>
        /// <param name="request"> control Request</param>
        /// <param name="search"> Quick Search</param>
        /// <returns>Control Data</returns>
        public async Task<ActionResult> Orientation_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // Kendo's page, sort and filter settings become a PagingRequest so the API does the
            // paging, unlike the other reads here, which page a full list in memory.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // The PagingResult is turned back into the DataSourceResult shape that the Kendo grid
            // expects.
            PagingResult<OrientationModel> orientationLst = (await _apiCommonService.GetAllOrientations(search)).Response;
            return Json(ConvertPagingResultToDataSourceResult(orientationLst), JsonRequestBehavior.AllowGet);
        }

        /// <summary> Select All Employees </summary>
        /// <param name="request"> control Request</param>
        /// <returns>json</returns>
        public async Task<ActionResult> GetEmployeesFromHiringDate_Read([DataSourceRequest] DataSourceRequest request
            , DateTime? fromHiringDate, int? orientationCode, int durationDisplayOrientation)
        {
            // Starting with an empty list means that a request with no hiring date yields an empty
            // grid without any API call.
            List<EmployeOrientationModel> employeeLst = new List<EmployeOrientationModel>();
            // The date is formatted as "dd/MM/yyyy" and parsed back, which drops the time of day.
            // Convert.ToDateTime parses with the current culture, so the same day survives only
            // where that culture reads the day first.
            if (fromHiringDate != null)
                employeeLst = (await _apiCommonService.GetEmployeesFromHiringDate(Convert.ToDateTime(fromHiringDate.Value.ToString("dd/MM/yyyy"))
                    , orientationCode, durationDisplayOrientation)).Response;
            // The whole employee list is fetched, and the grid's paging and filtering are then
            // applied in memory.
            return Json(employeeLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary> Get All QuestionsTemplates By OrientationCode</summary>
        /// <param name="request">Select Request</param>
        /// <returns> Control Json</returns>
        public async Task<ActionResult> GetOrientationsQuestion_Read([DataSourceRequest] DataSourceRequest request
          , int? questionTypeCode, int orientationCode)
        {
            var lstQuestionsTemplates = new List<QuestionsTemplateModel>();
            // A null questionTypeCode is passed straight to the API, which decides how to filter
            // on it.
            lstQuestionsTemplates = (await _apiCommonService.GetOrientationsQuestion(questionTypeCode, orientationCode)).Response;
            return Json(lstQuestionsTemplates.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary> Select Orientation By ID </summary>
        /// <param name="id">Orientation ID</param>
        /// <returns>Partial View</returns>
        public async Task<ActionResult> Save(int? id)
        {
            // The privilege checked depends on the id: no id means Orientation_Add and an id means
            // Orientation_Edit. Failing the check returns the UnAuthorized view instead of the
            // form.
            if (!CommonHelper.CheckAuthorization(!id.HasValue
                ? (int)Security.SecurityPrivilege.Orientation_Add
                : (int)Security.SecurityPrivilege.Orientation_Edit))
            {
                return View(CommonView.UnAuthorized);
            }
            // The client-adjusted current time, used both for the audit stamps and for the default
            // display date of a new record.
            DateTime now = GetClientDateTime(DateTime.UtcNow);
            OrientationModel model;
            if (id.HasValue)
            {
                // Edit path: the stored record is loaded, then stamped with the modification time
                // and the current user before it reaches the form.
                WebApiResponse<OrientationModel> orientationModel = await _apiCommonService.GetOrientationById(id.Value);
                model = orientationModel.Response;
                model.Audit.ModificationDate = now;
                model.Audit.ModifiedBy = CurrentUser.UserCode;
                // Whether the employee orientation is closed comes from a separate API call and is
                // copied onto the model for the view.
                WebApiResponse<bool> isClosed = await _apiCommonService.EmployeOrientationIsClosed(id.Value);
                model.IsClosed = isClosed.Response;
            }
            else
            {
                // New record: only the creation audit and the display start date are filled in.
                // That date defaults to now, with its Hijri form computed by DateUtilities.
                model = new OrientationModel
                {
                    Audit = new CreateModifyModel
                    {
                        CreationDate = now,
                        CreatedBy = CurrentUser.UserCode
                    },
                    DisplayFromHiringDate = now,
                    DisplayFromHiringDateHijri = DateUtilities.ConvertDateToHijri(now),
                };
            }
            // Ajax callers get a partial view, for example to load inside a dialog; direct
            // navigation gets the full page.
            return Request.IsAjaxRequest() ? (ActionResult)PartialView(model) : View(model);
        }

        /// <summary> Select Orientations Question By ID </summary>
        /// <param name="orientaionCode">Orientation Code</param>
        /// <returns>Partial View</returns>
        public async Task<ActionResult> OrientationsQuestion(int orientaionCode)
        {
            // Loads the orientation for the question page. Both the model and its OrientationFiles
            // list are handed to the view through ViewBag rather than as the view model.
            WebApiResponse<OrientationModel> orientation = await _apiCommonService.GetOrientationById(orientaionCode);
            OrientationModel model = orientation.Response;
            ViewBag.Orientation = model;
            ViewBag.OrientationFiles = model.OrientationFiles;
            WebApiResponse<bool> isClosed = await _apiCommonService.EmployeOrientationIsClosed(orientaionCode);
            model.IsClosed = isClosed.Response;
            return PartialView();
        }

        #region Delete , Save

        ///<summary>Save Orientation</summary>
        /// <param name="model"> object with data</param>
        /// <returns>Json Object</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Security.SecurityPrivilege.Orientation_Save })]
        [HttpPost]
        public async Task<ActionResult> Save(OrientationModel model)
        {
            // An invalid model is rejected before any API call, and the reply carries the model
            // errors collected by GetModelError.
            if (!ModelState.IsValid)
            {
                return Json(new
                {
                    Success = false,
                    Message = GetModelError()
                });
            }
            ActionResult result;
            try
            {
                WebApiResponse<int> response;
                // The presence of OrientationCode chooses between edit and add. On a successful
                // add, the code returned by the API is written back onto the model.
                if (model.OrientationCode.HasValue)
                {
                    response = await _apiCommonService.EditOrientation(model);
                }
                else
                {
                    response = await _apiCommonService.AddOrientation(model);
                    if (response.IsSucceded)
                    {
                        model.OrientationCode = response.Response;
                    }
                }
                // On API failure, ResponseFailedMessage builds the reply from the API message and
                // status code, using CommonRes as its resource type.
                result = response.IsSucceded
                    ? Json(new
                    {
                        Success = true,
                        Message = ValidationMessageRes.SaveSuccess
                    })
                    : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                // Any exception is logged and replaced by the same Success/Message JSON shape, so
                // the client handles one reply format.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Save Orientation  Error", false);
                result = Json(new
                {
                    Success = false,
                    Message = ValidationMessageRes.GeneralError
                });
            }
            return result;
        }

        /// <summary>Delete Orientation</summary>
        /// <param name="id">Orientation ID</param>
        /// <returns>Json Object</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Security.SecurityPrivilege.Orientation_Delete })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            ActionResult result;
            try
            {
                // Deletion follows the same pattern as Save, but failure messages are resolved
                // against OrganizationCategoryRes.
                WebApiResponse<int> response = await _apiCommonService.DeleteOrientation(id);
                result = response.IsSucceded
                    ? Json(new
                    {
                        Success = true,
                        Message = ValidationMessageRes.DeleteSuccess
                    })
                    : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Delete Orientation Error", false);
                result = Json(new
                {
                    Success = false,
                    Message = ValidationMessageRes.GeneralError
                });
            }
            return result;
        }

        #endregion

        #region QuestionAnswerEmployee

        /// <summary>Show Question And Answers Employee Page</summary>
        /// <param name="orientaionCode">Orientation Code</param>
        /// <returns>Control View</returns>
        public async Task<ActionResult> QuestionAnswerEmployee(int orientaionCode)
        {
            // ViewBag.Orientation is set before the success check, so it holds whatever Response
            // the API returned, even on failure.
            WebApiResponse<OrientationModel> orientation = await _apiCommonService.GetOrientationById(orientaionCode);
            ViewBag.Orientation = orientation.Response;
            return orientation.IsSucceded
                ? View()
                : ResponseFailedMessage<OrganizationCategoryRes>(orientation.Message, orientation.StatusCode);
        }

        /// <summary>Get Employees By OrientationCode</summary>
        /// <param name="orientationCode"> Orientation Code</param>
        /// <param name="closedStatus"> Closed Status</param>
        /// <returns>Json</returns>
        public async Task<ActionResult> GetOrientationEmployee(int orientationCode, int? closedStatus)
        {
            // A null closedStatus is forwarded to the API unchanged; the same call also feeds
            // EmployeeOrientation_Read.
            WebApiResponse<List<EmployeeModel>> employee = await _apiCommonService.GetOrientationsEmployee(orientationCode, closedStatus);
            List<EmployeeModel> model = employee.Response;
            return employee.IsSucceded
                ? Json(model, JsonRequestBehavior.AllowGet)
                : ResponseFailedMessage<OrganizationCategoryRes>(employee.Message, employee.StatusCode);
        }

        /// <summary> Select OrientationsEmployee </summary>
        /// <param name="request"> control Request</param>
        /// <returns>json</returns>
        public async Task<ActionResult> EmployeeOrientation_Read([DataSourceRequest] DataSourceRequest request, int orientationCode, int? closedStatus)
        {
            // The employee list is enriched before paging. Each row gets its display name in the
            // current language and its image.
            List<EmployeeModel> orientationsEmployeeLst = (await _apiCommonService.GetOrientationsEmployee(orientationCode, closedStatus)).Response;
            foreach (EmployeeModel x in orientationsEmployeeLst)
            {
                x.UserFullName = CurrentLanguage == Languages.Arabic ? x.Arabic_Name : x.Name;
                // Images are awaited one employee at a time, so the response time grows with the
                // number of employees in the orientation.
                x.UserImage = await GetEmployeeImage(x.EmployeeCode);
            }
            return Json(orientationsEmployeeLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>Save Orientation Question</summary>
        /// <returns>Json Object</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Security.SecurityPrivilege.Orientation_SaveQuestions
                                                               })]
        [JsonFilter(Param = "lstQuestionsTemplates", JsonDataType = typeof(List<OrientationsQuestionModel>))]
        public async Task<ActionResult> SaveOrientationsQuestion(List<OrientationsQuestionModel> lstQuestionsTemplates)
        {
            ActionResult result;
            try
            {
                // The whole list goes to the API in one call, and the integer response is not used
                // beyond IsSucceded.
                WebApiResponse<int> response = await _apiCommonService.SaveOrientationsQuestion(lstQuestionsTemplates);
                result = response.IsSucceded
                    ? Json(new
                    {
                        Success = true,
                        Message = ValidationMessageRes.SaveSuccess
                    })
                    : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Save Orientations Question  Error", false);
                result = Json(new
                {
                    Success = false,
                    Message = ValidationMessageRes.GeneralError
                });
            }
            return result;
        }

        /// <summary>Get Question And Answer Employee</summary>
        /// <param name="employeeCode"> employee Code</param>
        /// <param name="orientationCode"> Orientation Code</param>
        /// <returns>Control View</returns>
        public async Task<ActionResult> GetQuestionAnswer(int employeeCode, int orientationCode)
        {
            // The answers come already grouped from the API and are rendered through the
            // _QuestionAnswer partial for one employee and one orientation.
            List<OrientationQuestionAnswerModel> model =
                (await _apiCommonService.GetListOrientationQuestionAnswerGrouping(employeeCode, orientationCode)).Response;
            return PartialView("_QuestionAnswer", model);
        }

        #endregion

        #region OrientationsFilesSubtitle

        /// <summary>
        /// Builds the path as the mapped branch folder plus "/OrientationFils", then the code, then
        /// only the last segment of filePath. For example, code 7 and filePath "a/b/intro.mp4" read
        /// ".../OrientationFils/7/intro.mp4".
        /// </summary>
        public ActionResult ShowFile(string filePath, int code)
        {
            try
            {
                string fileNamePath = Path.Combine(Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/OrientationFils"), $"{code}"), Path.GetFileName(filePath));
                // The inline disposition plus a MIME type guessed from the extension let the
                // browser display the file instead of downloading it.
                Response.AppendHeader("content-disposition", InlineDisposition(filePath));
                return new FileContentResult(System.IO.File.ReadAllBytes(fileNamePath), MimeMapping.GetMimeMapping(filePath));

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Show Orientation File Error", false);
            }
            // Reached only after an exception, such as a missing file; the error has been logged
            // and the reply is an empty body.
            return Content(string.Empty);
        }
        /// <summary>
        /// Subtitle files sit one level deeper than the videos. For example, orientationCode 7,
        /// orientationFileCode 3 and filePath "en.vtt" read ".../OrientationFils/7/3/en.vtt".
        /// </summary>
        public ActionResult ShowSubtitleFiles(string filePath, int orientationFileCode, int orientationCode)
        {
            try
            {
                string fileNamePath = Path.Combine(Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/OrientationFils"), $"{orientationCode}/{orientationFileCode}"), Path.GetFileName(filePath));
                Response.AppendHeader("content-disposition", InlineDisposition(filePath));
                return new FileContentResult(System.IO.File.ReadAllBytes(fileNamePath), MimeMapping.GetMimeMapping(filePath));

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Show  Orientation Subtitle Files Error", false);
            }
            return Content(string.Empty);
        }
        /// <summary>
        /// ContentDisposition formats the header value, giving an "inline" disposition with the
        /// file name taken from the last path segment.
        /// </summary>
        private static string InlineDisposition(string filePath)
        {
            var disposition = new System.Net.Mime.ContentDisposition
            {
                FileName = Path.GetFileName(filePath),
                Inline = true
            };
            return disposition.ToString();
        }
        /// <summary>Show Orientation Videos Files</summary>
        /// <param name="orientationCode">Orientation Code</param>
        /// <returns>Json</returns>
        public async Task<ActionResult> OrientationVideoFiles(int orientationCode)
        {
            // Returns the orientation's file records as JSON; the bytes themselves are served
            // through ShowFile and ShowSubtitleFiles.
            List<OrientationFileModel> filesModel = (await _apiCommonService.GetOrientationFilesByOrientationCode(orientationCode)).Response;
            return Json(filesModel, JsonRequestBehavior.AllowGet);
        }
        /// <summary>Show Orientation Files Subtitle </summary>
        /// <param name="orientaionCode">Orientation Code</param>
        /// <returns>View</returns>
        public async Task<ActionResult> OrientationsFilesSubtitle(int orientaionCode)
        {
            // No success check is made here; the partial reads whatever Response is put in
            // ViewBag.Orientation.
            WebApiResponse<OrientationModel> orientation = await _apiCommonService.GetOrientationById(orientaionCode);
            ViewBag.Orientation = orientation.Response;
            return PartialView();
        }

        /// <summary>Save Orientation File SubTitle</summary>
        /// <returns>Json Object</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Security.SecurityPrivilege.Orientation_SaveQuestions
                                                               })]
        [JsonFilter(Param = "lstOrientationFilesSubtitles", JsonDataType = typeof(List<OrientationsFilesSubtitleModel>))]
        public async Task<ActionResult> SaveOrientationsFilesSubtitle(List<OrientationsFilesSubtitleModel> lstOrientationFilesSubtitles, int orientationCode)
        {
            ActionResult result;
            try
            {
                // The whole subtitle list is sent together with the orientation code in a single
                // API call.
                WebApiResponse<int> response = await _apiCommonService.SaveOrientationsFilesSubtitle(lstOrientationFilesSubtitles, orientationCode);
                result = response.IsSucceded
                    ? Json(new
                    {
                        Success = true,
                        Message = ValidationMessageRes.SaveSuccess
                    })
                    : ResponseFailedMessage<OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Save Orientations File SubTitle  Error", false);
                result = Json(new
                {
                    Success = false,
                    Message = ValidationMessageRes.GeneralError
                });
            }
            return result;
        }
        public async Task<ActionResult> GridOrientationSubtitles_Read([DataSourceRequest] DataSourceRequest request
            , int? orientationFileCode)
        {
            // With no file selected, the subtitle grid gets an empty result and no API call is
            // made.
            if (orientationFileCode == null)
                return Json(new List<OrientationsFilesSubtitleModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            List<OrientationsFilesSubtitleModel> model =
            (await _apiCommonService.GetOrientationsFilesSubtitles(orientationFileCode.Value)).Response;
            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
