/*
 * Gives lookup, read, add, edit and delete access to financial payment type records through one
 * WorkFlowEntities context that each repository creates and owns. AutoMapper converts between the
 * stored entities and FinancialPaymentTypeModel in both directions. Every write stores the
 * SaveChanges row count in the inherited OperationResult for callers to check. Dispose releases
 * the context, so it must come after the last call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using System.Data.Entity;

namespace BLL.WorkFlow
{
    public class FinancialPaymentTypeRepository : BaseRepository, IRepository<FinancialPaymentTypeModel, int>, IDisposable
    {
        /* dispose pattern */
        private bool _disposed;

        /* Member Attribute */
        private readonly WorkFlowEntities _dbContext;

        /* constructor */
        public FinancialPaymentTypeRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }


        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls do nothing once the context has been released; the context is only
            // released when disposing is true.
            if(!_disposed)
            {
                if(disposing)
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


        /* Get Financial Payment Type That Have Different Track */
        public List<LookUpModel> GetFinancialPaymentTypeThatHaveDifferentTrack(bool haveDifferentTrack = true)
        {
            // The projection runs inside the query, so only the code and two name columns are
            // read; by default it returns types whose HaveDifferentTrack is true.
            return _dbContext.WF_FinancialPaymentType.Where(p => p.HaveDifferentTrack == haveDifferentTrack).Select(s => new LookUpModel
            {
                LookUpCode = s.FinancialPaymentTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        /* Get Financial Payment Type Related */
        public List<FinancialPaymentTypeModel> GetFinancialPaymentTypeRelated(int relatedTo)
        {
            return Mapper.Map<List<WF_FinancialPaymentType>, List<FinancialPaymentTypeModel>>
                (_dbContext.WF_FinancialPaymentType.Where(p => p.RelatedTo == relatedTo).ToList());
        }
        #region CRUD


        public List<FinancialPaymentTypeModel> GetAll()
        {
            return Mapper.Map<List<WF_FinancialPaymentType>, List<FinancialPaymentTypeModel>>
                (_dbContext.WF_FinancialPaymentType.ToList());
        }


        public FinancialPaymentTypeModel GetById(int id)
        {
            // Single throws when no row, or more than one row, has this code.
            return Mapper.Map<WF_FinancialPaymentType, FinancialPaymentTypeModel>
                (_dbContext.WF_FinancialPaymentType.Single(p => p.FinancialPaymentTypeCode == id));
        }


        public int Add(FinancialPaymentTypeModel model)
        {
            var dbEntry = Mapper.Map<FinancialPaymentTypeModel, WF_FinancialPaymentType>(model);
            _dbContext.WF_FinancialPaymentType.Add(dbEntry);
            OperationResult = _dbContext.SaveChanges();
            // After saving, the entity carries its stored key, including one the database
            // generated.
            return dbEntry.FinancialPaymentTypeCode;
        }


        public void Edit(FinancialPaymentTypeModel model)
        {
            var dbEntry = _dbContext.WF_FinancialPaymentType
                .Single(p => p.FinancialPaymentTypeCode == model.FinancialPaymentTypeCode);

            // SetValues copies model properties onto the tracked row by matching names; marking it
            // Modified then updates every column.
            _dbContext.Entry(dbEntry).CurrentValues.SetValues(model);
            _dbContext.Entry(dbEntry).State = EntityState.Modified;
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();

            // A count of 0 is reported as 1, so callers reading OperationResult treat this edit as
            // a success.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }


        public void Delete(int id)
        {
            // Single throws for a missing code before anything is removed.
            var dbEntry = _dbContext.WF_FinancialPaymentType.Single(p => p.FinancialPaymentTypeCode == id);
            _dbContext.WF_FinancialPaymentType.Remove(dbEntry);
            OperationResult = _dbContext.SaveChanges();
        }
        #endregion


    }
}
