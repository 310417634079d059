/*
 * Thin asynchronous wrappers that turn personnel requests into HTTP calls on a web API through
 * _integrationManager, covering lookup lists, employee records, resignations, penalties,
 * promotions and change-department-status records. Every method except two reads
 * CommonHelper.CurrentUser.Client on each call and resolves the base address with
 * ClientApi.Personal, so the target follows whichever user is current when the call runs.
 * GetPositionsForSectionByBranch uses the workflow API instead, and the three-argument GetEmployee
 * takes its base address and headers from the caller. Each method awaits one Get, Post, Put,
 * Delete or GetForChatHub call and returns the WebApiResponse wrapper as received, with no checks
 * or retries here. Scalar inputs are sent either as a single key argument or as a name-to-value
 * dictionary.
 */
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Helper;
using Models.Base;
using Models.Personal;
using Models.Personal.PersonalApi;
using Models.DALTATOWebClients;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

namespace ERPWeb.Areas.Personal.Services
{
    public partial class ApiPersonalService : IApiPersonalService
    {
        #region Lookup
        /// <summary>
        /// Each lookup method in this region issues a parameterless GET to its own fixed HRCommon
        /// route and returns the server's LookupModel list unchanged inside the wrapper.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetRepeatVacationType()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetRepeatVacationType");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetCalcVacationYearlyFrom()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetCalcVacationYearlyFrom");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetCalculateAccord()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetCalculateAccord");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetPostingBalance()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetPostingBalance");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetCalculateWay()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetCalculateWay");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetInsuranceLocal()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetInsuranceLocal");
        }
        /// <summary>
        /// Returns a single ClosingYearandMonthModel rather than a list; the next method reads the
        /// same model type from a separate route.
        /// </summary>
        public async Task<WebApiResponse<ClosingYearandMonthModel>> GetClosingMonthAndYear()
        {
            return await _integrationManager.Get<ClosingYearandMonthModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetClosingMonthAndYear");
        }
        public async Task<WebApiResponse<ClosingYearandMonthModel>> GetNextClosingMonthAndYear()
        {
            return await _integrationManager.Get<ClosingYearandMonthModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetNextClosingMonthAndYear");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetAbate()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetAbate");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetVoluntary()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetVoluntary");
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetSalaryPaymentMethod()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetSalaryPaymentMethod");
        }
        /// <summary>
        /// The expiry date is calculated by the server from docCode and issueDate; only the
        /// resulting DateTime comes back here.
        /// </summary>
        public async Task<WebApiResponse<DateTime>> GetExpirationDurationDocument(int docCode, DateTime issueDate)
        {
            // Formatting with the class-wide _dateTimeFormat fixes the text sent for the date,
            // instead of leaving a raw DateTime to whatever conversion the integration manager
            // would apply.
            var _issueDate = issueDate.ToString(_dateTimeFormat);

            var parameters = new Dictionary<string, object>
            {
                { "docCode", docCode },
                { "issueDate", _issueDate }
            };;
            return await _integrationManager.Get<DateTime>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetExpirationDurationDocument", parameters);
        }
        public async Task<WebApiResponse<IList<LookupModel>>> GetDocumentationDone()
        {
            return await _integrationManager.Get<IList<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetDocumentationDone");
        }
        #endregion

        #region Employee

        #region Employee
        /// <summary>
        /// Unlike the dictionary-based calls, sectionCode goes in the single key slot of Get, the
        /// same slot GetEmployee(object key) uses for an employee identifier.
        /// </summary>
        public async Task<WebApiResponse<List<PositionModel>>> GetAllPositionsBySectionCode(string sectionCode)
        {
            return await _integrationManager.Get<List<PositionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "HRCommon/GetAllPositionsBySectionCode", sectionCode);
        }
        public async Task<WebApiResponse<PagingResult<EmployeeGridModel>>> GetEmployeeSearch(EmployeesSearchApiModel search)
        {
            // The request body is typed as QuickSearchModel, so the EmployeesSearchApiModel
            // argument must convert to that type; one page of EmployeeGridModel rows comes back
            // inside PagingResult.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<EmployeeGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Employee/GetEmployeeSearch", search);
        }
        /// <summary>
        /// With no argument this overload fetches the Employee resource as a whole list; the
        /// object-key overload below fetches a single record.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeApiModel>>> GetEmployee()
        {
            return await _integrationManager.Get<List<EmployeeApiModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Employee");
        }
        public async Task<WebApiResponse<EmployeeApiModel>> GetEmployee(object key)
        {
            return await _integrationManager.Get<EmployeeApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Employee", key);
        }
        /// <summary>
        /// Used where no current-user context is read: the base address and request headers arrive
        /// as arguments and the call goes through GetForChatHub, so CommonHelper.CurrentUser is not
        /// touched in this overload.
        /// </summary>
        public async Task<WebApiResponse<EmployeeApiModel>> GetEmployee(object key, string clientApiPersonal , Dictionary<string, string> headersDictionary)
        {
            return await _integrationManager.GetForChatHub<EmployeeApiModel>(clientApiPersonal, "Employee", key,headersDictionary);
        }
        public async Task<WebApiResponse<EmployeeApiModel>> AddEmployee(EmployeeApiModel model)
        {
            return await _integrationManager.Post<EmployeeApiModel, EmployeeApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Employee", model);
        }
        public async Task<WebApiResponse<EmployeeApiModel>> EditEmployee(EmployeeApiModel model, object key)
        {
            // The PUT is addressed by model.EmployeeCode, so the model must already carry the code
            // of the record being edited.
            return await _integrationManager.Put<EmployeeApiModel, EmployeeApiModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Employee", model, model.EmployeeCode);
        }
        public async Task<WebApiResponse<bool>> RemoveEmployee(object key)
        {
            // The delete reports its outcome as a bool inside the wrapper rather than returning
            // the removed record.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Employee", key);
        }
        public async Task<WebApiResponse<List<EmployeeApiModel>>> GetEmployeeList()
        {
            return await _integrationManager.Get<List<EmployeeApiModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Employee/GetList");
        }
        public async Task<WebApiResponse<int>> GetEmployeeNextFileNumber()
        {
            // Same Personal base address as the other calls, held in a local first; the next file
            // number is computed on the server, not here.
            var client = CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal);
            return await _integrationManager.Get<int>(client, "Employee/GetNextFileNumber");
        }
        public async Task<WebApiResponse<List<SalaryDetailModel>>> GetSalaryDetails()
        {
            return await _integrationManager.Get<List<SalaryDetailModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Employee/GetSalaryDetails");
        }
        /// <summary>
        /// Tax for the given amount is computed remotely and returned as a double; no rounding is
        /// applied in this method.
        /// </summary>
        public async Task<WebApiResponse<double>> CalcMonthlyTax(double amount)
        {
            var parameters = new Dictionary<string, object>
            {
                { "amount", amount }
            };

            return await _integrationManager.Get<double>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Employee/CalcMonthlyTax", parameters);

        }
        /// <summary>
        /// Sends the insurance code and insurable amount as two named parameters and receives a
        /// SocialInsuranceModel.
        /// </summary>
        public async Task<WebApiResponse<SocialInsuranceModel>> CalcMonthlyInsurance(int insuranceCode, double insurableAmount)
        {
            var parameters = new Dictionary<string, object>
            {
                { "insuranceCode", insuranceCode },
                { "insurableAmount", insurableAmount }
            };

            return await _integrationManager.Get<SocialInsuranceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Employee/CalcMonthlyInsurance", parameters);

        }
        /// <summary>
        /// Unlike CalcMonthlyInsurance, this POSTs the whole EmployeeApiModel as the request body
        /// and receives a SocialInsuranceModel in return.
        /// </summary>
        public async Task<WebApiResponse <SocialInsuranceModel>> CalculateSocialInsurance(EmployeeApiModel model )
        {
            return await _integrationManager.Post<EmployeeApiModel, SocialInsuranceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Employee/CalculateSocialInsurance", model);
        }
        /// <summary>
        /// filter defaults to an empty string, so that parameter is present in every request even
        /// when the caller omits it; locationCode is a byte and so is limited to 0 to 255.
        /// </summary>
        public async Task<WebApiResponse<List<EmployeeApiModel>>> GetEmployeesBySectionAndFilter(byte locationCode, string sectionCode, string filter = "")
        {
            
            var parameters = new Dictionary<string, object>
            {
                { "locationCode", locationCode },
                { "sectionCode", sectionCode },
                { "filter", filter }
            };
            return await _integrationManager.Get<List<EmployeeApiModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Employee/GetEmployeesBySectionAndFilter", parameters);

        }
        #endregion

        #region Employee Resignation
        /// <summary>
        /// The search model travels in the POST body rather than as query parameters, and the
        /// result is one page of EmployeeResignationGridModel rows.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<EmployeeResignationGridModel>>> GetEmployeeResignation_Read(EmployeeResignationSearcModel search)
        {
            return await _integrationManager.Post<EmployeeResignationSearcModel, PagingResult<EmployeeResignationGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "EmployeeResignation/GetEmployeeResignationSearch", search);
        }
        /// <summary>
        /// The key is passed unchanged to the EmployeeResignation resource, so the caller must
        /// supply whatever identifier that resource is addressed by.
        /// </summary>
        public async Task<WebApiResponse<EmployeeResignationModel>> GetEmployeeResignationReasonByEmployeeCode(object key)
        {
            return await _integrationManager.Get<EmployeeResignationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "EmployeeResignation", key);
        }
        /// <summary>
        /// A single POST handles saving a resignation, and the server's
        /// EmployeeResignationSaveModel is returned; this region has no separate PUT method.
        /// </summary>
        public async Task<WebApiResponse<EmployeeResignationSaveModel>> SaveEmployeeResignation(EmployeeResignationSaveModel model)
        {
            return await _integrationManager.Post<EmployeeResignationSaveModel, EmployeeResignationSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "EmployeeResignation", model);
        }
        public async Task<WebApiResponse<bool>> RemoveEmployeeResignation(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "EmployeeResignation", key);
        }
        #endregion

        #region EmployeeCard

        /// <summary>
        /// The only call in this region aimed at the Workflow API rather than Personal; branchId
        /// and sectionCentralCode are sent as named parameters to the WfCommon controller.
        /// </summary>
        public async Task<WebApiResponse<List<PositionModel>>> GetPositionsForSectionByBranch(int branchId, string sectionCentralCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "branchId", branchId },
                { "sectionCentralCode", sectionCentralCode }
            };


            return await _integrationManager.Get<List<PositionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Workflow), "WfCommon/GetBranchPostionsbySection", parameters);
        }
        #endregion
        #endregion

        #region Penalties
        /// <summary>
        /// Same paged-search pattern as employees and resignations: the PenaltiesSearchModel is
        /// POSTed and one page of PenaltiesGridModel rows comes back.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<PenaltiesGridModel>>> Penalties_Read(PenaltiesSearchModel search)
        {
            return await _integrationManager.Post<PenaltiesSearchModel, PagingResult<PenaltiesGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Penalties/GetPenaltiesSearch", search);
        }
        public async Task<WebApiResponse<PenaltiesModel>> GetPenalties(object key)
        {
            return await _integrationManager.Get<PenaltiesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Penalties", key);
        }
        public async Task<WebApiResponse<PenaltiesModel>> AddPenalties(PenaltiesModel model)
        {
            return await _integrationManager.Post<PenaltiesModel, PenaltiesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Penalties", model);
        }
        public async Task<WebApiResponse<PenaltiesModel>> EditPenalties(PenaltiesModel model, object key)
        {
            // The PUT is addressed by model.EmployeePenaltyCode, so the model must already hold
            // the code of the penalty being changed.
            return await _integrationManager.Put<PenaltiesModel, PenaltiesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Penalties", model, model.EmployeePenaltyCode);
        }
        public async Task<WebApiResponse<bool>> RemovePenalties(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Penalties", key);
        }
        /// <summary>
        /// The next serial is computed remotely and typed as double; a caller that needs an integer
        /// must convert it.
        /// </summary>
        public async Task<WebApiResponse<double>> GetNextSerialPenalties()
        {
            return await _integrationManager.Get<double>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Penalties/GetNextSerialPenalties");
        }
        /// <summary>
        /// Unlike Penalties_Read, this returns a plain list of PenaltiesGridModel rows for one
        /// employee rather than a PagingResult.
        /// </summary>
        public async Task<WebApiResponse<List<PenaltiesGridModel>>> GetPenaltiesByEmployeeCode(int employeeCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode },
            };

            return await _integrationManager.Get<List<PenaltiesGridModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Penalties/GetPenaltiesByEmployeeCode", parameters);


        }
        /// <summary>
        /// Both codes are sent as named parameters in one GET, and the server's answer comes back
        /// as a PenaltyLevelResultModel.
        /// </summary>
        public async Task<WebApiResponse<PenaltyLevelResultModel>> GetEmployeePenaltyLevel(int employeeCode, int penaltyCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode },
                { "penaltyCode", penaltyCode }
            };

            return await _integrationManager.Get<PenaltyLevelResultModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                "Penalties/GetEmployeePenaltyLevel",
                parameters
            );
        }
        /// <summary>
        /// Only employeeCode is sent; everything in EmployeePenaltyComprehensiveModel is assembled
        /// by the server in a single request.
        /// </summary>
        public async Task<WebApiResponse<EmployeePenaltyComprehensiveModel>> GetEmployeePenaltyComprehensiveData(int employeeCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode }
            };

            return await _integrationManager.Get<EmployeePenaltyComprehensiveModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal),
                "Penalties/GetEmployeePenaltyComprehensiveData",
                parameters
                  );
        }
        #endregion

        #region Promotion
        /// <summary>
        /// The page holds PromotionModel itself, the same type used for single promotion records
        /// and for the change-department-status calls at the end of the region.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<PromotionModel>>> Promotion_Read(PromotionSearchModel search)
        {
            return await _integrationManager.Post<PromotionSearchModel, PagingResult<PromotionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Promotion/GetPromotionSearch", search);

        }
        public async Task<WebApiResponse<PromotionModel>> GetPromotion(object key)
        {
            return await _integrationManager.Get<PromotionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Promotion", key);
        }
        public async Task<WebApiResponse<PromotionModel>> AddPromotion(PromotionModel model)
        {
            return await _integrationManager.Post<PromotionModel, PromotionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Promotion", model);
        }
        public async Task<WebApiResponse<PromotionModel>> EditPromotion(PromotionModel model, object key)
        {
            // The PUT is addressed by model.PromotionCode, so the model must carry the code of the
            // promotion being edited.
            return await _integrationManager.Put<PromotionModel, PromotionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Promotion", model, model.PromotionCode);
        }
        public async Task<WebApiResponse<bool>> RemovePromotion(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Promotion", key);
        }
        /// <summary>
        /// Fetches a PromotionModel prepared by the server for the given employee, which has the
        /// shape AddPromotion accepts.
        /// </summary>
        public async Task<WebApiResponse<PromotionModel>> GetPromotionForNew(int employeeCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode },
            };
            return await _integrationManager.Get<PromotionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Promotion/GetPromotionForNew", parameters);
        }
        /// <summary>
        /// Overload choice matters here: an int argument binds to this method and calls
        /// Promotion/GetPromotion with a named promotionCode parameter, while any other argument
        /// type, or an int cast to object, binds to GetPromotion(object key) and reads the
        /// Promotion resource by key.
        /// </summary>
        public async Task<WebApiResponse<PromotionModel>> GetPromotion(int promotionCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "promotionCode", promotionCode },
            };
            return await _integrationManager.Get<PromotionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Promotion/GetPromotion", parameters);
        }
        /// <summary>
        /// The check runs on the server through the Promotion controller and the bool comes back as
        /// is; nothing is cached here.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckExistingOpenChangeDepartmentStatus(int employeeCode)
        {
            var parameters = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode },
            };
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "Promotion/CheckExistingOpenChangeDepartmentStatus", parameters);
        }
        /// <summary>
        /// Reuses PromotionSearchModel and PromotionModel but against the ChangeDepartmentStatus
        /// controller, so changing either model type affects both the promotion and the
        /// change-department-status calls.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<PromotionModel>>> ChangeDepartmentStatus_Read(PromotionSearchModel search)
        {
            return await _integrationManager.Post<PromotionSearchModel, PagingResult<PromotionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "ChangeDepartmentStatus/GetChangeDepartmentStatusSearch", search);

        }
        /// <summary>
        /// Reads one record by key from the ChangeDepartmentStatus resource and returns it as a
        /// PromotionModel, matching the search above.
        /// </summary>
        public async Task<WebApiResponse<PromotionModel>> GetChangeDepartmentStatus(object key)
        {
            return await _integrationManager.Get<PromotionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal), "ChangeDepartmentStatus", key);
        }
        #endregion
    }
}
