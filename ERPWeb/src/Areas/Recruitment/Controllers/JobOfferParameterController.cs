/*
 * Serves the job offer parameter screens: a grid page with its paged read, an add/edit dialog with
 * its save, delete, and a dialog for changing the sort order within a parameter group. Every data
 * operation is forwarded to the injected IApiRecruitmentService, and the result is turned into a
 * view or JSON. Grid reads convert the Kendo DataSourceRequest into a paging request before the
 * call. They convert the paging result back into a DataSourceResult afterwards, using an empty
 * result when the service returns none. Save is a GET/POST pair: the GET builds the dialog model,
 * and the POST validates it and then edits or adds. Changing actions reply with an
 * isSuccess/message JSON object, and exceptions are logged rather than rethrown.
 */
using BLL.Logging;
using BLL.Personal;
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.Logging;
using Models.Recruitment;
using Models.Recruitment.Resources;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class JobOfferParameterController : BaseController
    {
        private readonly IApiRecruitmentService _apiRecruitmentService;
        public JobOfferParameterController(IApiRecruitmentService apiRecruitmentService)
        {
            _apiRecruitmentService = apiRecruitmentService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 5081 })]
        public async Task<ActionResult> Index()
        {
            // IsSucceded is not checked here; a null Response becomes an empty list so the view
            // can always enumerate ParameterTypes.
            var result = await _apiRecruitmentService.GetParameterTypes();

            if (result.Response != null)
            {
                ViewBag.ParameterTypes = result.Response;
            }
            else
            {
                ViewBag.ParameterTypes = new List<ParameterTypeModel>();
            }

            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 5081 })]
        public async Task<ActionResult> JobOfferParameter_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel search)
        {
            // The grid's paging, sorting and filtering arrive in the Kendo request and are copied
            // onto the search model before the service call.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiRecruitmentService.GetJobOfferParameters_Read(search);
            var pagingResult = result.Response;

            // With an empty PagingResult the grid gets a well-formed reply and shows no rows,
            // instead of receiving null.
            if (pagingResult == null)
                pagingResult = new PagingResult<JobOfferParameterModel>();

            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 5084 })]
        public async Task<ActionResult> Save(int? id)
        {
            JobOfferParameterModel model;

            // This value comes from GetClientDateTime applied to the current UTC time; it is only
            // used when a new record is built below.
            var clientDate = GetClientDateTime(DateTime.UtcNow);

            // With an id the existing record is loaded for editing, and a failed lookup returns
            // the error response instead of the dialog.
            if (id.HasValue)
            {
                var result = await _apiRecruitmentService.GetJobOfferParameters(id);

                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<CompanyDomainRes>(result.Message, result.StatusCode);
                }

                model = result.Response;
            }
            else
            {
                model = new JobOfferParameterModel
                {
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = clientDate
                };
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 5084 })]
        public async Task<ActionResult> Save(JobOfferParameterModel model)
        {
            // Invalid input returns the model errors as JSON before any service call is made.
            if (!ModelState.IsValid)
            {
                return Json(new { isSuccess = false, message = GetModelError() });
            }

            try
            {
                // Arabic_Name is rejected if it contains any of these six characters, and the loop
                // returns on the first one found, so "a+b" fails on '+'.
                char[] specialChars = { ',', '+', '@', '?', '&', '*' };

                foreach (char specialChar in specialChars)
                {
                    if (model.Arabic_Name.Contains(specialChar))
                    {
                        return Json(new { isSuccess = false, message = JobOfferParameterRes.CantUsingSpecialCharactersAndNum });
                    }

                }

                // A non-null code means the record already exists and is edited under that code;
                // otherwise control falls through to the add call.
                if (model.JobOfferParameterCode != null)
                {
                    var resultUpdate = await _apiRecruitmentService.EditJobOfferParameter(model, model.JobOfferParameterCode);

                    return resultUpdate.IsSucceded
                        ? Json(new { isSuccess = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<CompanyDomainRes>(resultUpdate.Message, resultUpdate.StatusCode);
                }

                var resultAdd = await _apiRecruitmentService.AddJobOfferParameter(model);

                return resultAdd.IsSucceded
                    ? Json(new { isSuccess = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CompanyDomainRes>(resultAdd.Message, resultAdd.StatusCode);
            }
            catch (Exception exp)
            {
                // Exceptions from the checks or the service calls are logged here, and control
                // then falls through to the general error reply below.
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.BLL, "Save Job Offer Parameter Error", false);
            }

            return Json(new { isSuccess = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 5085 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiRecruitmentService.RemoveJobOfferParameter(id);

                return result.IsSucceded
                    ? Json(new { isSuccess = true, message = global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<CompanyDomainRes>(result.Message, result.StatusCode);
            }
            catch (Exception exp)
            {
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.BLL, "Delete Job Offer Parameter Error", false);
            }

            return Json(new { isSuccess = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The group code is passed to the same GetJobOfferParameters lookup used by Save, and its
        /// Response is serialized whatever IsSucceded reports.
        /// </summary>
        public async Task<JsonResult> GetMaxOrderNo(int jobOfferParameterGroupCode)
        {
            var result =  await _apiRecruitmentService.GetJobOfferParameters(jobOfferParameterGroupCode);

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 5147 })]
        public ActionResult SortingJobGroupParameter(int? id)
        {
            // Only the empty dialog is returned; its rows are loaded separately through
            // SortingJobGroupParameter_Read.
            return PartialView();
        }

        public async Task<ActionResult> SortingJobGroupParameter_Read([DataSourceRequest] DataSourceRequest request, int? searchJobOfferParameterGroupCode)
        {
            var filter = new SearchSortingJobOfferParameterGroup();
            filter.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // A missing group code becomes 0 through GetValueOrDefault before it is sent to the
            // service.
            filter.jobOfferParameterGroupCode = searchJobOfferParameterGroupCode.GetValueOrDefault();

            var result = await _apiRecruitmentService.SortingJobGroupParameter_Read(filter);

            var pagingResult = result.Response;
            if (pagingResult == null)
                pagingResult = new PagingResult<JobOfferParameterModel>();

            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [JsonFilter(Param = "lstJobOfferParameter", JsonDataType = typeof(List<JobOfferParameterModel>))]
        public async Task<ActionResult> UpdateSorting(List<JobOfferParameterModel> lstJobOfferParameter)
        {
            try
            {

                // The whole list goes to the service in a single call, so one IsSucceded covers
                // the entire batch.
                var result = await _apiRecruitmentService.UpdateJobParameterSort(lstJobOfferParameter);

                return result.IsSucceded
                    ? Json(new { isSuccess = true, message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CompanyDomainRes>(result.Message, result.StatusCode);
            }
            catch (Exception exp)
            {
                BLL.Base.LogInterface.WriteLog(exp.ToString(), BLL.Base.LogInterface.LogCategory.BLL, "Save Job Offer Parameter Error", false);
            }
            return Json(new { isSuccess = false, message = global::Models.Base.Resources.ValidationMessageRes.GeneralError });

        }
    }
}
