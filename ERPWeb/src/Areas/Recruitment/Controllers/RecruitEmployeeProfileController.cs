/*
 * MVC controller for recruitment candidate profiles. It fetches candidate details, contacts and
 * references through the injected recruitment API service and returns them as partial views, JSON
 * or Kendo grid data. CandidateDetails and CandidateDetailsWithGeneralQuestion both render the
 * "CandidateDetails" view and tell it apart with ViewBag.DetailsWithGeneralQuestion. ShowCvFile
 * serves a file only from inside the candidate's own folder under the selected branch's
 * recruitment folder.
 */
using AutoMapper;
using BLL.Base;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Areas.Recruitment.Services;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.ERP;
using Models.Recruitment;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI;

using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class RecruitEmployeeProfileController : BaseController
    {

        private readonly IApiRecruitmentService _apiRecruitmentService;
        public RecruitEmployeeProfileController(IApiRecruitmentService apiRecruitmentService)
        {
            _apiRecruitmentService = apiRecruitmentService;
        }



        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Unwraps the API token's Response. CandidateDetails and GetCandidateDetails both use it,
        /// so they get the same model.
        /// </summary>
        private async Task<RecruitEmployeeModel> GetCandidateDetailsFromApi(int foreignerUserCode)
        {
            var responseToken = await _apiRecruitmentService.GetCandidateDetails(foreignerUserCode);
            return responseToken.Response;
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> CandidateDetails(int id)
        {
            var profileData = await GetCandidateDetailsFromApi(id);
            // False makes the shared view render the plain profile, without the general-question
            // part.
            ViewBag.DetailsWithGeneralQuestion = false;

            return PartialView(profileData);
        }


        public async Task<JsonResult> GetCandidateDetails(int foreignerUserCode)
        {
            var profileData = await GetCandidateDetailsFromApi(foreignerUserCode);
            return Json(profileData, JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> CandidateDetailsWithGeneralQuestion(int id, int recruitJobCode)
        {
            var responseToken = await _apiRecruitmentService.CandidateDetailsWithGeneralQuestion(id, recruitJobCode);
            CandidateDetailsWithGeneralQuestionDataModel profileData = responseToken.Response;

            // A null experience is replaced by an empty model, so the view always gets an object.
            ViewBag.EmployeeExperiance = profileData.EmployeeExperiance ?? new RecruitEmployeeExperianceModel();

            ViewBag.DetailsWithGeneralQuestion = true;

            // Reuses the CandidateDetails view. A null employee becomes an empty model.
            return PartialView("CandidateDetails", profileData.RecruitEmployee ?? new RecruitEmployeeModel());
        }




        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> RecruitEmployeeContact_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var responseToken = await _apiRecruitmentService.GetRecruitEmployeeContacts(employeeCode);
            var employeeContacts = responseToken.Response;

            // ToDataSourceResult applies the grid request's paging, sorting and filtering to the
            // fetched list.
            return Json(employeeContacts.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> RecruitEmployeeReference_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var responseToken = await _apiRecruitmentService.GetRecruitEmployeeReferences(employeeCode);
            var employeeReferences = responseToken.Response;

            return Json(employeeReferences.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult ShowCvFile(int code, string filePath)
        {
            try
            {
                // The code is zero-padded to seven digits, so 42 becomes the folder "0000042".
                string candidateFolder = System.IO.Path.Combine(CommonHelper.SelectedBranch.RecruitmentFolder + "PersonalData/", code.ToString("0000000"));
                string file = System.IO.Path.Combine(candidateFolder, filePath);

                // The trailing separator stops the prefix check from matching a sibling folder,
                // such as "00000420" against "0000042".
                string candidateFolderFullPath = System.IO.Path.GetFullPath(candidateFolder)
                    .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                    + System.IO.Path.DirectorySeparatorChar;
                // A filePath that resolves outside the folder, such as "../0000043/cv.pdf", gets
                // empty content instead of a file.
                if (!System.IO.Path.GetFullPath(file).StartsWith(candidateFolderFullPath, StringComparison.OrdinalIgnoreCase))
                {
                    return Content(string.Empty);
                }


                // The MIME type comes from the file's extension, and filePath is also sent as the
                // download name.
                return File(file, System.Web.MimeMapping.GetMimeMapping(filePath), filePath);
            }
            catch (Exception er)
            {
                // Exceptions raised while building or checking the path are logged, and the method
                // then falls through to empty content.
                LogInterface.WriteLog(er.ToString(), LogInterface.LogCategory.Database, "Show CV File Error");
            }
            return Content(string.Empty);
        }
    }
}
