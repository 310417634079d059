/*
 * Reads and saves per-user notification settings for workflow tracks through one WorkFlowEntities
 * context, which the constructor opens and Dispose releases. The main reader starts from every
 * track, optionally narrowed to one request type, with email notifications on by default. It then
 * overlays the rows the user has saved, so tracks without a saved row still appear. The saver
 * writes those models back, updating rows that carry an id and inserting the rest. The other
 * readers filter saved rows by user, request type, track or id, or read a user's global email
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    public class UserTrackNotificationRepository : BaseRepository
    {
        private bool disposed = false;
        /// <summary>
        /// Owned by this instance and shared by every query and save below; it is released only
        /// through Dispose(true).
        /// </summary>
        readonly WorkFlowEntities dbContext;

        public UserTrackNotificationRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// Releases the context only on an explicit Dispose call (disposing true); the flag is set
        /// either way, so later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    dbContext.Dispose();
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public List<UserTrackNotificationModel> GetUsersTrackNotification(int? userId, int? requestTypeId)
        {
            // Without a user there are no settings to overlay, so an empty list is returned rather
            // than the track defaults.
            if (!userId.HasValue) {
                return new List<UserTrackNotificationModel>();
            }

            // One model per track; LanguageId 1 picks the primary name columns, any other value
            // picks the English ones.
            List<UserTrackNotificationModel> result = dbContext.WF_Track.Where(p=> requestTypeId == null || p.RequestTypeId == requestTypeId)
                .Select(p => new UserTrackNotificationModel
                {
                    TrackId = p.TrackId,
                    TrackName = (int)LanguageId == 1 ? p.TrackName : p.TrackNameEn,
                    RequestTypeId = p.RequestTypeId,
                    RequestTypeName = (int)LanguageId == 1 ? p.WF_RequestType.RequestTypeName : p.WF_RequestType.RequestTypeNameEn,
                    RecieveEmailNotifications = true
                }).ToList();
            // Overlay saved rows: with tracks A and B and a saved row for B with email off, A
            // keeps email on and no id, while B gets its id and stored flags.
            foreach (var userTrackNotification in dbContext.WF_UserTrackNotification.Where(p => p.UserId == userId).Where(p => requestTypeId == null || p.RequestTypeId == requestTypeId).ToList())
            {
                // Single throws if a saved row matches no track in the list, or matches more than
                // one.
                UserTrackNotificationModel cc = result.Single(p => p.RequestTypeId == userTrackNotification.RequestTypeId && p.TrackId == userTrackNotification.TrackId);
                cc.UserTrackNotificationId = userTrackNotification.UserTrackNotificationId;
                cc.RecieveEmailNotifications = userTrackNotification.RecieveEmailNotifications;
                cc.RecieveMobileNotifications = userTrackNotification.RecieveMobileNotifications;
            }

            return result;
        }

        public void SaveUserTrackNotification(List<UserTrackNotificationModel> lstUserTrackNotificationModel)
        {
            foreach (UserTrackNotificationModel item in lstUserTrackNotificationModel)
            {
                // A model with an id came from a saved row and is updated; one without an id is
                // inserted.
                if (item.UserTrackNotificationId != null)
                {
                    WF_UserTrackNotification dbUserTrackNotification = dbContext.WF_UserTrackNotification.Single(p => p.UserTrackNotificationId == item.UserTrackNotificationId);
                    // SetValues copies the model's properties onto the loaded row by name.
                    dbContext.Entry(dbUserTrackNotification).CurrentValues.SetValues(item);
                    // Each item is saved on its own, so items before a failing one stay written.
                    dbContext.SaveChanges();
                }
                else
                {
                    WF_UserTrackNotification newUserTrackNotification = Mapper.Map<UserTrackNotificationModel, WF_UserTrackNotification>(item);
                    dbContext.WF_UserTrackNotification.Add(newUserTrackNotification);
                    dbContext.SaveChanges();
                    // Writes the generated key back into the caller's model, so a second save of
                    // the same list updates instead of inserting again.
                    item.UserTrackNotificationId = newUserTrackNotification.UserTrackNotificationId;
                }
            }
            // Reached only when every item saved without an exception.
            OperationResult = 1;
        }

        public List<UserTrackNotificationModel> GetUsersTrackNotification(IEnumerable<int> users, RequestType requestTypeId, int trackId)
        {
            
            return Mapper.Map<List<WF_UserTrackNotification>, List<UserTrackNotificationModel>>(dbContext.WF_UserTrackNotification.Where(p => users.Contains(p.UserId)).Where(p => p.RequestTypeId == (int)requestTypeId).Where(p => p.TrackId == trackId).ToList());
        }

        public bool UserIsRecieveEmailNotifications(int userCode)
        {
            // Returns false when no user has this code, since FirstOrDefault yields the bool
            // default.
            return dbContext.SecurityUsers.Where(p => p.SecurityUserCode == userCode).Select(p => p.RecieveEmailNotifications).FirstOrDefault();
        }

        public List<int> GetUsersTrackHaveRecieveMobileNotification(List<int> users, int requestTypeId, int trackId)
        {
            // Returns the ids of the given users whose saved row for this request type and track
            // has mobile notifications on.
            return dbContext.WF_UserTrackNotification.Where(p => users.Contains(p.UserId)).Where(p => p.RecieveMobileNotifications).Where(p=> p.RequestTypeId == requestTypeId).Where(p=> p.TrackId == trackId).Select(p=> p.UserId).ToList();

        }

        public List<UserTrackNotificationModel> GetUsersTrackNotification(IEnumerable<int?> idz)
        {
            return Mapper.Map<List<WF_UserTrackNotification>, List<UserTrackNotificationModel>>(dbContext.WF_UserTrackNotification.Where(p=>idz.Contains(p.UserTrackNotificationId)).ToList());
        }
        public UserTrackNotificationModel GetById(int userTrackNotificationId)
        {
            // Throws unless exactly one row has this id.
            return Mapper.Map<WF_UserTrackNotification, UserTrackNotificationModel>(dbContext.WF_UserTrackNotification.Single(p => p.UserTrackNotificationId == userTrackNotificationId));
        }
    }
}
