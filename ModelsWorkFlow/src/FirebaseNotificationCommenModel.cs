/*
 * Bundles what a push notification about a request needs: a connection string, the current user
 * and language, the request data, a mailing list, and two notification templates. It also holds
 * two user id lists. In each pair of templates and of user id lists, one member's name carries
 * AfterTrack.
 */
using System;
using System.Collections.Generic;
using Models.Common;

namespace Models.WorkFlow
{
    public class FirebaseNotificationCommenModel
    {
        public int? AddBy { get; set; }
        public string ConnectionString { get; set; }
        public int? CurrentEmployeeCode { get; set; }
        public Models.Base.Languages CurrentLanguage { get; set; }
        public int CurrentUserCode { get; set; }
        public int? EmployeeCode { get; set; }
        public FirebaseRequestDataModel FirebaseRequestDataModel { get; set; }
        public List<Models.Personal.EmployeeModel> MailingList { get; set; }
        public MobileNotificationTemplateModel MobileNotificationTemplateAfterTrackModel { get; set; }
        public MobileNotificationTemplateModel MobileNotificationTemplateModel { get; set; }
        /// <summary>
        /// NextUserId is a single non-nullable int beside the UserIdz lists, so an unset value
        /// reads as zero.
        /// </summary>
        public int NextUserId { get; set; }
        public int NotificationTemplateCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public int RequestType { get; set; }
        public string SignatureLink { get; set; }
        public int TrackCode { get; set; }
        public List<int> UserIdZAfterTrack { get; set; }
        public List<int> UserIdz { get; set; }
    }
}
