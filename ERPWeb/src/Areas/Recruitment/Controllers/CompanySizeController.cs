/*
 * Manages company size ranges through the recruitment API service. It follows the same flow as the
 * other lookup screens: Index renders the page, CompanySize_Read feeds a server-paged Kendo grid,
 * GET Save loads a blank or existing model into a partial form, POST Save adds or edits depending
 * on whether a code is present, and Delete removes by id. IsFromToExist passes a from/to size pair
 * to the service, along with the code of the record being edited. Write actions always answer with
 * IsSucceeded/UserMessage JSON.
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
using System.Web.UI;
using ValidationMessageRes = Models.Base.Resources.ValidationMessageRes;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    public class CompanySizeController : BaseController
    {
        private readonly IApiRecruitmentService _apiRecruitmentService;

        public CompanySizeController(IApiRecruitmentService apiRecruitmentService)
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
        public async Task<ActionResult> CompanySize_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The paging converted from the Kendo request overrides any PagingRequest bound into
            // the search model from the query.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiRecruitmentService.GetCompanySizes_Read(search);
            // A null Response becomes an empty PagingResult, so the grid shows no rows instead of
            // erroring, and the failure text is dropped.
            var pagingResult = result.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<CompanySizeModel>();
            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int? id)
        {
            CompanySizeModel model;
            // A null id gives a blank model for a new range; otherwise the existing record is
            // fetched and its failure stops the form from opening.
            if (id != null)
            {
                var result = await _apiRecruitmentService.GetCompanySizes(id);
                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<CompanyDomainRes>(result.Message, result.StatusCode);
                }

                // Reached only when the call succeeded, so the form is bound to the stored record.
                model = result.Response;
            }
            else
            {
                model = new CompanySizeModel();
            }

            return PartialView(model);
        }

        [DALTATOAuthorizationActionFilterBefore]
        [HttpPost]
        public async Task<ActionResult> Save(CompanySizeModel model)
        {
            // Model-state errors are returned as JSON messages, and the service is never called
            // for an invalid model.
            if (!ModelState.IsValid)
            {
                return Json(new { IsSucceeded = false, UserMessage = GetModelError() });
            }
            try
            {
                // A non-null CompanySizeCode selects edit, and a null one selects add, so the form
                // must post the code back when editing.
                if (model.CompanySizeCode != null)
                {
                    var resultFromService = await _apiRecruitmentService.EditCompanySize(model, model.CompanySizeCode);
                    return resultFromService.IsSucceded
                        ? Json(new { IsSucceeded = true, UserMessage = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<CompanyDomainRes>(resultFromService.Message, resultFromService.StatusCode);
                }
                else
                {
                    var resultFromService = await _apiRecruitmentService.AddCompanySize(model);
                    return resultFromService.IsSucceded
                        ? Json(new { IsSucceeded = true, UserMessage = ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<CompanyDomainRes>(resultFromService.Message, resultFromService.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged in full, and the client receives the generic error
                // message in the usual JSON shape.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Company Size Error");
                return Json(new { IsSucceeded = false, UserMessage = ValidationMessageRes.GeneralError });
            }
        }

        [DALTATOAuthorizationActionFilterBefore]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // A failed delete returns the service message through ResponseFailedMessage, while
                // a thrown exception falls to the catch.
                var result = await _apiRecruitmentService.RemoveCompanySize(id);

                return result.IsSucceded
                    ? Json(new { IsSucceeded = true, UserMessage = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<CompanyDomainRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Company Size Error");
                return Json(new { IsSucceeded = false, UserMessage = ValidationMessageRes.GeneralError });
            }
        }

        /// <summary>
        /// Caching is switched off in every location, so each call reaches the service and reflects
        /// the current ranges, for example after another user saves a range.
        /// </summary>
        [OutputCache(Location = OutputCacheLocation.None, NoStore = true)]
        public async Task<JsonResult> IsFromToExist(int fromSize, int toSize, int? companySizeCode)
        {
            // companySizeCode is null for a new record and set when editing. The service result is
            // serialized as is, with AllowGet because this is a GET request.
            var result = await _apiRecruitmentService.IsFromToExist(fromSize, toSize, companySizeCode);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
