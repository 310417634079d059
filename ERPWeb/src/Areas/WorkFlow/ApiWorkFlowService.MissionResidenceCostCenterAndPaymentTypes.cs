/*
 * Forwards workflow master-data operations to a remote API gateway. These cover mission places,
 * residence types, cost centers, fingerprint types, residency fees, financial payment types and
 * compensation allowance types. Each method reads the gateway address from the current user's
 * client at call time, then hands a fixed route to the shared _integrationManager's Get, Post, Put
 * or Delete and returns its WebApiResponse unchanged. Inputs go out as a single key, a dictionary
 * of named values, or a body model. No state is kept between calls, so calls need no particular
 * order, but every one depends on Helper.CommonHelper.CurrentUser and its Client being available.
 */
using Models.Base;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow
{
    public partial class ApiWorkFlowService : IApiWorkFlowService
    {
        #region MissionPlace

        /// <summary>
        /// Fetches one mission place by key from the "MissionPlace" route; the key is passed
        /// through as an object, so any key type the gateway accepts can be used.
        /// </summary>
        public async Task<WebApiResponse<MissionPlaceModel>> GetMissionPlace(object key)
        {
            // The gateway address is looked up on every call rather than cached, so a change of
            // current user or client takes effect on the next request.
            return await _integrationManager.Get<MissionPlaceModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "MissionPlace", key);
        }

        /// <summary>
        /// Runs a quick search by posting the search model in the request body; the result is a
        /// plain list, not a paged result as in CostCenter_Read.
        /// </summary>
        public async Task<WebApiResponse<List<MissionPlaceModel>>> GetMissionPlace_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<MissionPlaceModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "MissionPlace/GetMissionPlaceSearch", search);
        }
        
        /// <summary>
        /// Creates a mission place by posting the model; the response carries the model as the
        /// gateway returns it, which can differ from what was sent.
        /// </summary>
        public async Task<WebApiResponse<MissionPlaceModel>> AddMissionPlace(MissionPlaceModel model)
        {
            return await _integrationManager.Post<MissionPlaceModel, MissionPlaceModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "MissionPlace", model);
        }
        /// <summary>
        /// Updates a mission place through a PUT whose record key is taken from the model itself.
        /// </summary>
        public async Task<WebApiResponse<MissionPlaceModel>> EditMissionPlace(MissionPlaceModel model, object key)
        {
            // The target record is named by model.MissionPlaceCode, so that code must already be
            // set on the model before this is called.
            return await _integrationManager.Put<MissionPlaceModel, MissionPlaceModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "MissionPlace", model, model.MissionPlaceCode);
        }

        /// <summary>
        /// Deletes the mission place with the given key; the boolean in the response is whatever
        /// the gateway reports for the delete.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveMissionPlace(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "MissionPlace", key);
        }

        /// <summary>
        /// Passes the employee code as the single key value, unlike the two methods below, which
        /// wrap their values in a named-parameter dictionary.
        /// </summary>
        public async Task<WebApiResponse<IList<MissionPlaceModel>>> GetMissionPlaceByLevel(int employeeCode)
        {
            return await _integrationManager.Get<IList<MissionPlaceModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "MissionPlace/GetMissionPlaceByLevel", employeeCode);
        }

        /// <summary>
        /// Asks for the level record that matches both a mission place and an employee.
        /// </summary>
        public async Task<WebApiResponse<MissionPlaceLevelModel>> GetMissionPlaceLevelByLevel(int missionPlaceCode,int employeeCode)
        {
            // Both codes go into one dictionary so the single Get call carries them together, each
            // under its own name.
            var parameters = new Dictionary<string, object>
            {
                { "missionPlaceCode", missionPlaceCode },
                { "employeeCode", employeeCode }
            };
            return await _integrationManager.Get<MissionPlaceLevelModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "MissionPlace/GetMissionPlaceLevelByLevel", parameters);
        }

        /// <summary>
        /// Lists mission places for an employee through the request-type route.
        /// </summary>
        public async Task<WebApiResponse<IList<MissionPlaceModel>>> GetMissionPlaceRequestType(int employeeCode)
        {
            // The dictionary holds one entry, so the employee code travels as a named value rather
            // than as a bare key.
            var parameters = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode }
            };
            return await _integrationManager.Get<IList<MissionPlaceModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "MissionPlace/GetMissionPlaceRequestType", parameters);
        }

        /// <summary>
        /// Loads the mission place lookup data in one call with no filter.
        /// </summary>
        public async Task<WebApiResponse<MissionPlaceLookUpDto>> GetMissionPlaceLookUp()
        {
            // Casting null to the dictionary type binds the call to the named-parameter overload
            // with no parameters; a bare null could match more than one overload.
            return await _integrationManager.Get<MissionPlaceLookUpDto>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "MissionPlace/GetMissionPlaceLookUp", (Dictionary<string, object>)null);
        }

        #endregion

        #region ResidenceType

        /// <summary>
        /// Lists all residence types; this overload takes no key and calls the two-argument Get.
        /// </summary>
        public async Task<WebApiResponse<IList<ResidenceTypeModel>>> GetResidenceType()
        {
            return await _integrationManager.Get<IList<ResidenceTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "ResidenceType/GetResidenceType");
        }
        /// <summary>
        /// Fetches one residence type by integer id through the "ResidenceType/GetType" route, not
        /// the bare "ResidenceType" route that delete uses.
        /// </summary>
        public async Task<WebApiResponse<ResidenceTypeModel>> GetResidenceType(int id)
        {
            return await _integrationManager.Get<ResidenceTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "ResidenceType/GetType", id);
        }
        /// <summary>
        /// Quick search over residence types, posted in the body and returned as a plain list.
        /// </summary>
        public async Task<WebApiResponse<List<ResidenceTypeModel>>> GetResidenceType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<ResidenceTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "ResidenceType/GetResidenceTypeSearch", search);
        }
        public async Task<WebApiResponse<ResidenceTypeModel>> AddResidenceType(ResidenceTypeModel model)
        {
            // The new residence type goes in the POST body to the bare "ResidenceType" route.
            return await _integrationManager.Post<ResidenceTypeModel, ResidenceTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "ResidenceType", model);
        }
        /// <summary>
        /// Updates a residence type; the PUT is keyed by model.ResidenceTypeCode, which must be set
        /// on the model.
        /// </summary>
        public async Task<WebApiResponse<ResidenceTypeModel>> EditResidenceType(ResidenceTypeModel model, object key)
        {
            return await _integrationManager.Put<ResidenceTypeModel, ResidenceTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "ResidenceType", model, model.ResidenceTypeCode);
        }
        /// <summary>
        /// Deletes the residence type identified by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveResidenceType(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "ResidenceType", key);
        }

        /// <summary>
        /// Filters residence types by whether they can be edited; the flag goes as a named value,
        /// so true and false each return their own subset.
        /// </summary>
        public async Task<WebApiResponse<IList<ResidenceTypeModel>>> GetResidenceTypeIsEditable(bool isEditable)
        {
            var parameters = new Dictionary<string, object>
            {
                { "isEditable", isEditable }
            };
            return await _integrationManager.Get<IList<ResidenceTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "ResidenceType/GetResidenceTypesbyEditable", parameters);
        }

        /// <summary>
        /// Filters residence types by the different-track flag, sent as a named value in a
        /// one-entry dictionary.
        /// </summary>
        public async Task<WebApiResponse<IList<ResidenceTypeModel>>> GetResidenceTypesThatHaveDifferentTrack(bool haveDifferentTrack)
        {
            var parameters = new Dictionary<string, object>
            {
                { "haveDifferentTrack", haveDifferentTrack }
            };
            return await _integrationManager.Get<IList<ResidenceTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "ResidenceType/GetResidenceTypesThatHaveDifferentTrack", parameters);
        }

        #endregion

        #region CostCenter

        /// <summary>
        /// Lists every cost center through the plain list route.
        /// </summary>
        public async Task<WebApiResponse<IList<WFCostCenterModel>>> GetCostCenterList()
        {
            return await _integrationManager.Get<IList<WFCostCenterModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "CostCenter/GetCostCenter");
        }

        /// <summary>
        /// Searches cost centers and, unlike the other quick searches here, returns a PagingResult,
        /// so callers read items and paging data from that wrapper.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<WFCostCenterModel>>> CostCenter_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<WFCostCenterModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "CostCenter/GetCostCenterSearch", search);
        }
        /// <summary>
        /// Fetches one cost center by key from the bare "CostCenter" route.
        /// </summary>
        public async Task<WebApiResponse<WFCostCenterModel>> GetCostCenter(object key)
        {
            return await _integrationManager.Get<WFCostCenterModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "CostCenter", key);
        }
        /// <summary>
        /// Creates a cost center by posting the model.
        /// </summary>
        public async Task<WebApiResponse<WFCostCenterModel>> AddCostCenter(WFCostCenterModel model)
        {
            return await _integrationManager.Post<WFCostCenterModel, WFCostCenterModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "CostCenter", model);
        }
        /// <summary>
        /// Updates a cost center; the PUT is keyed by model.CostCenterCode, so that value must
        /// identify an existing record.
        /// </summary>
        public async Task<WebApiResponse<WFCostCenterModel>> EditCostCenter(WFCostCenterModel model, object key)
        {
            return await _integrationManager.Put<WFCostCenterModel, WFCostCenterModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "CostCenter", model, model.CostCenterCode);
        }
        /// <summary>
        /// Deletes the cost center identified by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCostCenter(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "CostCenter", key);
        }

        /// <summary>
        /// Lists cost centers through the HR-specific route; it takes no arguments, so any
        /// filtering happens on the gateway side.
        /// </summary>
        public async Task<WebApiResponse<IList<WFCostCenterModel>>> GetCostCenterHr()
        {
            return await _integrationManager.Get<IList<WFCostCenterModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "CostCenter/GetCostCenterHr");
        }

        /// <summary>
        /// Lists cost centers through the employee-specific route, also with no arguments.
        /// </summary>
        public async Task<WebApiResponse<IList<WFCostCenterModel>>> GetCostCenterEmployee()
        {
            return await _integrationManager.Get<IList<WFCostCenterModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "CostCenter/GetCostCenterEmployee");
        }
        /// <summary>
        /// Returns cost centers as LookUpModel items, a lighter shape than WFCostCenterModel.
        /// </summary>
        public async Task<WebApiResponse<IList<LookUpModel>>> GetCostCenterWithCode()
        {
            return await _integrationManager.Get<IList<LookUpModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "CostCenter/GetCostCenterWithCode");
        }

        #endregion

        #region Request Decision

        /// <summary>
        /// Lists the relation types between fingerprint types and sections as LookupModel items.
        /// This is a different type from the LookUpModel used for cost centers.
        /// </summary>
        public async Task<WebApiResponse<IList<LookupModel>>> GetFingerPrintTypeSectionRelationTypes()
        {
            return await _integrationManager.Get<IList<LookupModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FingerPrintType/GetFingerPrintTypeSectionRelationTypes");
        }
        #endregion

        #region FingerPrintType

        /// <summary>
        /// Lists fingerprint types, optionally for one employee.
        /// </summary>
        public async Task<WebApiResponse<IList<FingerPrintTypeModel>>> GetFingerPrintTypeList(int? employeeCode = null)
        {
            // The entry is added even when employeeCode is left at its default of null, so the
            // dictionary always holds one entry, whose value may be null.
            var parameters = new Dictionary<string, object>
            {
                { "employeeCode", employeeCode }
            };
            return await _integrationManager.Get<IList<FingerPrintTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FingerPrintType/GetFingerPrintType", parameters);
        }
         
        /// <summary>
        /// Searches fingerprint types and returns a PagingResult, like CostCenter_Read.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<FingerPrintTypeModel>>> FingerPrintType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<FingerPrintTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FingerPrintType/GetFingerPrintTypeSearch", search);
        }
        /// <summary>
        /// Fetches one fingerprint type by key.
        /// </summary>
        public async Task<WebApiResponse<FingerPrintTypeModel>> GetFingerPrintType(object key)
        {
            return await _integrationManager.Get<FingerPrintTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FingerPrintType", key);
        }
        /// <summary>
        /// Creates a fingerprint type by posting the model.
        /// </summary>
        public async Task<WebApiResponse<FingerPrintTypeModel>> AddFingerPrintType(FingerPrintTypeModel model)
        {
            return await _integrationManager.Post<FingerPrintTypeModel, FingerPrintTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FingerPrintType", model);
        }
        /// <summary>
        /// Updates a fingerprint type; the PUT is keyed by model.FingerPrintTypeCode.
        /// </summary>
        public async Task<WebApiResponse<FingerPrintTypeModel>> EditFingerPrintType(FingerPrintTypeModel model, object key)
        {
            return await _integrationManager.Put<FingerPrintTypeModel, FingerPrintTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FingerPrintType", model, model.FingerPrintTypeCode);
        }
        /// <summary>
        /// Deletes the fingerprint type identified by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveFingerPrintType(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FingerPrintType", key);
        }

        /// <summary>
        /// Asks the gateway whether attendance for the given id is tied to projects and tasks; the
        /// id is sent as a single key value.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckIsAttendanceLinkedToProjectAndTasks(int id)
        {
            return await _integrationManager.Get<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FingerPrintType/CheckIsAttendanceLinkedToProjectAndTasks",id);
        }

        /// <summary>
        /// Asks whether the given fingerprint type requires an attachment; callers can check this
        /// before a record is submitted.
        /// </summary>
        public async Task<WebApiResponse<bool>> CheckIsFingerPrintTypeAttachmentMandatory(int fingerPrintTypeCode)
        {
            return await _integrationManager.Get<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FingerPrintType/CheckIsFingerPrintTypeAttachmentMandatory", fingerPrintTypeCode);
        }

        #endregion

        #region Residence Type Fees

        /// <summary>
        /// Lists all residency fee entries.
        /// </summary>
        public async Task<WebApiResponse<IList<TypeResidencyFeesModel>>> GetTypeResidencyFees()
        {
            return await _integrationManager.Get<IList<TypeResidencyFeesModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "TypeResidencyFees/GetTypeResidencyFees");
        }

        /// <summary>
        /// Fetches one residency fee entry by integer id through the "GetType" route.
        /// </summary>
        public async Task<WebApiResponse<TypeResidencyFeesModel>> GetTypeResidencyFees(int id)
        {
            return await _integrationManager.Get<TypeResidencyFeesModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "TypeResidencyFees/GetType", id);
        }

        /// <summary>
        /// Quick search over residency fees, returned as a plain list.
        /// </summary>
        public async Task<WebApiResponse<List<TypeResidencyFeesModel>>> GetTypeResidencyFees_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<TypeResidencyFeesModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "TypeResidencyFees/GetTypeResidencyFeesSearch", search);
        }

        /// <summary>
        /// Creates one residency fee entry by posting the model.
        /// </summary>
        public async Task<WebApiResponse<TypeResidencyFeesModel>> AddTypeResidencyFees(TypeResidencyFeesModel model)
        {
            return await _integrationManager.Post<TypeResidencyFeesModel, TypeResidencyFeesModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "TypeResidencyFees", model);
        }
        /// <summary>
        /// Saves a whole list of fee entries in one POST to the "SaveList" route instead of one PUT
        /// per entry. The list the gateway returns is passed back as the result.
        /// </summary>
        public async Task<WebApiResponse<List<TypeResidencyFeesModel>>> EditTypeResidencyFees(List<TypeResidencyFeesModel> model)
        {
            return await _integrationManager.Post<List<TypeResidencyFeesModel>, List<TypeResidencyFeesModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "TypeResidencyFees/SaveList", model);
        }
        /// <summary>
        /// Deletes one residency fee entry by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveTypeResidencyFees(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "TypeResidencyFees", key);
        }
        #endregion

        #region FinancialPaymentType

        /// <summary>
        /// Lists all financial payment types with a GET on the bare route, the same route that the
        /// keyed fetch below uses.
        /// </summary>
        public async Task<WebApiResponse<IList<FinancialPaymentTypeModel>>> GetFinancialPaymentTypeLst()
        {
            return await _integrationManager.Get<IList<FinancialPaymentTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FinancialPaymentType");
        }

        /// <summary>
        /// Fetches one financial payment type by key.
        /// </summary>
        public async Task<WebApiResponse<FinancialPaymentTypeModel>> GetFinancialPaymentType(object key)
        {
            return await _integrationManager.Get<FinancialPaymentTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FinancialPaymentType", key);
        }
        /// <summary>
        /// Quick search over financial payment types, returned as a plain list.
        /// </summary>
        public async Task<WebApiResponse<List<FinancialPaymentTypeModel>>> GetFinancialPaymentType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, List<FinancialPaymentTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FinancialPaymentType/GetFinancialPaymentTypeSearch", search);
        }

        /// <summary>
        /// Creates a financial payment type by posting the model.
        /// </summary>
        public async Task<WebApiResponse<FinancialPaymentTypeModel>> AddFinancialPaymentType(FinancialPaymentTypeModel model)
        {
            return await _integrationManager.Post<FinancialPaymentTypeModel, FinancialPaymentTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FinancialPaymentType", model);
        }
        /// <summary>
        /// Updates a financial payment type; the PUT is keyed by model.FinancialPaymentTypeCode.
        /// </summary>
        public async Task<WebApiResponse<FinancialPaymentTypeModel>> EditFinancialPaymentType(FinancialPaymentTypeModel model, object key)
        {
            return await _integrationManager.Put<FinancialPaymentTypeModel, FinancialPaymentTypeModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FinancialPaymentType", model, model.FinancialPaymentTypeCode);
        }
        /// <summary>
        /// Deletes the financial payment type identified by key.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveFinancialPaymentType(object key)
        {
            return await _integrationManager.Delete<bool>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FinancialPaymentType", key);
        }

        /// <summary>
        /// Lists payment types related to the given value, which is sent as a single key.
        /// </summary>
        public async Task<WebApiResponse<List<FinancialPaymentTypeModel>>> GetFinancialPaymentTypeRelated(int relatedto)
        {
            return await _integrationManager.Get<List<FinancialPaymentTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FinancialPaymentType/GetFinancialPaymentTypeRelated",relatedto);
        }
        /// <summary>
        /// Filters payment types by the different-track flag.
        /// </summary>
        public async Task<WebApiResponse<List<FinancialPaymentTypeModel>>> GetFinancialPaymentTypeThatHaveDifferentTrack(bool haveDifferentTrack)
        {
            // Casting to object sends the flag as a single key value, unlike
            // GetResidenceTypesThatHaveDifferentTrack, which sends it as a named parameter.
            return await _integrationManager.Get<List<FinancialPaymentTypeModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "FinancialPaymentType/GetFinancialPaymentTypeThatHaveDifferentTrack", (object)haveDifferentTrack);
        }

        #endregion

        #region CompensationAllowanceType

        /// <summary>
        /// Lists all compensation allowance types with a GET on the bare route.
        /// </summary>
        public async Task<WebApiResponse<IList<CompensationAllowanceTypesModel>>> GetCompensationAllowanceType()
        {
            return await _integrationManager.Get<IList<CompensationAllowanceTypesModel>>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "CompensationAllowanceType");
        }

        /// <summary>
        /// Fetches one compensation allowance type by key from the same route as the list overload;
        /// only the added key argument separates the two calls.
        /// </summary>
        public async Task<WebApiResponse<CompensationAllowanceTypesModel>> GetCompensationAllowanceType(object key)
        {
            return await _integrationManager.Get<CompensationAllowanceTypesModel>(Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ApiGateway), "CompensationAllowanceType", key);
        }

        #endregion
    }
}
