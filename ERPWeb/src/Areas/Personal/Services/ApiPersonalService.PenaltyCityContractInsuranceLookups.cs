/*
 * Sends requests for the PenaltyCategories, PenaltiesList, BusDirections, Cities, ContractGroup,
 * Contract, HealthIDType, InsurerTypes, HealthInsuranceType and DocumentsTypes resources to the
 * Personal API through _integrationManager, and returns each WebApiResponse without changing it.
 * Every method first looks up the Personal API address from the current user's client with
 * GetApiByKey(ClientApi.Personal_API), so the address depends on who is signed in when the call
 * runs. It then makes one Get, Post, Put or Delete call on a fixed route. No method reads state
 * that another method sets, so they can be called in any order. Search methods post a
 * QuickSearchModel and get back a PagingResult, and edit methods take the key they send from a
 * code property on the model.
 */
using ERPWeb.Helper;
using ERPWeb.Areas.Personal.IServices;
using Models.Base;
using Models.DALTATOWebClients;
using Models.Personal;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Personal.Services
{
    public partial class ApiPersonalService : IApiPersonalService
    {
        #region PenaltyCategories

        /// <summary>
        /// Puts the model to "PenaltyCategories" and passes the model's PenaltyCategoryCode as the
        /// key, so the model must hold its code before this call. For example, with
        /// PenaltyCategoryCode 3 the manager receives "PenaltyCategories", the model and 3.
        /// </summary>
        public async Task<WebApiResponse<PenaltyCategoriesModel>> EditPenaltyCategories
            (PenaltyCategoriesModel model, object key)
        =>
            await _integrationManager.Put<PenaltyCategoriesModel, PenaltyCategoriesModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "PenaltyCategories",
                model,
                model.PenaltyCategoryCode
            );

        /// <summary>
        /// Passes the caller's key to the manager unchanged. Nothing here checks it, so a null key
        /// reaches the Delete call as null.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemovePenaltyCategories
            (object key)
        =>
            await _integrationManager.Delete<bool>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "PenaltyCategories",
                key
            );

        /// <summary>
        /// The next serial comes back as a string here and for penalties. The city serial comes
        /// back as an int and the contract serial as a byte, so each result needs its own handling.
        /// </summary>
        public async Task<WebApiResponse<string>> GetPenaltyCategoriesNextSerial()
        =>
            await _integrationManager.Get<string>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "PenaltyCategories/GetPenaltyCategoriesNextSerial"
            );

        #endregion



        #region PenaltiesList

        /// <summary>
        /// Posts the new penalty to "PenaltiesList" and reads the response body as a
        /// PenaltiesListModel. The caller gets what the API sends back, not the object it passed
        /// in.
        /// </summary>
        public async Task<WebApiResponse<PenaltiesListModel>> AddPenaltiesList
            (PenaltiesListModel model)
        =>
            await _integrationManager.Post<PenaltiesListModel, PenaltiesListModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "PenaltiesList",
                model
            );

        /// <summary>
        /// The key comes from model.PenaltyCode. For example, with PenaltyCode 12 the Put goes to
        /// "PenaltiesList" with the model and 12.
        /// </summary>
        public async Task<WebApiResponse<PenaltiesListModel>> EditPenaltiesList
            (PenaltiesListModel model, object key)
        =>
            await _integrationManager.Put<PenaltiesListModel, PenaltiesListModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "PenaltiesList",
                model,
                model.PenaltyCode
            );

        /// <summary>
        /// Calls the bare "PenaltiesList" route with no key, while GetPenaltiesListList calls
        /// "PenaltiesList/GetList". Both return the same model type but use different endpoints.
        /// </summary>
        public async Task<WebApiResponse<IList<PenaltiesListModel>>> GetPenaltiesLists()
        =>
            await _integrationManager.Get<IList<PenaltiesListModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "PenaltiesList"
            );

        /// <summary>
        /// Uses the same route as GetPenaltiesLists. The only difference is the key argument, and
        /// the result is a single model instead of a list.
        /// </summary>
        public async Task<WebApiResponse<PenaltiesListModel>> GetPenaltiesList
            (object key)
        =>
            await _integrationManager.Get<PenaltiesListModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "PenaltiesList",
                key
            );

        /// <summary>
        /// The search uses Post so the QuickSearchModel goes in the request body. The reply is read
        /// as a PagingResult of PenaltiesListModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<PenaltiesListModel>>> GetPenaltiesList_Read(QuickSearchModel search) =>
           await _integrationManager.Post<QuickSearchModel, PagingResult<PenaltiesListModel>>(
               CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
               "PenaltiesList/GetPenaltiesListSearch",
               search
           );

        /// <summary>
        /// Reads the next penalty serial as a string from its own route under "PenaltiesList".
        /// </summary>
        public async Task<WebApiResponse<string>> GetPenaltiesListNextSerial() =>
            await _integrationManager.Get<string>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "PenaltiesList/GetPenaltiesListNextSerial"
            );

        /// <summary>
        /// Reads from "PenaltiesList/GetList", which is separate from the bare route used by
        /// GetPenaltiesLists.
        /// </summary>
        public async Task<WebApiResponse<IList<PenaltiesListModel>>> GetPenaltiesListList() =>
            await _integrationManager.Get<IList<PenaltiesListModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "PenaltiesList/GetList"
            );

        /// <summary>
        /// Sends the caller's key unchanged to a Delete on "PenaltiesList" and returns the bool
        /// from the response.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemovePenaltiesList(object key) =>
           await _integrationManager.Delete<bool>
           (
               CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
               "PenaltiesList",
               key
           );

        /// <summary>
        /// This is the only method in the file that returns PenaltiesListWithDescriptionModel. It
        /// reads from a dedicated route and not from the bare "PenaltiesList" route.
        /// </summary>
        public async Task<WebApiResponse<IList<PenaltiesListWithDescriptionModel>>> GetPenaltiesListWithDescription() =>
            await _integrationManager.Get<IList<PenaltiesListWithDescriptionModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "PenaltiesList/GetPenaltiesListWithDescription"
            );

        #endregion

        #region BusDirections

        /// <summary>
        /// Gets the bus direction list from "BusDirections/GetBusDirectionsList" and not from the
        /// bare resource route.
        /// </summary>
        public async Task<WebApiResponse<IList<BusDirectionsModel>>> GetBusDirectionsList() =>
            await _integrationManager.Get<IList<BusDirectionsModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "BusDirections/GetBusDirectionsList"
            );

        /// <summary>
        /// Posts the QuickSearchModel to "BusDirections/GetBusDirectionsSearch" and reads the reply
        /// as a PagingResult of BusDirectionsModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<BusDirectionsModel>>>BusDirections_Read(QuickSearchModel search) =>
           await _integrationManager.Post<QuickSearchModel, PagingResult<BusDirectionsModel>>(
               CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
               "BusDirections/GetBusDirectionsSearch",
               search
           );
        
        /// <summary>
        /// Passes the key unchanged to a Get on "BusDirections" and returns one BusDirectionsModel.
        /// </summary>
        public async Task<WebApiResponse<BusDirectionsModel>> GetBusDirections
            (object key)
        =>
            await _integrationManager.Get<BusDirectionsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "BusDirections",
                key
            );

        /// <summary>
        /// Posts the model to "BusDirections" and returns the BusDirectionsModel that the API sends
        /// back.
        /// </summary>
        public async Task<WebApiResponse<BusDirectionsModel>> AddBusDirections
            (BusDirectionsModel model)
        =>
            await _integrationManager.Post<BusDirectionsModel, BusDirectionsModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "BusDirections",
                model
            );

        /// <summary>
        /// The key comes from model.DirectionCode. For example, with DirectionCode 7 the Put
        /// receives "BusDirections", the model and 7.
        /// </summary>
        public async Task<WebApiResponse<BusDirectionsModel>> EditBusDirections
            (BusDirectionsModel model, object key)
        =>
            await _integrationManager.Put<BusDirectionsModel, BusDirectionsModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "BusDirections",
                model,
                model.DirectionCode
            );

        /// <summary>
        /// Sends the caller's key to a Delete on "BusDirections" and returns the bool from the
        /// response.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveBusDirections
            (object key)
        =>
            await _integrationManager.Delete<bool>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "BusDirections",
                key
            );

        #endregion

        #region Cities

        /// <summary>
        /// Calls the bare "Cities" route with no key. GetCities uses the same route with a key, so
        /// only that argument tells the list call and the single-record call apart.
        /// </summary>
        public async Task<WebApiResponse<IList<CitiesModel>>> GetCitiesList() =>
            await _integrationManager.Get<IList<CitiesModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "Cities"
            );

        /// <summary>
        /// Posts the QuickSearchModel to "Cities/GetCitiesSearch" and reads the reply as a
        /// PagingResult of CitiesModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<CitiesModel>>>Cities_Read(QuickSearchModel search) =>
           await _integrationManager.Post<QuickSearchModel, PagingResult<CitiesModel>>(
               CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
               "Cities/GetCitiesSearch",
               search
           );

        /// <summary>
        /// Calls the same "Cities" route as GetCitiesList but adds the key, and reads one
        /// CitiesModel back.
        /// </summary>
        public async Task<WebApiResponse<CitiesModel>> GetCities
            (object key)
        =>
            await _integrationManager.Get<CitiesModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "Cities",
                key
            );

        /// <summary>
        /// Posts the model to "Cities" and returns the CitiesModel from the response body.
        /// </summary>
        public async Task<WebApiResponse<CitiesModel>> AddCities
            (CitiesModel model)
        =>
            await _integrationManager.Post<CitiesModel, CitiesModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "Cities",
                model
            );

        /// <summary>
        /// The key comes from model.CityCode. For example, with CityCode 5 the manager receives
        /// "Cities", the model and 5.
        /// </summary>
        public async Task<WebApiResponse<CitiesModel>> EditCities
            (CitiesModel model, object key)
        =>
            await _integrationManager.Put<CitiesModel, CitiesModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "Cities",
                model,
                model.CityCode
            );

        /// <summary>
        /// Passes the caller's key to a Delete on "Cities" and returns the bool the API reports.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveCities
            (object key)
        =>
            await _integrationManager.Delete<bool>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "Cities",
                key
            );

        /// <summary>
        /// Uses a route under "Cities" but returns GroupBusDirectionListModel items, so callers who
        /// want bus direction groups use this Cities endpoint.
        /// </summary>
        public async Task<WebApiResponse<IList<GroupBusDirectionListModel>>> GetListGroupBusDirection()
        =>
             await _integrationManager.Get<IList<GroupBusDirectionListModel>>
             (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                 "Cities/GetListGroupBusDirection"
             );

        /// <summary>
        /// The method name names no resource, but the route is "Cities/GetNextSerial" and the
        /// serial comes back as an int. Contract serials use GetContractNextSerial instead.
        /// </summary>
        public async Task<WebApiResponse<int>> GetNextSerial()
        =>
             await _integrationManager.Get<int>
             (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                 "Cities/GetNextSerial"
             );

        #endregion

        #region ContractGroup

        /// <summary>
        /// The route is under "ContractGroup", but the items are read as SubContractGroupsModel.
        /// Every method in this region uses that model type.
        /// </summary>
        public async Task<WebApiResponse<IList<SubContractGroupsModel>>> GetContractGroupList() =>
            await _integrationManager.Get<IList<SubContractGroupsModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "ContractGroup/GetList"
            );

        /// <summary>
        /// Posts the QuickSearchModel to "ContractGroup/GetContractGroupSearch" and reads the reply
        /// as a PagingResult of SubContractGroupsModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<SubContractGroupsModel>>>ContractGroup_Read(QuickSearchModel search) =>
           await _integrationManager.Post<QuickSearchModel, PagingResult<SubContractGroupsModel>>(
               CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
               "ContractGroup/GetContractGroupSearch",
               search
           );

        /// <summary>
        /// Passes the key to a Get on "ContractGroup" and reads one SubContractGroupsModel back.
        /// </summary>
        public async Task<WebApiResponse<SubContractGroupsModel>> GetContractGroup
            (object key)
        =>
            await _integrationManager.Get<SubContractGroupsModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "ContractGroup",
                key
            );

        /// <summary>
        /// Posts the model to "ContractGroup" and returns the SubContractGroupsModel that the API
        /// sends back.
        /// </summary>
        public async Task<WebApiResponse<SubContractGroupsModel>> AddContractGroup
            (SubContractGroupsModel model)
        =>
            await _integrationManager.Post<SubContractGroupsModel, SubContractGroupsModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "ContractGroup",
                model
            );

        /// <summary>
        /// The key comes from model.SubContractGroupCode. For example, with code 2 the Put goes to
        /// "ContractGroup" with the model and 2.
        /// </summary>
        public async Task<WebApiResponse<SubContractGroupsModel>> EditContractGroup
            (SubContractGroupsModel model, object key)
        =>
            await _integrationManager.Put<SubContractGroupsModel, SubContractGroupsModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "ContractGroup",
                model,
                model.SubContractGroupCode
            );

        /// <summary>
        /// Sends the caller's key to a Delete on "ContractGroup" and returns the bool from the
        /// response.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveContractGroup
            (object key)
        =>
            await _integrationManager.Delete<bool>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "ContractGroup",
                key
            );

        #endregion

        #region Contract

        /// <summary>
        /// Reads the contract list from "Contract/GetList" as ContractModel items.
        /// </summary>
        public async Task<WebApiResponse<IList<ContractModel>>> GetContractList() =>
            await _integrationManager.Get<IList<ContractModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "Contract/GetList"
            );

        /// <summary>
        /// Posts the QuickSearchModel to "Contract/GetContractSearch" and reads the reply as a
        /// PagingResult of ContractModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<ContractModel>>>Contract_Read(QuickSearchModel search) =>
           await _integrationManager.Post<QuickSearchModel, PagingResult<ContractModel>>(
               CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
               "Contract/GetContractSearch",
               search
           );

        /// <summary>
        /// Passes the key to a Get on "Contract" and returns one ContractModel.
        /// </summary>
        public async Task<WebApiResponse<ContractModel>> GetContract
            (object key)
        =>
            await _integrationManager.Get<ContractModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "Contract",
                key
            );

        /// <summary>
        /// Posts the model to "Contract" and returns the ContractModel from the response body.
        /// </summary>
        public async Task<WebApiResponse<ContractModel>> AddContract
            (ContractModel model)
        =>
            await _integrationManager.Post<ContractModel, ContractModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "Contract",
                model
            );

        /// <summary>
        /// The key comes from model.ContractCode. For example, with ContractCode 4 the manager
        /// receives "Contract", the model and 4.
        /// </summary>
        public async Task<WebApiResponse<ContractModel>> EditContract
            (ContractModel model, object key)
        =>
            await _integrationManager.Put<ContractModel, ContractModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "Contract",
                model,
                model.ContractCode
            );

        /// <summary>
        /// Sends the caller's key unchanged to a Delete on "Contract" and returns the bool from the
        /// response.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveContract
            (object key)
        =>
            await _integrationManager.Delete<bool>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "Contract",
                key
            );

        /// <summary>
        /// The serial is typed as byte, so only values from 0 to 255 fit. A serial of 255 can be
        /// held, but 256 cannot be held by this return type.
        /// </summary>
        public async Task<WebApiResponse<byte>> GetContractNextSerial()
        =>
             await _integrationManager.Get<byte>
             (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                 "Contract/GetNextSerial"
             );

        #endregion

        #region HealthIDType

        /// <summary>
        /// Reads the health ID type list from "HealthIDType/GetList".
        /// </summary>
        public async Task<WebApiResponse<IList<HealthIDTypeModel>>> GetHealthIDTypeList() =>
            await _integrationManager.Get<IList<HealthIDTypeModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "HealthIDType/GetList"
            );

        /// <summary>
        /// Posts the QuickSearchModel to "HealthIDType/GetHealthIDTypeSearch" and reads the reply
        /// as a PagingResult of HealthIDTypeModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<HealthIDTypeModel>>>HealthIDType_Read(QuickSearchModel search) =>
           await _integrationManager.Post<QuickSearchModel, PagingResult<HealthIDTypeModel>>(
               CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
               "HealthIDType/GetHealthIDTypeSearch",
               search
           );

        /// <summary>
        /// Passes the key to a Get on "HealthIDType" and returns one HealthIDTypeModel.
        /// </summary>
        public async Task<WebApiResponse<HealthIDTypeModel>> GetHealthIDType
            (object key)
        =>
            await _integrationManager.Get<HealthIDTypeModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "HealthIDType",
                key
            );

        /// <summary>
        /// Posts the model to "HealthIDType" and returns the HealthIDTypeModel that the API sends
        /// back.
        /// </summary>
        public async Task<WebApiResponse<HealthIDTypeModel>> AddHealthIDType
            (HealthIDTypeModel model)
        =>
            await _integrationManager.Post<HealthIDTypeModel, HealthIDTypeModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "HealthIDType",
                model
            );

        /// <summary>
        /// The key comes from model.HealthIDTypeCode, so the model must carry that code before the
        /// Put is sent.
        /// </summary>
        public async Task<WebApiResponse<HealthIDTypeModel>> EditHealthIDType
            (HealthIDTypeModel model, object key)
        =>
            await _integrationManager.Put<HealthIDTypeModel, HealthIDTypeModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "HealthIDType",
                model,
                model.HealthIDTypeCode
            );

        /// <summary>
        /// Sends the caller's key to a Delete on "HealthIDType" and returns the bool from the
        /// response.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveHealthIDType
            (object key)
        =>
            await _integrationManager.Delete<bool>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "HealthIDType",
                key
            );

        #endregion

        #region InsurerTypes

        /// <summary>
        /// Reads the insurer type list from "InsurerTypes/GetList" as InsurerTypesModel items.
        /// </summary>
        public async Task<WebApiResponse<IList<InsurerTypesModel>>> GetInsurerTypesList() =>
            await _integrationManager.Get<IList<InsurerTypesModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "InsurerTypes/GetList"
            );

        /// <summary>
        /// Posts the QuickSearchModel to "InsurerTypes/GetInsurerTypesSearch" and reads the reply
        /// as a PagingResult of InsurerTypesModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<InsurerTypesModel>>>InsurerTypes_Read(QuickSearchModel search) =>
           await _integrationManager.Post<QuickSearchModel, PagingResult<InsurerTypesModel>>(
               CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
               "InsurerTypes/GetInsurerTypesSearch",
               search
           );

        /// <summary>
        /// The method name is singular, but the route is the plural "InsurerTypes". The key goes to
        /// the Get unchanged.
        /// </summary>
        public async Task<WebApiResponse<InsurerTypesModel>> GetInsurerType
            (object key)
        =>
            await _integrationManager.Get<InsurerTypesModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "InsurerTypes",
                key
            );

        /// <summary>
        /// Posts the model to "InsurerTypes" and returns the InsurerTypesModel from the response
        /// body.
        /// </summary>
        public async Task<WebApiResponse<InsurerTypesModel>> AddInsurerType
            (InsurerTypesModel model)
        =>
            await _integrationManager.Post<InsurerTypesModel, InsurerTypesModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "InsurerTypes",
                model
            );

        /// <summary>
        /// The key comes from model.InsurerCode. For example, with InsurerCode 9 the Put receives
        /// "InsurerTypes", the model and 9.
        /// </summary>
        public async Task<WebApiResponse<InsurerTypesModel>> EditInsurerType
            (InsurerTypesModel model, object key)
        =>
            await _integrationManager.Put<InsurerTypesModel, InsurerTypesModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "InsurerTypes",
                model,
                model.InsurerCode
            );

        /// <summary>
        /// Sends the caller's key to a Delete on "InsurerTypes" and returns the bool from the
        /// response.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveInsurerType
            (object key)
        =>
            await _integrationManager.Delete<bool>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "InsurerTypes",
                key
            );

        #endregion

        #region HealthInsuranceType

        /// <summary>
        /// The list comes from "HealthInsuranceType/GetHealthInsuranceType" and not from a GetList
        /// route like most other regions here.
        /// </summary>
        public async Task<WebApiResponse<IList<HealthInsuranceTypeModel>>> GetHealthInsuranceTypeList() =>
            await _integrationManager.Get<IList<HealthInsuranceTypeModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "HealthInsuranceType/GetHealthInsuranceType"
            );

        /// <summary>
        /// Posts the QuickSearchModel to "HealthInsuranceType/GetHealthInsuranceTypeSearch" and
        /// reads the reply as a PagingResult of HealthInsuranceTypeModel.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<HealthInsuranceTypeModel>>>HealthInsuranceType_Read(QuickSearchModel search) =>
           await _integrationManager.Post<QuickSearchModel, PagingResult<HealthInsuranceTypeModel>>(
               CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
               "HealthInsuranceType/GetHealthInsuranceTypeSearch",
               search
           );

        /// <summary>
        /// Passes the key to a Get on the bare "HealthInsuranceType" route and returns one model.
        /// </summary>
        public async Task<WebApiResponse<HealthInsuranceTypeModel>> GetHealthInsuranceType
            (object key)
        =>
            await _integrationManager.Get<HealthInsuranceTypeModel>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "HealthInsuranceType",
                key
            );

        /// <summary>
        /// Posts the model to "HealthInsuranceType" and returns the HealthInsuranceTypeModel that
        /// the API sends back.
        /// </summary>
        public async Task<WebApiResponse<HealthInsuranceTypeModel>> AddHealthInsuranceType
            (HealthInsuranceTypeModel model)
        =>
            await _integrationManager.Post<HealthInsuranceTypeModel, HealthInsuranceTypeModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "HealthInsuranceType",
                model
            );

        /// <summary>
        /// The key comes from model.HealthInsuranceTypeCode, so that property picks the key sent
        /// with the Put.
        /// </summary>
        public async Task<WebApiResponse<HealthInsuranceTypeModel>> EditHealthInsuranceType
            (HealthInsuranceTypeModel model, object key)
        =>
            await _integrationManager.Put<HealthInsuranceTypeModel, HealthInsuranceTypeModel>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "HealthInsuranceType",
                model,
                model.HealthInsuranceTypeCode
            );

        /// <summary>
        /// Sends the caller's key to a Delete on "HealthInsuranceType" and returns the bool from
        /// the response.
        /// </summary>
        public async Task<WebApiResponse<bool>> RemoveHealthInsuranceType
            (object key)
        =>
            await _integrationManager.Delete<bool>
            (
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "HealthInsuranceType",
                key
            );

        #endregion

        #region DocumentsTypes

        /// <summary>
        /// This is the one method in the DocumentsTypes region. It reads the list from
        /// "DocumentsTypes/GetList" as DocumentsTypesModel items.
        /// </summary>
        public async Task<WebApiResponse<IList<DocumentsTypesModel>>> GetDocumentsTypesList() =>
            await _integrationManager.Get<IList<DocumentsTypesModel>>(
                CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.Personal_API),
                "DocumentsTypes/GetList"
            );

        #endregion

    }
}
