/*
 * Provides read, add, edit and delete operations for keeping-type records over an Entity Framework
 * context, mapping between WF_KeepingTypes entities and KeepingTypesModel with AutoMapper. Each
 * instance builds its own WorkFlowEntities context from the connection string and uses it until
 * Dispose releases it. Write methods report their outcome through the inherited OperationResult
 * instead of a return value: the SaveChanges row count, 1 for an edit that changed nothing, or -1
 * for a refused delete.
 */
using BLL.Base;
using DAL.WorkFlow;
using System;
using AutoMapper;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    public class KeepingTypeRepository : BaseRepository, IRepository<KeepingTypesModel, int>
    {
        #region - Define -

        #endregion

        #region - Class Constructor -
        /// <summary>
        /// Set by the first Dispose call, so a second call does not dispose the context again.
        /// </summary>
        private bool _disposed;
        private readonly WorkFlowEntities _dbContext;
        public KeepingTypeRepository(string connectionString, Models.Base.Languages languageId)
            : base(connectionString, languageId)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        public List<KeepingTypesModel> GetAll()
        {
            return Mapper.Map<List<WF_KeepingTypes>, List<KeepingTypesModel>>(_dbContext.WF_KeepingTypes.ToList());
        }

        public KeepingTypesModel GetById(int id)
        {
            // Single throws when no row, or more than one row, has this code, so callers get an
            // exception, never null.
            return Mapper.Map<WF_KeepingTypes, KeepingTypesModel>(_dbContext.WF_KeepingTypes.Single(p => p.KeepingTypeCode == id));
        }

        public int Add(KeepingTypesModel model)
        {
            WF_KeepingTypes data =
                 Mapper.Map<KeepingTypesModel, WF_KeepingTypes>(model);
            _dbContext.WF_KeepingTypes.Add(data);
            OperationResult = _dbContext.SaveChanges();
            // The code is read only after SaveChanges, when EF has written any store-generated key
            // back into the entity.
            return data.KeepingTypeCode;
        }

        public void Edit(KeepingTypesModel model)
        {
            WF_KeepingTypes data = _dbContext.WF_KeepingTypes.Single(p => p.KeepingTypeCode == model.KeepingTypeCode);
            _dbContext.Entry(data).CurrentValues.SetValues(model);
            OperationResult = _dbContext.SaveChanges();

            // SaveChanges returns 0 when SetValues found no differing values, so an unchanged edit
            // is still reported as success with 1.
            if (OperationResult == 0)
                OperationResult = 1;
        }

        public void Delete(int id)
        {
            // A type still referenced by any WF_Keeping row is kept; OperationResult becomes -1
            // and no exception is thrown.
            if (_dbContext.WF_Keeping.Any(p => p.KeepingTypeCode == id))
            {
                OperationResult = -1;
                return;
            }
            WF_KeepingTypes country = _dbContext.WF_KeepingTypes.Single(p => p.KeepingTypeCode == id);
            _dbContext.WF_KeepingTypes.Remove(country);
            OperationResult = _dbContext.SaveChanges();
        }

        public List<KeepingTypesModel> KeepingTypes()
        {
            // The projection runs inside the query, so only these three columns are read and the
            // model's other properties keep their defaults.
            return
             _dbContext.WF_KeepingTypes.Select(s => new KeepingTypesModel()
             {
                 KeepingTypeCode = s.KeepingTypeCode,
                 Name = s.Name,
                 Arabic_Name = s.Arabic_Name
             }).ToList();
        }
    }
}
