/*
 * Stores and reads letter authority records through an Entity Framework context that each
 * repository instance owns, converting between WF_LetterAuthority entities and
 * LetterAuthorityModel with AutoMapper. Every write method calls SaveChanges at once and leaves
 * the count in the inherited OperationResult, which callers read after the call. The context lives
 * until Dispose, so one instance keeps tracking every entity it has loaded.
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
    public class LetterAuthorityRepository : BaseRepository, IRepository<LetterAuthorityModel, int>
    {
        #region Fields
        private bool _disposed;
        /// <summary>
        /// Created in the constructor and released only by Dispose(true); every query and save in
        /// this class goes through it.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;
        #endregion
        #region Constructors
        public LetterAuthorityRepository(string connectionString, Languages language)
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
        public List<LetterAuthorityModel> GetAll()
        {
            return Mapper.Map<List<WF_LetterAuthority>, List<LetterAuthorityModel>>(_dbContext.WF_LetterAuthority.ToList());
        }

        public LetterAuthorityModel GetById(int letterAuthorityCode)
        {
            // Single throws when no row, or more than one row, has this code, so an unknown code
            // gives an exception rather than null.
            return Mapper.Map<WF_LetterAuthority, LetterAuthorityModel>(_dbContext.WF_LetterAuthority.Single(p => p.LetterAuthorityCode == letterAuthorityCode));
        }
        public int Add(LetterAuthorityModel model)
        {
            WF_LetterAuthority letterAuthorityDAL = Mapper.Map<LetterAuthorityModel, WF_LetterAuthority>(model);

            _dbContext.WF_LetterAuthority.Add(letterAuthorityDAL);
            OperationResult = _dbContext.SaveChanges();

            // Read after SaveChanges, when Entity Framework has written any database-generated key
            // back to the entity.
            return letterAuthorityDAL.LetterAuthorityCode;

        }
        public void Edit(LetterAuthorityModel model)
        {

            var letterAuthority = _dbContext.WF_LetterAuthority.Single(p => p.LetterAuthorityCode == model.LetterAuthorityCode);

            // Copies the values of model properties whose names match entity properties onto the
            // tracked row.
            _dbContext.Entry(letterAuthority).CurrentValues.SetValues(model);

            // Marking the entry Modified makes SaveChanges write every column, even ones whose
            // value did not change.
            _dbContext.Entry(letterAuthority).State = System.Data.Entity.EntityState.Modified;
            OperationResult = _dbContext.SaveChanges();
            // A save that reports zero rows is still recorded as 1, so callers treat an edit that
            // wrote nothing as success.
            if (OperationResult == 0)
            {
                OperationResult = 1;

            }

        }
        public void Delete(int id)
        {
            var _letterAuthority = _dbContext.WF_LetterAuthority.Single(p => p.LetterAuthorityCode == id);
            _dbContext.WF_LetterAuthority.Remove(_letterAuthority);


            OperationResult = _dbContext.SaveChanges();

        }
        public List<LetterAuthorityModel> GetLetterAuthority()
        {
            // Projects in the query itself, so only the code and the two name columns are read,
            // without AutoMapper.
            return _dbContext.WF_LetterAuthority.Select(s => new LetterAuthorityModel
            {
                LetterAuthorityCode = s.LetterAuthorityCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            })
                  .ToList();
        }
    }
}
