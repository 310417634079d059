/*
 * Stores and looks up the workflow track that applies to an employee or a security user for each
 * request type, using the WF_EmployeeTrack and WF_Track sets of one WorkFlowEntities context.
 * Writes go through that context and leave the SaveChanges row count in OperationResult. Bulk
 * track reassignment and the active HR status lookup go straight to SQL through Dapper.
 * GetEmployeeTrack first looks for a row assigned directly to the employee, then falls back to
 * open tracks whose level, general type or nationality rules match the employee. The single-track
 * lookups that build an EmployeeTrackModel by projection return a new empty model instead of null
 * when nothing matches.
 */
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Appraisal;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using DALTATO.Utilities.ExtensionMethods;
using Dapper;
using DALTATOArchitectureBase.ExtensionMethods;
using DAL.Base45;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Repository for employee and user track assignments, built on BaseRepository, which supplies
    /// LanguageId and OperationResult. It owns its Entity Framework context, so callers should
    /// dispose it, for example with a using block.
    /// </summary>
    public class EmployeeTrackRepository : BaseRepository, IRepository<EmployeeTrackModel, int>, IDisposable
    {
        #region Fields

        /// <summary>
        /// Created in the constructor and owned by this instance; it is disposed in Dispose(bool),
        /// after which every query method here would fail.
        /// </summary>
        private readonly WorkFlowEntities dbContext;
        /// <summary>
        /// Kept for the Dapper UPDATE statements in CopyEmployeeTrack; the filtered GetAll instead
        /// reads the connection string back from dbContext.
        /// </summary>
        private readonly string _appConnectionString;

        #endregion

        #region ConstructorsAndDestructors

        public EmployeeTrackRepository(string connectionString, Languages language) : base(connectionString, language)
        {
            // The context and the Dapper calls both use the same connection string, so both kinds
            // of access reach the same database.
            this.dbContext = new WorkFlowEntities(connectionString);
            _appConnectionString = connectionString;
        }

        #endregion

        #region Methods

        #region IDisposable Support

        /// <summary>
        /// Guards Dispose(bool) so that a second call does not dispose the context again.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Only the managed context is released; with disposing false nothing is released, but the
        /// flag is still set.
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
            this.disposed = true;
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region EmployeeTrack methods

        /// <summary>
        /// Returns the generated key of the saved row, as AddUserTrack does.
        /// </summary>
        public int Add(EmployeeTrackModel model)
        {
            // After SaveChanges the store-generated key is written back into data.EmployeeTrackId,
            // which is why the entity and not the model is read on return.
            var data = Mapper.Map<EmployeeTrackModel, WF_EmployeeTrack>(model);
            this.dbContext.WF_EmployeeTrack.Add(data);
            // OperationResult receives the number of rows written, normally 1 for the single
            // inserted row.
            OperationResult = dbContext.SaveChanges();
            return data.EmployeeTrackId;
        }

        /// <summary>
        /// Finds the row by the pair EmployeeId and RequestTypeId, not by EmployeeTrackId, so only
        /// TrackId on the first matching row is changed.
        /// </summary>
        public void Edit(EmployeeTrackModel model)
        {
            var employeeRequest =
                this.dbContext.WF_EmployeeTrack.FirstOrDefault(p => p.EmployeeId == model.EmployeeId && p.RequestTypeId == model.RequestTypeId);
            if (employeeRequest != null)
            {
                employeeRequest.TrackId = model.TrackId;
                this.dbContext.Entry(employeeRequest).State = EntityState.Modified;
            }
            // SaveChanges is called even when no row matched, in which case it writes nothing.
            this.OperationResult = this.dbContext.SaveChanges();
            // A zero row count is turned into 1, so callers that test OperationResult see success
            // both when no row matched and when TrackId was already equal; for example, with no
            // row for employee 5 and request type 3, OperationResult still ends at 1.
            if (this.OperationResult == 0)
                this.OperationResult = 1;
        }

        /// <summary>
        /// Inserts a user-based assignment exactly as Add does; the mapped model decides whether
        /// UserId or EmployeeId is set on the row.
        /// </summary>
        public int AddUserTrack(EmployeeTrackModel model)
        {
            var data = Mapper.Map<EmployeeTrackModel, WF_EmployeeTrack>(model);
            this.dbContext.WF_EmployeeTrack.Add(data);
            OperationResult = dbContext.SaveChanges();
            return data.EmployeeTrackId;
        }

        /// <summary>
        /// Same update as Edit, but it matches on UserId and RequestTypeId, and it also reports 1
        /// when nothing was saved.
        /// </summary>
        public void EditUserTrack(EmployeeTrackModel model)
        {
            var employeeRequest =
                this.dbContext.WF_EmployeeTrack.FirstOrDefault(p => p.UserId == model.UserId && p.RequestTypeId == model.RequestTypeId);
            if (employeeRequest != null)
            {
                employeeRequest.TrackId = model.TrackId;
                this.dbContext.Entry(employeeRequest).State = EntityState.Modified;
            }
            this.OperationResult = this.dbContext.SaveChanges();
            if (this.OperationResult == 0)
                this.OperationResult = 1;
        }

        /// <summary>
        /// The IRepository delete by key alone is refused; callers must use the overload that
        /// reports what changed.
        /// </summary>
        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Either clears one assignment or removes all of an employee's rows, and reports the
        /// outcome through updatedRecord or deletedRecords. deletedRecords must already be a list,
        /// because the code appends to it.
        /// </summary>
        public void Delete(int id, ref EmployeeTrackModel updatedRecord,
            ref List<EmployeeTrackModel> deletedRecords)
        {
            // Single throws when no row has this id.
            var employeeRequest = this.dbContext.WF_EmployeeTrack.Single(p => p.EmployeeTrackId == id);
            // The count includes the row being deleted when its TrackId is set. For example, an
            // employee with rows on tracks 5 and 7 gives a count of 2, so only this row's TrackId
            // is cleared. With one tracked row and one empty row the count is 1, and the else
            // branch removes both rows.
            if (dbContext.WF_EmployeeTrack.Count(w => w.EmployeeId == employeeRequest.EmployeeId && w.TrackId != null) > 1)
            {
                employeeRequest.TrackId = null;
                this.dbContext.Entry(employeeRequest).State = EntityState.Modified;
                this.OperationResult = this.dbContext.SaveChanges();
                // updatedRecord is only replaced when the save wrote a row; otherwise the caller's
                // value is left as it was.
                if (this.OperationResult > 0)
                {
                    updatedRecord = Mapper.Map<WF_EmployeeTrack, EmployeeTrackModel>(employeeRequest);
                }
            }
            else
            {
                // Every row of the employee is loaded, including rows whose TrackId is already
                // null, so the employee is left with no assignment rows at all.
                var lst = this.dbContext.WF_EmployeeTrack.Where(p => p.EmployeeId == employeeRequest.EmployeeId).ToList();
                // The rows are mapped before RemoveRange and SaveChanges, so the returned models
                // still carry the values they had before deletion.
                var deleted = Mapper.Map<List<WF_EmployeeTrack>, List<EmployeeTrackModel>>(lst);
                deletedRecords.AddRange(deleted);
                this.dbContext.WF_EmployeeTrack.RemoveRange(lst);
                this.OperationResult = this.dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Both UPDATE statements move assignments rather than copying rows. After both run, no row
        /// in WF_EmployeeTrack or WF_OtherEmployeeTrack still points at trackId; for example, 4
        /// employees on track 10 become 4 employees on track 12.
        /// </summary>
        public void CopyEmployeeTrack(int trackId, int newTrackId)
        {
            // copy track to all emps assigned to the original track
            var empQry = new StringBuilder();
            empQry.Append(
                $" UPDATE WF_EmployeeTrack set TrackId= {newTrackId}  WHERE TrackId= {trackId}");
            // Sent through Dapper with the stored connection string, outside dbContext, so
            // entities already tracked by the context do not see the new TrackId.
            DapperDataLayer.Execute(_appConnectionString,empQry.ToString());

            // copy track to all users assigned to the original track
            var userQry = new StringBuilder();
            userQry.Append(
                $" UPDATE WF_OtherEmployeeTrack set TrackId= {newTrackId}  WHERE TrackId= {trackId}");
            // Runs as a separate call after the employee update.
            DapperDataLayer.Execute(_appConnectionString, userQry.ToString());
        }

        /// <summary>
        /// Lists every assignment that has a track. The projection runs in SQL, and LanguageId 1
        /// selects the Arabic_Name, RequestTypeName and TrackName columns; any other value selects
        /// Name and the En columns.
        /// </summary>
        public List<EmployeeTrackModel> GetAll()
        {
            // The TrackId != null filter is what keeps the s.TrackId.Value reads in the projection
            // from meeting a null.
            return this.dbContext.WF_EmployeeTrack.Where(w => w.TrackId != null).Select(s => new EmployeeTrackModel
            {
                EmployeeId = s.EmployeeId,
                EmployeeTrackId = s.EmployeeTrackId,
                EmployeeName = (int)LanguageId == 1 ? s.Employees.Arabic_Name : s.Employees.Name,
                RequestTypeId = s.RequestTypeId,
                RequestTypeName = (int)LanguageId == 1 ? s.WF_RequestType.RequestTypeName : s.WF_RequestType.RequestTypeNameEn,
                TrackId = s.TrackId.Value,
                TrackName = (int)LanguageId == 1 ? s.WF_Track.TrackName : s.WF_Track.TrackNameEn
            }).ToList();
        }

        /// <summary>
        /// Returns true when the user has no assignment row. When employeeTrackId is given, that
        /// row is left out, so an existing row being edited does not count against its own user;
        /// for example, row 8 for user 3 with employeeTrackId 8 gives true if user 3 has no other
        /// row.
        /// </summary>
        public bool UserNotHaveStoreTrack(int? employeeTrackId, int userId)
        {
            if (employeeTrackId.HasValue)
            {
                return !this.dbContext.WF_EmployeeTrack.Any(x => x.EmployeeTrackId != employeeTrackId && x.UserId == userId);
            }
            return !this.dbContext.WF_EmployeeTrack.Any(x => x.UserId == userId);
        }

        /// <summary>
        /// A null userId lists all users; otherwise only that user's rows are returned. Only rows
        /// with both a track and a user, and request type 28, are kept.
        /// </summary>
        public List<EmployeeTrackModel> GetAllUserTrack(int? userId)
        {
            var list = this.dbContext.WF_EmployeeTrack.Where(x => userId == null || x.UserId == userId)
                .Where(w => w.TrackId != null).Where(w => w.UserId != null)
                .Where(x => x.RequestTypeId == 28).Select(s => new EmployeeTrackModel
                {
                    UserId = s.UserId,
                    UserName = (int)this.LanguageId == 1
                        ? this.dbContext.SecurityUsers.FirstOrDefault(x => x.SecurityUserCode == s.UserId).Arabic_Name
                        : this.dbContext.SecurityUsers.FirstOrDefault(x => x.SecurityUserCode == s.UserId).Name,
                    EmployeeTrackId = s.EmployeeTrackId,
                    RequestTypeId = s.RequestTypeId,
                    RequestTypeName = (int)this.LanguageId == 1 ? s.WF_RequestType.RequestTypeName : s.WF_RequestType.RequestTypeNameEn,
                    TrackId = s.TrackId.Value,
                    TrackName = (int)LanguageId == 1 ? s.WF_Track.TrackName : s.WF_Track.TrackNameEn
                });

            return list.ToList();
        }

        /// <summary>
        /// Builds the filtered assignment grid. Search fields that are null or empty add no filter,
        /// and the country code decides how employee status is tested.
        /// </summary>
        public List<EmployeeTrackModel> GetAll(SerchEmpTrackModel employeeSearch, string country)
        {
            var statusList = new List<int>();
            // Active HR status codes are loaded first into a local list, so that the Contains
            // calls below become an IN list in the SQL.
            using (var connection = new SqlConnection(dbContext.Database.Connection.ConnectionString))
            {
                statusList = connection.Query<int>("SELECT HRStatusCode from HRStatus where HRActive=1").ToList();
            }

            var emplst = new List<int?>();
            // A security group filter is turned into the list of employee codes of users in that
            // group; users without an employee code are skipped.
            if (employeeSearch.SrchSecurityGroupCode != null)
            {
                emplst = dbContext.SecurityUsers
                    .Where(x => x.SecurityGroupCode == employeeSearch.SrchSecurityGroupCode && x.EmployeeCode != null)
                    .Select(x => x.EmployeeCode)
                    .ToList();
            }

            // Only assignments on open tracks are considered.
            var lstQry = this.dbContext.WF_EmployeeTrack
                .Where(p => !p.WF_Track.IsClosed)
                .Where(p => employeeSearch.CurrentEmpSectionCode.Contains(p.Employees.SectionCode)
                            && employeeSearch.CurrentEmpUserEmployees.Contains(p.EmployeeId.Value) ||
                            p.EmployeeId == employeeSearch.CurrentEmployeeCode)
                .WhereIf(employeeSearch.EmployeeStatus == 1,
                    p => country == "EG" ? p.Employees.Active == 1 : statusList.Contains(p.Employees.HRStatusCode.Value))
                .WhereIf(employeeSearch.EmployeeStatus == 2,
                    p => country == "EG" ? p.Employees.Active != 1 : !statusList.Contains(p.Employees.HRStatusCode.Value))
                .Where(p => !employeeSearch.SchEmployeeCode.HasValue || p.EmployeeId == employeeSearch.SchEmployeeCode)
                .WhereIf(employeeSearch.SchSectionCodes != null,
                    p => employeeSearch.SchSectionCodes.Contains(p.Employees.SectionCode))
                .Where(p => !employeeSearch.SchRequestTypeId.HasValue ||
                            p.RequestTypeId == employeeSearch.SchRequestTypeId)
                .WhereIf(employeeSearch.SrchSecurityGroupCode != null, p => emplst.Contains(p.Employees.EmployeeCode))
                .Where(p => p.TrackId != null).Select(s => new EmployeeTrackModel
                {
                    EmployeeId = s.EmployeeId,
                    EmployeeTrackId = s.EmployeeTrackId,
                    EmployeeName = (int)LanguageId == 1 ? s.Employees.Arabic_Name : s.Employees.Name,
                    RequestTypeId = s.RequestTypeId,
                    RequestTypeName = (int)LanguageId == 1 ? s.WF_RequestType.RequestTypeName : s.WF_RequestType.RequestTypeNameEn,
                    TrackId = s.TrackId.Value,
                    Active = s.Employees.Active,
                    HRStatusCode = s.Employees.HRStatusCode,
                    TrackName = (int)LanguageId == 1 ? s.WF_Track.TrackName : s.WF_Track.TrackNameEn,
                    SectionCode = s.Employees.SectionCode,
                    SectionName = (int)LanguageId == 1 ? s.Employees.Section.Arabic_Name : s.Employees.Section.Name
                });

            return lstQry.ToList();
        }

        /// <summary>
        /// Single throws when no row has this id, so a missing id never yields null here.
        /// </summary>
        public EmployeeTrackModel GetById(int id)
        {
            return Mapper.Map<WF_EmployeeTrack, EmployeeTrackModel>(
                this.dbContext.WF_EmployeeTrack.Single(p => p.EmployeeTrackId == id));
        }

        /// <summary>
        /// Include loads the request type and track before mapping, so the mapped models carry
        /// them. Rows on closed tracks are left out.
        /// </summary>
        public List<EmployeeTrackModel> GetByEmployeeId(int id)
        {
            return Mapper.Map<List<WF_EmployeeTrack>, List<EmployeeTrackModel>>(
                this.dbContext.WF_EmployeeTrack.Include(x => x.WF_RequestType).Include(x => x.WF_Track)
                    .Where(p => !p.WF_Track.IsClosed)
                    .Where(w => w.EmployeeId == id).ToList());
        }

        /// <summary>
        /// Offers open tracks for a request type that are not tied to a vacation code or general
        /// request type, and that are neither bridge tracks nor tracks with AllowSkipMainTrack set.
        /// </summary>
        public List<WF_Track> GetTrackByRequestType(int? requestType)
        {
            return this.dbContext.WF_Track.Where(w => w.RequestTypeId == requestType && w.VacationCode == null && w.GeneralRequestTypeCode == null && !w.IsBridge  && !w.AllowSkipMainTrack).Where(w => !w.IsClosed)
                .ToList();
        }

        /// <summary>
        /// Lists each open track that any employee is assigned to for this request type. Distinct
        /// over the projected fields keeps one entry per track even when many employees share it.
        /// </summary>
        public List<EmployeeTrackModel> GetLstTrackByRequestType(int requestTypeId)
        {
            return this.dbContext.WF_EmployeeTrack.Include(p => p.WF_Track).Where(p => !p.WF_Track.IsClosed)
                .Where(w => w.RequestTypeId == requestTypeId && w.TrackId != null).Select(s => new EmployeeTrackModel
                {
                    TrackId = s.TrackId,
                    TrackName = (int)LanguageId == 1 ? s.WF_Track.TrackName : s.WF_Track.TrackNameEn,
                    IsOverloadBudget = s.WF_Track.IsOverloadBudget,
                }).Distinct().ToList();
        }

        /// <summary>
        /// An employeeId of 0 short-circuits to an empty model without querying.
        /// </summary>
        public EmployeeTrackModel GetEmployeeTrack(int employeeId, int requestTypeId, bool isOverloadBudget = false)
        {
            if (employeeId == 0)
                return new EmployeeTrackModel();
            // The direct assignment lookup does not filter on isOverloadBudget; that flag only
            // narrows the rule-based fallback.
            var track = this.dbContext.WF_EmployeeTrack.Include(p => p.WF_Track)
                .Where(p => !p.WF_Track.IsClosed)
                .Where(w => w.EmployeeId == employeeId && w.RequestTypeId == requestTypeId && w.TrackId != null).Select(s => new EmployeeTrackModel
                {
                    TrackId = s.TrackId,
                    TrackName = (int)LanguageId == 1 ? s.WF_Track.TrackName : s.WF_Track.TrackNameEn,
                    IsOverloadBudget = s.WF_Track.IsOverloadBudget,
                    WF_Track = new TrackModel
                    {
                        TrackId = s.TrackId,
                        IsOrdered = s.WF_Track.IsOrdered,
                        TrackName = s.WF_Track.TrackName,
                        TrackNameEn = s.WF_Track.TrackNameEn,
                    }
                }).FirstOrDefault();

            // With no direct assignment, the rule-based search runs. It never returns null, so a
            // model whose TrackId is still null means neither lookup found a track.
            if (track == null)
            {
                track = GetTrackByLevelsOrGeneralType(employeeId, requestTypeId, isOverloadBudget);
                if (track.TrackId != null)
                    return track;
            }

            // With either flag value the result is the same: the found track, or the empty model
            // from the fallback.
            if (isOverloadBudget)
            {
                return track ?? new EmployeeTrackModel();
            }

            return (track ?? new EmployeeTrackModel()); ;
        }

        /// <summary>
        /// Picks the first open track for this request type and overload flag whose rule lists
        /// match the employee's level, general type and, for request type 11, nationality.
        /// </summary>
        private EmployeeTrackModel GetTrackByLevelsOrGeneralType(int employeeId, int requestTypeId, bool isOverloadBudget = false)
        {
            // The employee's codes are read with .Value, so the employee row and its LevelCode and
            // GeneralTypeCode are expected to exist.
            var levelCode = this.dbContext.Employees.Where(x => x.EmployeeCode == employeeId).Select(x => x.LevelCode).FirstOrDefault().Value;
            var generalTypeCode = this.dbContext.Employees.Where(x => x.EmployeeCode == employeeId).Select(x => x.GeneralTypeCode).FirstOrDefault().Value;

            var tracks = this.dbContext.WF_Track.Include(p => p.WF_TrackLevels).Include(p => p.WF_TrackGeneralTypes).Include(p => p.WF_TrackNationalities).Where(p => !p.IsClosed)
                .Where(x => x.IsOverloadBudget == isOverloadBudget).Where(x => x.RequestTypeId == requestTypeId).AsQueryable();

            // Request type 11 adds nationality as a third rule list; other request types use only
            // levels and general types.
            if (requestTypeId == 11)
            {
                var nationalityCode = this.dbContext.Employees.Where(x => x.EmployeeCode == employeeId).Select(x => x.NationalityCode).FirstOrDefault().Value;
                // Tracks with no rule lists at all are dropped. Each WhereIf then pairs one
                // combination of non-empty lists with the test that the employee must match every
                // list in that combination; for example, a track with levels {3} and no general
                // types or nationalities is paired with the level-only test, which level 3 passes.
                tracks = tracks.Where(x => x.WF_TrackLevels.Count != 0 || x.WF_TrackGeneralTypes.Count != 0 || x.WF_TrackNationalities.Count != 0).WhereIf(x => x.WF_TrackLevels.Any() && x.WF_TrackGeneralTypes.Any() && x.WF_TrackNationalities.Any(), x => x.WF_TrackLevels.Any(b => b.LevelCode == levelCode)
                                                && x.WF_TrackGeneralTypes.Any(b => b.GeneralTypeCode == generalTypeCode) && x.WF_TrackNationalities.Any(b => b.NationalityCode == nationalityCode))
                                .WhereIf(x => x.WF_TrackLevels.Any() && !x.WF_TrackGeneralTypes.Any() && !x.WF_TrackNationalities.Any(), x => x.WF_TrackLevels.Any(b => b.LevelCode == levelCode))
                                .WhereIf(x => !x.WF_TrackLevels.Any() && x.WF_TrackGeneralTypes.Any() && !x.WF_TrackNationalities.Any(), x => x.WF_TrackGeneralTypes.Any(b => b.GeneralTypeCode == generalTypeCode))
                                .WhereIf(x => !x.WF_TrackLevels.Any() && !x.WF_TrackGeneralTypes.Any() && x.WF_TrackNationalities.Any(), x => x.WF_TrackNationalities.Any(b => b.NationalityCode == nationalityCode))
                                .WhereIf(x => x.WF_TrackLevels.Any() && x.WF_TrackGeneralTypes.Any() && !x.WF_TrackNationalities.Any(), x => x.WF_TrackLevels.Any(b => b.LevelCode == levelCode)
                                                && x.WF_TrackGeneralTypes.Any(b => b.GeneralTypeCode == generalTypeCode))
                                .WhereIf(x => x.WF_TrackLevels.Any() && !x.WF_TrackGeneralTypes.Any() && x.WF_TrackNationalities.Any(), x => x.WF_TrackLevels.Any(b => b.LevelCode == levelCode)
                                                && x.WF_TrackNationalities.Any(b => b.NationalityCode == nationalityCode))
                                .WhereIf(x => !x.WF_TrackLevels.Any() && x.WF_TrackGeneralTypes.Any() && x.WF_TrackNationalities.Any(), x => x.WF_TrackGeneralTypes.Any(b => b.GeneralTypeCode == generalTypeCode)
                                                && x.WF_TrackNationalities.Any(b => b.NationalityCode == nationalityCode));
            }
            else
            {
                // The same scheme with two lists gives three combinations: both lists, levels
                // only, or general types only.
                tracks = tracks.Where(x => x.WF_TrackLevels.Count != 0 || x.WF_TrackGeneralTypes.Count != 0).WhereIf(x => x.WF_TrackLevels.Any() && x.WF_TrackGeneralTypes.Any(), x => x.WF_TrackLevels.Any(b => b.LevelCode == levelCode)
                                && x.WF_TrackGeneralTypes.Any(b => b.GeneralTypeCode == generalTypeCode))
                    .WhereIf(x => x.WF_TrackLevels.Any() && !x.WF_TrackGeneralTypes.Any(), x => x.WF_TrackLevels.Any(b => b.LevelCode == levelCode))
                    .WhereIf(x => !x.WF_TrackLevels.Any() && x.WF_TrackGeneralTypes.Any(), x => x.WF_TrackGeneralTypes.Any(b => b.GeneralTypeCode == generalTypeCode));
            }

            var track = tracks.Select(s => new EmployeeTrackModel
            {
                TrackId = s.TrackId,
                TrackName = (int)LanguageId == 1 ? s.TrackName : s.TrackNameEn,
                IsOverloadBudget = s.IsOverloadBudget,
                WF_Track = new TrackModel
                {
                    TrackId = s.TrackId,
                    IsOrdered = s.IsOrdered,
                    TrackName = s.TrackName,
                    TrackNameEn = s.TrackNameEn,
                }
            }).FirstOrDefault();
            // With no matching track an empty model is returned, which GetEmployeeTrack reads
            // through its null TrackId.
            return track ?? new EmployeeTrackModel();
        }

        /// <summary>
        /// When a monthly effect type code is given, an open track keyed by request type and that
        /// code is preferred. Otherwise, or when none exists, the employee's own assignment is
        /// used.
        /// </summary>
        public EmployeeTrackModel GetEmployeeTrackForMonthlyEffectsReq(int employeeId, int requestTypeId, int? monthlyEffectTypeCode)
        {
            if (monthlyEffectTypeCode != null)
            {
                var track = this.dbContext.WF_Track.Where(w => !w.IsClosed).Where(w => w.RequestTypeId == requestTypeId && w.MonthlyEffectTypeCode == monthlyEffectTypeCode)
                .Select(s => new EmployeeTrackModel
                {
                    TrackId = s.TrackId,
                    TrackName = (int)LanguageId == 1 ? s.TrackName : s.TrackNameEn,
                    IsOverloadBudget = s.IsOverloadBudget,
                    WF_Track = new TrackModel
                    {
                        TrackId = s.TrackId,
                        IsOrdered = s.IsOrdered,
                        TrackName = s.TrackName,
                        TrackNameEn = s.TrackNameEn,
                    }
                }).FirstOrDefault();

                if (track != null)
                {
                    return track;
                }
            }

            // Unlike the first lookup, this fallback has no IsClosed filter; it returns an empty
            // model when the employee has no tracked row.
            return this.dbContext.WF_EmployeeTrack.Include(p => p.WF_Track)
                .Where(w => w.EmployeeId == employeeId && w.RequestTypeId == requestTypeId && w.TrackId != null).Select(s => new EmployeeTrackModel
                {
                    TrackId = s.TrackId,
                    TrackName = (int)LanguageId == 1 ? s.WF_Track.TrackName : s.WF_Track.TrackNameEn,
                    IsOverloadBudget = s.WF_Track.IsOverloadBudget,
                    WF_Track = new TrackModel
                    {
                        TrackId = s.TrackId,
                        IsOrdered = s.WF_Track.IsOrdered,
                        TrackName = s.WF_Track.TrackName,
                        TrackNameEn = s.WF_Track.TrackNameEn,
                    }
                }).FirstOrDefault() ?? new EmployeeTrackModel();
        }

        /// <summary>
        /// Looks up a track by request type and monthly effect type only, with no employee
        /// fallback. A null code, or no open match, gives an empty model.
        /// </summary>
        public EmployeeTrackModel GetMonthlyEffectsRequestTrackByType(int requestTypeId, int? monthlyEffectTypeCode)
        {
            if (monthlyEffectTypeCode != null)
            {
                var track = this.dbContext.WF_Track.Where(w => !w.IsClosed).Where(w => w.RequestTypeId == requestTypeId && w.MonthlyEffectTypeCode == monthlyEffectTypeCode)
                .Select(s => new EmployeeTrackModel
                {
                    TrackId = s.TrackId,
                    TrackName = (int)LanguageId == 1 ? s.TrackName : s.TrackNameEn,
                    IsOverloadBudget = s.IsOverloadBudget,
                    WF_Track = new TrackModel
                    {
                        TrackId = s.TrackId,
                        IsOrdered = s.IsOrdered,
                        TrackName = s.TrackName,
                        TrackNameEn = s.TrackNameEn,
                    }
                }).FirstOrDefault();

                if (track != null)
                {
                    return track;
                }
            }

            return new EmployeeTrackModel();
        }

        /// <summary>
        /// Same lookup keyed by TimePermissionCode; a null code skips the query and returns an
        /// empty model.
        /// </summary>
        public EmployeeTrackModel GetPermissionRequestTrackByType(int requestTypeId, byte? timePermissionCode)
        {
            if (timePermissionCode != null)
            {
                var track = this.dbContext.WF_Track.Where(w => !w.IsClosed).Where(w => w.RequestTypeId == requestTypeId && w.TimePermissionCode == timePermissionCode)
                .Select(s => new EmployeeTrackModel
                {
                    TrackId = s.TrackId,
                    TrackName = (int)LanguageId == 1 ? s.TrackName : s.TrackNameEn,
                    IsOverloadBudget = s.IsOverloadBudget,
                    WF_Track = new TrackModel
                    {
                        TrackId = s.TrackId,
                        IsOrdered = s.IsOrdered,
                        TrackName = s.TrackName,
                        TrackNameEn = s.TrackNameEn,
                    }
                }).FirstOrDefault();

                if (track != null)
                {
                    return track;
                }
            }

            return new EmployeeTrackModel();
        }

        /// <summary>
        /// Returns the user's open-track assignment for the request type, or an empty model when
        /// there is none.
        /// </summary>
        public EmployeeTrackModel GetUserTrack(int userId, int requestTypeId)
        {
            var track = this.dbContext.WF_EmployeeTrack.Include(p => p.WF_Track)
                .Where(w => !w.WF_Track.IsClosed)
                .Where(w => w.UserId == userId && w.RequestTypeId == requestTypeId && w.TrackId != null).Select(s => new EmployeeTrackModel
                {
                    TrackId = s.TrackId,
                    TrackName = (int)LanguageId == 1 ? s.WF_Track.TrackName : s.WF_Track.TrackNameEn,
                    IsOverloadBudget = s.WF_Track.IsOverloadBudget,
                    WF_Track = new TrackModel
                    {
                        TrackId = s.TrackId,
                        IsOrdered = s.WF_Track.IsOrdered,
                        TrackName = s.WF_Track.TrackName,
                        TrackNameEn = s.WF_Track.TrackNameEn,
                    }
                }).FirstOrDefault();
            return track ?? new EmployeeTrackModel();
        }

        /// <summary>
        /// True when any listed employee has an assignment row at all, even one whose TrackId has
        /// been cleared.
        /// </summary>
        public bool AreSectionEmployeesAssignedToTrack(List<int?> empIds)
        {
            return dbContext.WF_EmployeeTrack.Any(p => empIds.Contains(p.EmployeeId));
        }

        /// <summary>
        /// Checks assignments for the user's employees and the given request types. A section code
        /// wins over a department code, which wins over the division; the department and division
        /// checks also require the row's section to be in empSearch.SectionCode.
        /// </summary>
        public bool AreThereEmployeesAssignedToTracks(EmployeeSearch empSearch, List<int> requestTypes)
        {
            var lstQry = this.dbContext.WF_EmployeeTrack.Where(p => empSearch.UserEmployees.Contains(p.Employees.EmployeeCode) && requestTypes.Contains(p.RequestTypeId));
            if (!string.IsNullOrEmpty(empSearch.SrchSectionCode))
                return lstQry.Any(p => p.Employees.SectionCode == empSearch.SrchSectionCode);
            if (!string.IsNullOrEmpty(empSearch.SrchDepartmentCode))
                return lstQry.Where(p => p.Employees.DepartmentCode == empSearch.SrchDepartmentCode).Any(p=>empSearch.SectionCode.Contains(p.Employees.SectionCode));
            return lstQry.Where(p => p.Employees.DivisionCode == empSearch.SrchDivisionCode).Any(p => empSearch.SectionCode.Contains(p.Employees.SectionCode));
        }
        /// <summary>
        /// Takes the first row for the pair without filtering on TrackId or on closed tracks, and
        /// maps it as it stands.
        /// </summary>
        public EmployeeTrackModel GetTrackByEmployeeAndRequest(int employeeId, int requestTypeId)
        {
            return Mapper.Map<WF_EmployeeTrack,EmployeeTrackModel>(this.dbContext.WF_EmployeeTrack.FirstOrDefault(w =>
                w.EmployeeId == employeeId && w.RequestTypeId == requestTypeId));
        }
        #endregion

        #endregion
    }
}
