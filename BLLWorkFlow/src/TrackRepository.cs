/*
 * Reads and maintains workflow tracks, each an ordered set of steps by user type or user, together
 * with their levels, general types, nationalities, notifications and day-count ranges, all through
 * one Entity Framework context held for the life of the repository. GetAll filters tracks through
 * GetTrackQueryable, projects them in GetAllQueryable, pages them, then asks a repository chosen
 * by request type whether each track is used by a pending request. Add and Edit first adjust the
 * default and bridge flags of other tracks of the same request type, then save those changes
 * together with the track in one SaveChanges call. CopyTrack closes a track and inserts a copy,
 * and OverrideTrackDetail swaps a track's steps for those of the day-count range that covers a
 * given number of days. Every write stores its SaveChanges result in OperationResult, except that
 * Delete stores -1 and saves nothing while employees are linked to the track. Dispose releases the
 * context.
 */
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
namespace BLL.WorkFlow
{
    /// <summary>
    /// One instance owns one context, so entities loaded by one call stay tracked and can be
    /// written by a later SaveChanges on the same instance.
    /// </summary>
    public class TrackRepository : BaseRepository, IRepository<TrackModel, int>
    {
        #region intialize

        /// <summary>
        /// Guards Dispose(bool) so the context is disposed at most once.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Created in the constructor and disposed only through Dispose(true).
        /// </summary>
        private readonly WorkFlowEntities dbContext;

        public TrackRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            // Reads ConnectionString from the base class, which has already been set because the
            // base constructor runs before this body.
            this.dbContext = new WorkFlowEntities(this.ConnectionString);
        }

        /// <summary>
        /// For callers that read no names: the names come in Arabic.
        /// </summary>
        public TrackRepository(string connectionString)
            : this(connectionString, Languages.Arabic)
        {
        }
        /// <summary>
        /// With disposing true the context is released; with false only the flag is set. A second
        /// call does nothing, because the flag is already true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.dbContext.Dispose();
                }
            }
            // Set outside the check, so the flag ends up true on both the disposing and the
            // non-disposing path.
            this.disposed = true;
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            this.Dispose(true);
            // Tells the runtime that no finalizer work remains for this object once the context
            // has been released.
            GC.SuppressFinalize(this);
        }
        #endregion
        /// <summary>
        /// Runs a count query, then a page query, then one pending-request check per returned item.
        /// Each check builds another repository and queries it, so a page of 20 tracks costs 20
        /// extra checks on top of the first two queries.
        /// </summary>
        public PagingResult<TrackModel> GetAll(SerchEmpTrackModel searchModel, PagingRequest pagingRequest)
        {
            // With no sort given, the caller's own pagingRequest is changed to sort by TrackNameEn
            // descending, and the caller sees that Sort value after the call.
            if (pagingRequest.Sort == null)
            {
                SortObject[] sortModel =
                {
                    new SortObject
                    {
                        ColumnName = "TrackNameEn",
                        SortDirection = SortDirection.Desc
                    }
                };
                pagingRequest.Sort = sortModel;
            }

            // The count is taken on the unprojected entity query, which uses the same filters as
            // the page query, so the total and the page agree.
            var totalResults = this.GetTrackQueryable(searchModel).Count();
            // With no matching tracks, a new PagingResult is returned without running the page
            // query or any pending-request check.
            if (totalResults == 0)
                return new PagingResult<TrackModel>();
            // ToPagingResult is given both the sort in pagingRequest and the total just counted,
            // so the count is not computed again.
            PagingResult<TrackModel> pagingResult = this.GetAllQueryable(searchModel).ToPagingResult(pagingRequest, totalResults);
            // TrackId is nullable on the model, so GetValueOrDefault passes 0 when it is missing.
            // RequestTypeId decides which repository answers the check.
            pagingResult.Items.ForEach(x => x.IsUsedInPendingRequest = CheckTrackUsedInPendingRequest(x.TrackId.GetValueOrDefault(), x.RequestTypeId));
            return pagingResult;
        }
        /// <summary>
        /// Returns a deferred query that callers can keep composing. It holds only scalar columns
        /// plus the request-type name, in Arabic or English depending on the repository language,
        /// and carries no step or child collections.
        /// </summary>
        public IQueryable<TrackModel> GetAllQueryable(SerchEmpTrackModel searchModel)
        {

            // The projection runs on the database side when the query is enumerated, so only the
            // listed columns are fetched.
            var track = this.GetTrackQueryable(searchModel)
              .Select(p => new TrackModel
              {
                  TrackId = p.TrackId,
                  TrackName = p.TrackName,
                  TrackNameEn = p.TrackNameEn,
                  RequestTypeId = p.RequestTypeId,
                  RequestTypeName = LanguageId == Languages.Arabic
                     ? p.WF_RequestType.RequestTypeName
                     : p.WF_RequestType.RequestTypeNameEn,
                  IsOrdered = p.IsOrdered,
                  IsDefault = p.IsDefault,
                  IsMaxDays = p.IsMaxDays,
                  IsClosed = p.IsClosed,
                  IgnoreDuplicateUser = p.IgnoreDuplicateUser

              });
            return track;
        }

        /// <summary>
        /// Every search is limited to tracks whose request type has IsUsed set and whose IsClosed
        /// equals the search's IsClosed, so open and closed tracks never come back together. On top
        /// of that comes either the field-by-field filter or the quick text search.
        /// </summary>
        private IQueryable<WF_Track> GetTrackQueryable(SerchEmpTrackModel employeeSearch)
        {
            // This base filter is the only filter left when a quick search is asked for with empty
            // text.
            var track = (from x in dbContext.WF_Track where x.WF_RequestType.IsUsed && x.IsClosed == employeeSearch.IsClosed select x).AsQueryable();
            // Each WhereIf adds its filter only when that criterion is set. For example,
            // SchRequestTypeId 3 with SrchUserTypeCode 5 returns tracks of request type 3 that
            // have at least one step for user type 5. Names are compared for exact equality.
            if (!employeeSearch.IsQuickSearch)
            {
                track = track.WhereIf(employeeSearch.SchRequestTypeId.HasValue, x => x.RequestTypeId == employeeSearch.SchRequestTypeId.Value)
                    .WhereIf(employeeSearch.SrchUserTypeCode.HasValue, x => x.WF_TrackDetail.Any(w => w.UserTypeId == employeeSearch.SrchUserTypeCode.Value))
                    .WhereIf(employeeSearch.SrchTrackRequestName != null, x => x.TrackName == employeeSearch.SrchTrackRequestName)
                    .WhereIf(employeeSearch.SrchTrackRequestNameEn != null, x => x.TrackNameEn == employeeSearch.SrchTrackRequestNameEn);
                return track;
            }
            else if (employeeSearch.IsQuickSearch && !string.IsNullOrEmpty(employeeSearch.SrchQuickSearch))
            {
                // Runs only when the quick-search text is non-empty; the result keeps the base
                // filter and adds the text match.
                track = this.ApplayQuickSearch(employeeSearch, track);
                return track;
            }
            // Reached when IsQuickSearch is set but the text is null or empty: only the base
            // filter applies.
            return track;
        }
        /// <summary>
        /// A track matches when its English name, its Arabic name or its request type's
        /// RequestTypeName contains the text, or when its id written as text equals the text
        /// exactly. A search for "12" matches track 12 and any track whose names contain "12".
        /// </summary>
        private IQueryable<WF_Track> ApplayQuickSearch(SerchEmpTrackModel search, IQueryable<WF_Track> listTrack)
        {
            listTrack = listTrack.Where(p => p.TrackNameEn.Contains(search.SrchQuickSearch) || p.TrackName.Contains(search.SrchQuickSearch) || p.WF_RequestType.RequestTypeName.Contains(search.SrchQuickSearch)
             || p.TrackId.ToString() == search.SrchQuickSearch);
            return listTrack;
        }
        /// <summary>
        /// Searches every request type for a bridge track. First throws when none exists, and with
        /// several bridge tracks the one returned depends on the database order, since no ordering
        /// is given.
        /// </summary>
        public int GetBridgeTrackId()
        {
            var bridgeTrackId = this.dbContext.WF_Track.First(p => p.IsBridge).TrackId;
            return bridgeTrackId;
        }
        /// <summary>
        /// Uses two queries: Any to test, then FirstOrDefault to fetch. The result is the id of the
        /// first track of this request type that allows skipping the main track, or null when there
        /// is none; with several matches the order is unspecified.
        /// </summary>
        public int? GetSkippableMainTrack(int requestTypeId)
        {
            if (this.dbContext.WF_Track.Any(p => p.AllowSkipMainTrack && p.RequestTypeId == requestTypeId))
                return this.dbContext.WF_Track.FirstOrDefault(p => p.AllowSkipMainTrack && p.RequestTypeId == requestTypeId).TrackId;
            return null;
        }
        /// <summary>
        /// Loads the track with its steps, each step's user type and security user, its levels,
        /// general types and nationalities in one eager query. Single throws when the id is
        /// unknown. After mapping, the child lists are rebuilt by hand from the entity.
        /// </summary>
        public TrackModel GetById(int id)
        {
            var mappedTracks = this.dbContext.WF_Track.Include(p => p.WF_TrackDetail).Include(p => p.WF_TrackDetail.Select(s => s.UserType)).Include(p => p.WF_TrackDetail.Select(s => s.SecurityUser)).Include(p => p.WF_TrackLevels).Include(p => p.WF_TrackGeneralTypes).Include(p => p.WF_TrackNationalities).Single(p => p.TrackId == id);
            TrackModel track = Mapper.Map<WF_Track, TrackModel>(mappedTracks);
            // A fresh list replaces the mapped one only when there are rows to copy, so the loop
            // below starts empty. With no rows the mapped value is left as it is.
            if (mappedTracks.WF_TrackLevels.Count > 0)
                track.WF_TrackLevels = new List<TrackLevelsModel>();

            // Only LevelCode is carried into the model; keys and the track id are not.
            foreach (WF_TrackLevels trackDetail in mappedTracks.WF_TrackLevels)
            {
                TrackLevelsModel Level = new TrackLevelsModel();
                Level.LevelCode = trackDetail.LevelCode;
                track.WF_TrackLevels.Add(Level);

            }

            // Same pattern as the levels: a fresh list only when rows exist, and only
            // GeneralTypeCode is copied.
            if (mappedTracks.WF_TrackGeneralTypes.Count > 0)
                track.WF_TrackGeneralTypes = new List<TrackGeneralTypesModel>();

            foreach (WF_TrackGeneralTypes trackDetail in mappedTracks.WF_TrackGeneralTypes)
            {
                TrackGeneralTypesModel Level = new TrackGeneralTypesModel();
                Level.GeneralTypeCode = trackDetail.GeneralTypeCode;
                track.WF_TrackGeneralTypes.Add(Level);

            }

            // Same pattern again, copying only NationalityCode.
            if (mappedTracks.WF_TrackNationalities.Count > 0)
                track.WF_TrackNationalities = new List<TrackNationalitiesModel>();

            foreach (WF_TrackNationalities trackDetail in mappedTracks.WF_TrackNationalities)
            {
                TrackNationalitiesModel Level = new TrackNationalitiesModel();
                Level.NationalityCode = trackDetail.NationalityCode;
                track.WF_TrackNationalities.Add(Level);

            }
            // Each step is appended to the WF_TrackDetail list already on the mapped model. Unlike
            // the other three collections, this list is not replaced first.
            foreach (WF_TrackDetail trackDetail in mappedTracks.WF_TrackDetail)
            {
                TrackDetailModel detail = new TrackDetailModel();
                detail.TrackId = trackDetail.TrackId;
                detail.StepNumber = trackDetail.StepNumber;
                detail.UserId = trackDetail.UserId;
                detail.UserTypeId = trackDetail.UserTypeId;
                detail.Skippable = trackDetail.Skippable;
                // The key joins user type, user id (0 when null) and step with underscores, then
                // adds Skippable, the track's request type and IsRecommandOnly. User type 4, no
                // user, step 2, skippable, request type 7 and not recommend-only give
                // "4_0_2,True,7,False".
                detail.UniqueId = string.Format("{0},{1},{2},{3}", string.Format("{0}_{1}_{2}", trackDetail.UserTypeId, trackDetail.UserId.GetValueOrDefault(), trackDetail.StepNumber), trackDetail.Skippable, mappedTracks.RequestTypeId, trackDetail.IsRecommandOnly);
                // Takes the step's user-type name in the repository language from the eagerly
                // loaded UserType.
                var userName = LanguageId == Languages.Arabic ? trackDetail.UserType.Arabic_Name : trackDetail.UserType.Name;
                // For user type 15 the security user's name is appended in brackets, such as
                // "Name(user1)". This relies on SecurityUser being loaded by the Include above.
                if (trackDetail.UserTypeId == 15)
                {
                    detail.UserTypeName = userName + "(" + trackDetail.SecurityUser.UserName + ")";
                }
                else
                {
                    detail.UserTypeName = userName;
                }
                track.WF_TrackDetail.Add(detail);
            }
            return track;
        }
        /// <summary>
        /// Adjusts the default and bridge flags of other tracks, then inserts the mapped track.
        /// Everything is written in one SaveChanges, and the new id is returned.
        /// </summary>
        public int Add(TrackModel model)
        {
            // A deferred query over tracks of the same request type. Each Where below runs it
            // again with its own extra filter.
            var existTracks = this.dbContext.WF_Track.Where(p => p.RequestTypeId == model.RequestTypeId);

            #region Optional Default Tracks
            // The branches are checked in order, so only the first that fits runs. For a default
            // track the order is: no codes, then vacation, then time permission, then general
            // request type. A default with both VacationCode and TimePermissionCode clears
            // defaults by vacation code only.
            if (model.IsDefault && model.GeneralRequestTypeCode == null && model.VacationCode == null && model.TimePermissionCode == null)
            {
                foreach (WF_Track item in existTracks.Where(p => p.IsDefault && p.GeneralRequestTypeCode == model.GeneralRequestTypeCode && p.VacationCode == model.VacationCode && p.TimePermissionCode == model.TimePermissionCode))
                {
                    item.IsDefault = false;
                    // Marking the entry Modified makes SaveChanges write the cleared flag in the
                    // same call that inserts the new track.
                    this.dbContext.Entry(item).State = System.Data.Entity.EntityState.Modified;
                }
            }
            else if (model.IsDefault && model.VacationCode != null)
            {
                // Clears every other default of this request type that has the same vacation code,
                // whatever its other codes are.
                foreach (WF_Track item in existTracks.Where(p => p.IsDefault && p.VacationCode == model.VacationCode))
                {
                    item.IsDefault = false;
                    this.dbContext.Entry(item).State = System.Data.Entity.EntityState.Modified;
                }
            }
            else if (model.IsDefault && model.TimePermissionCode != null)
            {
                // Same as the vacation branch, keyed on time-permission code.
                foreach (WF_Track item in existTracks.Where(p => p.IsDefault && p.TimePermissionCode == model.TimePermissionCode))
                {
                    item.IsDefault = false;
                    this.dbContext.Entry(item).State = System.Data.Entity.EntityState.Modified;
                }
            }
            else if (model.IsDefault && model.GeneralRequestTypeCode != null)
            {
                // Same again, keyed on general request-type code.
                foreach (WF_Track item in existTracks.Where(p => p.IsDefault && p.GeneralRequestTypeCode == model.GeneralRequestTypeCode))
                {
                    item.IsDefault = false;
                    this.dbContext.Entry(item).State = System.Data.Entity.EntityState.Modified;
                }
            }
            else if (!model.IsDefault && model.VacationCode != null)
            {
                // A non-default track is made default when no default exists for its vacation
                // code. This check spans all request types, not just existTracks. For non-default
                // tracks the order of precedence is vacation, then general request type, then time
                // permission.
                var isThereDefault = this.dbContext.WF_Track.Any(p => p.IsDefault && p.VacationCode == model.VacationCode);
                if (!isThereDefault)
                    model.IsDefault = true;
            }
            else if (!model.IsDefault && model.GeneralRequestTypeCode != null)
            {
                // Same rule for the general request-type code, reached only when VacationCode is
                // null.
                var isThereDefault = this.dbContext.WF_Track.Any(p => p.IsDefault && p.GeneralRequestTypeCode == model.GeneralRequestTypeCode);
                if (!isThereDefault)
                    model.IsDefault = true;
            }
            else if (!model.IsDefault && model.TimePermissionCode != null)
            {
                // Same rule for the time-permission code, reached only when the other two codes
                // are null.
                var isThereDefault = this.dbContext.WF_Track.Any(p => p.IsDefault && p.TimePermissionCode == model.TimePermissionCode);
                if (!isThereDefault)
                    model.IsDefault = true;
            }
            #endregion

            #region bridge Tracks
            // Clears the bridge flag on every other track of this request type, so after the save
            // the new track is the only bridge for it.
            if (model.IsBridge)
            {
                foreach (WF_Track item in existTracks.Where(p => p.IsBridge))
                {
                    item.IsBridge = false;
                    this.dbContext.Entry(item).State = System.Data.Entity.EntityState.Modified;
                }
            }
            #endregion

            // Mapping happens after the branches above, because they may have set model.IsDefault
            // to true.
            var track = Mapper.Map<TrackModel, WF_Track>(model);
            this.dbContext.WF_Track.Add(track);
            // One SaveChanges writes the cleared flags and the new track together. OperationResult
            // receives the number of entries it wrote.
            this.OperationResult = this.dbContext.SaveChanges();
            // Read after the save, which is when a store-generated key is filled in on the entity.
            return track.TrackId;
        }
        /// <summary>
        /// Follows the same flag rules as Add, excluding the edited track itself. It then copies
        /// the model's scalars onto the loaded entity, replaces all four child collections, and
        /// saves everything once.
        /// </summary>
        public void Edit(TrackModel model)
        {
            // Already limited to default or bridge tracks of the same request type other than this
            // one; the Where clauses below narrow it further.
            var existTracks = this.dbContext.WF_Track.Where(p => (p.IsDefault || p.IsBridge) && p.RequestTypeId == model.RequestTypeId && p.TrackId != model.TrackId);
            #region Optional Default Tracks
            // For a default track the branch order here is: no codes, vacation, general request
            // type, then time permission.
            if (model.IsDefault && model.GeneralRequestTypeCode == null && model.VacationCode == null && model.TimePermissionCode == null)
            {
                foreach (WF_Track item in existTracks.Where(p => p.IsDefault && p.GeneralRequestTypeCode == model.GeneralRequestTypeCode && p.VacationCode == model.VacationCode && p.TimePermissionCode == model.TimePermissionCode))
                {
                    item.IsDefault = false;
                    this.dbContext.Entry(item).State = System.Data.Entity.EntityState.Modified;

                }
            }
            else if (model.IsDefault && model.VacationCode != null)
            {
                // Clears other defaults of this request type that have the same vacation code.
                foreach (WF_Track item in existTracks.Where(p => p.IsDefault && p.VacationCode == model.VacationCode))
                {
                    item.IsDefault = false;
                    this.dbContext.Entry(item).State = System.Data.Entity.EntityState.Modified;

                }
            }
            else if (model.IsDefault && model.GeneralRequestTypeCode != null)
            {
                // Clears other defaults of this request type that have the same general
                // request-type code.
                foreach (WF_Track item in existTracks.Where(p => p.IsDefault && p.GeneralRequestTypeCode == model.GeneralRequestTypeCode))
                {
                    item.IsDefault = false;
                    this.dbContext.Entry(item).State = System.Data.Entity.EntityState.Modified;

                }
            }
            else if (model.IsDefault && model.TimePermissionCode != null)
            {
                // Clears other defaults of this request type that have the same time-permission
                // code.
                foreach (WF_Track item in existTracks.Where(p => p.IsDefault && p.TimePermissionCode == model.TimePermissionCode))
                {
                    item.IsDefault = false;
                    this.dbContext.Entry(item).State = System.Data.Entity.EntityState.Modified;

                }
            }
            else if (!model.IsDefault && model.GeneralRequestTypeCode != null)
            {
                // For a non-default track the order here is general request type first, then
                // vacation, then time permission. The existence check spans all request types and
                // leaves out this track, so a track that was the only default for its code stays
                // default.
                var isThereDefault = this.dbContext.WF_Track.Any(p =>p.IsDefault && p.TrackId != model.TrackId && p.GeneralRequestTypeCode == model.GeneralRequestTypeCode);
                if (!isThereDefault)
                    model.IsDefault = true;
            }
            else if (!model.IsDefault && model.VacationCode != null)
            {
                // Same rule for the vacation code, excluding this track.
                var isThereDefault = this.dbContext.WF_Track.Any(p =>p.IsDefault && p.TrackId != model.TrackId && p.VacationCode == model.VacationCode);
                if (!isThereDefault)
                    model.IsDefault = true;
            }
            else if (!model.IsDefault && model.TimePermissionCode != null)
            {
                // Same rule for the time-permission code, excluding this track.
                var isThereDefault = this.dbContext.WF_Track.Any(p =>p.IsDefault && p.TrackId != model.TrackId && p.TimePermissionCode == model.TimePermissionCode);
                if (!isThereDefault)
                    model.IsDefault = true;
            }

            #endregion

            #region bridge Tracks
            // Leaves the edited track as the only bridge of its request type.
            if (model.IsBridge)
            {
                foreach (WF_Track item in existTracks.Where(p => p.IsBridge))
                {
                    item.IsBridge = false;
                    this.dbContext.Entry(item).State = System.Data.Entity.EntityState.Modified;

                }
            }
            #endregion

            // Loads the entity with its four child collections so they can be replaced below.
            // Single throws when the id is unknown.
            WF_Track track = this.dbContext.WF_Track.Include(p => p.WF_TrackDetail).Include(p => p.WF_TrackLevels).Include(p => p.WF_TrackGeneralTypes).Include(p => p.WF_TrackNationalities).Single(p => p.TrackId == model.TrackId);
            // SetValues copies every model property whose name matches a scalar property on the
            // entity; navigation collections are not touched.
            this.dbContext.Entry(track).CurrentValues.SetValues(model);

            // Old steps are removed and the model's steps mapped in as new rows.
            // model.WF_TrackDetail is enumerated without a null check, so it must not be null.
            this.dbContext.WF_TrackDetail.RemoveRange(track.WF_TrackDetail.Where(p => p.TrackId == model.TrackId));
            foreach (TrackDetailModel trackDetailModel in model.WF_TrackDetail)
            {
                var trackDetail = Mapper.Map<TrackDetailModel, WF_TrackDetail>(trackDetailModel);
                track.WF_TrackDetail.Add(trackDetail);
            }


            #region  Track Levels
            // Levels are removed even when the model has none, so a null model list leaves the
            // track with no levels. The same holds for general types and nationalities below.
            this.dbContext.WF_TrackLevels.RemoveRange(track.WF_TrackLevels.Where(p => p.TrackId == model.TrackId));
            if (model.WF_TrackLevels != null)
            {
                foreach (TrackLevelsModel trackDetailModel in model.WF_TrackLevels)
                {
                    var trackLevel = Mapper.Map<TrackLevelsModel, WF_TrackLevels>(trackDetailModel);
                    track.WF_TrackLevels.Add(trackLevel);
                }
            }
            #endregion

            #region  Track GeneralTypes
            // Replaced the same way as levels.
            this.dbContext.WF_TrackGeneralTypes.RemoveRange(track.WF_TrackGeneralTypes.Where(p => p.TrackId == model.TrackId));
            if (model.WF_TrackGeneralTypes != null)
            {
                foreach (TrackGeneralTypesModel trackDetailModel in model.WF_TrackGeneralTypes)
                {
                    var trackGeneralType = Mapper.Map<TrackGeneralTypesModel, WF_TrackGeneralTypes>(trackDetailModel);
                    track.WF_TrackGeneralTypes.Add(trackGeneralType);
                }
            }
            #endregion

            #region  Track Nationalities
            // Replaced the same way as levels.
            this.dbContext.WF_TrackNationalities.RemoveRange(track.WF_TrackNationalities.Where(p => p.TrackId == model.TrackId));
            if (model.WF_TrackNationalities != null)
            {
                foreach (TrackNationalitiesModel trackDetailModel in model.WF_TrackNationalities)
                {
                    var trackNat = Mapper.Map<TrackNationalitiesModel, WF_TrackNationalities>(trackDetailModel);
                    track.WF_TrackNationalities.Add(trackNat);
                }
            }
            #endregion

            // Makes the context register the collection additions and the scalar changes before
            // they are saved.
            this.dbContext.ChangeTracker.DetectChanges();
            // A single save writes the flag changes, the scalar update and all removed and added
            // child rows.
            this.OperationResult = this.dbContext.SaveChanges();
        }
        /// <summary>
        /// Refuses when any employee is linked to the track: OperationResult becomes -1 and nothing
        /// is removed. Otherwise it removes the track's max-days ranges with their detail rows,
        /// then its steps, levels and nationalities, then the track, all in one save.
        /// </summary>
        public void Delete(int id)
        {
            WF_Track track = this.dbContext.WF_Track.Single(p => p.TrackId == id);
            // Query().Count() runs a COUNT in the database without loading the collection.
            var IsRelatedToEmployee = this.dbContext.Entry(track).Collection(b => b.WF_EmployeeTrack).Query().Count();
            if (IsRelatedToEmployee > 0)
            {
                this.OperationResult = -1;
                return;
            }
            #region MaxDays
            // Range ids are pulled into memory first, so the detail delete can filter on them with
            // a Contains list.
            if (this.dbContext.WF_TrackMaxDays.Any(p => p.TrackId == id))
            {
                var trackMaxDaysIdz = this.dbContext.WF_TrackMaxDays.Where(p => p.TrackId == id).Select(x => x.TrackMaxDaysId).ToList();
                this.dbContext.WF_TrackMaxDaysDetail.RemoveRange(this.dbContext.WF_TrackMaxDaysDetail.Where(p => trackMaxDaysIdz.Contains(p.TrackMaxDaysId)));
                this.dbContext.WF_TrackMaxDays.RemoveRange(this.dbContext.WF_TrackMaxDays.Where(p => p.TrackId == id));
            }
            #endregion
            this.dbContext.WF_TrackDetail.RemoveRange(this.dbContext.WF_TrackDetail.Where(p => p.TrackId == id));
            this.dbContext.WF_TrackLevels.RemoveRange(this.dbContext.WF_TrackLevels.Where(p => p.TrackId == id));
            this.dbContext.WF_TrackNationalities.RemoveRange(this.dbContext.WF_TrackNationalities.Where(p => p.TrackId == id));
            // Removed last in the change set, after its child rows have been marked for removal.
            this.dbContext.WF_Track.Remove(track);
            // OperationResult is the number of rows written by this save, or stays -1 from the
            // early return above.
            this.OperationResult = this.dbContext.SaveChanges();
        }
        #region CopyTrack
        /// <summary>
        /// Closes the source track and clears its default flag, inserts a copy with fresh child
        /// rows, then copies its max-days ranges in a second save and returns the copy's id.
        /// trackId must exist: with no match SingleOrDefault yields null, and the next use of track
        /// throws.
        /// </summary>
        public int CopyTrack(int trackId)
        {
            WF_Track track = this.dbContext.WF_Track.Include(p => p.WF_TrackDetail).Include(p => p.WF_TrackLevels).Include(p => p.WF_TrackGeneralTypes).Include(p => p.WF_TrackNationalities).Include(p => p.WF_TrackMaxDays).Include(p => p.WF_UserTrackNotification).SingleOrDefault(p => p.TrackId == trackId);
            // The model is mapped before the flags change, so the copy keeps the source's original
            // flags. A default, open source gives a default, open copy, while the source itself
            // becomes closed and non-default.
            var trackModel = Mapper.Map<WF_Track, TrackModel>(track);
            if (track.IsDefault)
            {
                track.IsDefault = false;
            }
            // The source is always closed, whatever its previous state.
            track.IsClosed = true;
            this.dbContext.Entry(track).State = System.Data.Entity.EntityState.Modified;
            // A zero id lets the mapped copy be inserted as a new row rather than matching the
            // source.
            trackModel.TrackId = 0;
            foreach (var trackDetail in trackModel.WF_TrackDetail)
            {
                trackDetail.TrackId = 0;
                trackDetail.TrackDetailId = 0;
            }
            // The child collections are rebuilt from the source entity as new instances, so the
            // source's tracked children are not reattached to the copy.
            var model = Mapper.Map<TrackModel, WF_Track>(trackModel);
            //new tracks
            model.WF_TrackLevels = track.WF_TrackLevels.Select(p => new WF_TrackLevels
            {
                LevelCode = p.LevelCode

            }).ToList();

            // As with the levels above, only the code column is copied. Keys and the track
            // reference are left unset, so they are filled from the new parent when it is
            // inserted.
            model.WF_TrackGeneralTypes = track.WF_TrackGeneralTypes.Select(p => new WF_TrackGeneralTypes
            {
                GeneralTypeCode = p.GeneralTypeCode
            }).ToList();
            model.WF_TrackNationalities = track.WF_TrackNationalities.Select(p => new WF_TrackNationalities
            {
                NationalityCode = p.NationalityCode
            }).ToList();
            // Notification settings are carried over per user for the copy.
            model.WF_UserTrackNotification = track.WF_UserTrackNotification.Select(p => new WF_UserTrackNotification
            {
                RequestTypeId = p.RequestTypeId,
                UserId = p.UserId,
                RecieveEmailNotifications = p.RecieveEmailNotifications,
                RecieveMobileNotifications = p.RecieveMobileNotifications
            }).ToList();
            // Steps are rebuilt from the entity with only these five columns, replacing whatever
            // the mapper produced from trackModel.
            model.WF_TrackDetail = track.WF_TrackDetail.Select(p => new WF_TrackDetail
            {
                UserTypeId = p.UserTypeId,
                StepNumber = p.StepNumber,
                Skippable = p.Skippable,
                UserId = p.UserId,
                IsRecommandOnly = p.IsRecommandOnly,
            }).ToList();
            // The same SaveChanges also writes the source's closed and default changes marked
            // above.
            this.dbContext.WF_Track.Add(model);
            this.OperationResult = this.dbContext.SaveChanges();
            // This id now exists before the ranges are copied, so the ranges can point to it.
            var newTrackId = model.TrackId;

            #region MaxDays
            // The ranges are copied in a second save. If it fails, the copy already exists without
            // ranges, and the source is already closed.
            if (track.WF_TrackMaxDays != null && track.WF_TrackMaxDays.Count > 0)
            {
                var TrackMaxDaysIdz = track.WF_TrackMaxDays.Select(x => x.TrackMaxDaysId).ToList();
                // The ranges are loaded again with their detail rows by id, since the eager load
                // above fetched them without details.
                var oldTrackMaxDaysIdz = this.dbContext.WF_TrackMaxDays.Include(x => x.WF_TrackMaxDaysDetail).Where(x => TrackMaxDaysIdz.Contains(x.TrackMaxDaysId)).ToList();
                foreach (WF_TrackMaxDays item in oldTrackMaxDaysIdz)
                {
                    var trackMaxDaysModel = Mapper.Map<WF_TrackMaxDays, TrackMaxDaysModel>(item);
                    // Zeroing the range and detail keys and setting TrackId makes each mapped
                    // range insert as a new row under the copy.
                    trackMaxDaysModel.TrackMaxDaysId = 0;
                    trackMaxDaysModel.TrackId = newTrackId;
                    foreach (var trackDetail in trackMaxDaysModel.WF_TrackMaxDaysDetail)
                    {
                        trackDetail.TrackMaxDaysId = 0;
                        trackDetail.TrackMaxDaysDetailId = 0;
                    }
                    var model2 = Mapper.Map<TrackMaxDaysModel, WF_TrackMaxDays>(trackMaxDaysModel);
                    this.dbContext.WF_TrackMaxDays.Add(model2);
                }
                // Overwrites the OperationResult of the first save with this save's count.
                this.OperationResult = this.dbContext.SaveChanges();
            }
            #endregion

            return newTrackId;

        }
        #endregion
        /// <summary>
        /// Reports conflicts with other tracks of the same request type: -3 when both a default and
        /// a bridge already exist, -2 for a bridge only, -1 for a default only, and 1 for none. A
        /// default conflicts only when all three codes equal the model's. A model that is default
        /// and bridge, with another default but no other bridge, gives -1.
        /// </summary>
        public int CheckTrackOptions(TrackModel model)
        {
            bool isTherIsDefault = false;
            bool isThereIsBridge = false;
            if (model.IsDefault)
            {
                // Runs only when the model is default; the track's own id is excluded so that
                // editing a track does not conflict with itself.
                isTherIsDefault = this.dbContext.WF_Track.Any(p =>
                    p.IsDefault && p.RequestTypeId == model.RequestTypeId && p.TrackId != model.TrackId && p.GeneralRequestTypeCode == model.GeneralRequestTypeCode && p.VacationCode == model.VacationCode && p.TimePermissionCode == model.TimePermissionCode);
            }

            if (model.IsBridge)
            {
                isThereIsBridge = this.dbContext.WF_Track.Any(p => p.IsBridge && p.RequestTypeId == model.RequestTypeId && p.TrackId != model.TrackId);
            }
            if (isTherIsDefault && isThereIsBridge)
            {
                return -3;
            }
            if (isThereIsBridge)
            {
                return -2;
            }
            if (isTherIsDefault)
            {
                return -1;
            }
            return 1;
        }
        /// <summary>
        /// Returns only open tracks of this request type whose overload-budget flag matches the
        /// argument, as id and names.
        /// </summary>
        public System.Collections.Generic.List<TrackModel> GetTracksByRequestType(int requestTypeId, bool isOverloadBudget)
        {
            return this.dbContext.WF_Track.Where(p => p.RequestTypeId == requestTypeId && p.IsOverloadBudget == isOverloadBudget && p.IsClosed == false).Select(p => new TrackModel
            {
                TrackId = p.TrackId,
                TrackName = p.TrackName,
                TrackNameEn = p.TrackNameEn
            }).ToList();
        }
        /// <summary>
        /// Unlike GetTracksByRequestType this does not filter on IsClosed, so closed tracks are
        /// included.
        /// </summary>
        public List<TrackModel> GetAppraisalTracksByRequestType(int requestTypeId)
        {
            return this.dbContext.WF_Track.Where(p => p.RequestTypeId == requestTypeId && p.RelatedBonusAppraisal).Select(p => new TrackModel
            {
                TrackId = p.TrackId,
                TrackName = p.TrackName,
                TrackNameEn = p.TrackNameEn
            }).ToList();
        }

        /// <summary>
        /// Same shape, filtered on the promotion-increase flag instead of the bonus-appraisal flag.
        /// </summary>
        public List<TrackModel> GetAppraisalTracksPromotionByRequestType(int requestTypeId)
        {
            return this.dbContext.WF_Track.Where(p => p.RequestTypeId == requestTypeId && p.RelatedPromotionIncrease).Select(p => new TrackModel
            {
                TrackId = p.TrackId,
                TrackName = p.TrackName,
                TrackNameEn = p.TrackNameEn
            }).ToList();
        }

        /// <summary>
        /// Returns the first default track of the request type. With no default it returns the
        /// first track of any kind, closed or open, and null when the type has no tracks. Neither
        /// lookup is ordered.
        /// </summary>
        public TrackModel GetTrackByRequestType(int requestTypeId)
        {
            TrackModel model = new TrackModel();
            var traackModel = this.dbContext.WF_Track.Where(p => p.RequestTypeId == requestTypeId && p.IsDefault == true).FirstOrDefault();
            if (traackModel != null)
            {
                model.TrackId = traackModel.TrackId;
                model.TrackName = traackModel.TrackName;
                model.TrackNameEn = traackModel.TrackNameEn;
                return model;
            }
            else
            {
                model = this.dbContext.WF_Track.Where(p => p.RequestTypeId == requestTypeId).Select(p => new TrackModel
                {
                    TrackId = p.TrackId,
                    TrackName = p.TrackName,
                    TrackNameEn = p.TrackNameEn
                }).FirstOrDefault();
                return model;
            }
        }
        /// <summary>
        /// A lighter form of GetById: it loads only steps, keeps TrackDetailId, and sets no names
        /// or UniqueId. Steps are appended to the mapped list, and Single throws on an unknown id.
        /// </summary>
        public TrackModel GetTrackById(int id)
        {
            var mappedTracks = this.dbContext.WF_Track.Include(p => p.WF_TrackDetail).Single(p => p.TrackId == id);
            TrackModel track = Mapper.Map<WF_Track, TrackModel>(mappedTracks);
            foreach (WF_TrackDetail trackDetail in mappedTracks.WF_TrackDetail)
            {
                TrackDetailModel detail = new TrackDetailModel
                {
                    TrackDetailId = trackDetail.TrackDetailId,
                    TrackId = trackDetail.TrackId,
                    UserTypeId = trackDetail.UserTypeId,
                    UserId = trackDetail.UserId,
                    StepNumber = trackDetail.StepNumber
                };
                track.WF_TrackDetail.Add(detail);
            }
            return track;
        }
        /// <summary>
        /// Lists the levels not yet used by other open tracks of the request type, so each level
        /// stays on one open track. Passing trackId leaves that track out of the check. With open
        /// tracks 1 (levels A, B) and 2 (level C), a call with trackId 2 hides A and B but offers
        /// C.
        /// </summary>
        public List<LevelModel> GetLevelsByRequestType(Languages currentLanguage, int requestTypeId, int? trackId, DropDownTextKinds textKind)
        {
            var requestTypeTrackId = this.dbContext.WF_Track.Where(p => p.RequestTypeId == requestTypeId && p.IsClosed == false).WhereIf(trackId.HasValue, p => p.TrackId != trackId).Select(p => p.TrackId).ToList();
            // Distinct runs in memory on the loaded codes, and the list is then sent back as a
            // Contains filter.
            var requestTypeLevelCodes = this.dbContext.WF_TrackLevels.Where(p => requestTypeTrackId.Contains(p.TrackId)).Select(x => x.LevelCode).ToList().Distinct();
            // LevelCode text gives plain names. Any other text kind prefixes the code to both
            // names, so code 5 named "X" shows as "5-X". LevelName stays unprefixed either way.
            if (textKind == DropDownTextKinds.LevelCode)
            {
                return this.dbContext.Levels.Where(p => !requestTypeLevelCodes.Contains(p.LevelCode)).Select(s => new LevelModel
                {
                    LevelCode = s.LevelCode,
                    Name = s.Name,
                    Arabic_Name = s.Arabic_Name,
                    LevelName = currentLanguage == Languages.Arabic ? s.Arabic_Name : s.Name,
                }).ToList();
            }
            return this.dbContext.Levels.Where(p => !requestTypeLevelCodes.Contains(p.LevelCode)).Select(s => new LevelModel
            {
                LevelCode = s.LevelCode,
                Name = s.LevelCode + "-" + s.Name,
                Arabic_Name = s.LevelCode + "-" + s.Arabic_Name,
                LevelName = currentLanguage == Languages.Arabic ? s.Arabic_Name : s.Name,
            }).ToList();
        }
        /// <summary>
        /// All levels, with LevelName chosen by the language passed in rather than the repository's
        /// own.
        /// </summary>
        public List<LevelModel> GetAllLevels(Languages currentLanguage)
        {
            return this.dbContext.Levels.Select(s => new LevelModel
            {
                LevelCode = s.LevelCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name,
                LevelName = currentLanguage == Languages.Arabic ? s.Arabic_Name : s.Name,
            }).ToList();
        }

        #region Max Days

        #region Add
        /// <summary>
        /// Inserts one day-count range with whatever detail rows the mapper produces, and returns
        /// its id after the save.
        /// </summary>
        public int AddTrackMaxDays(TrackMaxDaysModel model)
        {
            var existTrackMaxDays = Mapper.Map<TrackMaxDaysModel, WF_TrackMaxDays>(model);
            this.dbContext.WF_TrackMaxDays.Add(existTrackMaxDays);
            this.OperationResult = this.dbContext.SaveChanges();
            return existTrackMaxDays.TrackMaxDaysId;
        }
        #endregion

        #region Edit

        /// <summary>
        /// Copies the model's scalars onto the loaded range, replaces all of its detail rows with
        /// the model's, then saves once. model.WF_TrackMaxDaysDetail must not be null, and Single
        /// throws on an unknown id.
        /// </summary>
        public void EditTrackMaxDays(TrackMaxDaysModel model)
        {
            WF_TrackMaxDays track = this.dbContext.WF_TrackMaxDays.Include(p => p.WF_TrackMaxDaysDetail).Single(p => p.TrackMaxDaysId == model.TrackMaxDaysId);
            this.dbContext.Entry(track).CurrentValues.SetValues(model);

            this.dbContext.WF_TrackMaxDaysDetail.RemoveRange(track.WF_TrackMaxDaysDetail.Where(p => p.TrackMaxDaysId == model.TrackMaxDaysId));
            foreach (TrackMaxDaysDetailModel trackDetailModel in model.WF_TrackMaxDaysDetail)
            {
                var trackDetail = Mapper.Map<TrackMaxDaysDetailModel, WF_TrackMaxDaysDetail>(trackDetailModel);
                track.WF_TrackMaxDaysDetail.Add(trackDetail);
            }
            this.dbContext.ChangeTracker.DetectChanges();
            this.OperationResult = this.dbContext.SaveChanges();
        }
        #endregion

        #region Get
        /// <summary>
        /// The id must exist: FirstOrDefault gives null for an unknown id, and the loop below
        /// dereferences it. Each detail costs one user-type lookup, plus a security-user lookup for
        /// user type 15.
        /// </summary>
        public TrackMaxDaysModel GetTrackMaxDaysById(int trackMaxDaysId)
        {
            var mappedTracks = this.dbContext.WF_TrackMaxDays.Include(p => p.WF_TrackMaxDaysDetail).Where(x => x.TrackMaxDaysId == trackMaxDaysId).FirstOrDefault();
            TrackMaxDaysModel track = Mapper.Map<WF_TrackMaxDays, TrackMaxDaysModel>(mappedTracks);

            List<TrackMaxDaysDetailModel> listTrackMaxDays = new List<TrackMaxDaysDetailModel>();
            foreach (WF_TrackMaxDaysDetail trackDetail in mappedTracks.WF_TrackMaxDaysDetail)
            {
                TrackMaxDaysDetailModel detail = new TrackMaxDaysDetailModel();

                detail.TrackMaxDaysId = trackDetail.TrackMaxDaysId;
                detail.StepNumber = trackDetail.StepNumber;
                detail.UserId = trackDetail.UserId;
                detail.UserTypeId = trackDetail.UserTypeId;
                detail.Skippable = trackDetail.Skippable;
                // This key differs from GetById's: the parts are user type, user id (0 when null),
                // Skippable and step, joined by commas. User type 4, no user, not skippable, step
                // 2 give "4,0,False,2".
                detail.UniqueId = string.Format("{0},{1},{2},{3}", trackDetail.UserTypeId, trackDetail.UserId.GetValueOrDefault(), trackDetail.Skippable, trackDetail.StepNumber);
                var userType = this.dbContext.UserTypes.Where(x => x.UserTypeCode == trackDetail.UserTypeId).FirstOrDefault();
                var userName = LanguageId == Languages.Arabic ? userType.Arabic_Name : userType.Name;
                if (trackDetail.UserTypeId == 15)
                {
                    var securityUser = this.dbContext.SecurityUsers.Where(x => x.SecurityUserCode == trackDetail.UserId).FirstOrDefault();
                    detail.UserTypeName = userName + "(" + securityUser.UserName + ")";
                }
                else
                {
                    detail.UserTypeName = userName;
                }
                listTrackMaxDays.Add(detail);
            }
            // The hand-built list replaces whatever the mapper put on the model.
            track.WF_TrackMaxDaysDetail = listTrackMaxDays;
            return track;
        }


        /// <summary>
        /// Returns every range of the track with its detail rows, and marks the range with the
        /// highest id as LastRow.
        /// </summary>
        public List<TrackMaxDaysModel> GetTrackMaxDays(int trackId)
        {
            var query = this.dbContext.WF_TrackMaxDays.Include(p => p.WF_TrackMaxDaysDetail).Where(x => x.TrackId == trackId).ToList();
            var trackMaxDaysModel = Mapper.Map<List<WF_TrackMaxDays>, List<TrackMaxDaysModel>>(query);

            // Max is recomputed for each item, so n ranges cost n scans. An empty list never calls
            // Max, so it does not throw.
            trackMaxDaysModel.ForEach(x => x.LastRow = (trackMaxDaysModel.Max(b => b.TrackMaxDaysId) == x.TrackMaxDaysId));

            return trackMaxDaysModel;
        }

        /// <summary>
        /// Gives the minimum for the next range: one more than the maximum of the highest-id range,
        /// or of the track itself when it has no ranges. A last range ending at 10 gives 11, and a
        /// null maximum gives 1. An unknown track makes the track lookup null and throws.
        /// </summary>
        public int GetNextMinDaysCount(int trackId)
        {
            int? MintDaysCount = 0;
            if (this.dbContext.WF_TrackMaxDays.Any(x => x.TrackId == trackId))
            {
                MintDaysCount = this.dbContext.WF_TrackMaxDays.Where(x => x.TrackId == trackId).OrderByDescending(x => x.TrackMaxDaysId).FirstOrDefault().MaxDaysCount;
            }
            else
            {
                MintDaysCount = this.dbContext.WF_Track.Where(x => x.TrackId == trackId).FirstOrDefault().MaxDaysCount;
            }

            return MintDaysCount.GetValueOrDefault() + 1;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Removes the range's detail rows and the range in one save. Single throws on an unknown
        /// id.
        /// </summary>
        public void DeleteTrackMaxDays(int id)
        {
            WF_TrackMaxDays track = this.dbContext.WF_TrackMaxDays.Single(p => p.TrackMaxDaysId == id);
            this.dbContext.WF_TrackMaxDaysDetail.RemoveRange(this.dbContext.WF_TrackMaxDaysDetail.Where(p => p.TrackMaxDaysId == id));
            this.dbContext.WF_TrackMaxDays.Remove(track);
            this.OperationResult = this.dbContext.SaveChanges();
        }
        #endregion
        /// <summary>
        /// Sets the track's steps to null, then fills them from the first range whose minimum is at
        /// most daysCont and whose maximum, counted as 0 when null, is at least daysCont. With
        /// ranges 1–5 and 6–10, a daysCont of 7 takes the second range's steps. With no covering
        /// range the track is returned with null steps.
        /// </summary>
        public TrackModel OverrideTrackDetail(TrackModel track, int daysCont)
        {
            track.WF_TrackDetail = null;
            var listTrackMaxDays = GetTrackMaxDays(track.TrackId.GetValueOrDefault());
            if (listTrackMaxDays != null && listTrackMaxDays.Any(x => x.MinDaysCount <= daysCont && (x.MaxDaysCount.GetValueOrDefault() >= daysCont)))
            {
                // When several ranges cover the count, the first in list order wins, and that list
                // has no explicit ordering.
                List<TrackMaxDaysDetailModel> listTrackMaxDaysx = listTrackMaxDays.Where(x => x.MinDaysCount <= daysCont && (x.MaxDaysCount.GetValueOrDefault() >= daysCont)).FirstOrDefault().WF_TrackMaxDaysDetail;
                List<TrackDetailModel> listTrackMaxDaysDetail = new List<TrackDetailModel>();
                foreach (TrackMaxDaysDetailModel trackDetail in listTrackMaxDaysx)
                {
                    TrackDetailModel detail = new TrackDetailModel();
                    detail.TrackId = track.TrackId.GetValueOrDefault();
                    detail.StepNumber = trackDetail.StepNumber;
                    detail.UserId = trackDetail.UserId;
                    detail.UserTypeId = trackDetail.UserTypeId;
                    detail.Skippable = trackDetail.Skippable;
                    // Uses the same key layout as GetTrackMaxDaysById, not GetById's.
                    detail.UniqueId = string.Format("{0},{1},{2},{3}", trackDetail.UserTypeId, trackDetail.UserId.GetValueOrDefault(), trackDetail.Skippable, trackDetail.StepNumber);
                    var userType = this.dbContext.UserTypes.Where(x => x.UserTypeCode == trackDetail.UserTypeId).FirstOrDefault();
                    var userName = LanguageId == Languages.Arabic ? userType.Arabic_Name : userType.Name;
                    // Adds the security user's name as in the other two methods; each step costs
                    // its own lookup queries.
                    if (trackDetail.UserTypeId == 15)
                    {
                        var securityUser = this.dbContext.SecurityUsers.Where(x => x.SecurityUserCode == trackDetail.UserId).FirstOrDefault();
                        detail.UserTypeName = userName + "(" + securityUser.UserName + ")";
                    }
                    else
                    {
                        detail.UserTypeName = userName;
                    }
                    listTrackMaxDaysDetail.Add(detail);
                }
                track.WF_TrackDetail = listTrackMaxDaysDetail;
            }
            return track;
        }
        #endregion
        /// <summary>
        /// True when any track other than the given id allows skipping the main track. A null id
        /// checks every track.
        /// </summary>
        public bool CheckIfExistTrackAllowSkipPenaltyReq(int? id)
        {
            return this.dbContext.WF_Track.WhereIf(id.HasValue, x => x.TrackId != id).Any(x => x.AllowSkipMainTrack);
        }
        /// <summary>
        /// Picks a repository by request type, builds it with this repository's connection string
        /// and language, and returns its answer on whether the track is in use. One new repository
        /// is created per call.
        /// </summary>
        public bool CheckTrackUsedInPendingRequest(int trackId, int requestTypeId)
        {
            bool isTrackUsedInPendingRequest = false;
            switch (requestTypeId)
            {
                case (int)RequestTypes.PermissionRequest:
                    var permissionRequestRepository = new PermissionRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = permissionRequestRepository.CheckHavePermissionRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.Overtime:
                    var overtimeRequestRepository = new OverTimeRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = overtimeRequestRepository.CheckHaveOverTimeRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.Tickets:
                    var airTicketRequestRepository = new AirTicketRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = airTicketRequestRepository.CheckHaveAirTicketRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.FingerPrintCorrection:
                    var fingerPrintRequestRepository = new FingerPrintRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = fingerPrintRequestRepository.CheckHaveFingerPrintRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.HireDate:
                    var newHireRequestRepository = new NewHireRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = newHireRequestRepository.CheckHaveNewHireRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.Resignation:
                    var resignationRequestRepository = new ResignationRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = resignationRequestRepository.CheckHaveResignationRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.CasualRequest:
                    var casualRequestRepository = new CasualRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = casualRequestRepository.CheckHaveCasualRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.LoanRequest:
                    var loanRequestRepository = new LoanRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = loanRequestRepository.CheckHaveLoanRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.PromotionRequest:
                    var promotionRequestRepository = new PromotionRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = promotionRequestRepository.CheckHavePromotionRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.Holidays:
                    var vacationRequestRepository = new VacationRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = vacationRequestRepository.CheckHaveVacationRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.Penalty:
                    var penaltyRequestRepository = new PenaltyRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = penaltyRequestRepository.CheckHavePenaltyRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.ChangeDayOff:
                    var changeDayoffRequestRepository = new ChangeDayoffRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = changeDayoffRequestRepository.CheckHaveChangeDayoffRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.OvertimeFinalSignature:
                    var overTimeRequestFinalSignatureRepository = new OverTimeRequestFinalSignatureRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = overTimeRequestFinalSignatureRepository.CheckHaveFinalApprovalForOvertimeRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.NewEmployeesRequest:
                    var newEmployeesRequestRepository = new NewEmployeesRequestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = newEmployeesRequestRepository.CheckHaveNewEmployeesRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.CompensationRequestForADayOfRest:
                    var compensationRequestForADayOfRestRepository = new CompensationRequestForADayOfRestRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = compensationRequestForADayOfRestRepository.CheckHaveCompensationRequestForADayOfRestByTrackId(trackId);
                    break;
                case (int)RequestTypes.CompensationRequestFinalDayRestSignature:
                    var compensationRequestFinalDayRestSignatureRepository = new CompensationRequestFinalDayRestSignatureRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = compensationRequestFinalDayRestSignatureRepository.CheckHaveFinalApprovalForCompensationRequestByTrackId(trackId);
                    break;
                case (int)RequestTypes.DisclaimerRequest:
                    var requestForDisclaimerSignatureRepository = new DisclaimerRequestSignatureRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = requestForDisclaimerSignatureRepository.CheckHaveDisclaimerRequestByTrackId(trackId);
                    break;
                // Any request type not listed falls to the shared repository, which also receives
                // requestTypeId so it can tell the types apart.
                default:
                    var masterRequestsSignatureRepository = new MasterRequestsSignatureRepository(ConnectionString, LanguageId);
                    isTrackUsedInPendingRequest = masterRequestsSignatureRepository.CheckHavePendingRequestByTrackId(trackId, requestTypeId);
                    break;
            }
            return isTrackUsedInPendingRequest;
        }


    }
}
