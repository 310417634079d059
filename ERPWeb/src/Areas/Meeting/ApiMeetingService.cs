/*
 * Forwards the meeting area's reads and writes for topics, types, places, members, member
 * categories, branches, meetings and member types to the ERP web API through the injected
 * integration manager. Every method first resolves the ERP base address from the current user's
 * client with GetApiByKey(ClientApi.ERP), then makes one Get, Post, Put or Delete call on a
 * resource path and returns the manager's WebApiResponse unchanged. Each region repeats one shape:
 * list all, paged quick search, fetch by key, add, edit and remove, with a few extra lookups. Only
 * EditMeeting changes its input before sending. Nothing here catches errors, so failures reach the
 * caller.
 */
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Threading.Tasks;
using System.Collections.Generic;
using Models.Meeting;
using Models.Base;
using ERPWeb.Helper;
using Models.DALTATOWebClients;
using System;

namespace ERPWeb.Areas.Meeting
{
    public class ApiMeetingService : IApiMeetingService
    {
        /// <summary>
        /// Shared by every method. It is set once in the constructor and never reassigned, so all
        /// requests go through the same manager instance.
        /// </summary>
        private readonly IIntegrationManager _integrationManager;
        private const string _dateTimeFormat = "MM/dd/yyyy HH:mm:ss";

        public ApiMeetingService(IIntegrationManager integrationManager)
        {
            _integrationManager = integrationManager;
        }


        #region Topic
        /// <summary>
        /// Returns the whole topic list with a GET on "Topic" and no key. The parameterless getters
        /// in the other regions follow the same form on their own paths.
        /// </summary>
        public async Task<WebApiResponse<IList<TopicModel>>> GetTopic()
        {
            return await _integrationManager.Get<IList<TopicModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Topic");
        }

        /// <summary>
        /// Paged search: the QuickSearchModel is posted as the body to "Topic/TopicSearch", and the
        /// reply is read as a PagingResult of topics. Each _read or _Read method below does the
        /// same against its own search path.
        /// </summary>
        public async Task<WebApiResponse<PagingResult<TopicModel>>> GetTopic_read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<TopicModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Topic/TopicSearch", search);
        }

        /// <summary>
        /// The key is handed to the manager as given, with no conversion or check, so its type and
        /// format must suit the manager and the API.
        /// </summary>
        public async Task<WebApiResponse<TopicModel>> GetTopic(object key)
        {
            return await _integrationManager.Get<TopicModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Topic", key);
        }

        /// <summary>
        /// Returns the topic read from the API's reply, not the object passed in.
        /// </summary>
        public async Task<WebApiResponse<TopicModel>> AddTopic(TopicModel model)
        {
            return await _integrationManager.Post<TopicModel, TopicModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Topic", model);
        }

        public async Task<WebApiResponse<TopicModel>> EditTopic(TopicModel model, object key)
        {
            // The key sent with the PUT comes from model.TopicCode, not from the key argument, so
            // the model must already carry its code. The Edit methods of the other regions follow
            // this rule, each with its own code property.
            return await _integrationManager.Put<TopicModel, TopicModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Topic", model, model.TopicCode);
        }

        public async Task<WebApiResponse<bool>> RemoveTopic(object key)
        {
            // The bool in the response is whatever the API returns for the delete; this method
            // does not set it.
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Topic", key);
        }

        public async Task<WebApiResponse<List<TopicModel>>> GetTopicByMeetingCode(int meetingTopicCode)
        {
            // Lists the topics linked to one meeting. The int goes in the key slot of the
            // "Topic/GetTopicByMeetingCode" path, the same slot that GetTopic(object) uses for a
            // topic key.
            return await _integrationManager.Get<List<TopicModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Topic/GetTopicByMeetingCode", meetingTopicCode);
        }

        #endregion


        #region Type
        public async Task<WebApiResponse<PagingResult<TypeModel>>> GetType_read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<TypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Type/TypeSearch", search);
        }
        public async Task<WebApiResponse<IList<TypeModel>>> GetType()
        {
            return await _integrationManager.Get<IList<TypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Type");
        }

        public async Task<WebApiResponse<TypeModel>> GetType(object key)
        {
            return await _integrationManager.Get<TypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Type", key);
        }

        public async Task<WebApiResponse<TypeModel>> AddType(TypeModel model)
        {
            return await _integrationManager.Post<TypeModel, TypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Type", model);
        }

        public async Task<WebApiResponse<TypeModel>> EditType(TypeModel model, object key)
        {
            // The PUT is keyed by model.TypeCode; the key argument is not read.
            return await _integrationManager.Put<TypeModel, TypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Type", model, model.TypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveType(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Type", key);
        }
        #endregion

        #region Place
        public async Task<WebApiResponse<PagingResult<PlaceModel>>> GetPlace_read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<PlaceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Place/PlaceSearch", search);
        }

        public async Task<WebApiResponse<IList<PlaceModel>>> GetPlace()
        {
            return await _integrationManager.Get<IList<PlaceModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Place");
        }

        public async Task<WebApiResponse<PlaceModel>> GetPlace(object key)
        {
            return await _integrationManager.Get<PlaceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Place", key);
        }

        public async Task<WebApiResponse<PlaceModel>> AddPlace(PlaceModel model)
        {
            return await _integrationManager.Post<PlaceModel, PlaceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Place", model);
        }

        public async Task<WebApiResponse<PlaceModel>> EditPlace(PlaceModel model, object key)
        {
            // The PUT is keyed by model.PlaceCode; the key argument is not read.
            return await _integrationManager.Put<PlaceModel, PlaceModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Place", model, model.PlaceCode);
        }

        public async Task<WebApiResponse<bool>> RemovePlace(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Place", key);
        }
        #endregion

        #region Member

        public async Task<WebApiResponse<IList<MemberModel>>> GetMember()
        {
            return await _integrationManager.Get<IList<MemberModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Member");
        }

        public async Task<WebApiResponse<PagingResult<MemberModel>>> Member_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<MemberModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Member/MemberSearch", search);
        }

        public async Task<WebApiResponse<MemberModel>> GetMember(object key)
        {
            return await _integrationManager.Get<MemberModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Member", key);
        }

        public async Task<WebApiResponse<MemberModel>> AddMember(MemberModel model)
        {
            return await _integrationManager.Post<MemberModel, MemberModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Member", model);
        }

        public async Task<WebApiResponse<MemberModel>> EditMember(MemberModel model, object key)
        {
            // The PUT is keyed by model.MemberCode; the key argument is not read.
            return await _integrationManager.Put<MemberModel, MemberModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Member", model, model.MemberCode);
        }

        public async Task<WebApiResponse<bool>> RemoveMember(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Member", key);
        }

        /// <summary>
        /// The path alone selects the secretaries. No filtering happens here.
        /// </summary>
        public async Task<WebApiResponse<IList<MemberModel>>> GetAllMeetingSecretaries()
        {
            return await _integrationManager.Get<IList<MemberModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Member/GetAllMeetingSecretaries");
        }

        /// <summary>
        /// Members of one meeting, with the meeting code passed as the key. The result is a List,
        /// while GetMember() returns an IList.
        /// </summary>
        public async Task<WebApiResponse<List<MemberModel>>> GetMeetingMemberByMeetingCode(int meetingCode)
        {
            return await _integrationManager.Get<List<MemberModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Member/GetMeetingMemberByMeetingCode", meetingCode);
        }


        #endregion

        #region Member Category
        public async Task<WebApiResponse<PagingResult<MemberCategoryModel>>> MemberCategory_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<MemberCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MemberCategory/MemberCategorySearch", search);
        }

        public async Task<WebApiResponse<IList<MemberCategoryModel>>> GetMemberCategory()
        {
            return await _integrationManager.Get<IList<MemberCategoryModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MemberCategory");
        }

        public async Task<WebApiResponse<MemberCategoryModel>> GetMemberCategory(object key)
        {
            return await _integrationManager.Get<MemberCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MemberCategory", key);
        }

        public async Task<WebApiResponse<MemberCategoryModel>> AddMemberCategory(MemberCategoryModel model)
        {
            return await _integrationManager.Post<MemberCategoryModel, MemberCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MemberCategory", model);
        }

        public async Task<WebApiResponse<MemberCategoryModel>> EditMemberCategory(MemberCategoryModel model, object key)
        {
            // The PUT is keyed by model.MemberCategoryCode; the key argument is not read.
            return await _integrationManager.Put<MemberCategoryModel, MemberCategoryModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MemberCategory", model, model.MemberCategoryCode);
        }

        public async Task<WebApiResponse<bool>> RemoveMemberCategory(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MemberCategory", key);
        }
        #endregion

        #region Branch
        public async Task<WebApiResponse<IList<BranchModel>>> GetBranch()
        {
            return await _integrationManager.Get<IList<BranchModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Branch");
        }

        public async Task<WebApiResponse<PagingResult<BranchModel>>> Branch_Read(QuickSearchModel search)
        {
            // The search path is "Branch/MeetingBranchSearch", not the "Branch/BranchSearch" form
            // the other regions would suggest. Keep it as written when copying the pattern.
            return await _integrationManager.Post<QuickSearchModel, PagingResult<BranchModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Branch/MeetingBranchSearch", search);
        }

        public async Task<WebApiResponse<BranchModel>> GetBranch(object key)
        {
            return await _integrationManager.Get<BranchModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Branch", key);
        }

        public async Task<WebApiResponse<BranchModel>> AddBranch(BranchModel model)
        {
            return await _integrationManager.Post<BranchModel, BranchModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Branch", model);
        }

        public async Task<WebApiResponse<BranchModel>> EditBranch(BranchModel model, object key)
        {
            // The PUT is keyed by model.BranchCode; the key argument is not read.
            return await _integrationManager.Put<BranchModel, BranchModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Branch", model, model.BranchCode);
        }

        public async Task<WebApiResponse<bool>> RemoveBranch(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Branch", key);
        }
        #endregion

        #region Meeting
        public async Task<WebApiResponse<IList<MeetingModel>>> GetMeeting()
        {
            return await _integrationManager.Get<IList<MeetingModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Meeting");
        }

        public async Task<WebApiResponse<PagingResult<MeetingModel>>> Meeting_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<MeetingModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Meeting/MeetingSearch", search);
        }

        public async Task<WebApiResponse<MeetingModel>> GetMeeting(object key)
        {
            return await _integrationManager.Get<MeetingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Meeting", key);
        }

        public async Task<WebApiResponse<MeetingModel>> AddMeeting(MeetingModel model)
        {
            return await _integrationManager.Post<MeetingModel, MeetingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Meeting", model);
        }

        /// <summary>
        /// Stamps the meeting code onto every child row before the PUT, so the branch, topic,
        /// member and category links carry the edited meeting's code. Example: a key of "15" or 15
        /// sets MeetingCode = 15 on each entry of MeetingBranchs, MeetingTopics, MeetingMembers and
        /// MeetingCategories. None of the four lists may be null, because ForEach is called on each
        /// one. Convert.ToInt32 throws on a key it cannot convert, and a null key gives 0.
        /// </summary>
        public async Task<WebApiResponse<MeetingModel>> EditMeeting(MeetingModel model, object key)
        {
            // Convert.ToInt32(key) runs once per element. An empty list never runs it, so a key
            // that cannot be converted only throws when at least one list has items.
            model.MeetingBranchs.ForEach(p => p.MeetingCode = Convert.ToInt32(key));
            model.MeetingTopics.ForEach(p => p.MeetingCode = Convert.ToInt32(key));
            model.MeetingMembers.ForEach(p => p.MeetingCode = Convert.ToInt32(key));
            model.MeetingCategories.ForEach(p => p.MeetingCode = Convert.ToInt32(key));
            // The PUT itself is keyed by model.MeetingCode, not by key. If the two differ, the
            // children carry the key's value while the request targets model.MeetingCode.
            return await _integrationManager.Put<MeetingModel, MeetingModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Meeting", model, model.MeetingCode);
        }

        public async Task<WebApiResponse<bool>> RemoveMeeting(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Meeting", key);
        }
        #endregion

        #region Member Type
        public async Task<WebApiResponse<IList<MemberTypeModel>>> GetMemberType()
        {
            return await _integrationManager.Get<IList<MemberTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MemberType");
        }

        public async Task<WebApiResponse<PagingResult<MemberTypeModel>>> MemberType_Read(QuickSearchModel search)
        {
            return await _integrationManager.Post<QuickSearchModel, PagingResult<MemberTypeModel>>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MemberType/MemberTypeSearch", search);
        }

        public async Task<WebApiResponse<MemberTypeModel>> GetMemberType(object key)
        {
            return await _integrationManager.Get<MemberTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MemberType", key);
        }

        public async Task<WebApiResponse<MemberTypeModel>> AddMemberType(MemberTypeModel model)
        {
            return await _integrationManager.Post<MemberTypeModel, MemberTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MemberType", model);
        }

        public async Task<WebApiResponse<MemberTypeModel>> EditMemberType(MemberTypeModel model, object key)
        {
            // The PUT is keyed by model.MemberTypeCode; the key argument is not read.
            return await _integrationManager.Put<MemberTypeModel, MemberTypeModel>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MemberType", model, model.MemberTypeCode);
        }

        public async Task<WebApiResponse<bool>> RemoveMemberType(object key)
        {
            return await _integrationManager.Delete<bool>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "MemberType", key);
        }

        /// <summary>
        /// Reads the next meeting number as an int from "Meeting/GetNextMeetingNo". It sits in this
        /// region but calls the Meeting resource. The number is only what the API returns at that
        /// moment; nothing here holds or reserves it.
        /// </summary>
        public async Task<WebApiResponse<int>> GetNextMeetingNo()
        {
            return await _integrationManager.Get<int>(CommonHelper.CurrentUser.Client.GetApiByKey(ClientApi.ERP), "Meeting/GetNextMeetingNo");
        }

        #endregion
    }
}
