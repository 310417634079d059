/*
 * Serves the employee orientation screens: a grid of the current employee's orientations, a viewer
 * that steps through each orientation's files, the questions tied to each file, and endpoints that
 * read media, subtitle and attachment files from disk. Orientation data, questions, answers and
 * read status all come from IApiCommonService, while marking the matching notification as read
 * goes straight to NotificationRepository. The viewer moves one file at a time. ShowAttachment and
 * OrientationQuestionAnswer both call GetEmployeeOrientationFile, which picks the current, next or
 * previous file by comparing OrientationFileCode values. Each file read first passes IsPathUnder,
 * which limits the resolved path to a folder under the selected branch.
 */
using ERPWeb.Helper;

using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using DALTATOArchitectureBase.Paging;
using Models.Common;
using System.Threading.Tasks;
using DALTATO.Integration.Dto;
using BLL.Common;
using Models.Common.Constant;
using Models.Base.Resources;
using ERPWeb.IntegrationService;
using Models.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BLL.Base;
using System.IO;
using System.Web;
using Models.ERP;

namespace ERPWeb.Controllers
{
    public class EmployeOrientationController : BaseController
    {
        /// <summary>
        /// API client injected through the constructor; every orientation read and write in this
        /// controller goes through it.
        /// </summary>
        private readonly IApiCommonService _apiCommonService;
        public EmployeOrientationController(IApiCommonService apiCommonService)
        {
            _apiCommonService = apiCommonService;
        }

        #region EmployeeOrientattion

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 1285 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> EmployeOrientation_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The whole list is fetched for the current employee, using code 0 when the user has
            // none. ToDataSourceResult then filters, sorts and pages it in memory.
            List<EmployeOrientationModel> employeOrientationList = (await _apiCommonService.GetEmployeeOrinetation(CurrentUser.EmployeeCode.GetValueOrDefault())).Response;

            return Json(employeOrientationList.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// JsonFilter binds questionLst from the posted JSON as a list of answers. An API failure
        /// returns its message and status code through ResponseFailedMessage. A thrown exception is
        /// logged and falls through to the general error JSON below.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "questionLst", JsonDataType = typeof(List<OrientationQuestionAnswerModel>))]
        public async Task<ActionResult> SaveOrientationQuestionAnswer(List<OrientationQuestionAnswerModel> questionLst)
        {
            try
            {


                WebApiResponse<int> result = await _apiCommonService.SaveOrientationQuestionAnswer(questionLst);

                return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                                        : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Orientation Question Answer Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// Reads the whole file named by sourceFile into memory and returns it with a MIME type
        /// taken from its extension. sourceFile is used as the path itself, so a relative value
        /// resolves against the process's current directory. Anything that does not resolve under
        /// the selected branch folder gets a 404.
        /// </summary>
        public ActionResult GetStreamMedia(string sourceFile)
        {

            string fullPath = sourceFile;
            if (!IsPathUnder(Server.MapPath(CommonHelper.SelectedBranch.BranchFolder), fullPath))
            {
                return HttpNotFound();
            }
            return new FileStreamResult(new MemoryStream(System.IO.File.ReadAllBytes(fullPath)), MimeMapping.GetMimeMapping(Path.GetFileName(fullPath)));

        }

        /// <summary>
        /// Both paths go through Path.GetFullPath, so '..' segments collapse before the comparison.
        /// The root is given exactly one trailing separator so a sibling folder sharing its prefix
        /// does not match: with root C:\Branch, C:\Branch2\a.mp4 fails while C:\Branch\a.mp4
        /// passes. The root folder itself also fails. Case is ignored, and null or empty input
        /// returns false.
        /// </summary>
        private static bool IsPathUnder(string rootFolder, string path)
        {
            if (string.IsNullOrEmpty(rootFolder) || string.IsNullOrEmpty(path))
            {
                return false;
            }
            string root = Path.GetFullPath(rootFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Same check and in-memory read as GetStreamMedia, used for subtitle files.
        /// </summary>
        public ActionResult GetStreamMediaSubtitle(string sourceFile)
        {
            string fullPath = sourceFile;
            if (!IsPathUnder(Server.MapPath(CommonHelper.SelectedBranch.BranchFolder), fullPath))
            {
                return HttpNotFound();
            }
            return new FileStreamResult(new MemoryStream(System.IO.File.ReadAllBytes(fullPath)), MimeMapping.GetMimeMapping(Path.GetFileName(fullPath)));
        }

        [HttpPost]
        public async Task<ActionResult> SetEmployeeOrientationRead(int orientationCode)
        {
            // Client-local time derived from the UTC clock; the same value is written on the
            // notification and sent to the API.
            DateTime currentDate = GetClientDateTime(DateTime.UtcNow);

            //check notification need to mark as read
            NotificationRepository notificationRepo = new NotificationRepository(ConnectionString,CurrentLanguage);

            // Notifications are found by this orientation's code and the Orientation type, then
            // narrowed to the one delivered to the current user. When there is none, nothing is
            // marked and the API call below still runs.
            var notificationCodeList = notificationRepo.GetNotificationCodeListByEntityCodeAndType(orientationCode, (int)NotificationTypeEnum.Orientation);
           
            int? notificationCode= notificationRepo.GetNotificationCodeFromNotificationUsers(notificationCodeList, CurrentUser.UserCode);
            if (notificationCode.HasValue)
            {
                notificationRepo.MarkAsRead(notificationCode.Value, CurrentUser.UserCode, currentDate);
            }

            //change the status for Reading
            WebApiResponse<int> result = await _apiCommonService.SetEmployeeOrientationRead(orientationCode, CurrentUser.EmployeeCode.GetValueOrDefault(),currentDate);

            return result.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                                       : ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode);
        }

        public ActionResult ShowOrientationFile(int code,string filePath)
        {
            try
            {
                // The folder is the branch folder plus OrientationFils plus the orientation code;
                // for example, code 7 gives <branch>/OrientationFils/7.
                string fullFolderPath = Path.Combine(Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.BranchFolder + "/OrientationFils/" + code.ToString())));
                string fullPath = Path.Combine(fullFolderPath, filePath);
                // filePath comes from the request and may contain '..' or be rooted, in which case
                // Path.Combine returns it unchanged. Any result outside this orientation's folder
                // gets an empty body.
                if (!IsPathUnder(fullFolderPath, fullPath))
                {
                    return Content(string.Empty);
                }

                // inline asks the browser to display the file rather than download it, and the
                // MIME type comes from filePath's extension. A missing file or other read error is
                // caught, logged and answered with empty content.
                Response.AppendHeader("content-disposition", "inline; filename="+ Path.GetFileName(fullPath));
                var bytee = System.IO.File.ReadAllBytes(fullPath);
                var content = new FileContentResult(bytee,MimeMapping.GetMimeMapping(filePath));
                
                return content;
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Show Orientation File Error");
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// Shows the questions attached to one orientation file, or moves on when there are none.
        /// With questions, the default view gets them along with the IsLastFile, Closed and
        /// OrientationQuestionExist flags. Without questions, the file after orientationFileCode is
        /// looked up and, if found, shown through the ShowAttachment view.
        /// </summary>
        public async Task<ActionResult> OrientationQuestionAnswer(int orientaionCode, int? orientationFileCode,bool isLastFile)
        {

            int employeCode = CurrentUser.EmployeeCode.GetValueOrDefault();

            var result = (await _apiCommonService.GetEmployeeOrientationQuestion(CurrentLanguage, orientaionCode, employeCode, orientationFileCode)).Response;

            var isEmployeOrientationClosed = (await _apiCommonService.IsEmployeOrientationClosed(orientaionCode, employeCode)).Response;
         
            // No questions for this file, so it advances to the next file (isNext true). A null
            // orientationFileCode makes GetEmployeeOrientationFile return the first file instead.
            if (result == null || result.Count() == 0)
            {
                var employeOrineateViewModel = await GetEmployeeOrientationFile(orientaionCode, orientationFileCode, true, false);
         
                if (employeOrineateViewModel == null)
                {
                    // There is no next file and this was the last one, so a single placeholder
                    // entry is rendered. It carries only the orientation code and the name in the
                    // current language, flagged with OrientationQuestionExist false and the Closed
                    // state.
                    if (isLastFile)
                    {
                        ViewBag.IsLastFile = isLastFile;
                        ViewBag.OrientationQuestionExist = false;
                       
                        OrientationModel orientation = (await _apiCommonService.GetOrientationById(orientaionCode)).Response;

                        result = new List<OrientationsQuestionModel>();

                        var orientationQuestion = new OrientationsQuestionModel { OrientationCode = orientaionCode, OrientationName = CurrentLanguage == Languages.English ? orientation.Name : orientation.Arabic_Name };
                        result.Add(orientationQuestion);
                        //In First we will get quesitioon Based on file Code , if there is no question it will return the view without any file to disaply the question
                        ViewBag.Closed = isEmployeOrientationClosed;
                        return View(result);
                    }
                }

               
                // Reached when there is no next file and isLastFile is false; falls back to the
                // Index view.
                if(employeOrineateViewModel == null)
                {
                    return View("Index");
                }

                return View("ShowAttachment",employeOrineateViewModel);

                //The same as ShowAttachment
            }
            
            #region OrientationQuestion
            ViewBag.IsLastFile = isLastFile;

            ViewBag.Closed = isEmployeOrientationClosed;
            
            ViewBag.OrientationQuestionExist = true;
            #endregion

            return View(result);
        }

        /// <summary>
        /// isNext and isPrevious default to false. A call with only oldOrientationFileCode
        /// redisplays that file, and a call with neither value shows the first file. When no file
        /// matches, the Index view is shown.
        /// </summary>
        public async Task<ActionResult> ShowAttachment(int orientationCode, int? oldOrientationFileCode,bool isNext = false ,bool isPrevious = false)
        {
            var employeOrineateViewModel = await GetEmployeeOrientationFile(orientationCode, oldOrientationFileCode, isNext, isPrevious);
            if (employeOrineateViewModel == null)
            {
                return View("Index");
            }
            return View(employeOrineateViewModel);
        }

        /// <summary>
        /// Picks the file relative to oldOrientationFileCode and wraps it with the employee code,
        /// the orientation name in the current language, subtitles and first/last flags. Returns
        /// null when nothing matches, and callers turn that into the Index view. It also sets
        /// ViewBag.fileSubtitled as a side effect.
        /// </summary>
        private async Task<EmployeeOrientationFileModel> GetEmployeeOrientationFile(int orientationCode, int? oldOrientationFileCode, bool isNext, bool isPrevious)
        {
            WebApiResponse<OrientationModel> orientatioResponse = await _apiCommonService.GetOrientationById(orientationCode);

            OrientationModel orientation = orientatioResponse.Response;

            OrientationFileModel file = null;

            bool isFirstFile = false;

            if (oldOrientationFileCode.HasValue && isNext)
            {
                // Next takes the first file in list order whose code is greater. No sort is
                // applied here, so it is the nearest file only when OrientationFiles arrives in
                // ascending code order. With codes 10, 20, 30 and old code 20, it gives 30.
                file = orientation.OrientationFiles.Where(x => x.OrientationFileCode > oldOrientationFileCode).FirstOrDefault();
            }
            else if (oldOrientationFileCode.HasValue && isPrevious)
            {
                // Previous sorts descending, so it gets the nearest smaller code: with 10, 20, 30
                // and old code 20 it gives 10, and from 10 it finds none and the method returns
                // null.
                file = orientation.OrientationFiles.Where(x => x.OrientationFileCode < oldOrientationFileCode).OrderByDescending(x => x.OrientationFileCode).FirstOrDefault();
            }
            else if (oldOrientationFileCode.HasValue)
            {
                file = orientation.OrientationFiles.Where(x => x.OrientationFileCode == oldOrientationFileCode).FirstOrDefault();
                // IsFirstFile is true only when the matched file is the list's first element.
                isFirstFile = file != null && orientation.OrientationFiles.FirstOrDefault().OrientationFileCode == file.OrientationFileCode;
            }
            else
            {
                file = orientation.OrientationFiles.FirstOrDefault();
                isFirstFile = true;
            }

            if (file == null)
            {
                return null;
            }
            //is last file
            var isLastFile = !orientation.OrientationFiles.Any(x => x.OrientationFileCode > file.OrientationFileCode);

            var fileSubtitled = (await _apiCommonService.GetOrientationSubtitledFiles(file.OrientationFileCode)).Response;
            ViewBag.fileSubtitled = fileSubtitled;

            return new EmployeeOrientationFileModel() { EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault(), FileName = file.FileName, FileDescriptionAr = file.FileDescriptionAr, FileDescriptionEn = file.FileDescriptionEn, OrientationFileCode = file.OrientationFileCode, OrientationCode = file.OrientationCode, OrientationsFilesSubtitles = fileSubtitled, OrientationName = CurrentLanguage == Languages.English ? orientation.Name : orientation.Arabic_Name, IsFirstFile= isFirstFile, IsLastFile = isLastFile };

        }

        #endregion

    }
}
