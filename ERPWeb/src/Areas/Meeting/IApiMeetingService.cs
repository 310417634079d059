/*
 * Declares the asynchronous contract the Meeting area uses for its reference data and meetings:
 * topics, types, places, members, member categories, branches, meetings and member types. Each
 * group follows the same pattern: a list with no arguments, a paged read driven by a
 * QuickSearchModel, a lookup by key, add, edit and remove. Every result comes wrapped in a
 * WebApiResponse, so callers check the wrapper before using the payload. Keys are passed as
 * object, so the type a key must have is set by the implementation, not by this interface. A few
 * groups add lookups by meeting code or a next-number query.
 */
#region Using
using Models.Base;
using Models.Meeting;
using Models.DALTATOWebClients;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System.Threading.Tasks;
#endregion

namespace ERPWeb.Areas.Meeting
{
    public interface IApiMeetingService
    {
        #region Topic

        /// <summary>
        /// The parameterless overload returns an IList with no search input, while GetTopic_read
        /// returns one page inside a PagingResult. The two GetTopic overloads differ only by the
        /// key argument.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.IList<TopicModel>>> GetTopic();
        Task<WebApiResponse<PagingResult<TopicModel>>> GetTopic_read(QuickSearchModel search);
        Task<WebApiResponse<TopicModel>> GetTopic(object key);
        /// <summary>
        /// Returns the TopicModel in the response rather than a flag, unlike RemoveTopic, which
        /// reports its outcome only as a bool.
        /// </summary>
        Task<WebApiResponse<TopicModel>> AddTopic(TopicModel thesisTypeCode);
        /// <summary>
        /// The key is a separate argument from the model, and nothing in this signature ties the
        /// two together, so callers pass both explicitly.
        /// </summary>
        Task<WebApiResponse<TopicModel>> EditTopic(TopicModel model, object key);
        Task<WebApiResponse<bool>> RemoveTopic(object key);
        /// <summary>
        /// Takes an int code rather than an object key, and returns a concrete List rather than the
        /// IList that GetTopic() returns.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.List<TopicModel>>> GetTopicByMeetingCode(int meetingTopicCode);

        #endregion

        #region Type

        /// <summary>
        /// The Type, Place, MemberCategory, Branch and MemberType groups keep the plain list, paged
        /// read, key lookup, add, edit and remove shape, with no extra lookups.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.IList<TypeModel>>> GetType();
        Task<WebApiResponse<TypeModel>> GetType(object key);
        Task<WebApiResponse<PagingResult<TypeModel>>> GetType_read(QuickSearchModel search);
        Task<WebApiResponse<TypeModel>> AddType(TypeModel thesisTypeCode);
        Task<WebApiResponse<TypeModel>> EditType(TypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveType(object key);

        #endregion

        #region Place

        Task<WebApiResponse<System.Collections.Generic.IList<PlaceModel>>> GetPlace();
        Task<WebApiResponse<PagingResult<PlaceModel>>> GetPlace_read(QuickSearchModel search);
        Task<WebApiResponse<PlaceModel>> GetPlace(object key);
        Task<WebApiResponse<PlaceModel>> AddPlace(PlaceModel thesisTypeCode);
        Task<WebApiResponse<PlaceModel>> EditPlace(PlaceModel model, object key);
        Task<WebApiResponse<bool>> RemovePlace(object key);

        #endregion
       
        #region Member

        Task<WebApiResponse<System.Collections.Generic.IList<MemberModel>>> GetMember();
        /// <summary>
        /// The paged read is named Member_Read here, while Topic, Type and Place use the
        /// Get..._read form. All of them take a QuickSearchModel and return a PagingResult.
        /// </summary>
        Task<WebApiResponse<PagingResult<MemberModel>>> Member_Read(QuickSearchModel search);
        Task<WebApiResponse<MemberModel>> GetMember(object key);
        Task<WebApiResponse<MemberModel>> AddMember(MemberModel thesisTypeCode);
        Task<WebApiResponse<MemberModel>> EditMember(MemberModel model, object key);
        Task<WebApiResponse<bool>> RemoveMember(object key);
        /// <summary>
        /// Takes no search input and returns an IList of the same MemberModel the other member
        /// calls use.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.IList<MemberModel>>> GetAllMeetingSecretaries();
        /// <summary>
        /// Looks up members by an int meeting code and returns a List, matching
        /// GetTopicByMeetingCode in shape.
        /// </summary>
        Task<WebApiResponse<System.Collections.Generic.List<MemberModel>>> GetMeetingMemberByMeetingCode(int meetingCode);

        #endregion

        #region MemberCategory

        Task<WebApiResponse<System.Collections.Generic.IList<MemberCategoryModel>>> GetMemberCategory();
        Task<WebApiResponse<PagingResult<MemberCategoryModel>>> MemberCategory_Read(QuickSearchModel search);
        Task<WebApiResponse<MemberCategoryModel>> GetMemberCategory(object key);
        Task<WebApiResponse<MemberCategoryModel>> AddMemberCategory(MemberCategoryModel thesisTypeCode);
        Task<WebApiResponse<MemberCategoryModel>> EditMemberCategory(MemberCategoryModel model, object key);
        Task<WebApiResponse<bool>> RemoveMemberCategory(object key);

        #endregion

        #region Branches

        Task<WebApiResponse<System.Collections.Generic.IList<BranchModel>>> GetBranch();
        Task<WebApiResponse<PagingResult<BranchModel>>> Branch_Read(QuickSearchModel search);
        Task<WebApiResponse<BranchModel>> GetBranch(object key);
        Task<WebApiResponse<BranchModel>> AddBranch(BranchModel thesisTypeCode);
        Task<WebApiResponse<BranchModel>> EditBranch(BranchModel model, object key);
        Task<WebApiResponse<bool>> RemoveBranch(object key);

        #endregion

        #region Meeting

        Task<WebApiResponse<System.Collections.Generic.IList<MeetingModel>>> GetMeeting();
        Task<WebApiResponse<PagingResult<MeetingModel>>> Meeting_Read(QuickSearchModel search);
        Task<WebApiResponse<MeetingModel>> GetMeeting(object key);
        Task<WebApiResponse<MeetingModel>> AddMeeting(MeetingModel thesisTypeCode);
        Task<WebApiResponse<MeetingModel>> EditMeeting(MeetingModel model, object key);
        Task<WebApiResponse<bool>> RemoveMeeting(object key);
        /// <summary>
        /// Returns a bare int rather than a model, so callers read the number directly from the
        /// response payload.
        /// </summary>
        Task<WebApiResponse<int>> GetNextMeetingNo();

        #endregion

        #region Member Type

        Task<WebApiResponse<System.Collections.Generic.IList<MemberTypeModel>>> GetMemberType();
        Task<WebApiResponse<PagingResult<MemberTypeModel>>> MemberType_Read(QuickSearchModel search);
        Task<WebApiResponse<MemberTypeModel>> GetMemberType(object key);
        Task<WebApiResponse<MemberTypeModel>> AddMemberType(MemberTypeModel thesisTypeCode);
        Task<WebApiResponse<MemberTypeModel>> EditMemberType(MemberTypeModel model, object key);
        Task<WebApiResponse<bool>> RemoveMemberType(object key);

        #endregion

    }
}
