/*
 * Provides create, read, update and delete for CentralCostType rows through an Entity
 * Framework-style context, which the constructor creates and Dispose releases. Entities and
 * CentralCostTypeModel are converted with AutoMapper's static Mapper. Add, Edit and Delete store
 * the SaveChanges result in the inherited OperationResult. GetById, Edit and Delete locate the row
 * with Single on CostTypeCode, so a missing or duplicated code throws instead of yielding null.
 * CentralCostType() builds models inside the query instead of mapping.
 */
using AutoMapper;
using BLL.Base;
using DAL.Common;
using Models.Base;
using Models.ConsolidatedDashboard;
using System;
using System.Collections.Generic;
using System.Linq;


namespace BLL.ConsolidatedDashboard
{
    public class CentralCostTypeRepository : BaseRepository, IRepository<CentralCostTypeModel, int>
    {
        private bool _disposed;
        private readonly CommonEntities _dbContext;
        public CentralCostTypeRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            _dbContext = new CommonEntities(connectionString);
        }
        /// <summary>
        /// The context is disposed only on an explicit Dispose call. _disposed is set on either
        /// path, so a repeated call does nothing.
        /// </summary>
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
        public List<CentralCostTypeModel> GetAll()
        {
            return Mapper.Map<List<CentralCostType>, List<CentralCostTypeModel>>(_dbContext.CentralCostType.ToList());

        }
        public CentralCostTypeModel GetById(int id)
        {

            return Mapper.Map<CentralCostType, CentralCostTypeModel>(_dbContext.CentralCostType.Single(p => p.CostTypeCode == id));

        }

        public int Add(CentralCostTypeModel model)
        {

            var entityCentralCostType = Mapper.Map<CentralCostTypeModel, CentralCostType>(model);
            _dbContext.CentralCostType.Add(entityCentralCostType);
            OperationResult = _dbContext.SaveChanges();

            // The key is read after SaveChanges, so it reflects any value the save assigned.
            return entityCentralCostType.CostTypeCode;
        }


        public void Edit(CentralCostTypeModel model)
        {
            var itemToUpdate = _dbContext.CentralCostType.Single(p => p.CostTypeCode == model.CostTypeCode);
            // SetValues copies the model's same-named properties onto the tracked entity, and only
            // values that changed are written.
            _dbContext.Entry(itemToUpdate).CurrentValues.SetValues(model);
            OperationResult = _dbContext.SaveChanges();
            // SaveChanges returns 0 when nothing differed, so an edit with identical values still
            // sets OperationResult to 1.
            if (OperationResult == 0)
                OperationResult = 1;

        }

        public void Delete(int id)
        {

            var item = _dbContext.CentralCostType.Single(p => p.CostTypeCode == id);

            _dbContext.CentralCostType.Remove(item);

            OperationResult = _dbContext.SaveChanges();

        }
        public List<CentralCostTypeModel> CentralCostType()
        {


            // The projection fills only CostTypeCode, Name and Arabic_Name; any other model
            // members keep their defaults.
            return _dbContext.CentralCostType.Select(s => new CentralCostTypeModel { CostTypeCode = s.CostTypeCode, Name = s.Name, Arabic_Name = s.Arabic_Name }).ToList();
        }


    }
}
