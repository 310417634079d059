/*
 * Passes workflow requests for reference data to the basic-data API and returns each awaited
 * response without inspecting it. Each method gets the API address from the current user's client
 * at call time and picks a relative route. It then calls the shared _integrationManager with Get,
 * Post, Put or Delete. Plain lookups take no input, filtered lookups pass a dictionary of named
 * values, and bulk or search inputs are posted as a request body. VehicleType, Direction,
 * DisclaimerCondition and MaintenanceType follow one create-read-update-delete pattern keyed by
 * each model's code. Nothing here checks results or catches exceptions, so failures reach the
 * caller.
 */
using Models.Base;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow
{

    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        /// <summary>
        /// Sends both values by name to the WfCommon route and returns the response wrapper as is,
        /// so the caller must check for failure or an empty list.
        /// </summary>
        public async Task<WebApiResponse<List<CommonRequestSignatureStateModel>>> GetCommonRequestSignatureState(long id, int requestType)
        {

            Dictionary<string, object> _param = new Dictionary<string, object>()
                        {
                            {"id", id},
                            {"requestType", requestType}
                        };
            // The address is looked up through CommonHelper.CurrentUser on every call, so each
            // request goes to the basic-data API of the signed-in user's client at that moment. A
            // current user with a client must exist when the method runs, or the lookup chain
            // fails before any request is made.
            return await _integrationManager.Get<List<CommonRequestSignatureStateModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetCommonRequestSignatureState", _param);
        }

        /// <summary>
        /// Both codes are nullable and are added to the dictionary even when null. A caller can
        /// pass either code alone, or neither, and both entries are still present.
        /// </summary>
        public async Task<WebApiResponse<List<ReplacementEmployeeModel>>> GetEmployeesReplacement(int? employeeCode, int? replacementEmployeeCode)
        {

            Dictionary<string, object> _param = new Dictionary<string, object>()
            {
                {"employeeCode", employeeCode},
                {"replacementEmployeeCode", replacementEmployeeCode}
            };
            return await _integrationManager.Get<List<ReplacementEmployeeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "ReplacementEmployee/GetEmployeesReplacement", _param);
        }

        /// <summary>
        /// This parameterless lookup and the ones below differ only in route and element type. Each
        /// one fetches the whole list from WfCommon on every call, and nothing here caches it.
        /// </summary>
        public async Task<WebApiResponse<List<LookupModel>>> GetOnboardingStatuses()
        {
            return await _integrationManager.Get<List<LookupModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetOnboardingStatuses");
        }

        public async Task<WebApiResponse<List<TimePermissionsTypeModel>>> GetTimePermissionsTypeCustom()
        {
            return await _integrationManager.Get<List<TimePermissionsTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetTimePermissionsTypeCustom");
        }

        /// <summary>
        /// Unlike most lookups, this one posts instead of gets. The single bool is the request
        /// body, and leaving out the argument sends false. The result is typed as IList, so callers
        /// cannot rely on List-only members.
        /// </summary>
        public async Task<WebApiResponse<IList<TimePermissionsTypeModel>>> GetPermissionTypesHaveDifferentTrack(bool haveDifferentTrack = false)
        {
            return await _integrationManager.Post<bool, IList<TimePermissionsTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetPermissionTypesHaveDifferenttrack", haveDifferentTrack);
        }
        /// <summary>
        /// LookUpModel here and LookupModel in GetOnboardingStatuses and GetCardLanguage are
        /// distinct types, so results from the two groups of lookups cannot be swapped.
        /// </summary>
        public async Task<WebApiResponse<List<LookUpModel>>> GetPartShiftLookUp()
        {
            return await _integrationManager.Get<List<LookUpModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetPartShiftLookUp");
        }



        public async Task<WebApiResponse<List<LookUpModel>>> GetEmployeeGradeLookUp()
        {
            return await _integrationManager.Get<List<LookUpModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetEmployeeGradeLookUp");
        }


        /// <summary>
        /// GetOrg4, GetOrg5 and GetOrg6 are parallel calls. Each returns its own model type from a
        /// matching WfCommon route.
        /// </summary>
        public async Task<WebApiResponse<List<Org4Model>>> GetOrg4()
        {
            return await _integrationManager.Get<List<Org4Model>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetOrg4");
        }

        public async Task<WebApiResponse<List<Org5Model>>> GetOrg5()
        {
            return await _integrationManager.Get<List<Org5Model>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetOrg5");
        }

        public async Task<WebApiResponse<List<Org6Model>>> GetOrg6()
        {
            return await _integrationManager.Get<List<Org6Model>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetOrg6");
        }

        /// <summary>
        /// The route is WfCommon/GetInsteadTimeSign, without the LookUp suffix of the method name,
        /// so searching for the route by the method name will not find it.
        /// </summary>
        public async Task<WebApiResponse<List<LookUpModel>>> GetInsteadTimeSignLookUp()
        {
            return await _integrationManager.Get<List<LookUpModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetInsteadTimeSign");
        }
        public async Task<WebApiResponse<List<AirlineModel>>> GetAirlines()
        {
            return await _integrationManager.Get<List<AirlineModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetAirlines");
        }
        public async Task<WebApiResponse<List<PermissionStatusModel>>> GetPermissionStatuses()
        {
            return await _integrationManager.Get<List<PermissionStatusModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetPermissionStatuses");
        }
        public async Task<WebApiResponse<List<JobTypeModel>>> GetJobTypes()
        {
            return await _integrationManager.Get<List<JobTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetJobTypes");
        }

        /// <summary>
        /// This call is separate from GetAirlines, with its own route and model type.
        /// </summary>
        public async Task<WebApiResponse<List<AirlinesCompanyModel>>> GetAirlinesCompanies()
        {
            return await _integrationManager.Get<List<AirlinesCompanyModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetAirlinesCompanies");
        }
        public async Task<WebApiResponse<List<AirTicketConditionModel>>> GetAirTicketConditions()
        {
            return await _integrationManager.Get<List<AirTicketConditionModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetAirTicketConditions");
        }
        public async Task<WebApiResponse<List<PenaltiesListModel>>> GetPenalitiesList()
        {
            return await _integrationManager.Get<List<PenaltiesListModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetPenalitiesList");
        }
        /// <summary>
        /// The list of section codes is posted as the body. An empty list is still sent, and this
        /// method does not decide what comes back for it.
        /// </summary>
        public async Task<WebApiResponse<List<ShiftTypeModel>>> GetShiftTypesBySections(List<string> sectionCodes)
        {
            return await _integrationManager.Post<List<string>, List<ShiftTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetShiftTypesBySections", sectionCodes);
        }

        /// <summary>
        /// It returns the same model type as GetShiftTypesBySections but takes no filter.
        /// </summary>
        public async Task<WebApiResponse<List<ShiftTypeModel>>> GetShiftTypesAttendance()
        {
            return await _integrationManager.Get<List<ShiftTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetShiftTypesAttendance");
        }
        public async Task<WebApiResponse<List<LookUpModel>>> GetRequiredDocumentType()
        {
            return await _integrationManager.Get<List<LookUpModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetRequiredDocumentType");
        }
        /// <summary>
        /// The employee code is passed as the single key argument instead of in a dictionary, the
        /// same way the keyed reads below pass their key. The result is one string, not a list.
        /// </summary>
        public async Task<WebApiResponse<string>> GetEmployeeGuideByEmpCode(int employeeCode)
        {
            return await _integrationManager.Get<string>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetEmployeeGuideByEmpCode", employeeCode);
        }

        /// <summary>
        /// Asks for one request to be synced with payroll through a Get. The int result is returned
        /// as received, and this method does not interpret it.
        /// </summary>
        public async Task<WebApiResponse<int>> SyncWithPayroll(int requestCode, int requestTypeCode)
        {
            Dictionary<string, object> _param = new Dictionary<string, object>()
                        {
                            {"requestCode", requestCode},
                            { "requestTypeCode",requestTypeCode}
                        };

            return await _integrationManager.Get<int>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/SyncWithPayroll", _param);
        }

        /// <summary>
        /// The batch form posts the whole list in one call. Like SyncWithPayroll, it returns a
        /// single int, not one result per item.
        /// </summary>
        public async Task<WebApiResponse<int>> SyncWithPayRollList(List<SyncLogExceptionSaveListModel> model)
        {

            return await _integrationManager.Post<List<SyncLogExceptionSaveListModel>, int>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/SyncWithPayRollList", model);
        }
        public async Task<WebApiResponse<List<ReplacementOrganizationStructureGridModel>>> GetOrganizationStructuresByManager(int employeeCode, long? requestCode, int requestTypeCode, int? replacementEmployeeCode)
        {
            // requestCode and replacementEmployeeCode may be null and are still included, while
            // employeeCode and requestTypeCode always carry a value. All four are sent under the
            // names shown.
            Dictionary<string, object> _param = new Dictionary<string, object>()
            {
                {"employeeCode", employeeCode},
                {"requestCode", requestCode},
                { "requestTypeCode",requestTypeCode},
                {"replacementEmployeeCode", replacementEmployeeCode}
            };

            return await _integrationManager.Get<List<ReplacementOrganizationStructureGridModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetOrganizationStructuresByManager", _param);
        }

        /// <summary>
        /// The byte parameter limits currency codes to the range 0 through 255, and the rate comes
        /// back as a double.
        /// </summary>
        public async Task<WebApiResponse<double>> GetCurrenciesRate(byte currencyCode)
        {
            Dictionary<string, object> _param = new Dictionary<string, object>()
            {
                {"currencyCode", currencyCode},
            };
            return await _integrationManager.Get<double>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetCurrenciesRate", _param);
        }

        public async Task<WebApiResponse<List<LookupModel>>> GetCardLanguage()
        {
            return await _integrationManager.Get<List<LookupModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "WfCommon/GetCardLanguage");
        }

       /// <summary>
       /// The VehicleType methods set the pattern that Direction, DisclaimerCondition and
       /// MaintenanceType repeat. Get on the bare route lists all rows and Get with a key reads
       /// one. Post to the search route filters, Post on the bare route adds, Put updates and
       /// Delete removes.
       /// </summary>
       public async Task<WebApiResponse<IList<VehicleTypeModel>>> GetVehicleType()
        {
            return await _integrationManager.Get<IList<VehicleTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "VehicleType");
        }



        /// <summary>
        /// This overload is told apart by its key argument. Because key is typed object, the
        /// compiler does not check what kind of value is passed.
        /// </summary>
        public async Task<WebApiResponse<VehicleTypeModel>> GetVehicleType(object key)
        {
            return await _integrationManager.Get<VehicleTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "VehicleType", key);
        }

        /// <summary>
        /// The search model is posted as the body to VehicleType/GetVehicleTypeSearch. It returns a
        /// filtered List, while the parameterless overload returns the full IList.
        /// </summary>
        public async Task<WebApiResponse<List<VehicleTypeModel>>> GetVehicleType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<VehicleTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "VehicleType/GetVehicleTypeSearch", search);
        }

        /// <summary>
        /// Posts the new model and returns the model sent back. Any code assigned on creation
        /// should be read from the response, not from the model passed in.
        /// </summary>
        public async Task<WebApiResponse<VehicleTypeModel>> AddVehicleType(VehicleTypeModel model)
        {
            return await _integrationManager.Post<VehicleTypeModel, VehicleTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "VehicleType", model);
        }

        /// <summary>
        /// The Put is addressed by model.VehicleTypeCode, so the model must already carry the code
        /// of the row to change.
        /// </summary>
        public async Task<WebApiResponse<VehicleTypeModel>> EditVehicleType(VehicleTypeModel model, object key)
        {
            return await _integrationManager.Put<VehicleTypeModel, VehicleTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "VehicleType", model, model.VehicleTypeCode);
        }

        /// <summary>
        /// The outcome of the delete comes back as a bool inside the response wrapper, and key is
        /// passed on as given.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveVehicleType(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "VehicleType", key);
        }


       /// <summary>
       /// Same shape as the VehicleType block, against the Direction route.
       /// </summary>
       public async Task<WebApiResponse<IList<DirectionModel>>> GetDirection()
        {
            return await _integrationManager.Get<IList<DirectionModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "Direction");
        }



        public async Task<WebApiResponse<DirectionModel>> GetDirection(object key)
        {
            return await _integrationManager.Get<DirectionModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "Direction", key);
        }

        /// <summary>
        /// Search goes to Direction/GetDirectionSearch with the search model as the body.
        /// </summary>
        public async Task<WebApiResponse<List<DirectionModel>>> GetDirection_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<DirectionModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "Direction/GetDirectionSearch", search);
        }

        public async Task<WebApiResponse<DirectionModel>> AddDirection(DirectionModel model)
        {
            return await _integrationManager.Post<DirectionModel, DirectionModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "Direction", model);
        }

        /// <summary>
        /// model.DirectionCode picks the row to update, so it must be set before calling.
        /// </summary>
        public async Task<WebApiResponse<DirectionModel>> EditDirection(DirectionModel model, object key)
        {
            return await _integrationManager.Put<DirectionModel, DirectionModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "Direction", model, model.DirectionCode);
        }

        public async Task<WebApiResponse<bool>> RemoveDirection(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "Direction", key);
        }


       /// <summary>
       /// DisclaimerCondition follows the same six-call pattern as VehicleType.
       /// </summary>
       public async Task<WebApiResponse<IList<DisclaimerConditionModel>>> GetDisclaimerCondition()
        {
            return await _integrationManager.Get<IList<DisclaimerConditionModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "DisclaimerCondition");
        }



        public async Task<WebApiResponse<DisclaimerConditionModel>> GetDisclaimerCondition(object key)
        {
            return await _integrationManager.Get<DisclaimerConditionModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "DisclaimerCondition", key);
        }

        /// <summary>
        /// Search is posted to DisclaimerCondition/GetDisclaimerConditionSearch.
        /// </summary>
        public async Task<WebApiResponse<List<DisclaimerConditionModel>>> GetDisclaimerCondition_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<DisclaimerConditionModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "DisclaimerCondition/GetDisclaimerConditionSearch", search);
        }

        public async Task<WebApiResponse<DisclaimerConditionModel>> AddDisclaimerCondition(DisclaimerConditionModel model)
        {
            return await _integrationManager.Post<DisclaimerConditionModel, DisclaimerConditionModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "DisclaimerCondition", model);
        }

        /// <summary>
        /// DisclaimerConditionCode on the model addresses the update.
        /// </summary>
        public async Task<WebApiResponse<DisclaimerConditionModel>> EditDisclaimerCondition(DisclaimerConditionModel model, object key)
        {
            return await _integrationManager.Put<DisclaimerConditionModel, DisclaimerConditionModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "DisclaimerCondition", model, model.DisclaimerConditionCode);
        }

        public async Task<WebApiResponse<bool>> RemoveDisclaimerCondition(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "DisclaimerCondition", key);
        }


       /// <summary>
       /// MaintenanceType repeats the pattern once more: the list reads return IList, while the
       /// search returns List.
       /// </summary>
       public async Task<WebApiResponse<IList<MaintenanceTypeModel>>> GetMaintenanceType()
        {
            return await _integrationManager.Get<IList<MaintenanceTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "MaintenanceType");
        }



        public async Task<WebApiResponse<MaintenanceTypeModel>> GetMaintenanceType(object key)
        {
            return await _integrationManager.Get<MaintenanceTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "MaintenanceType", key);
        }

        public async Task<WebApiResponse<List<MaintenanceTypeModel>>> GetMaintenanceType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<MaintenanceTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "MaintenanceType/GetMaintenanceTypeSearch", search);
        }

        public async Task<WebApiResponse<MaintenanceTypeModel>> AddMaintenanceType(MaintenanceTypeModel model)
        {
            return await _integrationManager.Post<MaintenanceTypeModel, MaintenanceTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "MaintenanceType", model);
        }

        /// <summary>
        /// MaintenanceTypeCode on the model addresses the update, so a model without the intended
        /// code updates a different row or none.
        /// </summary>
        public async Task<WebApiResponse<MaintenanceTypeModel>> EditMaintenanceType(MaintenanceTypeModel model, object key)
        {
            return await _integrationManager.Put<MaintenanceTypeModel, MaintenanceTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "MaintenanceType", model, model.MaintenanceTypeCode);
        }

        /// <summary>
        /// Removes by the given key and reports the result as a bool.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveMaintenanceType(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "MaintenanceType", key);
        }

        /// <summary>
        /// Filters general request types by one category code sent by name. The route sits under
        /// GeneralRequestType, not WfCommon.
        /// </summary>
        public async Task<WebApiResponse<IList<GeneralRequestTypeModel>>> GetGeneralRequestTypeByCategory(int generalRequestTypeCategoryCode)
        {
            Dictionary<string, object> _param = new Dictionary<string, object>()
            {
                {"generalRequestTypeCategoryCode", generalRequestTypeCategoryCode},
            };
            return await _integrationManager.Get<IList<GeneralRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "GeneralRequestType/GetGeneralRequestTypeByCategory", _param);
        }

        /// <summary>
        /// Reads from its own GetGeneralRequestTypeActive route, while GetGeneralRequestType below
        /// reads the bare route with no filter. Both return IList.
        /// </summary>
        public async Task<WebApiResponse<IList<GeneralRequestTypeModel>>> GetGeneralRequestTypeActive()
        {
            return await _integrationManager.Get<IList<GeneralRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "GeneralRequestType/GetGeneralRequestTypeActive");
        }

        public async Task<WebApiResponse<IList<GeneralRequestTypeModel>>> GetGeneralRequestType()
        {
            return await _integrationManager.Get<IList<GeneralRequestTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.BasicData), "GeneralRequestType");
        }
    }
}
