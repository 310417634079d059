/*
 * Handles loan type maintenance: the list page and grid read, a form that loads a loan type for
 * editing, save and delete, and several JSON lookups. All data comes from the injected workflow
 * service, and the controller reshapes it for the views. For example, it exposes the first detail
 * row on its own, maps split rows to an installment code, and turns the comma-separated salary
 * items into a list of ints. Saving picks edit or add from LoanTypeCode. Most lookups may be
 * cached by the browser for 60 seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Controllers;
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class LoanTypeController : BaseController
    {
        #region Fields

        /// <summary>
        /// Workflow API client supplied through the constructor; it is the only data source for
        /// every action except Index.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        #endregion

        #region Constructors
        public LoanTypeController(IApiWorkFlowService apiWorkFlowService)
        {
            this._apiWorkFlowService = apiWorkFlowService;
        }
        #endregion

        #region Action Methods
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.SecurityPrivilege.LoanTypeList })]
        public ActionResult Index()
        {

            return View();
        }
        #endregion

        #region Api Methods
        public async Task<ActionResult> LoanType_Read([DataSourceRequest]DataSourceRequest request, QuickSearchModel search)
        {

            // Grid paging is copied onto the search model. A null Response becomes an empty paging
            // result, so the grid receives an empty page rather than null.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var list = (await this._apiWorkFlowService.LoanType_Read(search)).Response ??
                       new DALTATOArchitectureBase.Paging.PagingResult<LoanTypeModel>();
            return Json(ConvertPagingResultToDataSourceResult(list), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Action Methods Save

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.SecurityPrivilege.AddLoanType, (int)Security.SecurityPrivilege.EditLoanType })]
        public async Task<ActionResult> Save(int? id)
        {
            // An existing loan type is loaded by id. A new one starts with an empty detail list so
            // the view has a list to bind to.
            LoanTypeModel model = id.HasValue ? (await this._apiWorkFlowService.GetLoanType(id)).Response : new LoanTypeModel { LoanTypeDetialsNavigation = new List<LoanTypeDetialsModel>() };
            if (id.HasValue)
            {
                // The form edits a single detail row, so the first entry of the detail list is
                // also exposed through LoanTypeDetialNavigation. This requires a loaded loan type
                // to have at least one detail row. Split rows then get InstallmentCode 1 when
                // IsInstallment is true and 2 otherwise.
                model.LoanTypeDetialNavigation = model.LoanTypeDetialsNavigation[0];
                //split loan
                model.LoanTypeSplitNavigation.ForEach(x => x.InstallmentCode = x.IsInstallment ? 1 : 2);
                // SalaryItems holds comma-separated ids. Empty pieces are dropped before parsing,
                // so "3,7," becomes [3, 7]. A piece that is not a number makes int.Parse throw.
                if (!string.IsNullOrEmpty(model.LoanTypeDetialsNavigation[0].SalaryItems))
                {
                    model.LoanTypeDetialsNavigation[0].SalaryItemsList = model.LoanTypeDetialsNavigation[0].SalaryItems.Split(',')
                        .Where(x => !string.IsNullOrEmpty(x)).Select(int.Parse).ToList();
                }
            }

            // Installment types and calculation numbers are fetched for both new and existing
            // records and reach the view through ViewBag.
            DALTATO.Integration.Dto.WebApiResponse<List<LookupModel>> responseInstallmentTypes = await _apiWorkFlowService.GetInstallmentTypes();
            var responseCalculationNumbers = await _apiWorkFlowService.GetCalculationNumber();
            ViewBag.InstallmentTypes = responseInstallmentTypes.Response;
            ViewBag.CalculationNumbers = responseCalculationNumbers.Response;

            // Ajax requests get the partial view, while other requests get the full page, both
            // built from the same model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.SecurityPrivilege.SaveLoanType })]
        public async Task<ActionResult> Save(LoanTypeModel loanType)
        {
            // Model errors are returned as JSON before any service call.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, Message = GetModelError() });
            }
            try
            {
                DALTATO.Integration.Dto.WebApiResponse<LoanTypeModel> response;

                // A present LoanTypeCode means an edit of that record. Without one, the loan type
                // is added as new.
                if (loanType.LoanTypeCode.HasValue)
                    response = await this._apiWorkFlowService.EditLoanType(loanType, loanType.LoanTypeCode);
                else
                    response = await this._apiWorkFlowService.AddLoanType(loanType);

                // The "priorityExist" message is looked up as a CommonRes resource and returned as
                // the failure text. Every other failure goes through ResponseFailedMessage below
                // with the service's status code.
                if (!response.IsSucceded && response.Message == "priorityExist")
                {
                    return Json(new { Success = false, Message = ResourceMessage<CommonRes>(response.Message) }, JsonRequestBehavior.AllowGet);

                }

                return response.IsSucceded
                    ? Json(new { Success = true, Message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {

                // Any exception during save is logged with its full text, and the user sees only
                // the general error message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Loan Type   Error");
                return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
            }


        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)Security.SecurityPrivilege.DeleteLoanType })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await this._apiWorkFlowService.RemoveLoanType(id);
                // Success returns the delete message. A failed response passes the service's
                // message and status code to ResponseFailedMessage.
                return response.IsSucceded
                    ? Json(new { Success = true, Message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete Loan Type   Error");
                return Json(new { Success = false, Message = ValidationMessageRes.GeneralError });
            }
        }
        #endregion

        /// <summary>
        /// The browser may reuse this list for up to 60 seconds after the first request.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetLoantype()
        {
            var list = (await this._apiWorkFlowService.GetLoanTypeList()).Response;
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns only a few fields: LoanCategoryCode and IsSplitLoan from the loan type itself,
        /// and the date-editing, deduction-start, guarantor and attachment flags from its first
        /// detail row. Unlike the lookups around it, this action has no OutputCache, so each call
        /// reaches the service.
        /// </summary>
        public async Task<JsonResult> GetLoanTypeDetails(int loanTypeCode)
        {
            var list = (await this._apiWorkFlowService.GetByLoanTypeById(loanTypeCode)).Response;
            return Json(new
            {
                list.LoanCategoryCode,
                list.LoanTypeDetialsNavigation[0].CanEditLoanDate,
                list.LoanTypeDetialsNavigation[0].DisplayMonthToStartLoanDeduct,
                list.LoanTypeDetialsNavigation[0].HasGuarantor,
                list.IsSplitLoan,
                list.LoanTypeDetialsNavigation[0].IsAttachmentRequired,
            }, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetLoanTypes()
        {

            // Returns the service's list as JSON, which the browser may cache for 60 seconds.
            var list = (await this._apiWorkFlowService.GetLoanTypes()).Response;
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetLoanTypeDetail(int loanTypeCode)
        {
            // The cache varies by request URL, so each loanTypeCode is cached on its own for 60
            // seconds.
            var list = (await this._apiWorkFlowService.GetLoanTypeDetail(loanTypeCode)).Response;
            return Json(list, JsonRequestBehavior.AllowGet);
        }


        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetByLoanTypeById(int loanTypeCode)
        {
            // Returns the same service call as GetLoanTypeDetails, but as the whole object and
            // cached on the client for 60 seconds.
            var list = (await this._apiWorkFlowService.GetByLoanTypeById(loanTypeCode)).Response;
            return Json(list, JsonRequestBehavior.AllowGet);
        }
    }
}
