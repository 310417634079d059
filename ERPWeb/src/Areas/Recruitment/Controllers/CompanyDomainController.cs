/*
 * Provides create, read, update and delete for company domains through the recruitment API
 * service. Index renders the page. CompanyDomain_Read feeds a Kendo grid with server-side paging.
 * The GET Save loads either a blank model or an existing record into a partial form. The POST Save
 * adds or edits depending on whether the model carries a code, and Delete removes a record by id.
 * Each write action answers with JSON holding IsSucceeded and UserMessage, including when a caught
 * exception occurs.
 */
using ERPWeb.Areas.Recruitment.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment;
using Models.Recruitment.Resources;
using Onion;
using DALTATO.Integration.Dto;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using ValidationMessageRes = Models.Base.Resources.ValidationMessageRes;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class CompanyDomainController : BaseController
    {
        private readonly IApiRecruitmentService _apiRecruitmentService;

        public CompanyDomainController(IApiRecruitmentService apiRecruitmentService)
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
        public async Task<ActionResult> CompanyDomain_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The search model is bound from the query, and the paging built from the Kendo
            // request replaces any PagingRequest bound with it.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiRecruitmentService.GetCompanyDomains_Read(search);
            // A null Response is replaced by an empty PagingResult, so the grid gets an empty page
            // instead of failing; the service's error message is not passed to the grid.
            var pagingResult = result.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<CompanyDomainModel>();
            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            CompanyDomainModel model;
            // A null id means create, so the form gets a blank model; any value loads that record
            // first.
            if (id != null)
            {
                var result = await _apiRecruitmentService.GetCompanyDomains(id);
                // On failure the form is never rendered, and the caller receives the failure
                // message built with CompanyDomainRes.
                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<CompanyDomainRes>(result.Message, result.StatusCode);
                }

                model = result.Response;
            }
            else
            {
                model = new CompanyDomainModel();
            }

            // Create and edit share this one partial view, which differs only in the model passed.
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(CompanyDomainModel model)
        {
            // Validation errors are returned as JSON before the service is contacted, so an
            // invalid model never reaches the API.
            if (!ModelState.IsValid)
            {
                return Json(new { IsSucceeded = false, UserMessage = GetModelError() });
            }
            try
            {
                // A null CompanyDomainCode means a new record, so an edit form must post the
                // existing code back or the save becomes an add.
                if (model.CompanyDomainCode != null)
                {
                    var resultFromService = await _apiRecruitmentService.EditCompanyDomain(model, model.CompanyDomainCode);
                    return resultFromService.IsSucceded
                        ? Json(new { IsSucceeded = true, UserMessage = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<CompanyDomainRes>(resultFromService.Message, resultFromService.StatusCode);
                }
                else
                {
                    var resultFromService = await _apiRecruitmentService.AddCompanyDomain(model);
                    return resultFromService.IsSucceded
                        ? Json(new { IsSucceeded = true, UserMessage = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<CompanyDomainRes>(resultFromService.Message, resultFromService.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // The full exception text is written to the log, and the user sees only the
                // generic error message.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Company Domain Error");
                return Json(new { IsSucceeded = false, UserMessage = ValidationMessageRes.GeneralError });
            }
        }


        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Service failures are returned through ResponseFailedMessage, while exceptions
                // are caught below and reported with the generic message.
                var result = await _apiRecruitmentService.RemoveCompanyDomain(id);

                return result.IsSucceded
                    ? Json(new { IsSucceeded = true, UserMessage = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<CompanyDomainRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Company Domain Error");
                return Json(new { IsSucceeded = false, UserMessage = ValidationMessageRes.GeneralError });
            }
        }
    }
}
