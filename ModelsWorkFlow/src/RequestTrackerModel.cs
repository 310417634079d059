/*
 * Carries the filters for searching tracked requests and the batch of follow-status updates sent
 * back for them.
 */
using Models.Base;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.WorkFlow
{
    #region Search Model

    public class RequestTrackerSearchModel : QuickSearchModel
    {
        public int? SrchRequestType { get; set; }
        public byte? SrchFollowStatus { get; set; }
        public int? SrchUserId { get; set; }
        /// <summary>
        /// The three department flags are independent booleans, so any mix of them can be set at
        /// once.
        /// </summary>
        public bool DeptPending { get; set; }
        public bool DeptAccepted { get; set; }
        public bool DeptRefused { get; set; }
    }
    #endregion

    #region RequestTrackerUpdateModel
    public class RequestTrackerUpdateModel
    {
        public int? RequestCode { get; set; }
        public int? RequestTypeCode { get; set; }
        public bool? IsMasterRequest { get; set; }
        public byte? FollowStatusCode { get; set; }
    }
    public class RequestTrackerUpdateListModel
    {
        /// <summary>
        /// Null unless set, since no constructor creates the list.
        /// </summary>
        public List<RequestTrackerUpdateModel> Items { get; set; }
    }

    #endregion
}
