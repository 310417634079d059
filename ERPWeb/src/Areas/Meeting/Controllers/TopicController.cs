/*
 * Manages meeting topics and the one attachment named on each. List, add, edit and delete go to
 * the injected meeting API service, and a successful save also moves the uploaded file from the
 * user's temporary archive folder into a per-topic folder. The POST Save must call the service
 * first, because SaveFile builds the target path from the code and attachment name in the service
 * reply. SaveFile checks both paths with IsInsideFolder before moving, then deletes every other
 * file from the topic folder. IsFromMeeting, set on new forms by the GET Save, is read from the
 * posted model and returned in the save reply.
 */
#region Using Derective

using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.Security;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Meeting;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;

#endregion

namespace ERPWeb.Areas.Meeting.Controllers
{
    public class TopicController : BaseController
    {
        #region Private Fields

        /// <summary>
        /// Assigned in the constructor and used by every service call below.
        /// </summary>
        private readonly IApiMeetingService _apiMeetingService;

        #endregion

        #region Constructors

        public TopicController(IApiMeetingService apiWorkFlowAcademicService)
        {
            this._apiMeetingService = apiWorkFlowAcademicService;
        }

        #endregion

        #region Index

        #region Action

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingTopic })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region Method

        public async Task<ActionResult> Topic_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // Grid paging data is placed on the search model first. The reply becomes a grid
            // result, or a failure response with its status code.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<PagingResult<TopicModel>> result = await this._apiMeetingService.GetTopic_read(search);
            return !result.IsSucceded
            ? this.ResponseFailedMessage<CommonRes>(result.Message, result.StatusCode)
                : this.Json((this.ConvertPagingResultToDataSourceResult<TopicModel>(result.Response)),
                JsonRequestBehavior.AllowGet);

        }

        #endregion

        #endregion

        #region Save

        #region Action

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingTopicView, DALTATOSecurityPrivileges.MeetingTopicEdit })]
        public async Task<ActionResult> Save(int? id, bool isFromMeeting = false)
        {
            TopicModel model;

            // An id loads the stored topic; otherwise a new topic is created and tagged with
            // isFromMeeting, which defaults to false.
            if (id.HasValue)
            {
                WebApiResponse<TopicModel> result = await this._apiMeetingService.GetTopic(id);
                if (!result.IsSucceded)
                {
                    // The form is not shown when the load fails; the JSON needs AllowGet because
                    // this is a GET action.
                    return this.Json(new { Success = false, ErrorValidationMessage = result.Message }, JsonRequestBehavior.AllowGet);
                }
                model = result.Response;
            }
            else
            {
                model = new TopicModel();
                model.IsFromMeeting = isFromMeeting;
            }
            return this.Request.IsAjaxRequest() ? this.PartialView(model) : this.View(model);
        }

        #endregion

        #region Method

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingTopicSave })]
        public async Task<ActionResult> Save(TopicModel model)
        {
            if (!ModelState.IsValid)
            {
                return this.Json(new { Success = false, ErrorValidationMessage = GetModelError() });
            }

            try
            {
                // TopicCode selects edit when set and add when null; either way the file step runs
                // only after the service reports success.
                if (model.TopicCode.HasValue)
                {
                    WebApiResponse<TopicModel> editResult = await this._apiMeetingService.EditTopic(model, model.TopicCode);
                    if (editResult.IsSucceded)
                    {
                        // SaveFile runs inside the try. If moving the file throws, the exception
                        // is logged and the client gets the general error, even though the service
                        // has already saved the topic.
                        SaveFile(editResult.Response);

                    }
                    // IsFromMeeting is taken from the posted model, not from the service reply.
                    return editResult.IsSucceded ? this.Json(new { Success = true,IsFromMeeting= model.IsFromMeeting, SuccessMessage = ValidationMessageRes.SaveSuccess })
                        : this.Json(new { Success = false, ErrorValidationMessage = editResult.Message });
                }
                else
                {
                    WebApiResponse<TopicModel> addResult = await this._apiMeetingService.AddTopic(model);
                    if (addResult.IsSucceded)
                    {
                        SaveFile(addResult.Response);

                    }
                    return addResult.IsSucceded ? this.Json(new { Success = true, IsFromMeeting = model.IsFromMeeting, SuccessMessage = ValidationMessageRes.SaveSuccess })
                         : this.Json(new { Success = false, ErrorValidationMessage = addResult.Message });
                }
            }
            catch (System.Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Save  Topic Error");
            }
            return this.Json(new { Success = false, ErrorValidationMessage = ValidationMessageRes.GeneralError });
        }

        #endregion

        #endregion

        #region Delete

        #region Method

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSecurityPrivileges.MeetingTopicDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> result = await this._apiMeetingService.RemoveTopic(id);
                return result.IsSucceded ? this.Json(new { Success = true, SuccessMessage = ValidationMessageRes.DeleteSuccess })
                     : this.Json(new { Success = false, ErrorValidationMessage = result.Message });
            }
            catch (System.Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Delete  Topic Error");
            }
            return this.Json(new { Success = false, ErrorValidationMessage = ValidationMessageRes.GeneralError });
        }
        #endregion

        #endregion

        /// <summary>
        /// Works from the service reply, so the code and attachment name are those the API
        /// returned.
        /// </summary>
        private void SaveFile(TopicModel model)
        {

            // The folder name is the topic code padded to seven digits under the branch meeting
            // folder's MeetingTopic subfolder. For example, code 42 gives 0000042, and a null code
            // becomes 0 and gives 0000000.
            string topicfolder = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.MeetingFolder + "/MeetingTopic"),
              model.TopicCode.GetValueOrDefault().ToString("0000000"));


            if (!string.IsNullOrEmpty(model.Attachment))
            {
                string tempArchiveFolder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                string tempArchivePath = Path.Combine(tempArchiveFolder, model.Attachment);
                string topicPath = Path.Combine(topicfolder, model.Attachment);
                

                // The move happens only if both resolved paths stay inside their folders and the
                // file still exists in the user's temp folder.
                if (IsInsideFolder(tempArchiveFolder, tempArchivePath) && IsInsideFolder(topicfolder, topicPath)
                    && System.IO.File.Exists(tempArchivePath))
                {
                    if (!System.IO.Directory.Exists(topicfolder))
                    {
                        DirectoryInfo di = System.IO.Directory.CreateDirectory(topicfolder);
                    }

                    // A file of the same name is removed first because File.Move does not
                    // overwrite an existing target.
                    if (System.IO.File.Exists(topicPath))
                    {
                        System.IO.File.Delete(topicPath);
                    }
                    System.IO.File.Move(tempArchivePath, topicPath);
                }

            }
            // Every file whose name differs from Attachment is deleted, so the folder ends with at
            // most the current attachment. When Attachment is null or empty, all files in the
            // folder are removed.
            if (System.IO.Directory.Exists(topicfolder))
            {

                var files = new DirectoryInfo(topicfolder)
                 .GetFiles().Where(x => model.Attachment != x.Name).ToList();

                foreach (FileInfo file in files)
                {
                    file.Delete();
                }
            }
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, System.StringComparison.OrdinalIgnoreCase);
        }

        public async Task<ActionResult> GetTopic()
        {
            // Returns all topics as JSON, or an object with Success false and the service message
            // when the call fails.
            WebApiResponse<System.Collections.Generic.IList<TopicModel>> result = await this._apiMeetingService.GetTopic();
            if (!result.IsSucceded)
                return this.Json(new { Success = false, ErrorValidationMessage = result.Message }, JsonRequestBehavior.AllowGet);

            return this.Json(result.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
