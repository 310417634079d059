/*
 * Entity Framework repository for timesheets, attendance-closing records and per-user
 * modify-attendance rows. Each write method looks up an existing row by a natural key. If none is
 * found, it maps the model to a new entity and adds it; otherwise it copies the model's values
 * onto the tracked entity. It then saves and stores the count in OperationResult. The one
 * WorkFlowEntities context built in the constructor is shared by every method and is released
 * through Dispose.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using Models.Base;
using Models.Common;
using Models.Personal.AttendanceApi;
using System.Transactions;
using System.Data.Entity;
using Models.WorkFlow;
using DAL.WorkFlow;
using AutoMapper;
#endregion

namespace BLL.WorkFlow
{
    public class AttandanceRepository:BaseRepository,IDisposable
    {
        /// <summary>
        /// Shared by all methods of one instance, so an entity loaded in one call stays tracked for
        /// later calls until disposal.
        /// </summary>
        private readonly WorkFlowEntities dbContext;

        public AttandanceRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            dbContext = new WorkFlowEntities(connectionString);
        }

        #region Alocated

        #region Dispose procedure

        private bool disposed = false;
        /// <summary>
        /// When disposing is true the context is released; the flag is set afterwards in every
        /// case, so later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    dbContext.Dispose();
                }
            }
            this.disposed = true;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public void EditTimeSheet(TimeSheetModel model)
        {
            // SingleOrDefault throws if more than one row has the same employee, period and year,
            // so that combination is treated as unique.
            TimeSheet dbModel = dbContext.TimeSheet.SingleOrDefault(p => p.EmployeeCode == model.EmployeeCode && p.Period == model.Period && p.PYear == model.PYear);
            if (dbModel == null)
            {
                dbModel = Mapper.Map<TimeSheetModel, TimeSheet>(model);

                dbContext.TimeSheet.Add(dbModel);
            }
            else
            {
                // SetValues copies the model's properties onto the entity's columns with matching
                // names; columns with no matching property keep their stored values.
                dbContext.Entry(dbModel).CurrentValues.SetValues(model);
            }


            // SaveChanges returns the number of entries written, which is 0 when nothing differed;
            // this is raised to 1 so an unchanged save still reports success.
            OperationResult = dbContext.SaveChanges();
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }
        public void ReOpenAttendance(CloseAttendanceModel model)
        {
            // The code must exist. If it doesn't, closeAttendance is null and the Entry call below
            // fails before anything is saved.
            CloseAttendance closeAttendance = dbContext.CloseAttendance.Include(p => p.CloseAttendanceDetail).SingleOrDefault(p => p.CloseAttendanceCode == model.CloseAttendanceCode);

            dbContext.Entry(closeAttendance).CurrentValues.SetValues(model);

            // Details are replaced wholesale. Every stored detail is deleted, and the model's list
            // is re-added, even if it is unchanged.
            dbContext.CloseAttendanceDetail.RemoveRange(closeAttendance.CloseAttendanceDetail);

            // Stamps the parent code onto the caller's detail models before mapping, so the new
            // rows point at this record.
            model.CloseAttendanceDetail.ForEach(x => x.CloseAttendanceCode = closeAttendance.CloseAttendanceCode);
            List<CloseAttendanceDetail> list = Mapper.Map<List<CloseAttendanceDetailModel>, List<CloseAttendanceDetail>>(model.CloseAttendanceDetail);
            dbContext.CloseAttendanceDetail.AddRange(list);

            // Marks the whole row Modified, so every column is written and not only the ones
            // SetValues changed.
            dbContext.Entry(closeAttendance).State = System.Data.Entity.EntityState.Modified;
            dbContext.ChangeTracker.DetectChanges();

            OperationResult = dbContext.SaveChanges();
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }
        public void CloseAttendance(CloseAttendanceModel model)
        {
            // CreatedBy is part of the lookup, so two users closing the same section and month get
            // separate records.
            CloseAttendance closeAttendance = dbContext.CloseAttendance.Include(p => p.CloseAttendanceDetail).SingleOrDefault(p => p.SectionCode == model.SectionCode && p.Period == model.Period && p.PYear == model.PYear && p.CreatedBy == model.CreatedBy);

            if (closeAttendance == null)
            {
                closeAttendance = Mapper.Map<CloseAttendanceModel, CloseAttendance>(model);
                dbContext.CloseAttendance.Add(closeAttendance);
            }
            else
            {

                // Stored key and creation fields overwrite the caller's model before SetValues, so
                // the update cannot change them. The caller's model object is changed as a result.
                model.CloseAttendanceCode = closeAttendance.CloseAttendanceCode;
                model.CreationDate = closeAttendance.CreationDate;
                model.CreatedBy = closeAttendance.CreatedBy;

                dbContext.Entry(closeAttendance).CurrentValues.SetValues(model);

                dbContext.CloseAttendanceDetail.RemoveRange(closeAttendance.CloseAttendanceDetail);

                model.CloseAttendanceDetail.ForEach(x => x.CloseAttendanceCode = closeAttendance.CloseAttendanceCode);
                List<CloseAttendanceDetail> list = Mapper.Map<List<CloseAttendanceDetailModel>, List<CloseAttendanceDetail>>(model.CloseAttendanceDetail);
                dbContext.CloseAttendanceDetail.AddRange(list);

                dbContext.Entry(closeAttendance).State = System.Data.Entity.EntityState.Modified;
                dbContext.ChangeTracker.DetectChanges();
            }

            OperationResult = dbContext.SaveChanges();
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }
        /// <summary>
        /// Returns the employee codes in the details of every closing record for the given
        /// sections, month and year. An employee in two such records appears twice. If nothing
        /// matches, the result is an empty list.
        /// </summary>
        public List<int> GetEmployeeClosedAttandance(List<string> sectionCodes, int year, int month)
        {
            List<int> EmployeeClosedAttandance = new List<int>();
            // The Any check skips both queries below when no record exists; the list Contains
            // calls become SQL IN filters.
            if (dbContext.CloseAttendance.Any(p => sectionCodes.Contains(p.SectionCode) && p.Period == month && p.PYear == year))
            {

                List<int> closeAttendanceCodes = dbContext.CloseAttendance.Where(p => sectionCodes.Contains(p.SectionCode) && p.Period == month && p.PYear == year).Select(p => p.CloseAttendanceCode).ToList();

                EmployeeClosedAttandance = dbContext.CloseAttendanceDetail.Where(p => closeAttendanceCodes.Contains(p.CloseAttendanceCode)).Select(p => p.EmployeeCode).ToList();
            }

            return EmployeeClosedAttandance;
        }
        /// <summary>
        /// Uses the same filter as the method above but returns whole records with their details
        /// loaded.
        /// </summary>
        public List<CloseAttendanceModel> GetClosedAttandance(List<string> sectionCodes, int year, int month)
        {
            List<CloseAttendanceModel> EmployeeClosedAttandance = new List<CloseAttendanceModel>();
            if (dbContext.CloseAttendance.Any(p => sectionCodes.Contains(p.SectionCode) && p.Period == month && p.PYear == year))
            {
                EmployeeClosedAttandance = Mapper.Map<List<CloseAttendance>, List<CloseAttendanceModel>>(
                    dbContext.CloseAttendance.Include(x => x.CloseAttendanceDetail).Where(p => sectionCodes.Contains(p.SectionCode) && p.Period == month && p.PYear == year).ToList()
                    );
            }

            return EmployeeClosedAttandance;
        }

        #endregion

        #region UserModifyAttendance

        public List<UserModifyAttendanceModel> GetUserModifyAttendance(List<int> SecurityUserCodes)
        {
            // Fetches the rows for all listed user codes in one query; codes with no row are left
            // out.
            return Mapper.Map<List<UserModifyAttendance>, List<UserModifyAttendanceModel>>(dbContext.UserModifyAttendance.Where(p => SecurityUserCodes.Contains(p.SecurityUserCode)).ToList());
        }

        public void SaveUserModifyAttendance(UserModifyAttendanceModel model)
        {
            // SingleOrDefault treats SecurityUserCode as unique, so a user has at most one row and
            // saving again updates it.
            UserModifyAttendance dbContextItem = dbContext.UserModifyAttendance.SingleOrDefault(p => p.SecurityUserCode == model.SecurityUserCode);
            if (dbContextItem == null)
            {
                dbContextItem = Mapper.Map<UserModifyAttendanceModel, UserModifyAttendance>(model);
                dbContext.UserModifyAttendance.Add(dbContextItem);
            }
            else
            {
                model.UserModifyAttendanceCode = dbContextItem.UserModifyAttendanceCode;
                // On update, the caller's date and user become the modification fields, and the
                // stored creation date and creator are kept.
                model.ModificationDate = model.CreationDate;
                model.ModifiedBy = model.CreatedBy;
                model.CreationDate = dbContextItem.CreationDate;
                model.CreatedBy = dbContextItem.CreatedBy;

                dbContext.Entry(dbContextItem).CurrentValues.SetValues(model);

                dbContext.Entry(dbContextItem).State = System.Data.Entity.EntityState.Modified;
                dbContext.ChangeTracker.DetectChanges();
            }
            OperationResult = dbContext.SaveChanges();
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        public UserModifyAttendanceModel GetUserModifyAttendance(int SecurityUserCode)
        {
            // FirstOrDefault yields null when the user has no row, and that null is what gets
            // passed to the mapper.
            return Mapper.Map<UserModifyAttendance, UserModifyAttendanceModel>(dbContext.UserModifyAttendance.Where(p => p.SecurityUserCode == SecurityUserCode).FirstOrDefault());

        }

        #endregion
    }
}
