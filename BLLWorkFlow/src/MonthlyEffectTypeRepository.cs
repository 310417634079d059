/*
 * Reads and writes monthly effect type rows through an Entity Framework context created from the
 * constructor's connection string, converting between database entities and MonthlyEffectTypeModel
 * with AutoMapper. The query methods filter on RelatedRequestId, IsClosed or HaveDifferentTrack
 * and load the rows into a list before mapping. Add, Edit and Delete save at once and report the
 * result through the inherited OperationResult. The repository owns its context and releases it
 * through Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Models.WorkFlow;
using Models.Base;
using BLL.Base;
using AutoMapper;
using DAL.WorkFlow;

namespace BLL.WorkFlow
{
    public class MonthlyEffectTypeRepository : BaseRepository, IRepository<MonthlyEffectTypeModel, int>, IDisposable
    {
        #region constructor
        /// <summary>
        /// Set on the first Dispose call so that later calls skip releasing the context again.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Each repository instance has one context, and every method below shares it.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public MonthlyEffectTypeRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// The context is released only when disposing is true, which is the case for the public
        /// Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                    _dbContext.Dispose();
            }
            this._disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        public List<MonthlyEffectTypeModel> GetAll()
        {
            var returnResult = _dbContext.WF_MonthlyEffectType.ToList();

            return Mapper.Map<List<WF_MonthlyEffectType>, List<MonthlyEffectTypeModel>>(returnResult);
        }
        public List<MonthlyEffectTypeModel> GetMonthlyEffectTypeRequest()
        {
            // Keeps rows whose RelatedRequestId is 1 or 3. The WorkingHours variants below use 1
            // or 2, so rows with 1 appear in both lists.
            var returnResult = _dbContext.WF_MonthlyEffectType.Where(x => x.RelatedRequestId == 1 || x.RelatedRequestId == 3).ToList();

            return Mapper.Map<List<WF_MonthlyEffectType>, List<MonthlyEffectTypeModel>>(returnResult);
        }
        public List<MonthlyEffectTypeModel> GetMonthlyEffectTypeRequestWithOutClosing()
        {
            // IsClosed != true keeps every row whose IsClosed is not true, on top of the same
            // RelatedRequestId filter.
            var returnResult = _dbContext.WF_MonthlyEffectType.Where(x => x.IsClosed != true && (x.RelatedRequestId == 1 || x.RelatedRequestId == 3)).ToList();

            return Mapper.Map<List<WF_MonthlyEffectType>, List<MonthlyEffectTypeModel>>(returnResult);
        }
        public List<MonthlyEffectTypeModel> GetMonthlyEffectTypeRequestWorkingHours()
        {
            var returnResult = _dbContext.WF_MonthlyEffectType.Where(x => x.RelatedRequestId == 1 || x.RelatedRequestId == 2).ToList();

            return Mapper.Map<List<WF_MonthlyEffectType>, List<MonthlyEffectTypeModel>>(returnResult);
        }
        public List<MonthlyEffectTypeModel> GetMonthlyEffectTypeRequestWorkingHoursWithOutClosing()
        {
            var returnResult = _dbContext.WF_MonthlyEffectType.Where(x => x.IsClosed != true && (x.RelatedRequestId == 1 || x.RelatedRequestId == 2)).ToList();

            return Mapper.Map<List<WF_MonthlyEffectType>, List<MonthlyEffectTypeModel>>(returnResult);
        }

        public MonthlyEffectTypeModel GetById(int id)
        {
            // Single throws when no row, or more than one row, has this code, so callers must pass
            // an existing id.
            var returnResult = _dbContext.WF_MonthlyEffectType.Single(p => p.MonthlyEffectTypeCode == id);

            return Mapper.Map<WF_MonthlyEffectType, MonthlyEffectTypeModel>(returnResult);
        }

        public int Add(MonthlyEffectTypeModel model)
        {
            var dbEntry = Mapper.Map<MonthlyEffectTypeModel, WF_MonthlyEffectType>(model);
              
            _dbContext.WF_MonthlyEffectType.Add(dbEntry);

            // SaveChanges returns the number of rows written, which is kept for the caller. The
            // code is then read back from the saved entity.
            OperationResult = _dbContext.SaveChanges();

            return dbEntry.MonthlyEffectTypeCode;
        }

        public void Edit(MonthlyEffectTypeModel model)
        {
            var dbEntry = Mapper.Map<MonthlyEffectTypeModel, WF_MonthlyEffectType>(model);
          
            var result = _dbContext.WF_MonthlyEffectType.Single(p => p.MonthlyEffectTypeCode == model.MonthlyEffectTypeCode);

            // Copies the model's matching property values onto the tracked entity, so only the
            // values that differ are marked as modified.
            _dbContext.Entry(result).CurrentValues.SetValues(model);

            _dbContext.ChangeTracker.DetectChanges();

            OperationResult = _dbContext.SaveChanges();

            // A save with no changed values returns 0. It is reported as 1, so an edit with
            // identical values reports the same as a one-row update.
            if (OperationResult == 0)
                OperationResult = 1;
        }

        public void Delete(int id)
        {
            // A type that any monthly effect request still uses is left in place. OperationResult
            // is set to -1 and nothing is saved.
            if (_dbContext.WF_MonthlyEffectsRequest.Any(p => p.MonthlyEffectTypeCode == id))
            {
                OperationResult = -1;
                return;
            }
                       
            var result = _dbContext.WF_MonthlyEffectType.Single(p => p.MonthlyEffectTypeCode == id);

            _dbContext.WF_MonthlyEffectType.Remove(result);

            OperationResult = _dbContext.SaveChanges();
        }


        public List<MonthlyEffectTypeModel> GetMonthlyEffectType()
        {
            // Only the code and both names are selected in the query, so the other model
            // properties keep their defaults.
            var result = _dbContext.WF_MonthlyEffectType.Select(s => new MonthlyEffectTypeModel()
            {
                MonthlyEffectTypeCode = s.MonthlyEffectTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();

            return result;
        }

        /// <summary>
        /// With the default argument, only rows whose HaveDifferentTrack is false are returned. A
        /// call with no arguments resolves to the parameterless overload above instead.
        /// </summary>
        public List<MonthlyEffectTypeModel> GetMonthlyEffectType(bool haveDifferentTrack = false)
        {
            var returnResult = _dbContext.WF_MonthlyEffectType.Where(x=>x.HaveDifferentTrack == haveDifferentTrack).ToList();

            return Mapper.Map<List<WF_MonthlyEffectType>, List<MonthlyEffectTypeModel>>(returnResult);
        }

    }
}
