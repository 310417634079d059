/*
 * Serves the course media screen: a partial view for one course, a paged grid read, a create and
 * edit form, deletion, a list lookup and inline display of a stored file. Each data action hands
 * its input to the training API service and maps a failed response through ResponseFailedMessage.
 * An upload is expected to already sit in the current user's temporary archive folder under the
 * selected branch. The POST Save reads that file's bytes by the model's FileName, deletes the
 * temporary copy and sends the bytes with the model. Save and the by-id lookups take client code
 * and branch from CurrentUser, so values posted by the browser are not used for them.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Training;
using Models.Training.Resources;
using ERPWeb.Areas.Training.IServices;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Helper;

namespace ERPWeb.Areas.Training.Controllers
{
    public class CourseMediaController : BaseController
    {
        /// <summary>
        /// Injected API client used by every action except index.
        /// </summary>
        private readonly IApiTrainingService _apiService;
        public CourseMediaController(IApiTrainingService apiTrainingService)
        {
            _apiService = apiTrainingService;
        }
        [Audit]
        public ActionResult index(int id)
        {
            // Builds an empty model keyed only by the course code; the same id also goes into
            // ViewBag so the partial can reach it without the model.
            CourseMediaModel model = new CourseMediaModel();
           
            model.CourseCode = id;
            model.Title = null;
            ViewBag.CourseCode = id;
            return PartialView(model);
        }
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CourseMedia_Read([DataSourceRequest] DataSourceRequest request, int? courseCode, SearchCourseMediaModel search)
        {
            // The courseCode argument overwrites any CourseCode bound into search, and
            // IsQuickSearch is forced off, so the grid always runs the full search scoped to one
            // course.
            search.CourseCode = courseCode;
            search.IsQuickSearch = false;
            // The Kendo page, size and sort settings are translated into the API's paging request,
            // and on success the paged result is converted back into a DataSourceResult for the
            // grid.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<PagingResult<CourseMediaModel>> pagingResponse = await _apiService.CourseMedia_Read(search);
            if (!pagingResponse.IsSucceded)
                return ResponseFailedMessage<TrainingCommonRes>(pagingResponse.Message, pagingResponse.StatusCode);
            return Json(ConvertPagingResultToDataSourceResult(pagingResponse.Response), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            CourseMediaModel model;
            // With an id, the existing record is fetched and the edit partial is returned; without
            // one, a blank model is returned as JSON instead of a view.
            if (id != null)
            {
                // GetValueOrDefault turns a missing client code into 0.
                int clientCode = CurrentUser.Client.ClientCode.GetValueOrDefault();
                int branchId = CurrentUser.SelectedBranchId;
                string branchName = CurrentUser.SelectedBranch.Name;
                var response = await _apiService.GetCourseMediaById(id.GetValueOrDefault(), clientCode, branchId, branchName);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
                var fileContentResult = model.Content != null && model.FileName != null ? new FileContentResult(model.Content, MimeMapping.GetMimeMapping(model.FileName)) : null;
                // The parent course code comes from the loaded record, so the form keeps the
                // course it belongs to.
                ViewBag.CourseCode = model.CourseCode;
                return PartialView("_FromCourseMedia", model);
            }
            model = new CourseMediaModel();
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(CourseMediaModel model)
        {
            // Validation failures return success=false with the model errors, and nothing is sent
            // to the API.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, error = GetModelError() });
            }
            try
            {
                // Client code and branch are overwritten from the signed-in user before the model
                // is sent.
                model.ClientCode = CurrentUser.Client.ClientCode.GetValueOrDefault();
                model.BranchId = CurrentUser.SelectedBranchId;
                
                // Content is replaced only when a FileName was posted; otherwise the model goes
                // out with whatever Content was bound.
                if(model.FileName != null)
                {
                model.Content = FileContent(model);
                }
             
                // A non-null CourseMediaCode means the record already exists and is edited; null
                // means a new record is added.
                if(model.CourseMediaCode != null)
                {//edit
                     var response = await _apiService.EditCourseMedia(model,model.CourseMediaCode);
                     return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }): ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
                } else
                 {//add
                     var response = await _apiService.AddCourseMedia(model);
                     return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess }): ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
                 }
            }
            catch (Exception ex)
            {
                // Any exception, including one from FileContent when the temporary file is
                // missing, is logged and falls through to the general error JSON below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Save CourseMedia Error");
            }

            return Json(new { success = false, error = ValidationMessageRes.GeneralError });

        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiService.RemoveCourseMedia(id);
                return response.IsSucceded ? Json(new { success = true, message = ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Delete CourseMedia Error");
            }

            return Json(new { success = false, error = ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> GetCourseMedias()
        {
            var response = await _apiService.GetCourseMedias();
            return response.IsSucceded ? Json(response.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<TrainingCommonRes>(response.Message, response.StatusCode);
        }
        /// <summary>
        /// Reads an uploaded file from the branch temp archive folder joined with the current
        /// user's folder, then deletes it. Path.GetFileName keeps only the last segment of
        /// FileName, so "a/b/photo.png" is looked up as "photo.png" inside that folder. Because the
        /// file is removed after reading, a second Save with the same FileName throws unless the
        /// file is uploaded again.
        /// </summary>
        private byte[] FileContent(CourseMediaModel courseMediaModel)
        {
            string filePath = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), Path.GetFileName(courseMediaModel.FileName));
            var file = System.IO.File.ReadAllBytes(filePath);
            // The temporary copy is deleted only after ReadAllBytes has succeeded; if reading
            // throws, the file stays where it is.
            System.IO.File.Delete(filePath);
            return file;
        }

        public async Task<ActionResult> ShowcourseMediaFile(int courseMediaCode)
        {
            try
            {
                //select source in the api and response message 
                int clientCode = CurrentUser.Client.ClientCode.GetValueOrDefault();
                int branchId = CurrentUser.SelectedBranchId;
                string branchName = CurrentUser.SelectedBranch.Name;
                var response = await _apiService.GetCourseMediaById(courseMediaCode, clientCode, branchId, branchName);
                // An inline disposition asks the browser to display the file in place rather than
                // download it, with the stored name offered as the file name.
                var contentDisposition = new System.Net.Mime.ContentDisposition
                {
                    Inline = true,
                    FileName = Path.GetFileName(response.Response.FileName)
                };
                Response.AppendHeader("content-disposition", contentDisposition.ToString());
                // The MIME type is derived from the file extension; for example "report.pdf" maps
                // to application/pdf.
                return new FileContentResult(response.Response.Content, MimeMapping.GetMimeMapping(response.Response.FileName));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Controller, "Show  File Error");
            }
            // Any failure while loading the record or building the file response ends here with an
            // empty body rather than an error status.
            return Content(string.Empty);
        }
    }
}
