/*
 * Serves the workflow screens with small JSON lookups and two signature partial views, and almost
 * every action simply forwards to the injected workflow API service. Each such action awaits one
 * service call, reads the Response of the returned wrapper, and passes it to Json or PartialView.
 * GetTotalSalary is the one exception: it reads employee and currency data directly from
 * repositories built on the connection string and the current language. Many actions return an
 * empty list without calling the service when they get a zero branch id, an empty code or an empty
 * filter. Actions marked with OutputCache let the browser keep the answer for 60 seconds, or 300
 * for general types, so a repeat request with the same arguments inside that window may never
 * reach the server.
 */
using BLL.Base;
using BLL.Personal;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.Logging;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.Payroll;
using Models.Base.Resources;
using Models.WorkFlow.Resources;
using CommonHelper = ERPWeb.Helper.CommonHelper;
using SectionModel = Models.BasicData.SectionModel;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Relies on CurrentUser, ConnectionString, CurrentLanguage and GetJsonResultFromResponseList,
    /// which it inherits from its base classes. JSON meant for GET requests is built with
    /// JsonRequestBehavior.AllowGet because MVC's Json refuses GET requests by default.
    /// </summary>
    public class WFCommonController : WorkFlowBaseController
    {
        /// <summary>
        /// Every action except GetTotalSalary uses this one instance. RequestSignatures also writes
        /// header data onto its integration manager, so that member holds state between being set
        /// and being used.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;

        /// <summary>
        /// Because the only constructor takes an argument, MVC can create this controller only
        /// through a dependency resolver or controller factory that can supply the workflow
        /// service.
        /// </summary>
        public WFCommonController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
        }

        /// <summary>
        /// Returns the _RequestSignaturesStatus partial view for the master request with this id.
        /// requestTypeCode is used only to build the integration header, not as a filter passed to
        /// the service call.
        /// </summary>
        public async Task<ActionResult> RequestSignatures(int id, int requestTypeCode)
        {
            // The header must be assigned before the await below, so it is already set on the
            // integration manager when GetMasterRequestsSignatures runs. Moving this line after
            // the call would send the request without it.
            _apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(requestTypeCode);

            var resultGetSignatures = await _apiWFService.GetMasterRequestsSignatures(id);
            // Response goes to the view as the model without checking whether the call succeeded,
            // so the partial must cope with whatever the service returns.
            var model = resultGetSignatures.Response;
            return PartialView("_RequestSignaturesStatus", model);
        }

        #region Employee

        /// <summary>
        /// The browser caches this per employeeId for 60 seconds, so a salary change may not appear
        /// until the cached copy expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetTotalSalary(int employeeId)
        {
            // Only employees listed in the current user's UserEmployeesFullOption get real
            // figures; any other id falls through to the failure response at the bottom.
            if (CurrentUser.UserEmployeesFullOption.Contains(employeeId))
            {
                var rep = new EmployeeRepository(ConnectionString, CurrentLanguage);
                var employee = rep.GetById(employeeId);
                string employeeCurrency = string.Empty;

                // The null check is what makes the byte cast below possible; an employee with no
                // currency keeps an empty currency name.
                if (employee.CurrencyCode != null)
                {
                    var currencyModel = new BLL.Common.CurrencyRepository(ConnectionString, CurrentLanguage)
                         .GetById((byte)employee.CurrencyCode);
                    // The Arabic name is chosen only when the current language is Arabic; every
                    // other language gets the Name field.
                    employeeCurrency = CurrentLanguage == Languages.Arabic ? currencyModel.Arabic_Name :
                                                                                    currencyModel.Name;
                }

                // Adds up ItemValue over all salary detail rows. For example, rows of 3000 and 500
                // give 3500; with no rows, Sum returns 0.
                var totalSalary = rep.GetEmployeeSalaryDetails(employeeId).Sum(p => p.ItemValue);

                // When the detail rows give no usable total (null or exactly 0), the stored
                // employee.TotalSalary is returned instead. For example, an employee with no
                // detail rows and TotalSalary 4200 reports 4200.
                if (totalSalary is null || totalSalary == 0.0)
                    totalSalary = employee.TotalSalary;

                return Json(new { TotalSalary = totalSalary, EmployeeCurrencyName = employeeCurrency, IsSuccess = true }, JsonRequestBehavior.AllowGet);

            }

            // Callers must check IsSuccess to tell this case apart from a real zero salary,
            // because TotalSalary is 0 here as well.
            return Json(new { TotalSalary = 0, EmployeeCurrencyName = "", IsSuccess = false }, JsonRequestBehavior.AllowGet);
        }


        #endregion

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPositionsByBranch(int branchId)
        {
            // A zero branch id means no branch is selected, so an empty list goes back and the
            // service is not called. The same guard appears in the department, section and track
            // lookups below.
            if (branchId == 0)
            {
                return Json(new List<PositionModel>(), JsonRequestBehavior.AllowGet);
            }
            var result = await _apiWFService.GetPositionsByBranch(branchId);
            var positions = result.Response.ToList();

            return Json(positions, JsonRequestBehavior.AllowGet);
        }

        
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetDepartmentsByBranch(int branchId)
        {
            if (branchId == 0)
            {
                return Json(new List<ApiDepartmentModel>(), JsonRequestBehavior.AllowGet);
            }

            var result = await _apiWFService.GetDepartmentsByBranch(branchId);
            var model = result.Response.ToList();

            return Json(model, JsonRequestBehavior.AllowGet);
        }

        
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAppModulesLicensed()
        {
            var resultModules = await _apiWFService.GetAppModulesLicensed();
            // This lookup checks IsSucceded and returns an empty list on failure; the lookups that
            // only read Response do not make this check.
            var modules = resultModules.IsSucceded ? resultModules.Response.ToList() : new List<AppModuleModel>();

            return Json(modules, JsonRequestBehavior.AllowGet);
        }

        
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetSectionsByBranchAndDepartmentCode(int branchId, string departmentCode)
        {
            // Only the branch id is checked; departmentCode goes to the service unchanged, even
            // when it is null or empty.
            if (branchId == 0)
            {
                return Json(new List<ApiSectionModel>(), JsonRequestBehavior.AllowGet);
            }

            var result =
                await _apiWFService.GetSectionsByBranchandDepartment(branchId, departmentCode);
            var sections = result.Response.ToList();

            return Json(sections, JsonRequestBehavior.AllowGet);
        }

        
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetRecommendationType()
        {
            var recommendations = (await _apiWFService.GetRecommendationType()).Response.ToList();
            return Json(recommendations, JsonRequestBehavior.AllowGet);
        }

        
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetBranchTrack(int branchId, int requestTypeCode)
        {
            // Any exception from the service call or from reading its Response ends in the catch,
            // which returns the number 0 instead of a list. Client code has to handle both shapes.
            try
            {
                if (branchId == 0)
                {
                    return Json(new List<ApiTrackModel>(), JsonRequestBehavior.AllowGet);
                }
                var result =
                          await _apiWFService.GetTrackByBranchandRequestTypeId(branchId, requestTypeCode);
                var track = result.Response.ToList();

                return Json(track, JsonRequestBehavior.AllowGet);
            }
            catch (Exception)
            {
                return Json(0);
            }
        }

        /// <summary>
        /// This lookup and the five loan and deduction lookups after it have no OutputCache, so
        /// each request reaches the service.
        /// </summary>
        public async Task<ActionResult> GetAllSalaryBand()
        {
            var result = (await _apiWFService.GetAllSalaryBand()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetLoanDependOnType()
        {
            var result = (await _apiWFService.GetLoanDependOnType()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> LoanCategoryType()
        {
            var result = (await _apiWFService.LoanCategoryType()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetRepeatLoan()
        {
            var result = (await _apiWFService.GetRepeatLoan()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetAllDeductionsBandSalary()
        {
            var result = (await _apiWFService.GetAllDeductionsBandSalary()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetLoanPercentFromSalaryType()
        {
            var result = (await _apiWFService.GetLoanPercentFromSalaryType()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetUserTypesNotification()
        {
            var result = (await _apiWFService.GetUserTypesNotification()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetHoursDay()
        {
            var result = (await _apiWFService.GetHoursDay()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetBandSystemEffect()
        {
            var result = (await _apiWFService.GetBandSystemEffect()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// POST only. The answer is always a { status, message } object, and status is true only
        /// when the service reports success.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> RemoveAndAddSignature(int id)
        {
            var status = false;
            // Starts as the generic save-failed text, so a failed call with an empty service
            // message still reports a failure.
            var message = ValidationMessageRes.SaveFailed;
            try
            {
                var response = await _apiWFService.RemoveAndAddSignature(id);
                if (response.IsSucceded)
                {
                    message = RenewContractRequestRes.RemoveAndAddSignatureSaveSuccess;
                    status = true;
                }
                else if (!string.IsNullOrEmpty(response.Message))
                {
                    message = response.Message;
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to the error log, but the client sees only the
                // general error message.
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error,
                    "Remove And Add Signature Error", false);
            }

            return Json(new { status, message }, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetYears()
        {
            var result = (await _apiWFService.GetYears()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetMonths()
        {
            var result = (await _apiWFService.GetMonths()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetSection()
        {
            var result = (await _apiWFService.GetSection()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetPositionsBySection(string sectionCode)
        {
            var result = (await _apiWFService.GetPositionsBySection(sectionCode)).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetPositions()
        {
            var result = (await _apiWFService.GetPositions()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetLevels()
        {
            // The action is named GetLevels but calls the service method spelled GetLeveles.
            var result = (await _apiWFService.GetLeveles()).Response.ToList();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetCurrentLevelForPosition(string positionCode)
        {
            // Returns a single object, not a list, so there is no ToList here.
            var result = (await _apiWFService.GetCurrentLevelForPosition(positionCode)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetPostionBudgetDetails(string positionCode, string sectionCode)
        {
            var sections = new List<string>();

            if (!string.IsNullOrEmpty(sectionCode))
            {
                sections.Add(sectionCode);
            }
            else
            {
                sections = CurrentUser.UserSections;
            }

            // The budget is fetched with the positionCode and sectionCode received by this action.
            var budget = (await _apiWFService.GetPostionBudgetDetails(positionCode, sectionCode)).Response;

            // A null response becomes a new BudgetModel, so the fields read below take that
            // model's defaults instead of throwing.
            if (budget is null)
            {
                budget = new BudgetModel();
            }

            // Remaining is worked out here, not by the service. For example, Budget1 10 and Actual
            // 7 give Remaining 3.
            return Json(new
            {
                Budget = budget.Budget1,
                Actual = budget.Actual,
                Remaining = budget.Budget1 - budget.Actual
            }, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetBranchPostionBudgetDetails(int branchId, string sectionCentralCode, string positionCentralCode)
        {
            var sections = new List<string>();

            // Looks up the budget with the branch id and both central codes, then builds the same
            // Budget/Actual/Remaining shape as GetPostionBudgetDetails, including the null
            // fallback.
            var result = await _apiWFService.GetBranchPostionBudgetDetails(branchId ,sectionCentralCode, positionCentralCode);

            var budget = result.Response;

            if (budget is null)
            {
                budget = new BudgetModel();
            }

            return Json(new
            {
                Budget = budget.Budget1,
                Actual = budget.Actual,
                Remaining = budget.Budget1 - budget.Actual
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// From here down most lookups pass Response straight to Json without ToList, so the
        /// serialized shape is whatever the service returned.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetFinancialPaymentTypeRelatedLookup()
        {
            var result =
                          (await _apiWFService.GetFinancialPaymentTypeRelatedLookup()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCostCenterRelated()
        {
            var result =
                          (await _apiWFService.GetCostCenterRelated()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetSectionByCode(string code)
        {
            // An empty or null code returns an empty list without calling the service. Note the
            // shape: a successful lookup returns Response itself, which may not be a list.
            if (string.IsNullOrEmpty(code)) 
                return Json(new List<SectionModel>(), JsonRequestBehavior.AllowGet);

            var result =
                          (await _apiWFService.GetSectionByCode(code)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetFilterAllSections(string filter = "")
        {
            // An empty filter gives an empty list and no service call, so the client must send at
            // least one character to get results. The by-department variant below has no such
            // guard and passes an empty filter to the service.
            if(string.IsNullOrEmpty(filter))
                return Json(new List<SectionModel>(), JsonRequestBehavior.AllowGet);

            var result =
                          (await _apiWFService.GetFilterAllSections(filter)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetFilterAllSectionsByDepartmentCode(string departmentCode,string filter = "")
        {
            var result =
                          (await _apiWFService.GetFilterAllSectionsByDepartmentCode(departmentCode, filter)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetDepartmentByCode(string code)
        {
            if (string.IsNullOrEmpty(code))
                return Json(new List<DepartmentModel>(), JsonRequestBehavior.AllowGet);

            var result =
                          (await _apiWFService.GetDepartmentByCode(code)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetFilterAllDepartments(string filter = "")
        {
            if (string.IsNullOrEmpty(filter))
                return Json(new List<DepartmentModel>(), JsonRequestBehavior.AllowGet);

            var result =
                          (await _apiWFService.GetFilterAllDepartments(filter)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetFilterAllDepartmentsByDivisionCode(string divisionCode, string filter = "")
        {
            var result =
                          (await _apiWFService.GetFilterAllDepartmentsByDivisionCode(divisionCode,filter)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        
        public async Task<ActionResult> GetLocations()
        {
            var result =
                          (await _apiWFService.GetLocations()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetMaritalStatus()
        {
            var result =
                          (await _apiWFService.GetMaritalStatus()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetNationality()
        {
            var result =
                          (await _apiWFService.GetNationality()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Cached in the browser for 300 seconds, five times longer than the other cached lookups.
        /// </summary>
        [OutputCache(Duration = 300, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetGeneralType()
        {
            var result =
                          (await _apiWFService.GetGeneralType()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetDivisionByCode(string code)
        {
            if (string.IsNullOrEmpty(code))
                return Json(new List<DivisionModel>(), JsonRequestBehavior.AllowGet);

            var result =
                          (await _apiWFService.GetDivisionByCode(code)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike GetFilterAllDepartments, there is no empty-filter guard here, so an empty filter
        /// is sent to the service.
        /// </summary>
        public async Task<ActionResult> GetFilterAllDivisions(string filter = "")
        {
            var result =
                          (await _apiWFService.GetFilterAllDivisions(filter)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetEmployeeInfo(int employeeCode)
        {
            var result = (await _apiWFService.GetEmployeeInfo(employeeCode)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAllBandSalary()
        {
            var result = (await _apiWFService.GetAllBandSalary()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetMaxRequestCountType()
        {
            var result = (await _apiWFService.GetMaxRequestCountType()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCurrencies()
        {
            var result = (await _apiWFService.GetCurrencies()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetRelatedRequest()
        {
            var result = (await _apiWFService.GetRelatedRequest()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetScholarshipFor()
        {
            var result = (await _apiWFService.GetScholarshipFor()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetContracts()
        {
            var result = (await _apiWFService.GetContracts()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCalculationNumber()
        {
            var result = (await _apiWFService.GetCalculationNumber()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the _AllRequestSignatureStates partial for the given request id and request
        /// type, using the service's Response as the model without a success check.
        /// </summary>
        public async Task<ActionResult> CommonAllRequestSignatureStates(long id, int requestTypeId)
        {
            var currentSignatureState = (await _apiWFService.GetCommonRequestSignatureState(id, requestTypeId)).Response;

            return PartialView("_AllRequestSignatureStates", currentSignatureState);
        }
        
        
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetOnboardingStatuses()
        {
            var result = (await _apiWFService.GetOnboardingStatuses()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        
        /// <summary>
        /// POST only, so the Json calls below do not need AllowGet.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> GetRequestTypeHint(int requestTypeId)
        {
            var result = await _apiWFService.GetRequestTypeHint(requestTypeId);
            // A null wrapper or an empty hint both give status false with an empty message. Only a
            // non-empty hint gives status true, with the hint text as the message.
            if (result == null || string.IsNullOrEmpty(result.Response))
            {
                return Json(new
                {
                    status = false,
                    message = string.Empty
                });
            }

            return Json(new
            {
                status = true,
                message = result.Response
            });
        }
        
        /// <summary>
        /// requestDate is nullable and goes to the service unchanged, so the service decides what a
        /// missing date means.
        /// </summary>
        public async Task<JsonResult> GetEmployeeInfoOther(int employeeCode, DateTime? requestDate)
        {
            var result = (await _apiWFService.GetEmployeeInfoOther(employeeCode, requestDate)).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        
         /// <summary>
         /// Kendo grid read action. The result goes through the inherited
         /// GetJsonResultFromResponseList rather than a plain Json call.
         /// </summary>
         public async Task<ActionResult> GetOrganizationStructuresByManager_Read([DataSourceRequest] DataSourceRequest request,
    int? employeeCode, long? requestCode, int requestTypeCode,int? replacementEmployeeCode)
        {
            // Without an employee code the grid gets an empty list and the service is not called.
            if(employeeCode == null)
                return Json(new List<ReplacementOrganizationStructureGridModel>(), JsonRequestBehavior.AllowGet);
    
            // The int cast is safe only because of the null check above; the other codes are
            // passed through even when they are null.
            var result = (await _apiWFService.GetOrganizationStructuresByManager((int)employeeCode, requestCode, requestTypeCode, replacementEmployeeCode )) ;
            return GetJsonResultFromResponseList(result);
        }


        /// <summary>
        /// currencyCode is a byte, so the currency code must fit in 0 to 255.
        /// </summary>
        public async Task<JsonResult> GetCurrenciesRate(byte currencyCode)
        {
            var rate = (await _apiWFService.GetCurrenciesRate(currencyCode)).Response;
            return Json(rate, JsonRequestBehavior.AllowGet);
        }
        
        /// <summary>
        /// Cached in the browser for 60 seconds like the other lookups with OutputCache.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetCardLanguage()
        {
            var result = (await _apiWFService.GetCardLanguage()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
