/*
 * Reads and writes letter types for the workflow, mapping WF_letterTypes entities to
 * letterTypeModel through AutoMapper and saving through an Entity Framework context that each
 * instance owns until Dispose. Add, Edit and Delete each finish with one SaveChanges whose count
 * is stored in the inherited OperationResult. GetLetterTypes returns a code-and-names list
 * projected in the query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using DALTATO.Utilities;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
  public class letterTypesRepository: BaseRepository, IRepository<letterTypeModel, int>
        {
        #region Fields
        private bool _disposed;
        private readonly WorkFlowEntities _dbContext;
        #endregion
        #region Constructors
        public letterTypesRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }
        #endregion
        #region Dispose
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Only a Dispose(true) call releases the context; Dispose(false) leaves it
                    // alone.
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

        public List<letterTypeModel> GetAll()
        {
            return Mapper.Map<List<WF_letterTypes>, List<letterTypeModel>>(_dbContext.WF_letterTypes.ToList());
          
        }

        public letterTypeModel GetById(int id)
        {
            // Single throws for a code with no row or with several rows.
            return Mapper.Map<WF_letterTypes, letterTypeModel>(_dbContext.WF_letterTypes.Single(p => p.letterTypeCode == id));
        }
        public int Add(letterTypeModel model)
        {
             WF_letterTypes letterTypesDAL = Mapper.Map<letterTypeModel, WF_letterTypes>(model);

            _dbContext.WF_letterTypes.Add(letterTypesDAL);
            OperationResult = _dbContext.SaveChanges();
         
            // Valid only after SaveChanges, which fills a database-generated code into the entity.
            return letterTypesDAL.letterTypeCode;
        
        }
        public void Edit(letterTypeModel model)
        {

            var letterType = _dbContext.WF_letterTypes.Single(p => p.letterTypeCode == model.letterTypeCode);

            // Copies model values by property name; the Modified state set below sends all columns
            // to the database.
            _dbContext.Entry(letterType).CurrentValues.SetValues(model);

            _dbContext.Entry(letterType).State = System.Data.Entity.EntityState.Modified;
            OperationResult = _dbContext.SaveChanges();
            // A save of zero rows is reported as 1.
            if (OperationResult == 0)
            {
                OperationResult = 1;

            }
        
}
        public  void Delete(int id)
        {
            // Throws for an unknown id before Remove, so no save happens.
            var _wF_letterTypes = _dbContext.WF_letterTypes.Single(p => p.letterTypeCode == id);
            _dbContext.WF_letterTypes.Remove(_wF_letterTypes);


            OperationResult = _dbContext.SaveChanges();

        }
        public List<letterTypeModel> GetLetterTypes()
        {
          // Projects the three columns in SQL without AutoMapper.
          return  _dbContext.WF_letterTypes.Select(s => new letterTypeModel
          {
                letterTypeCode = s.letterTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            })
                    .ToList();
        }
    }
    }
