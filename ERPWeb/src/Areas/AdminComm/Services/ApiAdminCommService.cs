/*
 * Forwards the web layer's administrative-communication requests to the ERP API and hands the
 * API's answers back unchanged. Each method reads the ERP base address from the current user's
 * client when it is called, picks a controller route, and makes one call on the injected
 * integration manager: Get, Post, Put or Delete. Inputs travel in one of four shapes: a single id
 * or code, a dictionary of named parameters, a body object, or a body together with a dictionary.
 * Every result comes back wrapped in WebApiResponse<T>. The class keeps no state of its own beyond
 * the manager it receives at construction.
 */
using Models.AdminComm;
using System.Collections.Generic;
using ERPWeb.Helper;
using System.Threading.Tasks;
using ERPWeb.Areas.AdminComm.IServices;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using Models.DALTATOWebClients;
using DALTATOArchitectureBase.Paging;
using System;
using Models.Common;
using Models.Base;

namespace ERPWeb.Areas.AdminComm.Services
{
    /// <summary>
    /// A thin async adapter whose only logic is choosing the verb and the overload, building the
    /// route string and assembling the parameters. There is no caching, validation or error
    /// handling here, so any exception thrown by the integration manager propagates through the
    /// await to the caller. Every call passes the same trailing arguments (true, true, false, null,
    /// false). Their meaning lives in the integration manager, so a change to them has to be made
    /// to match it.
    /// </summary>
    public class ApiAdminCommService : IApiAdminCommService
    {
        /// <summary>
        /// Assigned once in the constructor and only read after that, by every method. All
        /// transport work, including turning a response into the requested result type, happens
        /// behind this field.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;

        /// <summary>
        /// Receives the manager through dependency injection and stores it as given. There is no
        /// null check, so a null argument only shows up when the first method reads the field.
        /// </summary>
        public ApiAdminCommService(IIntegrationManager integrationManager)
        {
            this._integrationManager = integrationManager;
        }
        #region Authority
        //Get Authorities Search
        public async Task<WebApiResponse<PagingResult<AuthorityModel>>> GetAuthoritiesSearch(byte? locationCode, PagingRequest paging)
        {
            // A separate dictionary is needed because the body slot already carries the paging
            // request. The byte? value is boxed, so a null location code is stored as a null entry
            // under "locationCode" rather than left out.
            var Params = new Dictionary<string, object>();
            Params.Add("locationCode", locationCode);
            // Uses the Post overload that takes both a body and a named-parameter dictionary. The
            // same overload is used by GetAcTracks, GetIncomingTransactionEnquiry,
            // SendTransactionImageToAuthorities, GetTransactionAuthStatisticsPerMonth and
            // ReceivingTransactionAuthorityImage.
            return await _integrationManager.Post<PagingRequest, PagingResult<AuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Authority/GetAllSearch", paging, Params, true, true, false,null,false);
        }
        /// <summary>
        /// Takes a non-nullable byte, so callers must supply a code from 0 to 255. The code is
        /// passed as the single positional value after the route, whereas GetAuthoritiesSearch
        /// sends its location code under a named key.
        /// </summary>
        public async Task<WebApiResponse<List<AuthorityModel>>> GetAuthorityByLoactionCode(byte locationCode)
        {
            // The route string is sent exactly as written, including its spelling, so it must
            // match the API action name character for character.
            return await _integrationManager.Get<List<AuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Authority/GetAuthorityByLoactionCode", locationCode, true, true, false, null, false);
        }
        /// <summary>
        /// Has the same shape as GetAuthorityByLoactionCode, but the byte is nullable. A caller can
        /// pass null here, and that null is handed to the manager as the positional value.
        /// </summary>
        public async Task<WebApiResponse<List<AuthorityModel>>> GetAuthoritiesByLocationOther(byte? locationCode)
        {
            return await _integrationManager.Get<List<AuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Authority/GetAuthoritiesByLocationOther", locationCode, true, true, false, null, false);
        }
        //Get All Authorities
        public async Task<WebApiResponse<IReadOnlyList<AuthorityModel>>> GetAuthoritiesList()
        {
            // This overload sends no input at all. The result is typed IReadOnlyList rather than
            // List as elsewhere, so callers cannot add to or remove from it through this type.
            return await _integrationManager.Get<IReadOnlyList<AuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Authority/GetAuthoritiesList", true, true, false, null, false);
        }
        //Get Authority By Id
        public async Task<WebApiResponse<AuthorityModel>> GetAuthorityById(int id)
        {
            // The plain controller name plus an id is the by-id read. The Delete, Post and Put
            // calls that follow target the same "Authority" route, and only the verb tells them
            // apart.
            return await _integrationManager.Get<AuthorityModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Authority", id, true, true, false, null, false);
        }
        //Delete Authority By Id
        public async Task<WebApiResponse<int>> DeleteAuthority(int id)
        {
            // Returns whatever integer the API sends back. This layer does not interpret it, so
            // zero or any other value reaches the caller inside the response unchanged.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Authority", id, true, true, false, null, false);
        }
        //Save Authority
        public async Task<WebApiResponse<int>> AddAuthority(AuthorityModel model)
        {
            // Post with only a body creates a record from the model as given. No field is checked
            // or filled in here before sending.
            return await _integrationManager.Post<AuthorityModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Authority", model, true, true, false, null, false);
        }
        //Edit Authority
        public async Task<WebApiResponse<int>> EditAuthority(AuthorityModel model, int id)
        {
            // Put carries both the model and the route id. Nothing here compares the id argument
            // with any id inside the model, so callers must keep the two consistent.
            return await _integrationManager.Put<AuthorityModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Authority", model, id, true, true, false, null, false);
        }
        #endregion

        #region User Authorities
        /// <summary>
        /// Sends several location codes as a posted list body. The single-location reads above pass
        /// one value instead. An empty list is handed to the manager unchanged.
        /// </summary>
        public async Task<WebApiResponse<List<AuthorityModel>>> GetAuthoritiesUserLocations(List<int> srchUserLocations)
        {
            // Goes to the UserAuthorities controller, yet returns AuthorityModel items rather than
            // user-authority rows.
            return await _integrationManager.Post<List<int>, List<AuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAuthorities/GetAuthoritiesUserLocations", srchUserLocations, true, true, false, null, false);
        }
        //Get User Authorities
        public async Task<WebApiResponse<List<AuthorityModel>>> GetUserAuthorities(int userCode, byte locationCode)
        {
            // The keys are fixed strings and are what the API receives. Dictionary.Add throws on a
            // repeated key, so any new parameter needs a distinct name.
            var parameters = new Dictionary<string, object>();
            parameters.Add("userCode", userCode);
            parameters.Add("locationCode", locationCode);
            // Calls the Authority controller even though the method sits in the user-authorities
            // group. Example: userCode 7 with locationCode 2 builds the entries userCode=7 and
            // locationCode=2.
            return await _integrationManager.Get<List<AuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Authority/GetUserAuthorities", parameters, true, true, false, null, false);
        }
        //Get User Authorities Search
        public async Task<WebApiResponse<PagingResult<Models.AdminComm.SecurityUserAuthorityModel>>> GetUserAuthoritiesSearch(UserAuthoritySearch searchModel)
        {
            // The search model carries its own filter and paging fields, so no dictionary is
            // built. The result is one page of SecurityUserAuthorityModel rows.
            return await _integrationManager.Post<UserAuthoritySearch, PagingResult<Models.AdminComm.SecurityUserAuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAuthorities/GetAllSearch", searchModel, true, true, false, null, false);
        }
        //Get Security User By Location By Filter
        public async Task<WebApiResponse<List<SecurityUserModel>>> GetSecurityUserByLocationByFilter(byte locationCode, int securityUserCode)
        {
            // Both a byte and an int are boxed into object entries. The key spellings stay as
            // written even if the C# parameter names change.
            var parameters = new Dictionary<string, object>();
            parameters.Add("locationCode", locationCode);
            parameters.Add("securityUserCode", securityUserCode);
            // Returns a list of users for one location, narrowed by securityUserCode. Compare
            // GetSecurityUserByLocation, which returns a single user.
            return await _integrationManager.Get<List<SecurityUserModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAuthorities/GetSecurityUserByLocationByFilter", parameters, true, true, false, null, false);
        }
        //Get User Authority By Id
        public async Task<WebApiResponse<Models.AdminComm.SecurityUserAuthorityModel>> GetUserAuthorityById(int id)
        {
            // By-id read on the UserAuthorities route. The same route string serves the Put, Post
            // and Delete calls that follow.
            return await _integrationManager.Get<Models.AdminComm.SecurityUserAuthorityModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAuthorities", id, true, true, false, null, false);
        }
        //Edit User Authority
        public async Task<WebApiResponse<int>> EditUserAuthority(Models.AdminComm.SecurityUserAuthorityModel model, int id)
        {
            // Put with the model plus the route id. The API's integer result is passed straight
            // back without inspection.
            return await _integrationManager.Put<Models.AdminComm.SecurityUserAuthorityModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAuthorities", model, id, true, true, false, null, false);
        }
        //Add User Authority
        public async Task<WebApiResponse<int>> AddUserAuthority(Models.AdminComm.SecurityUserAuthorityModel model)
        {
            // Creates a user-authority record from the posted model. No id is sent because the
            // body is the whole input.
            return await _integrationManager.Post<Models.AdminComm.SecurityUserAuthorityModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAuthorities", model, true, true, false, null, false);
        }
        //Delete User Authority
        public async Task<WebApiResponse<int>> DeleteUserAuthority(int id)
        {
            // Delete by id on the UserAuthorities route. The integer result is not checked here,
            // so the caller decides what a given value means.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAuthorities", id, true, true, false, null, false);
        }
        //Get Security User By Location
        public async Task<WebApiResponse<SecurityUserModel>> GetSecurityUserByLocation(byte locationCode)
        {
            // Returns one SecurityUserModel, not a list, for a location code passed positionally.
            return await _integrationManager.Get<SecurityUserModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAuthorities/GetSecurityUserByLocation", locationCode, true, true, false, null, false);
        }
        #endregion
        #region  User Admin Communication Privilige Controller
        // Get User Type Level
        public async Task<WebApiResponse<List<SecurityUserLevelModel>>> GetUserTypeLevel(int groupId, int? userId)
        {
            // groupId is required but userId is nullable, so a call for a whole group leaves
            // userId null and sends it as a null entry. GetUserTransType, GetUserExportAuthority,
            // GetUserTransactionContent and GetUserReplayContent build the same pair of keys.
            var parameters = new Dictionary<string, object>();
            parameters.Add("groupId", groupId);
            parameters.Add("userId", userId);
            // Goes to UserAdminCommPrivilege/GetUserTypeLevel. GetUserTypeLevels near the end of
            // the class reads a similar list without arguments from AdminCommCommon.
            return await _integrationManager.Get<List<SecurityUserLevelModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAdminCommPrivilege/GetUserTypeLevel", parameters, true, true, false, null, false);
        }
        // Get User Transaction Type
        public async Task<WebApiResponse<List<SecurityUserTransTypeModel>>> GetUserTransType(int groupId, int? userId)
        {
            // Same groupId and nullable userId dictionary as GetUserTypeLevel. Only the route and
            // the element type of the result differ.
            var parameters = new Dictionary<string, object>();
            parameters.Add("groupId", groupId);
            parameters.Add("userId", userId);
            return await _integrationManager.Get<List<SecurityUserTransTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAdminCommPrivilege/GetUserTransType", parameters, true, true, false, null, false);
        }
        // Get User Export Authority
        public async Task<WebApiResponse<List<SecurityUserExportAuthorityModel>>> GetUserExportAuthority(int groupId, int? userId, int locationCode)
        {
            // Here locationCode is an int, while most methods in this class take it as a byte. A
            // value such as 300 is accepted here but cannot be passed to those byte methods.
            var parameters = new Dictionary<string, object>();
            parameters.Add("groupId", groupId);
            parameters.Add("userId", userId);
            parameters.Add("locationCode", locationCode);
            // Sends three named entries on a GET. Example: groupId 3 with a null userId and
            // locationCode 1 builds the entries groupId=3, userId=null and locationCode=1.
            return await _integrationManager.Get<List<SecurityUserExportAuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAdminCommPrivilege/GetUserExportAuthority", parameters, true, true, false, null, false);
        }
        /// <summary>
        /// Saves by posting the whole UserAdminCommPrivilegeSearchModel to the controller's root
        /// route. The integer answer from the API is returned as is.
        /// </summary>
        public async Task<WebApiResponse<int>> SaveUserAdminCommPrivilege(UserAdminCommPrivilegeSearchModel searchModel)
        {
            return await _integrationManager.Post<UserAdminCommPrivilegeSearchModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAdminCommPrivilege", searchModel, true, true, false, null, false);
        }
        #endregion

        #region Priority Degree Controller
        // Get All Priority Search
        public async Task<WebApiResponse<PagingResult<PriorityDegreeModel>>> GetPriorityDegrees(PagingRequest paging)
        {
            // There are two GetPriorityDegrees overloads. This one posts a paging request and
            // returns one page; the parameterless one returns the full list. C# picks between them
            // by the arguments given.
            return await _integrationManager.Post<PagingRequest, PagingResult<PriorityDegreeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "PriorityDegree/GetAllSearch", paging, true, true, false, null, false);
        }
        // Get Priority Degree List
        public async Task<WebApiResponse<List<PriorityDegreeModel>>> GetPriorityDegrees()
        {
            // The unpaged list from GetPriorityDegreeList arrives in a single response with no
            // paging applied.
            return await _integrationManager.Get<List<PriorityDegreeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "PriorityDegree/GetPriorityDegreeList", true, true, false, null, false);
        }
        // Get Priority By Id
        public async Task<WebApiResponse<PriorityDegreeModel>> GetPriorityById(int id)
        {
            // By-id read on PriorityDegree. The Put, Post and Delete calls in this group reuse
            // that route and differ only in verb.
            return await _integrationManager.Get<PriorityDegreeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "PriorityDegree", id, true, true, false, null, false);
        }
        // Edit Priority Degree
        public async Task<WebApiResponse<int>> EditPriorityDegree(PriorityDegreeModel model, int id)
        {
            // Put with both the model and the id. The integer result is returned unchanged.
            return await _integrationManager.Put<PriorityDegreeModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "PriorityDegree", model, id, true, true, false, null, false);
        }
        // Add Priority Degree
        public async Task<WebApiResponse<int>> AddPriorityDegree(PriorityDegreeModel model)
        {
            // Creates a priority degree from the posted model as given.
            return await _integrationManager.Post<PriorityDegreeModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "PriorityDegree", model, true, true, false, null, false);
        }
        // Delete Priority Degree
        public async Task<WebApiResponse<int>> DeletePriorityDegree(int id)
        {
            // Delete by id. The integer reply is not inspected here.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "PriorityDegree", id, true, true, false, null, false);
        }
        #endregion

        #region Transaction Type Controller
        // Get Transaction Types
        public async Task<WebApiResponse<PagingResult<TransactionTypeModel>>> GetTransactionTypes(PagingRequest paging)
        {
            // Paged TransactionType search. The paging request is the only input, so any filtering
            // has to be carried inside it.
            return await _integrationManager.Post<PagingRequest, PagingResult<TransactionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionType/GetAllSearch", paging, true, true, false, null, false);
        }
        // Get All Transaction Types List
        public async Task<WebApiResponse<List<TransactionTypeModel>>> GetAllTransactionTypes()
        {
            // GetAllTransactionTypes and the parameterless GetTransactionTypes both call
            // TransactionType/GetTransactionTypesList with no input. Editing the route in one does
            // not change the other.
            return await _integrationManager.Get<List<TransactionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionType/GetTransactionTypesList", true, true, false, null, false);
        }
        // Get Transaction Type By Id
        public async Task<WebApiResponse<TransactionTypeModel>> GetTransactionTypeById(int id)
        {
            // By-id read. The same "TransactionType" route is used by the edit, add and delete
            // calls with different verbs.
            return await _integrationManager.Get<TransactionTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionType", id, true, true, false, null, false);
        }
        // Edit Transaction Type
        public async Task<WebApiResponse<int>> EditTransactionType(TransactionTypeModel model, int id)
        {
            // Put carries the id alongside the model. Nothing here checks the two against each
            // other.
            return await _integrationManager.Put<TransactionTypeModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionType", model, id, true, true, false, null, false);
        }
        // Add Transaction Type
        public async Task<WebApiResponse<int>> AddTransactionType(TransactionTypeModel model)
        {
            // Post with only the model creates the record. The integer answer is returned
            // unchanged.
            return await _integrationManager.Post<TransactionTypeModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionType", model, true, true, false, null, false);
        }
        // Delete Transaction Type
        public async Task<WebApiResponse<int>> DeleteTransactionType(int id)
        {
            // Delete by id. The integer result goes back to the caller without inspection.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionType", id, true, true, false, null, false);
        }
        // Get Transaction Types
        public async Task<WebApiResponse<List<TransactionTypeModel>>> GetTransactionTypes()
        {
            // Overload of the paged GetTransactionTypes, chosen when no paging argument is given.
            return await _integrationManager.Get<List<TransactionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionType/GetTransactionTypesList", true, true, false, null, false);
        }

        // Get All Transaction  Types By Employee
        public async Task<WebApiResponse<List<TransactionTypeModel>>> GetTransactionTypesByEmployee(int empCode)
        {
            // The employee code goes positionally after the route, and the result is a list of
            // transaction types.
            return await _integrationManager.Get<List<TransactionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionType/GetTransactionTypesByEmployee", empCode, true, true, false, null, false);
        }
        #endregion
        #region AdDecisionsTypeController
        // Get Search Model
        public async Task<WebApiResponse<PagingResult<DecisionTypeModel>>> GetDecisionTypes(PagingRequest paging)
        {
            // Decision-type routes use the AcDecisionType controller, not a DecisionType one.
            // Every call in this group uses that prefix.
            return await _integrationManager.Post<PagingRequest, PagingResult<DecisionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcDecisionType/GetAllSearch", paging, true, true, false, null, false);
        }
        // Get Decision By Id
        public async Task<WebApiResponse<DecisionTypeModel>> GetDecisionTypeById(int id)
        {
            // By-id read of one decision type. Put, Post and Delete reuse the same route string.
            return await _integrationManager.Get<DecisionTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcDecisionType", id, true, true, false, null, false);
        }
        // Edit Decision
        public async Task<WebApiResponse<int>> EditDecisionType(DecisionTypeModel model, int id)
        {
            // Put with the model and the id. The integer answer is returned as is.
            return await _integrationManager.Put<DecisionTypeModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcDecisionType", model, id, true, true, false, null, false);
        }
        // Add Decision
        public async Task<WebApiResponse<int>> AddDecisionType(DecisionTypeModel model)
        {
            // Creates a decision type from the model. AddDecision, further on, creates decisions
            // on a different controller and returns bool instead.
            return await _integrationManager.Post<DecisionTypeModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcDecisionType", model, true, true, false, null, false);
        }
        // Delete Decision
        public async Task<WebApiResponse<int>> DeleteDecisionType(int id)
        {
            // Delete by id on AcDecisionType. The integer reply is not checked here.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcDecisionType", id, true, true, false, null, false);
        }
        // Get Decision Type List
        public async Task<WebApiResponse<List<DecisionTypeModel>>> GetDecisionTypeList()
        {
            // The list action here is named GetAllList, a different suffix from the ...List
            // actions elsewhere. The string must match the API exactly.
            return await _integrationManager.Get<List<DecisionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcDecisionType/GetAllList", true, true, false, null, false);
        }
        #endregion

        #region TransactionStatus
        // Get TransactionStatus
        public async Task<WebApiResponse<PagingResult<TransactionStatusModel>>> GetTransactionStatus(PagingRequest paging)
        {
            // Despite the singular method name, the result is a page of statuses driven by the
            // paging request.
            return await _integrationManager.Post<PagingRequest, PagingResult<TransactionStatusModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionStatus/GetAllSearch", paging, true, true, false, null, false);
        }
        // Get TransactionStatus By Id
        public async Task<WebApiResponse<TransactionStatusModel>> GetTransactionStatusById(int id)
        {
            // By-id read on TransactionStatus. The edit, add and delete calls share this route and
            // differ only in verb.
            return await _integrationManager.Get<TransactionStatusModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionStatus", id, true, true, false, null, false);
        }
        // Edit TransactionStatus
        public async Task<WebApiResponse<int>> EditTransactionStatus(TransactionStatusModel model, int id)
        {
            // Put with the model and the route id. The result is the API's integer.
            return await _integrationManager.Put<TransactionStatusModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionStatus", model, id, true, true, false, null, false);
        }
        // Add TransactionStatus
        public async Task<WebApiResponse<int>> AddTransactionStatus(TransactionStatusModel model)
        {
            // Creates a status from the model as given.
            return await _integrationManager.Post<TransactionStatusModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionStatus", model, true, true, false, null, false);
        }
        // Delete TransactionStatus
        public async Task<WebApiResponse<int>> DeleteTransactionStatus(int id)
        {
            // Delete by id. The integer reply is passed back unchanged.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionStatus", id, true, true, false, null, false);
        }
        // Get TransactionStatus List
        public async Task<WebApiResponse<List<TransactionStatusModel>>> GetTransactionStatusList()
        {
            // Takes no input and returns every status the list action sends, with no paging.
            return await _integrationManager.Get<List<TransactionStatusModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionStatus/GetTransactionStatusList", true, true, false, null, false);
        }

        // Get TransactionStatus
        public async Task<WebApiResponse<List<TransactionStatusModel>>> GetTransactionStatusesFilterd()
        {
            // Sends no arguments, so any filtering behind GetTransactionStatusesFilterd is applied
            // by the API, not by anything passed from here.
            return await _integrationManager.Get<List<TransactionStatusModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionStatus/GetTransactionStatusesFilterd", true, true, false, null, false);
        }
        #endregion
        #region AcTrackController
        // Get Search Model
        public async Task<WebApiResponse<PagingResult<TrackModel>>> GetAcTracks(PagingRequest paging, int? TransactionTypeCode)
        {
            // A dictionary is built even for one entry because this Post overload pairs the paging
            // body with named parameters. The key keeps the capitalised spelling
            // TransactionTypeCode.
            var parameters = new Dictionary<string, object> { };
            parameters.Add("TransactionTypeCode", TransactionTypeCode);
            // A null TransactionTypeCode is stored as a null entry rather than dropped. What the
            // API does with a null value is outside this class.
            return await _integrationManager.Post<PagingRequest, PagingResult<TrackModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcTrack/GetAllSearch", paging, parameters, true, true, false, null, false);
        }
        //Get AcTrackList
        public async Task<WebApiResponse<List<TrackModel>>> GetAcTrackList()
        {
            // Reads the full track list with no input and no paging.
            return await _integrationManager.Get<List<TrackModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcTrack/GetAcTrackList", true, true, false, null, false);
        }
        //Get AcTrack By Id
        public async Task<WebApiResponse<TrackModel>> GetAcTrackById(int id)
        {
            // By-id read on AcTrack. The Put, Post and Delete calls in this group share this
            // route.
            return await _integrationManager.Get<TrackModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcTrack", id, true, true, false, null, false);
        }
        //Edit AcTrack
        public async Task<WebApiResponse<int>> EditAcTrack(TrackModel model, int id)
        {
            // Put with the model and the id. The integer answer is returned unchanged.
            return await _integrationManager.Put<TrackModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcTrack", model, id, true, true, false, null, false);
        }
        //Add AcTrack
        public async Task<WebApiResponse<int>> AddAcTrack(TrackModel model)
        {
            // Creates a track from the posted model.
            return await _integrationManager.Post<TrackModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcTrack", model, true, true, false, null, false);
        }
        //Delete AcTrack By Id
        public async Task<WebApiResponse<int>> DeleteAcTrack(int id)
        {
            // Delete by id. The integer result goes back to the caller without inspection.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcTrack", id, true, true, false, null, false);
        }
        #endregion

        #region Employee Track
        //Get Ac Emp Tracks
        public async Task<WebApiResponse<PagingResult<EmployeeTrackModel>>> GetAcEmpTracks(AcEmployeeTrackSearchModel empTrackSearch)
        {
            // The search model carries both filters and paging, and the result is one page of
            // employee tracks.
            return await _integrationManager.Post<AcEmployeeTrackSearchModel, PagingResult<EmployeeTrackModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcEmployeeTrack/GetAllSearch", empTrackSearch, true, true, false, null, false);
        }
        // Get ActEmp Track
        public async Task<WebApiResponse<EmployeeTrackModel>> GetAcEmpTrack(int employeeCode, int transactionTypeCode)
        {
            // Uses the Post overload that takes only a dictionary and no body, so both codes
            // travel as named parameters on a POST.
            var parameters = new Dictionary<string, object>();
            parameters.Add("employeeCode", employeeCode);
            parameters.Add("transactionTypeCode", transactionTypeCode);
            // Example: employeeCode 5 with transactionTypeCode 2 builds the entries employeeCode=5
            // and transactionTypeCode=2, and one EmployeeTrackModel comes back rather than a list.
            return await _integrationManager.Post<EmployeeTrackModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcEmployeeTrack/GetEmployeeTrack", parameters, true, true, false, null, false);
        }
        // Get Emp Track By EmpId
        public async Task<WebApiResponse<List<EmployeeTrackModel>>> GetAcEmpTrackByEmpId(int employeeId)
        {
            // employeeId is passed positionally to GetByEmpId, and the result is a list of
            // EmployeeTrackModel.
            return await _integrationManager.Get<List<EmployeeTrackModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcEmployeeTrack/GetByEmpId", employeeId, true, true, false, null, false);
        }
        // Check Employee Have Track
        public async Task<WebApiResponse<bool>> CheckEmployeesHaveTrack(CheckEmployeesHaveTrackSearchModel searchModel)
        {
            // Returns one bool for the whole posted search model, not a result per employee.
            return await _integrationManager.Post<CheckEmployeesHaveTrackSearchModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcEmployeeTrack/CheckEmployeesHaveTrack", searchModel, true, true, false, null, false);
        }
        /// Delete Employee Track
        public async Task<WebApiResponse<int>> DeleteEmpTrack(int id)
        {
            // Delete by id on the AcEmployeeTrack route. The integer reply is not checked here.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcEmployeeTrack", id, true, true, false, null, false);
        }


        ///Save Ac Employee Track
        public async Task<WebApiResponse<int>> AddAcEmpTracks(AcEmployeeTrackSaveModel search)
        {
            // The add posts an AcEmployeeTrackSaveModel to the controller root. The edit that
            // follows sends the same model type to the same route with Put.
            return await _integrationManager.Post<AcEmployeeTrackSaveModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcEmployeeTrack", search, true, true, false, null, false);
        }
        /// <summary>
        /// Put with no separate route id, unlike most edits in this class, so the save model alone
        /// must identify the rows to change.
        /// </summary>
        public async Task<WebApiResponse<int>> EditAcEmpTracks(AcEmployeeTrackSaveModel search)
        {
            return await _integrationManager.Put<AcEmployeeTrackSaveModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcEmployeeTrack", search, true, true, false, null, false);
        }
        #endregion
        #region AcAction
        /// Get All Action Types
        public async Task<WebApiResponse<PagingResult<ActionTypeModel>>> GetAllActionTypesSearch(PagingRequest paging)
        {
            // Paged action-type search. The paging request is the only input.
            return await _integrationManager.Post<PagingRequest, PagingResult<ActionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcActionType/GetAllSearch", paging, true, true, false, null, false);
        }
        /// Get All Action Types list
        public async Task<WebApiResponse<List<ActionTypeModel>>> GetActionTypesList()
        {
            // Full list of action types with no input and no paging.
            return await _integrationManager.Get<List<ActionTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcActionType/GetActionTypesList", true, true, false, null, false);
        }
        // Delete Action Type
        public async Task<WebApiResponse<int>> DeleteActionType(int id)
        {
            // Delete by id on AcActionType. The integer reply is returned unchanged.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcActionType", id, true, true, false, null, false);
        }
        /// Get Action Type By Id
        public async Task<WebApiResponse<ActionTypeModel>> GetActionTypeById(int id)
        {
            // By-id read. The add and edit that follow use the same route string.
            return await _integrationManager.Get<ActionTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcActionType", id, true, true, false, null, false);
        }
        /// Save Action Type
        public async Task<WebApiResponse<int>> AddActionType(ActionTypeModel model)
        {
            // Creates an action type from the posted model.
            return await _integrationManager.Post<ActionTypeModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcActionType", model, true, true, false, null, false);
        }
        /// Edit Action Type
        public async Task<WebApiResponse<int>> EditActionType(ActionTypeModel model, int id)
        {
            // Put with the model and the id. Nothing here checks one against the other.
            return await _integrationManager.Put<ActionTypeModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcActionType", model, id, true, true, false, null, false);
        }
        #endregion

        #region AuthorityDelegation
        /// Get Authority Delegation Search
        public async Task<WebApiResponse<PagingResult<AuthorityDelegationModel>>> GetAuthorityDelegationSearch(AuthorityDelegationSearchModel searchModel)
        {
            // The search model carries both filters and paging for authority delegations.
            return await _integrationManager.Post<AuthorityDelegationSearchModel, PagingResult<AuthorityDelegationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcAuthorityDelegation/GetAllSearch", searchModel, true, true, false, null, false);
        }
        /// Delete Authority Delegation
        public async Task<WebApiResponse<int>> DeleteAuthorityDelegation(int id)
        {
            // Delete by id on AcAuthorityDelegation. The integer answer is not inspected.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcAuthorityDelegation", id, true, true, false, null, false);
        }
        // Get Authority Delegation By Id
        public async Task<WebApiResponse<AuthorityDelegationModel>> GetAuthorityDelegationById(int id)
        {
            // By-id read of one delegation. The add and edit that follow share the route.
            return await _integrationManager.Get<AuthorityDelegationModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcAuthorityDelegation", id, true, true, false, null, false);
        }
        // Add Authority Delegation
        public async Task<WebApiResponse<int>> AddAuthorityDelegation(AuthorityDelegationModel model)
        {
            // Creates a delegation from the model as given.
            return await _integrationManager.Post<AuthorityDelegationModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcAuthorityDelegation", model, true, true, false, null, false);
        }
        // Edit Authority Delegation
        public async Task<WebApiResponse<int>> EditAuthorityDelegation(AuthorityDelegationModel model, int id)
        {
            // Put with the model plus the route id. The integer result is passed back.
            return await _integrationManager.Put<AuthorityDelegationModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AcAuthorityDelegation", model, id, true, true, false, null, false);
        }
        #endregion
        #region Setting
        //  Get User Transaction Content
        public async Task<WebApiResponse<List<SecurityUserTemplateModel>>> GetUserTransactionContent(int groupId, int? userId)
        {
            // Same groupId and nullable userId pair as the privilege reads, sent here to the
            // template-privilege controller.
            var parameters = new Dictionary<string, object>();
            parameters.Add("groupId", groupId);
            parameters.Add("userId", userId);
            // Returns SecurityUserTemplateModel rows for transaction content. GetUserReplayContent
            // differs only in its action name.
            return await _integrationManager.Get<List<SecurityUserTemplateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAdminTemplatePrivilege/GetUserTransactionContent", parameters, true, true, false, null, false);
        }
        //  Get User Replay Content
        public async Task<WebApiResponse<List<SecurityUserTemplateModel>>> GetUserReplayContent(int groupId, int? userId)
        {
            // Identical dictionary to GetUserTransactionContent. Only the route changes the
            // result.
            var parameters = new Dictionary<string, object>();
            parameters.Add("groupId", groupId);
            parameters.Add("userId", userId);
            return await _integrationManager.Get<List<SecurityUserTemplateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAdminTemplatePrivilege/GetUserReplayContent", parameters, true, true, false, null, false);
        }
        // Get email Template By Type And user Privilege 
        public async Task<WebApiResponse<List<TransactionTemplateModel>>> GetEmailTemplateByTypeAndUserPrivilege(int? emailTemplateTypeCode, int userCode)
        {
            // The type code is nullable and userCode is not, so a call may leave the type open but
            // must name a user. Both values go in as named entries.
            var parameters = new Dictionary<string, object>();
            parameters.Add("emailTemplateTypeCode", emailTemplateTypeCode);
            parameters.Add("userCode", userCode);
            // Example: a null emailTemplateTypeCode with userCode 4 builds the entries
            // emailTemplateTypeCode=null and userCode=4.
            return await _integrationManager.Get<List<TransactionTemplateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAdminTemplatePrivilege/GetEmailTemplateByTypeAndUserPrivilege", parameters, true, true, false, null, false);
        }
        // Get All Transaction Template By Type
        public async Task<WebApiResponse<List<TransactionTemplateModel>>> GetAllTransactionTemplateByType(int? emailTemplateTypeCode)
        {
            // The nullable type code is passed positionally, so a null is handed to the manager as
            // the value itself.
            return await _integrationManager.Get<List<TransactionTemplateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAdminTemplatePrivilege/GetAllTransactionTemplateByType", emailTemplateTypeCode, true, true, false, null, false);
        }
        // Save User Admin Template Privilege
        public async Task<WebApiResponse<int>> SaveUserAdminTemplatePrivilege(UserAdminTemplatePrivilegeSearchModel searchModel)
        {
            // Saves through the named action SaveUserAdminTemplatePrivilege, not the controller
            // root used by SaveUserAdminCommPrivilege.
            return await _integrationManager.Post<UserAdminTemplatePrivilegeSearchModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "UserAdminTemplatePrivilege/SaveUserAdminTemplatePrivilege", searchModel, true, true, false, null, false);
        }
        #endregion

        #region Transaction Template
        // Get All Search Transaction Template
        public async Task<WebApiResponse<PagingResult<TransactionTemplateModel>>> GetAllTransactionTemplateSearch(TransactionTemplateSearchModel searchModel)
        {
            // Paged template search. The search model carries both filters and paging.
            return await _integrationManager.Post<TransactionTemplateSearchModel, PagingResult<TransactionTemplateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionTemplate/GetAllSearch", searchModel, true, true, false, null, false);
        }
        // Security User Template Privilege
        public async Task<WebApiResponse<List<SecurityUserTemplateModel>>> SecurityUserTemplatePrivilegeRead(SecurityUserTemplatePrivilegeSearchModel searchModel)
        {
            // A read done as a POST because the input is a body. It returns a plain list, not a
            // page.
            return await _integrationManager.Post<SecurityUserTemplatePrivilegeSearchModel, List<SecurityUserTemplateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionTemplate/SecurityUserTemplatePrivilegeRead", searchModel, true, true, false, null, false);
        }
        // Security User List By Template Code
        public async Task<WebApiResponse<List<SecurityUserTemplateModel>>> GetSecurityUserListByTemplateCode(int transactionTemplateCode, int emailTemplateTypeCode)
        {
            // Both codes are required ints and are sent as named entries on a GET.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionTemplateCode", transactionTemplateCode);
            parameters.Add("emailTemplateTypeCode", emailTemplateTypeCode);
            return await _integrationManager.Get<List<SecurityUserTemplateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionTemplate/GetSecurityUserListByTemplateCode", parameters, true, true, false, null, false);
        }
        // Get Template Detail 
        public async Task<WebApiResponse<TransactionTemplateModel>> GetTemplateDetail(int id)
        {
            // GetTemplateDetail and GetTransactionTemplateById both take an id and return a
            // TransactionTemplateModel but call different routes. Changing one does not affect the
            // other.
            return await _integrationManager.Get<TransactionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionTemplate/GetTemplateDetail", id, true, true, false, null, false);
        }
        // Delete Transaction Template
        public async Task<WebApiResponse<int>> DeleteTransactionTemplate(int id)
        {
            // Delete by id on TransactionTemplate. The integer reply is returned unchanged.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionTemplate", id, true, true, false, null, false);
        }
        // Get Transaction Template By Id
        public async Task<WebApiResponse<TransactionTemplateModel>> GetTransactionTemplateById(int id)
        {
            // The plain by-id read on the controller root, shared by the add and edit routes.
            return await _integrationManager.Get<TransactionTemplateModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionTemplate", id, true, true, false, null, false);
        }
        // Save User Template Privilege
        public async Task<WebApiResponse<int>> SaveUserTemplatePrivilege(List<SecurityUserTemplateModel> userTransactionTemplateLst)
        {
            // Posts the whole list of user-template rows in one call, and the API returns one
            // integer for the batch.
            return await _integrationManager.Post<List<SecurityUserTemplateModel>, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionTemplate/SaveUserTemplatePrivilege", userTransactionTemplateLst, true, true, false, null, false);
        }
        // Add Transaction Template
        public async Task<WebApiResponse<int>> AddTransactionTemplate(TransactionTemplateModel model)
        {
            // Creates a template from the posted model.
            return await _integrationManager.Post<TransactionTemplateModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionTemplate", model, true, true, false, null, false);
        }
        // Edit Transaction Template
        public async Task<WebApiResponse<int>> EditTransactionTemplate(TransactionTemplateModel model, int id)
        {
            // Put with the model plus the id. The integer answer goes back unchanged.
            return await _integrationManager.Put<TransactionTemplateModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionTemplate", model, id, true, true, false, null, false);
        }
        //Get Transaction Template Type By Ids
        public async Task<WebApiResponse<List<EmailTemplateModel>>> GetTransactionTemplateTypeByIDz(List<int> idz)
        {
            // Posts a list of ids and receives email template models. An empty list is handed to
            // the manager as is.
            return await _integrationManager.Post<List<int>, List<EmailTemplateModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionTemplate/GetTransactionTemplateTypeByIDz", idz, true, true, false, null, false);
        }
        #endregion

        #region Transaction Category
        // Get All Transaction Categories Search
        public async Task<WebApiResponse<PagingResult<TransactionCategoryModel>>> GetAllTransactionCategoriesSearch(PagingRequest pagingRequest)
        {
            // Paged category search. The paging request is the sole input.
            return await _integrationManager.Post<PagingRequest, PagingResult<TransactionCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionCategory/GetAllSearch", pagingRequest, true, true, false, null, false);
        }
        // Get Transaction Category By Id
        public async Task<WebApiResponse<TransactionCategoryModel>> GetTransactionCategoryById(int id)
        {
            // By-id read on TransactionCategory. The edit, add and delete calls share the route.
            return await _integrationManager.Get<TransactionCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionCategory", id, true, true, false, null, false);
        }
        // Edit Transaction Category
        public async Task<WebApiResponse<int>> EditTransactionCategory(TransactionCategoryModel model, int id)
        {
            // Put with the model and the route id.
            return await _integrationManager.Put<TransactionCategoryModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionCategory", model, id, true, true, false, null, false);
        }
        // Add Transaction Category
        public async Task<WebApiResponse<int>> AddTransactionCategory(TransactionCategoryModel model)
        {
            // Creates a category from the model as given.
            return await _integrationManager.Post<TransactionCategoryModel, int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionCategory", model, true, true, false, null, false);
        }
        // Delete Transaction Category
        public async Task<WebApiResponse<int>> DeleteTransactionCategory(int id)
        {
            // Delete by id. The integer result is not checked here.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionCategory", id, true, true, false, null, false);
        }
        // Get All Transaction Category List
        public async Task<WebApiResponse<List<TransactionCategoryModel>>> GetTransactionCategories()
        {
            // Full category list with no input and no paging.
            return await _integrationManager.Get<List<TransactionCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionCategory/GetTransactionCategoriesList", true, true, false, null, false);
        }
        #endregion

        #region Emp Transaction
        // Get Emp Transaction search data
        public async Task<WebApiResponse<PagingResult<EmpTransactionModel>>> GetEmpTransactionAllSearch(EmpTransactionSearch search)
        {
            // Paged employee-transaction search. The search model holds filters and paging
            // together.
            return await _integrationManager.Post<EmpTransactionSearch, PagingResult<EmpTransactionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction/GetAllSearch", search, true, true, false, null, false);
        }
        /// <summary>
        /// Wraps the code in a one-entry dictionary instead of passing it positionally, so it
        /// arrives under the name transCode.
        /// </summary>
        public async Task<WebApiResponse<List<EmpTransactionHistoryModel>>> GetEmpTransactionHistories_Read(int transCode)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("transCode", transCode);
            return await _integrationManager.Get<List<EmpTransactionHistoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction/GetEmpTransactionHistories_Read", parameters, true, true, false, null, false);
        }
        // Add Emp Transaction
        public async Task<WebApiResponse<bool>> AddEmpTransaction(EmpTransactionModel model)
        {
            // Employee-transaction writes return bool, whereas the lookup-table writes earlier in
            // the class return int.
            return await _integrationManager.Post<EmpTransactionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction", model, true, true, false, null, false);
        }
        //Edit EmpTransaction
        public async Task<WebApiResponse<bool>> EditEmpTransaction(EmpTransactionModel model, int id)
        {
            // Put with the model and the id. The bool result is returned unchanged.
            return await _integrationManager.Put<EmpTransactionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction", model, id, true, true, false, null, false);
        }
        // Delete Emp Transaction
        public async Task<WebApiResponse<int>> DeleteEmpTransaction(int id)
        {
            // Delete returns int here, unlike the bool from add and edit in the same group.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction", id, true, true, false, null, false);
        }
        // Get Emp Transaction By Id
        public async Task<WebApiResponse<EmpTransactionModel>> GetEmpTransactionById(int id)
        {
            // By-id read of one employee transaction on the controller root.
            return await _integrationManager.Get<EmpTransactionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction", id, true, true, false, null, false);
        }
        // Close Transaction
        public async Task<WebApiResponse<bool>> CloseEmpTransaction(int id, string comment)
        {
            // Closing is done with a GET that carries id and comment as named entries. A null
            // comment is stored as a null entry.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            parameters.Add("comment", comment);
            // This is separate from CloseTransaction further on, which posts a save model to the
            // TransactionFeature controller.
            return await _integrationManager.Get<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction/CloseTransaction", parameters, true, true, false, null, false);
        }
        // Update Transaction History Receiving
        public async Task<WebApiResponse<bool>> UpdateTransactionHistoryReceiving(int id)
        {
            // A POST with only a dictionary: the id travels as a named parameter and no body is
            // sent.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction/UpdateTransactionHistoryReceiving", parameters, true, true, false, null, false);
        }
        // Get Transaction Detail
        public async Task<WebApiResponse<EmpTransactionModel>> GetEmpTransactionDetails(int id, bool isReferral = false)
        {
            // isReferral defaults to false, so a caller that omits it still sends the key, with
            // the value false, rather than leaving it out.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            parameters.Add("isReferral", isReferral);
            // Example: GetEmpTransactionDetails(9) builds the entries id=9 and isReferral=false,
            // and calls EmpTransaction/GetTransactionDetail.
            return await _integrationManager.Get<EmpTransactionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction/GetTransactionDetail", parameters, true, true, false, null, false);
        }
        // Get Transaction Minimum Detail
        public async Task<WebApiResponse<EmpTransactionModel>> GetTransactionMinDetail(int id)
        {
            // Same single id entry as GetEmpTransactionDetails, sent to the
            // GetTransactionMinDetail action with no isReferral key.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            return await _integrationManager.Get<EmpTransactionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction/GetTransactionMinDetail", parameters, true, true, false, null, false);
        }
        // Emp Accept Transaction
        public async Task<WebApiResponse<bool>> EmpAcceptTransaction(AcceptTransactionModel model)
        {
            // Posts an AcceptTransactionModel to AcceptTransaction. UpdateEmpTransaction posts the
            // same model type to UpdateTransaction.
            return await _integrationManager.Post<AcceptTransactionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction/AcceptTransaction", model, true, true, false, null, false);
        }

        // Prepare Update Transaction
        public async Task<WebApiResponse<UpdateTransactionCustomDataModel>> PrepareUpdateTransaction(int id)
        {
            // Returns an UpdateTransactionCustomDataModel for one id, passed as a named entry on a
            // GET.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            return await _integrationManager.Get<UpdateTransactionCustomDataModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction/PrepareUpdateTransaction", parameters, true, true, false, null, false);
        }
        /// Update Emp Accept Transaction
        public async Task<WebApiResponse<bool>> UpdateEmpTransaction(AcceptTransactionModel model)
        {
            // Posts the accept model to EmpTransaction/UpdateTransaction and returns a bool.
            return await _integrationManager.Post<AcceptTransactionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction/UpdateTransaction", model, true, true, false, null, false);
        }
        // Emp Trans Request Update 
        public async Task<WebApiResponse<bool>> EmpTransRequestUpdate(UpdateRequestTransactionModel model)
        {
            return await _integrationManager.Post<UpdateRequestTransactionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransaction/UpdateTransaction", model, true, true, false, null, false);
        }
        #endregion

        #region Emp Transaction Decision Feature (Fast Actions)
        // Get Decision By Id
        public async Task<WebApiResponse<DecisionModel>> GetDecisionById(int id)
        {
            // Decisions use the Decision controller, which is separate from the AcDecisionType
            // routes that manage decision types.
            return await _integrationManager.Get<DecisionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Decision", id, true, true, false, null, false);
        }
        // Add Decision
        public async Task<WebApiResponse<bool>> AddDecision(DecisionModel model)
        {
            // Add returns bool here, whereas AddDecisionType returns int.
            return await _integrationManager.Post<DecisionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Decision", model, true, true, false, null, false);
        }
        // Edit Decision
        public async Task<WebApiResponse<bool>> EditDecision(DecisionModel model, int id)
        {
            return await _integrationManager.Put<DecisionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Decision", model, true, true, false, null, false);
        }
        // Delete Decision
        public async Task<WebApiResponse<int>> DeleteDecision(int id)
        {
            // Delete by id returns int, unlike the bool from AddDecision.
            return await _integrationManager.Delete<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Decision", id, true, true, false, null, false);
        }
        // Get All Search Decision
        public async Task<WebApiResponse<PagingResult<DecisionModel>>> GetAllDecisionSearch(DecisionSearch search)
        {
            // Paged decision search built from a DecisionSearch body.
            return await _integrationManager.Post<DecisionSearch, PagingResult<DecisionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Decision/GetAllSearch", search, true, true, false, null, false);
        }
        // Get Decision Locations
        public async Task<WebApiResponse<List<DecisionLocationModel>>> GetDecisionLocations(DecisionCustomSearch search)
        {
            // GetDecisionLocations and GetDecisionAuthorities post the same DecisionCustomSearch.
            // They differ only in route and result type.
            return await _integrationManager.Post<DecisionCustomSearch, List<DecisionLocationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Decision/GetDecisionLocations", search, true, true, false, null, false);
        }
        //Get Decision Authorities
        public async Task<WebApiResponse<List<DecisionAuthorityModel>>> GetDecisionAuthorities(DecisionCustomSearch search)
        {
            // Returns authority rows for the same search model used for locations.
            return await _integrationManager.Post<DecisionCustomSearch, List<DecisionAuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Decision/GetDecisionAuthorities", search, true, true, false, null, false);
        }
        // Get Next Decision Serial
        public async Task<WebApiResponse<string>> GetNextDecisionSerial(int decisionTypeCode, byte decisionYear, int locationCode)
        {
            // decisionYear is a byte, so only values from 0 to 255 fit. A larger number has to be
            // reduced by the caller before this method can be called.
            var parameters = new Dictionary<string, object>();
            parameters.Add("decisionTypeCode", decisionTypeCode);
            parameters.Add("decisionYear", decisionYear);
            parameters.Add("locationCode", locationCode);
            // The result is a string, not a number, and it comes back inside the response as the
            // API formats it.
            return await _integrationManager.Get<string>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Decision/GetNext Serial", parameters, true, true, false, null, false);
        }
        /// <summary>
        /// Writes the helper with its full namespace. Otherwise it is shaped like the other by-id
        /// reads, passing the decision code positionally.
        /// </summary>
        public async Task<WebApiResponse<DecisionModel>> GetDecisionDetailAndMarkAsRead(int decisionCode)
        {
            return await _integrationManager.Get<DecisionModel>(ERPWeb.Helper.CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "Decision/GetDecisionDetailAndMarkAsRead", decisionCode, true, true, false, null, false);
        }
        #endregion


        #region Emp Transaction Archive
        // Get Emp Archived Transaction search data
        public async Task<WebApiResponse<PagingResult<EmpTransactionModel>>> GetEmpTransactionArchiveSearch(EmpTransactionSearch search)
        {
            // Uses the same EmpTransactionSearch as GetEmpTransactionAllSearch but sends it to the
            // archive controller.
            return await _integrationManager.Post<EmpTransactionSearch, PagingResult<EmpTransactionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransactionArchive/GetEmpArchievedTransactions", search, true, true, false, null, false);
        }
        #endregion

        #region Transaction Archive
        // Get Archived Transactions
        public async Task<WebApiResponse<PagingResult<TransactionModel>>> GetArchivedTransactionsSearch(TransactionSearch search)
        {
            // GetArchivedTransactionsSearch, GetTransactionEnquirySearch and
            // GetTransEnquiryByAuthority all post a TransactionSearch. The route alone selects
            // what comes back.
            return await _integrationManager.Post<TransactionSearch, PagingResult<TransactionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionArchive/GetArchivedTransactions", search, true, true, false, null, false);
        }
        // Get Transaction Enquiry
        public async Task<WebApiResponse<PagingResult<TransactionEnquiryModel>>> GetTransactionEnquirySearch(TransactionSearch search)
        {
            // Returns a page of TransactionEnquiryModel from the enquiry-reply controller.
            return await _integrationManager.Post<TransactionSearch, PagingResult<TransactionEnquiryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionEnquiryReply/GetAllTransactionEnquirySearch", search, true, true, false, null, false);
        }
        // Get Enquiry By Authority
        public async Task<WebApiResponse<PagingResult<TransactionEnquiryModel>>> GetTransEnquiryByAuthority(TransactionSearch search)
        {
            // Same body and result type as GetTransactionEnquirySearch, with a different action.
            return await _integrationManager.Post<TransactionSearch, PagingResult<TransactionEnquiryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionEnquiryReply/GetTransEnquiryByAuthority", search, true, true, false, null, false);
        }

        // Get Prepare To Save
        public async Task<WebApiResponse<TransEnquiryReplyPrepareSaveModel>> GetPrepareTransEnquiryReplyForSave(int? transactionEnquiryId)
        {
            // The enquiry id is nullable and is stored as a null entry when absent.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionEnquiryId", transactionEnquiryId);
            return await _integrationManager.Get<TransEnquiryReplyPrepareSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionEnquiryReply/GetPrepareTransEnquiryReplyForSave", parameters, true, true, false, null, false);
        }
        // Save Transaction Reply
        public async Task<WebApiResponse<bool>> SaveTransactionEnquiryReply(TransactionEnquiryReplyModel model)
        {
            // Posts the reply model to the controller root and returns a bool.
            return await _integrationManager.Post<TransactionEnquiryReplyModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionEnquiryReply", model, true, true, false, null, false);
        }
        // Get Transaction Reply Details
        public async Task<WebApiResponse<List<Reply>>> TransactionReplyDetails(int? transactionEnquiryId)
        {
            // Same nullable transactionEnquiryId entry as the prepare call. The result is a list
            // of Reply items.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionEnquiryId", transactionEnquiryId);
            return await _integrationManager.Get<List<Reply>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionEnquiryReply/TransactionReplyDetails", parameters, true, true, false, null, false);
        }
        //  Get Transaction Serial By Notification Code
        public async Task<WebApiResponse<int?>> GetTransactionSerialByNotificationCode(int notificationCode)
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("notificationCode", notificationCode);
            // The result type is int?, so the response can carry no serial at all for a
            // notification code.
            return await _integrationManager.Get<int?>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionEnquiryReply/GetTransactionSerial", parameters, true, true, false, null, false);
        }
        #endregion

        #region Transaction Notes
        // Get All By Transaction Code
        public async Task<WebApiResponse<List<TransactionNotesModel>>> GetAllByTransactionCode(int transactionCode)
        {
            // The transaction code is sent as a named entry, and every note for it comes back in
            // one list.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            return await _integrationManager.Get<List<TransactionNotesModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionNotes/GetAllByTransactionCode", parameters, true, true, false, null, false);
        }
        // Get Transaction Note By Id
        public async Task<WebApiResponse<TransactionNotesModel>> GetTransactionNotesById(int id)
        {
            // By-id read of one note on the controller root.
            return await _integrationManager.Get<TransactionNotesModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionNotes", id, true, true, false, null, false);
        }
        // Edit Transaction Note
        public async Task<WebApiResponse<bool>> EditTransactionNotes(TransactionNotesModel model, int id)
        {
            // Put with the model and the id. The bool result is returned unchanged.
            return await _integrationManager.Put<TransactionNotesModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionNotes", model, id, true, true, false, null, false);
        }
        // Add Transaction Note
        public async Task<WebApiResponse<bool>> AddTransactionNotes(TransactionNotesModel model)
        {
            // Creates a note from the model and returns a bool.
            return await _integrationManager.Post<TransactionNotesModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionNotes", model, true, true, false, null, false);
        }
        #endregion

        #region Outgoing Transaction
        // Get Outgoing Transaction
        public async Task<WebApiResponse<PagingResult<TransactionModel>>> GetOutgoingTransactionSearch(TransactionSearch search)
        {
            // Paged outgoing search built from a TransactionSearch body.
            return await _integrationManager.Post<TransactionSearch, PagingResult<TransactionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "OutgoingTransaction/GetAllSearch", search, true, true, false, null, false);
        }
        // Get Outgoing Transaction Prepare For Save
        public async Task<WebApiResponse<OutgoingTransactionPrepareSaveModel>> GetOutgoingTransactionPrepareForSave(int? id, byte locationCode)
        {
            // id is nullable while locationCode is a required byte. A null id is stored as a null
            // entry.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            parameters.Add("locationCode", locationCode);
            return await _integrationManager.Get<OutgoingTransactionPrepareSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "OutgoingTransaction/GetPrepareToSave", parameters, true, true, false, null, false);
        }
        /// Add Outgoing Transaction 
        public async Task<WebApiResponse<bool>> AddOutgoingTransaction(TransactionModel model)
        {
            // Posts the model to the OutgoingTransaction root and returns a bool.
            return await _integrationManager.Post<TransactionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "OutgoingTransaction", model, true, true, false, null, false);
        }
        /// Edit Outgoing Transaction
        public async Task<WebApiResponse<bool>> EditOutgoingTransaction(TransactionModel model, int id)
        {
            return await _integrationManager.Put<TransactionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "OutgoingTransaction", model, true, true, false, null, false);
        }
        /// Delete Outgoing Transaction
        public async Task<WebApiResponse<bool>> DeleteOutgoingTransaction(int id, int ACMode)
        {
            // Delete takes a dictionary instead of a bare id, so the mode value goes alongside the
            // id. The key is spelled ACMode exactly.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            parameters.Add("ACMode", ACMode);
            // Example: DeleteOutgoingTransaction(12, 1) builds the entries id=12 and ACMode=1 on a
            // Delete call.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "OutgoingTransaction", parameters, true, true, false, null, false);
        }
        /// Get Authority Users
        public async Task<WebApiResponse<List<SecurityUserModel>>> GetAuthorityUsers(int authorityCode)
        {
            // One required authority code as a named entry. The result is the list of users for
            // it.
            var parameters = new Dictionary<string, object>();
            parameters.Add("authorityCode", authorityCode);
            return await _integrationManager.Get<List<SecurityUserModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "OutgoingTransaction/GetAuthorityUsers", parameters, true, true, false, null, false);
        }
        /// Get Outgoing Transaction Prepare For Save AC
        public async Task<WebApiResponse<OutgoingTransactionPrepareSaveModel>> GetOutgoingTransactionPrepareForSaveAC(int? id, byte locationCode, bool isExternal, int authorityCode)
        {
            // Four entries, including the bool isExternal, are sent on a GET. A bool is boxed the
            // same way as the numbers.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            parameters.Add("locationCode", locationCode);
            parameters.Add("isExternal", isExternal);
            parameters.Add("authorityCode", authorityCode);
            // Calls GetPrepareToSaveAC, not the GetPrepareToSave action used by
            // GetOutgoingTransactionPrepareForSave.
            return await _integrationManager.Get<OutgoingTransactionPrepareSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "OutgoingTransaction/GetPrepareToSaveAC", parameters, true, true, false, null, false);
        }
        /// Add Outgoing Transaction 
        public async Task<WebApiResponse<bool>> AddACOutgoingTransaction(TransactionModel model)
        {
            // The AC variants post to named actions under OutgoingTransaction rather than the root
            // route used by AddOutgoingTransaction.
            return await _integrationManager.Post<TransactionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "OutgoingTransaction/AddACOutgoingTransaction", model, true, true, false, null, false);
        }
        /// Edit Outgoing Transaction
        public async Task<WebApiResponse<bool>> EditACOutgoingTransaction(TransactionModel model, int id)
        {
            return await _integrationManager.Put<TransactionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "OutgoingTransaction/EditACOutgoingTransaction", model, true, true, false, null, false);
        }
        #endregion

        #region transaction flow(replies)
        // Get transaction flow prepare index
        public async Task<WebApiResponse<TransactionFlowPrepareIndexModel>> TransactionFlowPrepareIndex(TransactionFlowSearch search)
        {
            // The flow reads post the same TransactionFlowSearch, and only the route and result
            // type differ.
            return await _integrationManager.Post<TransactionFlowSearch, TransactionFlowPrepareIndexModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/PrepareOpenIndex", search, true, true, false, null, false);
        }
        // Get Incoming Transaction Related
        public async Task<WebApiResponse<List<TransactionModel>>> GetIncomingTransactionRelated(TransactionFlowSearch search)
        {
            // Returns related incoming transactions as a plain list, not a page.
            return await _integrationManager.Post<TransactionFlowSearch, List<TransactionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/GetIncomingTransactionRelated", search, true, true, false, null, false);
        }
        //Get Paging Transaction Replies
        public async Task<WebApiResponse<PagingResult<TransactionReplyModel>>> GetPagingTransactionReplies(TransactionFlowSearch search)
        {
            // Returns one page of replies. The paging values have to be inside the search model
            // because no other input is sent.
            return await _integrationManager.Post<TransactionFlowSearch, PagingResult<TransactionReplyModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/GetPagingTransactionReplies", search, true, true, false, null, false);
        }
        /// Get Flow Content Replies
        public async Task<WebApiResponse<TransactionModel>> GetFlowContentReplies(TransactionFlowSearch search)
        {
            // Returns a single TransactionModel holding the content replies for the search.
            return await _integrationManager.Post<TransactionFlowSearch, TransactionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/GetContentReplies", search, true, true, false, null, false);
        }
        // Get Transaction Histories
        public async Task<WebApiResponse<List<TransactionHistoryModel>>> GetTransactionHistories(int transactionCode)
        {
            // One transaction code as a named entry. The full history list comes back unpaged.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            return await _integrationManager.Get<List<TransactionHistoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/GetTransactionHistories", parameters, true, true, false, null, false);
        }
        // Get Emp Transaction Comments
        public async Task<WebApiResponse<List<EmpTransactionHistoryModel>>> GetEmpTransactionComments(int empTransactionCode)
        {
            // One of two GetEmpTransactionComments overloads. A call with a single int binds here
            // and uses the TransactionFlow route; the other overload takes an id and a nullable
            // isVisible and uses EmpTransactionFeature.
            var parameters = new Dictionary<string, object>();
            parameters.Add("empTransactionCode", empTransactionCode);
            return await _integrationManager.Get<List<EmpTransactionHistoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/GetEmpTransactionComments", parameters, true, true, false, null, false);
        }
        // Get Transaction Authorities
        public async Task<WebApiResponse<List<TransactionAuthorityModel>>> GetTransactionAuthorities(int transactionCode)
        {
            // Returns the authorities attached to one transaction as a list.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            return await _integrationManager.Get<List<TransactionAuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/GetTransactionAuthorities", parameters, true, true, false, null, false);
        }
        // Get Transaction Authority Image
        public async Task<WebApiResponse<List<TransactionAuthorityImageModel>>> GetTransactionAuthorityImageForTransactionFlow(int transactionCode)
        {
            // Same transactionCode entry as GetTransactionAuthorities, but it returns image rows
            // instead.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            return await _integrationManager.Get<List<TransactionAuthorityImageModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/GetTransactionAuthorityImageForTransactionFlow", parameters, true, true, false, null, false);
        }
        /// Get Transaction Flow Prepare For Save
        public async Task<WebApiResponse<TransactionFlowPrepareSaveModel>> GetTransactionFlowPrepareForSave(int transactionCode, int? id, byte locationCode)
        {
            // transactionCode and locationCode are required and id is nullable. All three go in as
            // named entries on a GET.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            parameters.Add("id", id);
            parameters.Add("locationCode", locationCode);
            return await _integrationManager.Get<TransactionFlowPrepareSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/GetPrepareToSave", parameters, true, true, false, null, false);
        }
        // Transaction Flow Check can add reply
        public async Task<WebApiResponse<bool>> TransactionFlowCheckCanAddReply(TransactionFlowSearch search)
        {
            // Returns the API's bool answer for the posted search model.
            return await _integrationManager.Post<TransactionFlowSearch, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/CheckCanAddReply", search, true, true, false, null, false);
        }
        /// Add Transaction Flow 
        public async Task<WebApiResponse<bool>> AddTransactionFlow(TransactionReplyModel model)
        {
            // Posts a reply model to the TransactionFlow root and returns a bool.
            return await _integrationManager.Post<TransactionReplyModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow", model, true, true, false, null, false);
        }
        /// Edit Transaction Flow
        public async Task<WebApiResponse<bool>> EditTransactionFlow(TransactionReplyModel model, int id)
        {
            return await _integrationManager.Put<TransactionReplyModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow", model, true, true, false, null, false);
        }
        /// Delete Transaction Flow
        public async Task<WebApiResponse<bool>> DeleteTransactionFlow(int id)
        {
            // Delete by id returns bool here, not int.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow", id, true, true, false, null, false);
        }
        #endregion

        #region Referral Reply
        /// Get Transaction Flow Prepare Referral Reply
        public async Task<WebApiResponse<TransFlowPrepareReferralReplyModel>> GetTransactionFlowPrepareReferralReply(int transactionReplyCode, byte locationCode, bool isMainLocation)
        {
            // Three entries, the last a bool. Example: reply 8 at location 2 with isMainLocation
            // true builds transactionReplyCode=8, locationCode=2 and isMainLocation=true.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionReplyCode", transactionReplyCode);
            parameters.Add("locationCode", locationCode);
            parameters.Add("isMainLocation", isMainLocation);
            return await _integrationManager.Get<TransFlowPrepareReferralReplyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/GetPrepareReferralReply", parameters, true, true, false, null, false);
        }
        // Save Referral Reply
        public async Task<WebApiResponse<bool>> SaveReferralReply(TransactionReplyModel model)
        {
            // Posts the reply model to SaveReferralReply rather than the TransactionFlow root.
            return await _integrationManager.Post<TransactionReplyModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/SaveReferralReply", model, true, true, false, null, false);
        }
        #endregion

        #region transaction flow AC
        /// Get Transaction Flow Prepare For Save AC
        public async Task<WebApiResponse<TransactionFlowPrepareSaveModel>> GetTransactionFlowPrepareSaveAC(int transactionCode, int? id, byte locationCode, int userAuthorityCode)
        {
            // Extends the GetTransactionFlowPrepareForSave entries with userAuthorityCode and
            // calls GetPrepareToSaveAC.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            parameters.Add("id", id);
            parameters.Add("locationCode", locationCode);
            parameters.Add("userAuthorityCode", userAuthorityCode);
            return await _integrationManager.Get<TransactionFlowPrepareSaveModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/GetPrepareToSaveAC", parameters, true, true, false, null, false);
        }
        // Add AC
        public async Task<WebApiResponse<bool>> TransactionFlowAddAC(TransactionReplyModel model)
        {
            // Posts to the AddAC action instead of the root, and returns a bool.
            return await _integrationManager.Post<TransactionReplyModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/AddAC", model, true, true, false, null, false);
        }
        // Edit AC
        public async Task<WebApiResponse<bool>> TransactionFlowEditAC(TransactionReplyModel model)
        {
            // Put has no id parameter here, so the reply model alone identifies the record.
            return await _integrationManager.Put<TransactionReplyModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/EditAC", model, true, true, false, null, false);
        }
        #endregion

        #region Incoming Transaction
        /// Get Transaction Details
        public async Task<WebApiResponse<TransactionModel>> GetTransactionDetails(int transactionCode)
        {
            // Sits among the incoming-transaction methods but calls the TransactionFlow
            // controller.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            return await _integrationManager.Get<TransactionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFlow/GetTransactionDetails", parameters, true, true, false, null, false);
        }
        /// Get Incoming Transaction Search
        public async Task<WebApiResponse<PagingResult<TransactionModel>>> GetIncomingTransactionSearch(TransactionSearch search)
        {
            // Paged incoming search on the IncomingTransaction controller.
            return await _integrationManager.Post<TransactionSearch, PagingResult<TransactionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "IncomingTransaction/GetAllSearch", search, true, true, false, null, false);
        }

        /// Get Incoming Transaction List
        public async Task<WebApiResponse<List<TransactionModel>>> GetIncomingTransactionList(TransactionSearch search)
        {
            // Same search model as the paged search, but the result is a plain List rather than a
            // PagingResult.
            return await _integrationManager.Post<TransactionSearch, List<TransactionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "IncomingTransaction/GetIncomingTransactionList", search, true, true, false, null, false);
        }
        /// Get Prepare Incoming Transaction Referral
        public async Task<WebApiResponse<IncomingTransactionReferralPrepareModel>> GetPrepareIncomingTransactionReferral(int transactionCode, bool isExternal)
        {
            // Sends the code and the bool isExternal as named entries to
            // GetPrepareReferralTransaction.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            parameters.Add("isExternal", isExternal);
            return await _integrationManager.Get<IncomingTransactionReferralPrepareModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "IncomingTransaction/GetPrepareReferralTransaction", parameters, true, true, false, null, false);
        }
        /// Save Incoming Transaction Referral
        public async Task<WebApiResponse<bool>> SaveIncomingTransactionReferral(TransactionModel model)
        {
            // Posts a full TransactionModel to SaveReferralTransaction and returns a bool.
            return await _integrationManager.Post<TransactionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "IncomingTransaction/SaveReferralTransaction", model, true, true, false, null, false);
        }

        /// Get Incoming Transaction
        public async Task<WebApiResponse<TransactionModel>> GetIncomingTransactionById(int transactionCode)
        {
            // Calls GetTransactionById with the code as a named entry, not positionally as the
            // plain by-id reads do.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            return await _integrationManager.Get<TransactionModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "IncomingTransaction/GetTransactionById", parameters, true, true, false, null, false);
        }

        // Change Transaction Priority
        public async Task<WebApiResponse<bool>> EditTransactionChangePriority(int transactionCode, int priorityDegreeCode, int CurrentUserAuthorityCode)
        {
            // A POST with only a dictionary. The key CurrentUserAuthorityCode keeps its capital C,
            // matching the C# parameter.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            parameters.Add("priorityDegreeCode", priorityDegreeCode);
            parameters.Add("CurrentUserAuthorityCode", CurrentUserAuthorityCode);
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "IncomingTransaction/EditTransactionChangePriority", parameters, true, true, false, null, false);
        }
        // Save Transaction Related
        public async Task<WebApiResponse<bool>> SaveTransactionRelated(List<TransactionRelatedModel> transactionRelated)
        {
            // Posts the whole list of related rows in one call. An empty list is handed to the
            // manager unchanged.
            return await _integrationManager.Post<List<TransactionRelatedModel>, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "IncomingTransaction/SaveTransactionRelated", transactionRelated, true, true, false, null, false);
        }
        // Prepare Send Transaction Enquiry
        public async Task<WebApiResponse<IncomingPrepareSendTransEnquiryModel>> GetPrepareSendTransEnquiry(int transactionCode)
        {
            // One transaction code as a named entry. The result is an
            // IncomingPrepareSendTransEnquiryModel.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            return await _integrationManager.Get<IncomingPrepareSendTransEnquiryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "IncomingTransaction/GetPrepareSendTransEnquiry", parameters, true, true, false, null, false);
        }
        // Save Incoming Send Transaction Enquiry
        public async Task<WebApiResponse<bool>> SaveIncomingTransEnquiry(TransactionEnquiryModel model)
        {
            // Posts the enquiry model to SaveTransEnquiry and returns a bool.
            return await _integrationManager.Post<TransactionEnquiryModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "IncomingTransaction/SaveTransEnquiry", model, true, true, false, null, false);
        }
        // Get Transaction Enquiry
        public async Task<WebApiResponse<PagingResult<TransactionEnquiryModel>>> GetIncomingTransactionEnquiry(int transactionCode, PagingRequest pagingRequest)
        {
            // Pairs the paging-request body with a transactionCode entry, the same
            // body-plus-dictionary Post used by GetAuthoritiesSearch.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            return await _integrationManager.Post<PagingRequest, PagingResult<TransactionEnquiryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "IncomingTransaction/GetTransactionEnquiry", pagingRequest, parameters, true, true, false, null, false);
        }
        // Edit Transaction Enquiry
        public async Task<WebApiResponse<TransactionEnquiryModel>> EditTransactionEnquiry(int transactionEnquiryId, bool isEdit)
        {
            // Issues a GET, not a Put, and returns a TransactionEnquiryModel. isEdit travels as a
            // named bool.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionEnquiryId", transactionEnquiryId);
            parameters.Add("isEdit", isEdit);
            return await _integrationManager.Get<TransactionEnquiryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "IncomingTransaction/EditTransactionEnquiry", parameters, true, true, false, null, false);
        }
        #endregion

        #region Incoming Statistics
        // Get Incoming Statistics
        public async Task<WebApiResponse<IncomingTransPrepareStatisticsModel>> GetIncomingStatistics(TransactionSearch search)
        {
            // Posts a TransactionSearch and receives one statistics model rather than a list.
            return await _integrationManager.Post<TransactionSearch, IncomingTransPrepareStatisticsModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "IncomingTransaction/GetStatistics", search, true, true, false, null, false);
        }
        #endregion

        #region Send To AC / Send To Authorities
        // Get Trans Authorities
        public async Task<WebApiResponse<List<TransactionAuthorityModel>>> GetFeatureTransAuthorities(TransFeatureAuthoritySearchModel searchDto)
        {
            // Posts the search DTO and returns the matching authorities as a list.
            return await _integrationManager.Post<TransFeatureAuthoritySearchModel, List<TransactionAuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/GetTransactionAuthorities", searchDto, true, true, false, null, false);
        }
        //  Get Authorities For Send Transaction Image
        public async Task<WebApiResponse<List<TransactionAuthorityImageModel>>> GetAuthoritiesForSendTransactionImage(TransFeatureTransImageSearchModel searchDto)
        {
            // Returns the authorities eligible for image sending for the posted search DTO.
            return await _integrationManager.Post<TransFeatureTransImageSearchModel, List<TransactionAuthorityImageModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/GetAuthoritiesForSendTransactionImage", searchDto, true, true, false, null, false);
        }
        // Send Transaction Image To Authorities
        public async Task<WebApiResponse<bool>> SendTransactionImageToAuthorities(List<TransactionAuthorityImageModel> transactionAuthorities, byte currentLocationCode)
        {
            // The list of authority rows goes as the body, and the location code goes as a
            // separate named entry.
            var parameters = new Dictionary<string, object>();
            parameters.Add("currentLocationCode", currentLocationCode);
            return await _integrationManager.Post<List<TransactionAuthorityImageModel>, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/SendTransactionImageToAuthorities", transactionAuthorities, parameters, true, true, false, null, false);
        }
        // Send To Authorities Save
        public async Task<WebApiResponse<bool>> SendToAuthoritiesSave(TransFeatureSendToAuthoritiesSaveModel model)
        {
            // Posts the save model and returns a bool.
            return await _integrationManager.Post<TransFeatureSendToAuthoritiesSaveModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/SendToAuthoritiesSave", model, true, true, false, null, false);
        }
        // Close Transaction
        public async Task<WebApiResponse<bool>> CloseTransaction(TransFeatureCloseTransactionSaveModel model)
        {
            // Posts a TransFeatureCloseTransactionSaveModel to
            // TransactionFeature/CloseTransaction. CloseEmpTransaction uses a GET on a different
            // controller.
            return await _integrationManager.Post<TransFeatureCloseTransactionSaveModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/CloseTransaction", model, true, true, false, null, false);
        }
        // Clear Transactions
        public async Task<WebApiResponse<bool>> ClearTransactions(int id)
        {
            // A POST with only a dictionary holding the id. No body is sent.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/ClearTransactions", parameters, true, true, false, null, false);
        }
        // Get Prepare Send Email
        public async Task<WebApiResponse<TransFeaturePrepareSendEmailModel>> GetFeaturePrepareSendEmail(TransFeatureSendEmailSearch searchDto)
        {
            // Posts the search DTO and receives a prepared send-email model.
            return await _integrationManager.Post<TransFeatureSendEmailSearch, TransFeaturePrepareSendEmailModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/GetPrepareSendEmail", searchDto, true, true, false, null, false);
        }
        // Save Send Email
        public async Task<WebApiResponse<bool>> SaveFeatureSendEmail(TransFeatureSendEmailSaveModel dto)
        {
            // Posts the send-email save DTO and returns a bool.
            return await _integrationManager.Post<TransFeatureSendEmailSaveModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/SaveSendEmail", dto, true, true, false, null, false);
        }
        // Get User Export Authorities
        public async Task<WebApiResponse<List<TransactionAuthorityModel>>> GetUserExportAuthorities(int locationCode, int? transAuthorityCode, int? transactionCode, bool isDelegate)
        {
            // transAuthorityCode and transactionCode are nullable. With both null, the dictionary
            // still holds four keys, two of them null.
            var parameters = new Dictionary<string, object>();
            parameters.Add("locationCode", locationCode);
            parameters.Add("transAuthorityCode", transAuthorityCode);
            parameters.Add("transactionCode", transactionCode);
            parameters.Add("isDelegate", isDelegate);
            return await _integrationManager.Get<List<TransactionAuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/GetUserExportAuthorities", parameters, true, true, false, null, false);
        }
        // Get Prepare Referral To Main Company
        public async Task<WebApiResponse<FeaturePrepareReferralMainCompanyModel>> GetPrepareReferralToMainCompany(int id, byte mainLocationCode, byte locationCode)
        {
            // Both location values are bytes. Example: id 3, main location 1, location 2 builds
            // id=3, mainLocationCode=1 and locationCode=2.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            parameters.Add("mainLocationCode", mainLocationCode);
            parameters.Add("locationCode", locationCode);
            return await _integrationManager.Get<FeaturePrepareReferralMainCompanyModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/GetPrepareReferralToMainCompany", parameters, true, true, false, null, false);
        }
        // Save Referral To Main Company
        public async Task<WebApiResponse<bool>> SaveReferralToMainCompany(FeatureReferralMainCompanySaveModel dto)
        {
            // Posts the referral save DTO and returns a bool.
            return await _integrationManager.Post<FeatureReferralMainCompanySaveModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/SaveReferralToMainCompany", dto, true, true, false, null, false);
        }
        // Get Pending Authorities
        public async Task<WebApiResponse<List<AuthorityModel>>> GetPendingAuthorities(int transactionCode)
        {
            // One transaction code as a named entry. The result is a list of AuthorityModel.
            var parameters = new Dictionary<string, object>();
            parameters.Add("transactionCode", transactionCode);
            return await _integrationManager.Get<List<AuthorityModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/GetPendingAuthorities", parameters, true, true, false, null, false);
        }
        // Revoke Transaction Referral
        public async Task<WebApiResponse<bool>> RevokeTransactionReferral(int id, int transSource, int aCAuthorityCode, int userAuthorityCode)
        {
            // Four required ints go in as named entries on a POST with no body. The key
            // aCAuthorityCode keeps its lowercase first letter.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            parameters.Add("transSource", transSource);
            parameters.Add("aCAuthorityCode", aCAuthorityCode);
            parameters.Add("userAuthorityCode", userAuthorityCode);
            return await _integrationManager.Post<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/RevokeTransactionReferral", parameters, true, true, false, null, false);
        }
        // Get Pending Transaction Location
        public async Task<WebApiResponse<List<PendingTransactionLocationModel>>> GetPendingTransactionLocation(TransactionSearch search)
        {
            // Posts a TransactionSearch and returns pending locations as a plain list.
            return await _integrationManager.Post<TransactionSearch, List<PendingTransactionLocationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionFeature/GetPendingTransactionLocation", search, true, true, false, null, false);
        }
        #endregion

        #region admin comm dashboard
        // Get Admin Comm Dashboard index
        public async Task<WebApiResponse<AdminCommDashboardPrepareIndexModel>> GetAdminCommDashboardPrepareIndex(TransactionSearch search)
        {
            // One posted search returns the whole dashboard preparation model.
            return await _integrationManager.Post<TransactionSearch, AdminCommDashboardPrepareIndexModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommDashboard/GetPrepareIndex", search, true, true, false, null, false);
        }
        // Get Transactions Statistics
        public async Task<WebApiResponse<List<TransactionStatistic>>> GetTransactionsStatistics(int? authorityCode, int acMode, byte locationCode)
        {
            // authorityCode is nullable, so a dashboard call without an authority sends it as a
            // null entry.
            var parameters = new Dictionary<string, object>();
            parameters.Add("authorityCode", authorityCode);
            parameters.Add("acMode", acMode);
            parameters.Add("locationCode", locationCode);
            return await _integrationManager.Get<List<TransactionStatistic>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommDashboard/GetTransactionsStatistics", parameters, true, true, false, null, false);
        }
        //Get Dashboard Transactions Pending
        public async Task<WebApiResponse<List<TransactionStatistic>>> GetDashboardTransactionsPending(int? authorityCode, int acAuthorityCode, int ceoAuthorityCode, int acMode, byte locationCode)
        {
            // Five entries. The nullable authorityCode can be null while the AC and CEO authority
            // codes are required.
            var parameters = new Dictionary<string, object>();
            parameters.Add("authorityCode", authorityCode);
            parameters.Add("acAuthorityCode", acAuthorityCode);
            parameters.Add("ceoAuthorityCode", ceoAuthorityCode);
            parameters.Add("acMode", acMode);
            parameters.Add("locationCode", locationCode);
            // The method is named ...DashboardTransactionsPending, but the action is
            // GetTransactionsPending.
            return await _integrationManager.Get<List<TransactionStatistic>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommDashboard/GetTransactionsPending", parameters, true, true, false, null, false);
        }
        //  Get Transaction Authorities Statistics
        public async Task<WebApiResponse<List<TransactionStatistic>>> GetTransactionAuthoritiesStatistics(TransactionAuthoritiesStatisticsSearch search)
        {
            // Posts the statistics search and returns a list of TransactionStatistic.
            return await _integrationManager.Post<TransactionAuthoritiesStatisticsSearch, List<TransactionStatistic>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommDashboard/GetTransactionAuthoritiesStatistics", search, true, true, false, null, false);
        }
        //  Get Transaction AuthoritiesPercentage
        public async Task<WebApiResponse<List<TransactionStatistic>>> GetTransactionAuthoritiesPercentage(TransactionAuthoritiesPercentageSearch search)
        {
            // The action name GetTransactionsAuthoritiesPercentageDashboard differs from the
            // method name, so both must be kept as they are.
            return await _integrationManager.Post<TransactionAuthoritiesPercentageSearch, List<TransactionStatistic>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommDashboard/GetTransactionsAuthoritiesPercentageDashboard", search, true, true, false, null, false);
        }
        //  Get Transaction AuthoritiesAllStatistics
        public async Task<WebApiResponse<List<TransactionStatistic>>> GetTransactionAuthoritiesAllStatistics(TransactionAuthoritiesStatisticsSearch search)
        {
            // Same search type as GetTransactionAuthoritiesStatistics, sent to a different action.
            return await _integrationManager.Post<TransactionAuthoritiesStatisticsSearch, List<TransactionStatistic>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommDashboard/GetTransactionAuthoritiesAllStatistics", search, true, true, false, null, false);
        }
        //  Get Transaction Auth Statistics Per Month
        public async Task<WebApiResponse<List<global::Models.Dashboard.ChartModel>>> GetTransactionAuthStatisticsPerMonth(int srchPYear, List<int> srchUserLocations)
        {
            // The key is "year", not srchPYear, so renaming the parameter does not change what is
            // sent.
            var parameters = new Dictionary<string, object>();
            parameters.Add("year", srchPYear);
            // The locations list is the posted body and global:: starts the Models lookup at the
            // root namespace. Example: srchPYear 5 with locations [1, 2] posts [1, 2] with year=5.
            return await _integrationManager.Post<List<int>, List<global::Models.Dashboard.ChartModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommDashboard/GetTransactionAuthStatisticsPerMonth", srchUserLocations, parameters, true, true, false, null, false);
        }
        //  Get Transaction Enquiry Statistics
        public async Task<WebApiResponse<List<TransactionStatistic>>> GetTransactionsEnquiryStatistics(int? srcAuthorityCode, byte? currentUserLocationCode)
        {
            // Both values are nullable, so either can go in as a null entry.
            var parameters = new Dictionary<string, object>();
            parameters.Add("srcAuthorityCode", srcAuthorityCode);
            parameters.Add("currentUserLocationCode", currentUserLocationCode);
            return await _integrationManager.Get<List<TransactionStatistic>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommDashboard/GetTransactionsEnquiryStatistics", parameters, true, true, false, null, false);
        }
        #endregion


        #region Transaction Model And Data
        //  Get Transaction Models Pending
        public async Task<WebApiResponse<List<TransactionModel>>> GetTransactionModelsPending(int? authorityCode, int acAuthorityCode, int ceoAuthorityCode, int acMode, int type, byte locationCode)
        {
            // Six entries: the pending-dashboard set plus an int named type.
            var parameters = new Dictionary<string, object>();
            parameters.Add("authorityCode", authorityCode);
            parameters.Add("acAuthorityCode", acAuthorityCode);
            parameters.Add("ceoAuthorityCode", ceoAuthorityCode);
            parameters.Add("acMode", acMode);
            parameters.Add("type", type);
            parameters.Add("locationCode", locationCode);
            // Calls the TransactionsPendingStatistics controller and returns transaction rows
            // instead of statistics.
            return await _integrationManager.Get<List<TransactionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "TransactionsPendingStatistics/GetTransactionModelsPending", parameters, true, true, false, null, false);
        }
        #endregion
        #region Emp Transaction Feature Ac
        //Get Prepare Emp Transaction Referral
        public async Task<WebApiResponse<PrepareEmpTransactionReferralModel>> GetPrepareEmpTransactionReferral(int id, byte locationCode)
        {
            // The id and the byte location code are sent as named entries to
            // GetPrepareEmpTransactionReferral.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            parameters.Add("locationCode", locationCode);
            return await _integrationManager.Get<PrepareEmpTransactionReferralModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransactionFeature/GetPrepareEmpTransactionReferral", parameters, true, true, false, null, false);
        }
        // Get Emp Transaction Old Attachments
        public async Task<WebApiResponse<List<EmpTransactionFileModel>>> GetEmpTransactionOldAttachments(int empTransactionCode)
        {
            // The method name says OldAttachments, but the action is GetEmpTransactionAttachments.
            var parameters = new Dictionary<string, object>();
            parameters.Add("empTransactionCode", empTransactionCode);
            return await _integrationManager.Get<List<EmpTransactionFileModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransactionFeature/GetEmpTransactionAttachments", parameters, true, true, false, null, false);
        }
        // Get Emp Transaction Comments
        public async Task<WebApiResponse<List<EmpTransactionHistoryModel>>> GetEmpTransactionComments(int id, bool? isVisible)
        {
            // isVisible is nullable, so the key is sent even when no visibility filter is wanted.
            var parameters = new Dictionary<string, object>();
            parameters.Add("id", id);
            parameters.Add("isVisible", isVisible);
            // This overload calls EmpTransactionFeature; the single-argument overload calls
            // TransactionFlow.
            return await _integrationManager.Get<List<EmpTransactionHistoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransactionFeature/GetEmpTransactionComments", parameters, true, true, false, null, false);
        }
        // Save Emp Transaction Referral
        public async Task<WebApiResponse<bool>> SaveEmpTransactionReferral(TransactionModel dto)
        {
            // Posts a full TransactionModel and returns a bool.
            return await _integrationManager.Post<TransactionModel, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "EmpTransactionFeature/SaveEmpTransactionReferral", dto, true, true, false, null, false);
        }
        #endregion
        #region Admin Comm Common
        // Get AC Action Notifications
        public async Task<WebApiResponse<List<Models.Common.NotificationModel>>> GetACActionNotifications()
        {
            // Takes no input. The list of notifications comes straight from the API.
            return await _integrationManager.Get<List<Models.Common.NotificationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommCommon/GetACActionNotifications", true, true, false, null, false);
        }
        //Get Active In Out Transactions
        public async Task<WebApiResponse<List<TransactionModel>>> GetActiveInOutTransactions(List<int> myAuthoritiesIdz)
        {
            // Posts a list of authority ids. An empty list is handed to the manager unchanged.
            return await _integrationManager.Post<List<int>, List<TransactionModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommCommon/GetActiveInOutTransactions", myAuthoritiesIdz, true, true, false, null, false);
        }
        //  Get Authority Delegation
        public async Task<WebApiResponse<List<AuthorityDelegationModel>>> GetAuthorityDelegation()
        {
            // Parameterless read of delegations, unlike the paged GetAuthorityDelegationSearch.
            return await _integrationManager.Get<List<AuthorityDelegationModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommCommon/GetAuthorityDelegation", true, true, false, null, false);
        }
        //  Get Security User Name By Location
        public async Task<WebApiResponse<List<SecurityUserModel>>> GetSecurityUserFilterByLocation(byte locationCode, string filter)
        {
            // filter is a string and may be null, in which case it is stored as a null entry.
            var parameters = new Dictionary<string, object>();
            parameters.Add("locationCode", locationCode);
            parameters.Add("filter", filter);
            // Calls AdminCommCommon/GetSecurityUserByLocation, a different route from the
            // UserAuthorities action used by GetSecurityUserByLocation.
            return await _integrationManager.Get<List<Models.Common.SecurityUserModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommCommon/GetSecurityUserByLocation", parameters, true, true, false, null, false);
        }
        //  Get Emp Transaction Statuses
        public async Task<WebApiResponse<List<TransactionStatusModel>>> GetEmpTransactionStatuses()
        {
            // Takes no input, unlike GetTransactionStatusList, and calls the common controller
            // instead.
            return await _integrationManager.Get<List<TransactionStatusModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommCommon/GetEmpTransactionStatuses", true, true, false, null, false);
        }
        //  Get User Types Levels
        public async Task<WebApiResponse<List<SecurityUserLevelModel>>> GetUserTypeLevels()
        {
            // Parameterless, unlike GetUserTypeLevel, which sends a group and a user.
            return await _integrationManager.Get<List<SecurityUserLevelModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommCommon/GetUserTypeLevels", true, true, false, null, false);
        }
        // Receiving Transaction Authority Image
        public async Task<WebApiResponse<bool>> ReceivingTransactionAuthorityImage(int notificationCode, List<int> authorityCodes)
        {
            // The authority codes form the posted body, and the notification code goes as a named
            // entry.
            var parameters = new Dictionary<string, object>();
            parameters.Add("notificationCode", notificationCode);
            return await _integrationManager.Post<List<int>, bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommCommon/ReceivingTransactionAuthorityImage", authorityCodes, parameters, true, true, false, null, false);
        }
        // Get Transaction Kinds
        public async Task<WebApiResponse<List<LookupModel>>> GetTransactionKinds()
        {
            // GetTransactionKinds, GetExceededDurations and GetConfidentialityDegrees share the
            // LookupModel result and differ only in route.
            return await _integrationManager.Get<List<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommCommon/GetTransactionKinds", true, true, false, null, false);
        }
        // Get Exceeded Durations
        public async Task<WebApiResponse<List<LookupModel>>> GetExceededDurations()
        {
            // No input. Returns the lookup list exactly as the API sends it.
            return await _integrationManager.Get<List<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommCommon/GetExceededDurations", true, true, false, null, false);
        }
        // Get Confidentiality Degrees
        public async Task<WebApiResponse<List<LookupModel>>> GetConfidentialityDegrees()
        {
            // No input. The confidentiality lookup comes back in one unpaged list.
            return await _integrationManager.Get<List<LookupModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERPApi), "AdminCommCommon/GetConfidentialityDegrees", true, true, false, null, false);
        }
        #endregion
    }
}
