/*
 * Serves the media files attached to a course plan, and passes every data operation to the
 * injected training API service. The grid read sends Kendo paging to the service and stamps each
 * returned row with the caller's status and edit flag. Save in its POST form expects an uploaded
 * file to be waiting in a per-user temporary archive folder. It reads the file's bytes, deletes
 * the file, and then edits or adds depending on whether the media code is set. Failed service
 * results are handed to ResponseFailedMessage. Caught exceptions are logged and turned into a
 * generic error JSON.
 */
#region Using
using BLL.Base;
using ERPWeb.Areas.Training.IServices;
using ERPWeb.Areas.Training.Services;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Training;
using Models.Training.Resources;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;


#endregion

namespace ERPWeb.Areas.Training.Controllers
{
    public class CoursePlanMediaController : BaseController
    {
        /// <summary>
        /// Set once in the constructor; every action except index and FileContent goes through it.
        /// </summary>
        private readonly IApiTrainingService _apiService;

        public CoursePlanMediaController(IApiTrainingService apiTrainingService)
        {
            this._apiService = apiTrainingService;
        }
        [Audit]
        public ActionResult index(int id, bool isAllowedEdit, int status)
        {
            var model = new CoursePlanMediaModel();
            // The same three values are put on both the model and the ViewBag, so the partial view
            // can read them from either.
            model.CoursePlanCode = id;
            model.IsAllowedEdit = isAllowedEdit;
            model.Status = status;
            model.Title = null;
            ViewBag.CoursePlanCode = id;
            ViewBag.isAllowedEdit = isAllowedEdit;
            ViewBag.status = status;
            return PartialView(model);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CoursePlanMedia_Read([DataSourceRequest] DataSourceRequest request, int? coursePlanCode, bool isAllowedEdit, int status, SearchCoursePlanMediaModel search)
        {
            search.CoursePlanCode = coursePlanCode;
            search.IsQuickSearch = false;
            ViewBag.CoursePlanCode = coursePlanCode;
            // Converts Kendo's page, sort and filter request into the service's paging request, so
            // the service pages the results itself.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await this._apiService.CoursePlanMedia_Read(search);
            // Skips the stamping when the call failed or came back with no page or no items, so a
            // failed read still reaches the failure branch below.
            if (result.Response?.Items != null)
            {
                foreach (var rec in result.Response.Items)
                {
                    // The service does not return status or edit permission, so every row gets the
                    // values the caller passed. The grid then treats all rows of one request
                    // alike.
                    rec.Status = status;
                    rec.IsAllowedEdit = isAllowedEdit;
                }
            }

            // AllowGet is needed because the grid reads with GET, which MVC's Json otherwise
            // refuses.
            return result.IsSucceded
                ? Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet)
                : ResponseFailedMessage<TrainingCommonRes>(result.Message, result.StatusCode);
        }
        /// <summary>
        /// Get Current Course Plan Media For Save
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<ActionResult> Save(int? id)
        {
            if (id != null)
            {
                #region get media by code

                // The lookup is scoped by client code, branch id and branch name. A client without
                // a code is sent as 0.
                var clientCode = CurrentUser.Client.ClientCode.GetValueOrDefault();
                var BranchId = CurrentUser.SelectedBranchId;
                var ArchiveFolderPath = CurrentUser.SelectedBranch.Name;
                var response = await this._apiService.GetCoursePlanMediaById
                    (id.GetValueOrDefault(),clientCode , BranchId, ArchiveFolderPath);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
                }
                CoursePlanMediaModel CoursePlanMediaModel = response.Response;
                FileContentResult frc = new FileContentResult(CoursePlanMediaModel.Content, MimeMapping.GetMimeMapping(CoursePlanMediaModel.FileName));
                #endregion
                ViewBag.CoursePlanCode = CoursePlanMediaModel.CoursePlanCode;
                // Opening a record for edit always gives the form edit permission and status 0,
                // whatever the grid had.
                ViewBag.isAllowedEdit = true;
                ViewBag.status = 0;
                return PartialView("_FromCoursePlanMedia", CoursePlanMediaModel);
            }
            else
            {
                // With no id, the caller gets an empty model as JSON instead of the form.
                CoursePlanMediaModel CoursePlanMediaModel = new CoursePlanMediaModel();
                return Json(CoursePlanMediaModel, JsonRequestBehavior.AllowGet);
            }
        }
        /// <summary>
        /// save Course Plan Media
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(CoursePlanMediaModel model)
        {
            // Validation errors return success false with the collected messages, and no service
            // call is made.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, errorMsg = GetModelError() });
            }
            try
            {
                #region bind model
                model.ClientCode = CurrentUser.Client.ClientCode.GetValueOrDefault();
                model.BranchId = CurrentUser.SelectedBranchId;
                // Content is filled from disk only when a file name is given. Otherwise the model
                // goes out with whatever Content it was bound with.
                if (model.FileName != null)
                {
                    model.Content = FileContent(model);
                }

                #endregion
                //edit
                if (model.CoursePlanMediaCode != null)
                {
                    // A present media code means an existing record. The code is passed both
                    // inside the model and as a separate argument.
                    var editResponse = await _apiService.EditCoursePlanMedia(model, model.CoursePlanMediaCode);
                    return editResponse.IsSucceded
                        ? Json(new { success = true, errorMsg = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<TrainingCommonRes>(editResponse.Message, editResponse.StatusCode);
                }
                // No media code, so the record is created as new media.
                var addResponse = await _apiService.AddCoursePlanMedia(model);
                return addResponse.IsSucceded
                    ? Json(new { success = true, errorMsg = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<TrainingCommonRes>(addResponse.Message, addResponse.StatusCode);
            }
            catch (Exception e)
            {
                // Covers failures from reading the temporary file as well as from the service.
                // Control then falls through to the generic error below.
                LogInterface.WriteLog
                    (e.ToString(), LogInterface.LogCategory.Error, "Save Course Plan Media Error");
            }
            return Json(new { success = false, errorMsg = ValidationMessageRes.GeneralError });

        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Any exception from the removal call is logged and answered with the same generic
                // error JSON as Save.
                var response = await _apiService.RemoveCoursePlanMedia(id);
                return response.IsSucceded ? Json(new { success = true, errorMsg = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception e)
            {
                LogInterface.WriteLog
                    (e.ToString(), LogInterface.LogCategory.Error, "Delete Course Plan Media Error");
            }
            return Json(new { success = false, errorMsg = ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> GetCoursePlanMedias()
        {
            // Returns the full media list from the service; nothing is filtered by client or
            // branch here.
            var response = await _apiService.GetCoursePlanMedias();
            return response.IsSucceded ? Json(response.Response, JsonRequestBehavior.AllowGet)
                : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
        }

        private byte[] FileContent(CoursePlanMediaModel CoursePlanMediaModel)
        {
            // Path.GetFileName keeps only the bare name, so a posted "x/y/report.pdf" is looked up
            // as "report.pdf" inside the mapped folder for the branch and the current user.
            var fileName = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder +
                               CurrentUserFolderName), Path.GetFileName(CoursePlanMediaModel.FileName));
            var team = System.IO.File.ReadAllBytes(fileName);
            // The temporary file is deleted once it is read. Saving the same name again without a
            // new upload makes ReadAllBytes throw, which Save reports as a general error.
            System.IO.File.Delete(fileName);
            return team;
        }
        public async Task<ActionResult> ShowCoursePlanMediaFile(int CoursePlanMediaCode)
        {
            try
            {
                var clientCode = CurrentUser.Client.ClientCode.GetValueOrDefault();
                var BranchId = CurrentUser.SelectedBranchId;
                var ArchiveFolderPath = CurrentUser.SelectedBranch.Name;
                var response = await this._apiService.GetCoursePlanMediaById
                    (CoursePlanMediaCode, clientCode, BranchId, ArchiveFolderPath);
                // Inline disposition asks the browser to show the file in place instead of
                // downloading it. The stored file name is appended unchanged.
                Response.AppendHeader("content-disposition", "inline; filename=" + response.Response.FileName);
                // The MIME type comes from the file name's extension through MimeMapping.
                return new FileContentResult(response.Response.Content, MimeMapping.GetMimeMapping(response.Response.FileName));
            }
            catch (Exception e)
            {
                LogInterface.WriteLog
                    (e.ToString(), LogInterface.LogCategory.Error, "Show  File Error");
                // Any failure during the lookup or while building the file result is logged and
                // answered with an empty body instead of a file.
                return Content(String.Empty);
            }
        }

    }
}
