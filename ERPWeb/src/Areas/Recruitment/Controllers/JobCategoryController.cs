/*
 * Serves the job category screen of the recruitment area: an index view, a paged grid read, an
 * add/edit partial form, delete, and a list endpoint. Each data action forwards to the injected
 * recruitment API service and turns its reply into a view or JSON. The reply's IsSucceded flag
 * chooses between the success payload and ResponseFailedMessage, which passes on the service's
 * message and status code. The GET Save loads the form; the POST Save then edits or adds,
 * depending on whether JobCategoryCode is set.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Controllers;
using ERPWeb.Areas.Recruitment.IServices;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment.Resources;
using BLL.Base;
using Models.Recruitment;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class JobCategoryController : BaseController
    {
        /// <summary>
        /// Injected API client that every action except Index delegates to; the controller keeps no
        /// other state.
        /// </summary>
        private readonly IApiRecruitmentService _apiRecruitmentService;
        public JobCategoryController(IApiRecruitmentService apiRecruitmentService)
        {
            _apiRecruitmentService = apiRecruitmentService;
        }

        [Audit]
        [DALTATOAuthorizationActionFilterBefore]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> JobCategory_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel searchModel)
        {
            // The grid request is converted by the base controller and attached to the search
            // model, so paging reaches the API together with the search terms.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiRecruitmentService.GetJobCategorys_Read(searchModel)).Response;
            // A null Response is replaced by an empty PagingResult, so the conversion below gets
            // an object and the grid shows an empty page.
            result ??= new DALTATOArchitectureBase.Paging.PagingResult<JobCategoryModel>();
            // AllowGet is required because the grid reads by GET, and MVC's Json refuses GET
            // requests without it.
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            JobCategoryModel model;
            // With an id the stored record is fetched for editing; without one a blank model opens
            // the form in add mode.
            if (id.HasValue)
            {
                var editModel = await _apiRecruitmentService.GetJobCategorys(id.Value);
                if (!editModel.IsSucceded)
                {
                    // A failed lookup returns the service's message and status code instead of the
                    // form.
                    return ResponseFailedMessage<CompanyDomainRes>(editModel.Message, editModel.StatusCode);
                }
                model = editModel.Response;

            }
            else
            {
                model = new JobCategoryModel();
            }
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(JobCategoryModel model)
        {
            // Invalid input is rejected before any service call, and the model errors are sent
            // back as the description.
            if (!ModelState.IsValid)
                return Json(new { success = false, description = GetModelError() });
            ActionResult activeResult;
            try
            {
                // A non-null JobCategoryCode marks an existing record and is also passed as the
                // key to edit; a null one falls through to add below.
                if (model.JobCategoryCode is not null)
                {
                    var jobCategoryemodel = await _apiRecruitmentService.EditJobCategory(model, model.JobCategoryCode);
                    if (!jobCategoryemodel.IsSucceded)
                    {
                        return ResponseFailedMessage<CompanyDomainRes>(jobCategoryemodel.Message, jobCategoryemodel.StatusCode);
                    }
                    return Json(new
                    {
                        success = true,
                        description = ValidationMessageRes.SaveSuccess
                    });
                }
                var jobCategoryAddModel = await _apiRecruitmentService.AddJobCategory(model);
                if (!jobCategoryAddModel.IsSucceded)
                {
                    return ResponseFailedMessage<CompanyDomainRes>(jobCategoryAddModel.Message, jobCategoryAddModel.StatusCode);
                }
                activeResult = Json(new
                {
                    success = true,
                    description = ValidationMessageRes.SaveSuccess
                });
            }
            catch (Exception ex)
            {
                // An exception from either service call is logged with its full text, and the
                // client gets the general error message instead.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Job Category Error");
                activeResult = Json(new { success = false, description = ValidationMessageRes.GeneralError });
                return activeResult;
            }
            return activeResult;
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            ActionResult activeResult;
            try
            {

                // A failed removal returns the service's message and status code; success returns
                // the delete message.
                var model = await _apiRecruitmentService.RemoveJobCategory(id);

                if (!model.IsSucceded)
                {
                    return ResponseFailedMessage<CompanyDomainRes>(model.Message, model.StatusCode);
                }
                activeResult = Json(new
                {
                    success = true,
                    description = ValidationMessageRes.DeleteSuccess
                });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Job Category Error");
                activeResult = Json(new { success = false, description = ValidationMessageRes.GeneralError });
                return activeResult;
            }
            return activeResult;
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so a category saved or deleted just
        /// before can take up to that long to show in lists built from it.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetJobCategories()
        {
            var model = (await _apiRecruitmentService.GetJobCategoryList()).Response;
            return Json(model, JsonRequestBehavior.AllowGet);
        }
    }
}
