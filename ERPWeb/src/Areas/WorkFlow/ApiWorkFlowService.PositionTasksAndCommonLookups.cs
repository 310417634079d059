/*
 * Forwards workflow lookups, request searches and position-task maintenance to the recruitment
 * workflow Web API, with one remote call per method. Each method looks up the base address on the
 * current user's client under the ERP_RecruitmentWfWebApi key. It then hands a relative route and
 * its arguments to _integrationManager and awaits the WebApiResponse that comes back. Query-style
 * calls pack named arguments into a dictionary, single-key calls pass the value directly, and
 * search or save calls send a model as the request body. Apart from the shared integration manager
 * and current user, nothing is kept between calls, so the methods can run in any order; nothing is
 * caught here, so exceptions from the integration layer reach the caller.
 */
using Models.Base;
using Models.Common;
using Models.Payroll;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using ContractModel = Models.WorkFlow.ApiDto.ContractModel;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Web;
using static ERPWeb.Helper.CommonHelper;
using DepartmentModel = Models.BasicData.DepartmentModel;
using SectionModel = Models.BasicData.SectionModel;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        /// <summary>
        /// Fetches the tracks for one request type. The dictionary key "requestTypeCode" is the
        /// name the server sees, so for requestTypeCode 5 the call carries requestTypeCode=5 to
        /// WfTrack/GetTracksFollowRequests.
        /// </summary>
        public async System.Threading.Tasks.Task<WebApiResponse<List<ApiTrackModel>>> GetTracksFollowRequests(int requestTypeCode)
        {
            // Prepare the dictionary of request parameters
            Dictionary<string, object> requestParameters = new Dictionary<string, object>()
            {
                { "requestTypeCode", requestTypeCode }
            };


            // The base address is read from CurrentUser each time the method runs, not stored in a
            // field, so the call goes to whatever address the current user's client holds at that
            // moment.
            return await _integrationManager.Get<List<ApiTrackModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfTrack/GetTracksFollowRequests", requestParameters);
        }

        public async System.Threading.Tasks.Task<WebApiResponse<List<RecommendationTypeModel>>> GetRecommendationType()
        {
            // A GET with no parameters against the renew-contract controller. The list is returned
            // as the integration manager deserialized it, with no filtering or ordering added
            // here.
            return await _integrationManager.Get<List<RecommendationTypeModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "RenewContractRequest/GetRecommendationType");
        }

        public async System.Threading.Tasks.Task<WebApiResponse<List<FinancialPaymentTypeModel>>> GetFinancialPaymentTypeRelatedForHr()
        {
            // Follows the same pattern as the recommendation types but targets the financial
            // payment HR request controller rather than WfCommon.
            return await _integrationManager.Get<List<FinancialPaymentTypeModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "FinancialPaymentHrRequest/GetFinancialPaymentTypeRelatedForHr");
        }

        public async System.Threading.Tasks.Task<WebApiResponse<System.Collections.Generic.IList<EmployeeRequestHistoryModel>>> GetSearchHistoryRequest(RequestSearch searchModel)
        {
            // Uses POST so the whole RequestSearch object travels in the body rather than as query
            // values. The result is declared as IList, unlike the List results elsewhere in this
            // class, so callers get only the interface.
            return await _integrationManager.Post<RequestSearch,System.Collections.Generic.IList<EmployeeRequestHistoryModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "MasterRequestsSignatures/GetRequestHistory",searchModel);
        }

        /// <summary>
        /// The key "employeecode" is all lower case and is the name sent to the server. If you
        /// rename the C# parameter, the request does not change; to change the request, change this
        /// string.
        /// </summary>
        public async System.Threading.Tasks.Task<WebApiResponse<List<PromotionPenaltyCategoryModel>>> GetPromotionPenalty(int employeecode)
        {
            // Prepare the dictionary of request parameters
            Dictionary<string, object> requestParameters = new Dictionary<string, object>()
            {
                { "employeecode", employeecode }
            };

            return await _integrationManager.Get<List<PromotionPenaltyCategoryModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetPromotionPenalty", requestParameters);
        }

        public async System.Threading.Tasks.Task<WebApiResponse<ClosingYearandMonthModel>> GetClosingYearandMonth()
        {
            // Returns one ClosingYearandMonthModel rather than a list. The route's last segment,
            // GetMonthsAndYear, differs from this method's name, so look for the route when you
            // trace the server side.
            return await _integrationManager.Get<ClosingYearandMonthModel>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "FingerPrintRequest/GetMonthsAndYear");
        }

        #region PositionTask
        /// <summary>
        /// The first of three GetPositionTasks overloads. This one takes no arguments and fetches
        /// the whole list from GetPositionTasksList, with no paging.
        /// </summary>
        public async System.Threading.Tasks.Task<WebApiResponse<List<PositionTasksModel>>> GetPositionTasks()
        {
            return await _integrationManager.Get<List<PositionTasksModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "PositionTasks/GetPositionTasksList");
        }
        #endregion
        public async System.Threading.Tasks.Task<WebApiResponse<PagingResult<PositionTasksModel>>> GetPositionTasks(PositionTaskSerch searchModel)
        {
            // Posts the search model to SearchPositionTasks and gets back a PagingResult, so
            // filtering and paging are done on the server from the fields PositionTaskSerch
            // carries. A literal null argument binds to this overload rather than the object one,
            // because PositionTaskSerch is the more specific type.
            return await _integrationManager.Post<PositionTaskSerch,PagingResult<PositionTasksModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "PositionTasks/SearchPositionTasks", searchModel);

        }
        public async System.Threading.Tasks.Task<WebApiResponse<PositionTasksModel>> GetPositionTasks(object key)
        {
            // Fetches one position task by passing the key straight to the base PositionTasks
            // route. Because key is typed object, a value of any type gets through; this overload
            // is chosen only when the argument is not a PositionTaskSerch.
            return await _integrationManager.Get<PositionTasksModel>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "PositionTasks", key);
        }

        public async System.Threading.Tasks.Task<WebApiResponse<PositionTasksModel>> AddPositionTasks(PositionTasksModel model)
        {
            // Creates a position task by posting to the same base route that the single get, edit
            // and delete use, so only the HTTP verb tells these actions apart. The response is
            // deserialized back into a PositionTasksModel.
            return await _integrationManager.Post<PositionTasksModel, PositionTasksModel>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "PositionTasks", model);
        }

        public async System.Threading.Tasks.Task<WebApiResponse<bool>> SavePositionTasksListDataFromExcel(List<PositionTasksModel> positionTaskList)
        {
            // Sends the entire uploaded list in one POST and gets one bool back, so the result
            // covers the batch as a whole rather than each row.
            return await _integrationManager.Post<List<PositionTasksModel>, bool>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "PositionTasks/SaveListDataFromUploadFile", positionTaskList);
        }

        public async System.Threading.Tasks.Task<WebApiResponse<PositionTasksModel>> EditPositionTasks(PositionTasksModel model, object key)
        {
            // The id sent with the PUT is model.PositionTasksCode, so that field must hold the
            // record's code before this is called.
            return await _integrationManager.Put<PositionTasksModel, PositionTasksModel>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "PositionTasks", model, model.PositionTasksCode);
        }

        public async System.Threading.Tasks.Task<WebApiResponse<bool>> RemovePositionTasks(object key)
        {
            // Deletes by key on the base PositionTasks route and returns the bool that the server
            // responds with.
            return await _integrationManager.Delete<bool>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "PositionTasks", key);
        }

        public async System.Threading.Tasks.Task<WebApiResponse<List<PositionTasksModel>>> GetAllByPosition(string positionCode)
        {
            // Passes positionCode as a bare value rather than as a named dictionary entry, the
            // same way the object keys above are passed. For "P7", the value P7 reaches the
            // integration manager as is.
            return await _integrationManager.Get<List<PositionTasksModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "PositionTasks/GetAllByPosition", positionCode);

        }

        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetAllSalaryBand()
        {
            // Starts the parameterless WfCommon lookups. Each returns a LookupModel list straight
            // from the server, and nothing in this class caches it, so every call is a new round
            // trip.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetAllSalaryBand");
        }

        // هذه الدالة تجلب الانواع الخاصه بالقرض
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetInstallmentTypes()
        {
            // Loan-related lookups start here. Each is a separate WfCommon route with no arguments
            // and the same LookupModel result shape.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetInstallmentTypes");
        }
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetCalculationNumber()
        {
            // A bare WfCommon lookup with no arguments, like its neighbours.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetCalculationNumber");
        }

        // هذه الدالة تجلب نوع خصم قسط القرض
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetLoanDependOnType()
        {
            // No parameters are sent; whatever the server picks as the applicable deduction types
            // comes back as a LookupModel list.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetLoanDependOnType");
        }

        //  هذه الدالة تجلب فئه القرض
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> LoanCategoryType()
        {
            // The method name has no Get prefix, unlike its neighbours, but it still performs a
            // GET on WfCommon/LoanCategoryType.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/LoanCategoryType");
        }

        // هذه الدالة تجلب عدد مرات القرض
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetRepeatLoan()
        {
            // Like the other loan lookups, nothing is passed, so the list does not depend on the
            // employee or loan being edited.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetRepeatLoan");
        }
        #region مخالفات اقصاءات الطلبات
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetAllDeductionsBandSalary()
        {
            // The route lives under WfCommon rather than under a deductions controller.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetAllDeductionsBandSalary");
        }
        #endregion

        #region القروض
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetLoanPercentFromSalaryType()
        {
            // Returns the lookup of salary-percentage types used with loans, again as plain
            // LookupModel items.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetLoanPercentFromSalaryType");
        }
        #endregion
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetMonths()
        {
            // Any ordering of the months is whatever the server sends.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetMonths");
        }
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetNextYears(int countNextYear)
        {
            // Passes countNextYear as a single value rather than a named parameter. For
            // countNextYear 3, the value 3 is handed to the integration manager, and the server
            // builds the year list from it.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetNextYears", countNextYear);
        }

        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetDisplayUserNameType()
        {
            // A bare lookup returning LookupModel items, fetched fresh on each call.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetDisplayUserNameType");
        }
        // هذه الداله تجلب انواع المستخدمين Wf_UserTypes
        public async System.Threading.Tasks.Task<WebApiResponse<List<UserTypeModel>>> GetUserTypesNotification()
        {
            // Deserializes into UserTypeModel rather than LookupModel, so the server payload must
            // fit that shape, not the generic lookup one.
            return await _integrationManager.Get<List<UserTypeModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetUserTypesNotification");
        }

        // هذه الداله تجلب عدد ساعات اليوم   
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetHoursDay()
        {
            // Sends no arguments, so the same list comes back whatever the caller's context.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetHoursDay");
        }

        // هذه الداله تجلب اثر النطاق على نسبة الخصم من الراتب
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetBandSystemEffect()
        {
            // Like the other band lookups, the list is produced entirely by the server.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetBandSystemEffect");
        }

        // هذه الداله تجلب السنوات
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetYears()
        {
            // Unlike GetNextYears, this sends no count, so the range of years is fixed by the
            // server.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetYears");
        }
        #region Location Division Section

        // هذه الداله تجلب القسم
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookUpModel>>> GetSection()
        {
            // Declared with LookUpModel, capital U, which is a different type from the LookupModel
            // used by most lookups here, so the two result lists cannot be swapped without
            // converting.
            return await _integrationManager.Get<List<LookUpModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetSection");

        }

        #endregion

        #region Position Task
        public async System.Threading.Tasks.Task<WebApiResponse<List<PositionModel>>> GetPositionsBySection(string sectionCode)
        {
            // Prepare the dictionary of request parameters
            Dictionary<string, object> requestParameters = new Dictionary<string, object>()
            {
                { "sectionCode", sectionCode }
            };

            // The route comes from the ApiEndPoints constant rather than an inline string, so it
            // changes wherever that constant is defined. For sectionCode "S10", the request
            // carries sectionCode=S10.
            return await _integrationManager.Get<List<PositionModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), ApiEndPoints.GetPositionsBySection, requestParameters);
        }

        public async System.Threading.Tasks.Task<WebApiResponse<List<PositionModel>>> GetPositions()
        {
            // The unfiltered counterpart of GetPositionsBySection. It uses an inline route and
            // returns every position the server lists.
            return await _integrationManager.Get<List<PositionModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetPositions");
        }


        #endregion
        #region Financial Payment

        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetFinancialPaymentTypeRelatedLookup()
        {
            // The lookup form of financial payment types, returning LookupModel items, as opposed
            // to GetFinancialPaymentTypeRelatedForHr, which returns full FinancialPaymentTypeModel
            // objects from another controller.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetFinancialPaymentTypeRelatedLookup");

        }

        #endregion

        #region Cost Center

        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetCostCenterRelated()
        {
            // A bare cost-center lookup under WfCommon with no parameters.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetCostCenterRelated");
        }
        #endregion
        #region Location Division Section

        // هذه الداله تجلب معلومات القسم بناءا على كود القسم
        public async System.Threading.Tasks.Task<WebApiResponse<List<SectionModel>>> GetSectionByCode(string sectionCode)
        {
            // Prepare the dictionary of request parameters
            Dictionary<string, object> requestParameters = new Dictionary<string, object>()
            {
                { "sectionCode", sectionCode }
            };
            // Returns a list even though it looks up a single code, so callers pick the item
            // themselves. SectionModel here is the Models.BasicData type named by the using alias
            // at the top.
            return await _integrationManager.Get<List<SectionModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetSectionByCode", requestParameters);
        }

        /// <summary>
        /// When filter is omitted it is still sent, with its default value, so the parameter is
        /// always present in the request.
        /// </summary>
        public async System.Threading.Tasks.Task<WebApiResponse<List<SectionModel>>> GetFilterAllSections(string filter = "")
        {
            // Prepare the dictionary of request parameters
            Dictionary<string, object> requestParameters = new Dictionary<string, object>()
            {
                { "filter", filter }
            };
            return await _integrationManager.Get<List<SectionModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetFilterAllSections", requestParameters);
        }
        public async System.Threading.Tasks.Task<WebApiResponse<List<SectionModel>>> GetFilterAllSectionsByDepartmentCode(string departmentCode,string filter = "")
        {
            // Prepare the dictionary of request parameters
            Dictionary<string, object> requestParameters = new Dictionary<string, object>()
            {
                { "departmentCode", departmentCode },
                { "filter", filter }
            };
            // Both keys are always sent. GetFilterAllSectionsByDepartmentCode("D1") sends
            // departmentCode=D1 together with filter at its default value.
            return await _integrationManager.Get<List<SectionModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetFilterAllSectionsByDepartmentCode", requestParameters);
        }
        // هذه الداله تجلب معلومات الادارة باستخدام كود الادارة
        public async System.Threading.Tasks.Task<WebApiResponse<List<DepartmentModel>>> GetDepartmentByCode(string departmentCode)
        {
            // Prepare the dictionary of request parameters
            Dictionary<string, object> requestParameters = new Dictionary<string, object>()
            {
                { "departmentCode", departmentCode }
            };
            // Like GetSectionByCode, this returns a list for one code. DepartmentModel resolves to
            // Models.BasicData through the alias.
            return await _integrationManager.Get<List<DepartmentModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetDepartmentByCode", requestParameters);
        }

        // هذه الداله تجلب معلومات المناطق 
        public async System.Threading.Tasks.Task<WebApiResponse<List<LocationModel>>> GetLocations()
        {
            // Returns LocationModel items rather than generic lookups, so the result carries
            // whatever fields that model defines.
            return await _integrationManager.Get<List<LocationModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetLocations");
        }

        // هذه الداله تجلب الحالات الاجتماعيه للموظف 
        public async System.Threading.Tasks.Task<WebApiResponse<List<MaritalStatusModel>>> GetMaritalStatus()
        {
            // Fetched fresh on every call, with no parameters.
            return await _integrationManager.Get<List<MaritalStatusModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetMaritalStatus");
        }

        // هذه الداله تجلب معلومات الجنسيات 
        public async System.Threading.Tasks.Task<WebApiResponse<List<NationalityModel>>> GetNationality()
        {
            // Returns NationalityModel items straight from WfCommon.
            return await _integrationManager.Get<List<NationalityModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetNationality");
        }

        // هذه الداله تجلب انواع المعلومات العامه 
        public async System.Threading.Tasks.Task<WebApiResponse<List<GeneralTypeModel>>> GetGeneralType()
        {
            // Returns GeneralTypeModel items with no filter, so callers select the type group they
            // need from the full list.
            return await _integrationManager.Get<List<GeneralTypeModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetGeneralType");
        }
        // هذه الداله تجلب الادارات 
        public async System.Threading.Tasks.Task<WebApiResponse<List<DepartmentModel>>> GetFilterAllDepartments(string filter = "")
        {
            // Prepare the dictionary of request parameters
            Dictionary<string, object> requestParameters = new Dictionary<string, object>()
            {
                { "filter", filter }
            };
            // The department counterpart of GetFilterAllSections. Filter is always included and
            // defaults like the section version.
            return await _integrationManager.Get<List<DepartmentModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetFilterAllDepartments", requestParameters);
        }
        // هذه الداله لجلب كل الادارات لكود الادارة المحدد   
        public async System.Threading.Tasks.Task<WebApiResponse<List<DepartmentModel>>> GetFilterAllDepartmentsByDivisionCode(string divisionCode, string filter = "")
        {
            // Prepare the dictionary of request parameters
            Dictionary<string, object> requestParameters = new Dictionary<string, object>()
            {
                { "divisionCode", divisionCode },
                { "filter", filter }
            };
            // Sends divisionCode and filter as two named entries. The key spellings must match the
            // server's parameter names exactly.
            return await _integrationManager.Get<List<DepartmentModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetFilterAllDepartmentsByDivisionCode", requestParameters);
        }

        // هذه الداله تجلب معلومات الادارات   
        public async System.Threading.Tasks.Task<WebApiResponse<List<DivisionModel>>> GetDivisionByCode(string divisionCode)
        {
            // Prepare the dictionary of request parameters
            Dictionary<string, object> requestParameters = new Dictionary<string, object>()
            {
                { "divisionCode", divisionCode }
            };
            // Returns DivisionModel items in a list for a single division code, so callers take
            // the entry they need.
            return await _integrationManager.Get<List<DivisionModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetDivisionByCode", requestParameters);
        }


        // هذه الداله تجلب الادارات
        public async System.Threading.Tasks.Task<WebApiResponse<List<DivisionModel>>> GetFilterAllDivisions(string filter = "")
        {
            // Prepare the dictionary of request parameters
            Dictionary<string, object> requestParameters = new Dictionary<string, object>()
            {
                { "filter", filter }
            };
            // The division-level filter search. It mirrors the department and section versions
            // with the same single "filter" key.
            return await _integrationManager.Get<List<DivisionModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetFilterAllDivisions", requestParameters);
        }


        // هذه الداله تجلب الاقارب 
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookUpModel>>> GetRelativeTypes()
        {
            // Like GetSection, this uses LookUpModel rather than LookupModel for its items.
            return await _integrationManager.Get<List<LookUpModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetRelativeTypes");
        }
        #endregion
        #region Band Salary
        // هذه الداله تجلب النطاقات
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetAllBandSalary()
        {
            // Salary bands as LookupModel items. Also see GetAllSalaryBand and
            // GetAllDeductionsBandSalary, which are separate routes.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetAllBandSalary");
        }
        #endregion
        #region Max Request Count Type
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetMaxRequestCountType()
        {
            // No arguments; the list of count types comes entirely from
            // WfCommon/GetMaxRequestCountType.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetMaxRequestCountType");
        }

        #endregion

        #region عملات
        public async System.Threading.Tasks.Task<WebApiResponse<List<ApiCurrencyModel>>> GetCurrencies()
        {
            // Returns ApiCurrencyModel items from the workflow API's currency list.
            return await _integrationManager.Get<List<ApiCurrencyModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetCurrencies");
        }
        #endregion

        /// <summary>
        /// طلبات مرتبطه باالتعليم
        /// </summary>
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetRelatedRequest()
        {
            // A bare LookupModel lookup with no arguments.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetRelatedRequest");
        }

        /// <summary>
        /// المنحة لـ
        /// </summary>
        public async System.Threading.Tasks.Task<WebApiResponse<List<LookupModel>>> GetScholarshipFor()
        {
            // Sends nothing and returns the list from WfCommon/GetScholarshipFor.
            return await _integrationManager.Get<List<LookupModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetScholarshipFor");
        }

        public async System.Threading.Tasks.Task<WebApiResponse<List<ContractModel>>> GetContracts()
        {
            // ContractModel resolves to Models.WorkFlow.ApiDto.ContractModel through the using
            // alias, so a ContractModel type in any other imported namespace is not picked.
            return await _integrationManager.Get<List<ContractModel>>(CurrentUser.Client.GetApiByKey(Models.DALTATOWebClients.ClientApi.ERP_RecruitmentWfWebApi), "WfCommon/GetContracts");
        }
    }
}
