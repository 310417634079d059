/*
 * Reads and writes cost center rows through an Entity Framework context, mapping WF_CostCenter
 * entities to and from WFCostCenterModel with AutoMapper. Each instance creates its own context
 * from the connection string and releases it in Dispose, so dispose each instance after use. Add,
 * Edit and Delete save at once and store the SaveChanges count in the inherited OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
namespace BLL.WorkFlow
{
    public class CostCenterRepository : BaseRepository, IRepository<WFCostCenterModel, int>, IDisposable
    {

        private bool _disposed = false;
        private readonly WorkFlowEntities _dbContext;

        public CostCenterRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Only the first call releases the context. A call with disposing false never touches
            // it.
            if (!this._disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }
            this._disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public List<WFCostCenterModel> GetAll()
        {
            return Mapper.Map<List<WF_CostCenter>, List<WFCostCenterModel>>(_dbContext.WF_CostCenter.ToList());
        }

        public List<WFCostCenterModel> GetCostCenterEmployee()
        {
            // HR_PAYMENT is matched here and also in GetCostCenterHr. A center flagged HR_PAYMENT
            // comes back from both lists, while one flagged HR appears only in the HR list.
            return Mapper.Map<List<WF_CostCenter>, List<WFCostCenterModel>>(_dbContext.WF_CostCenter.Where(p => p.FinancailPaymentRealated == (int)FinancailPaymentCostCenter.EMPLOYEE_PAYMENT || p.FinancailPaymentRealated == (int)FinancailPaymentCostCenter.HR_PAYMENT).ToList());
        }

        public List<WFCostCenterModel> GetCostCenterHr()
        {
            return Mapper.Map<List<WF_CostCenter>, List<WFCostCenterModel>>(_dbContext.WF_CostCenter.Where(p => p.FinancailPaymentRealated == (int)FinancailPaymentCostCenter.HR || p.FinancailPaymentRealated == (int)FinancailPaymentCostCenter.HR_PAYMENT).ToList());
        }

        public WFCostCenterModel GetById(int id)
        {
            // Single throws when no row, or more than one row, has this code, so a missing id
            // raises an exception rather than returning null.
            return Mapper.Map<WF_CostCenter, WFCostCenterModel>(_dbContext.WF_CostCenter.Single(p => p.CostCenterCode == id));
        }
        public int Add(WFCostCenterModel model)
        {
            WF_CostCenter entity = Mapper.Map<WFCostCenterModel, WF_CostCenter>(model);

            _dbContext.WF_CostCenter.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            // This is read after SaveChanges, so any key the database generates has already been
            // written back onto the entity.
            return entity.CostCenterCode;
        }

        public void Edit(WFCostCenterModel model)
        {
            WF_CostCenter _Entity = _dbContext.WF_CostCenter.Single(p => p.CostCenterCode == model.CostCenterCode);
            // Model properties whose names match the entity's overwrite the tracked row. Marking
            // it Modified then puts every column into the update.
            _dbContext.Entry(_Entity).CurrentValues.SetValues(model);
            _dbContext.Entry(_Entity).State = System.Data.Entity.EntityState.Modified;
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();
            // A save that wrote no rows is still reported as 1, so Edit never leaves
            // OperationResult at 0.
            if (OperationResult == 0) OperationResult = 1;
        }

        public void Delete(int id)
        {
            WF_CostCenter _Entity = _dbContext.WF_CostCenter.Single(p => p.CostCenterCode == id);
            _dbContext.WF_CostCenter.Remove(_Entity);
            OperationResult = _dbContext.SaveChanges();
        }




    }
}
