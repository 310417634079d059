using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using BLL.Common;
using DAL.WorkFlow;
using Models.Appraisal;
using Models.Base;
using Models.Common;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Class LoanTypeRepository.
    /// </summary>
    public class LoanTypeRepository : BaseRepository, IRepository<LoanTypeModel, int>
    {
        /// <summary>
        /// Set after the first Dispose call so repeated calls never dispose the context twice.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The database context
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoanTypeRepository"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="language">The language.</param>
        public LoanTypeRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            // Each repository owns its own context, so entities loaded here are tracked only by
            // this instance until it is disposed.
            _dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// Releases managed resources except database connections
        /// </summary>
        /// <param name="disposing"></param>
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

        /// <summary>
        /// Release all resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>List&lt;LoanTypeModel&gt;.</returns>
        public List<LoanTypeModel> GetAll()
        {
            return
                Mapper.Map<List<WF_LoanType>, List<LoanTypeModel>>(
                    _dbContext.WF_LoanType.ToList());
        }

        /// <summary>
        /// Gets the loan type detials.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>LoanTypeDetialsModel.</returns>
        public LoanTypeDetialsModel GetLoanTypeDetials(int id)
        {
            // Returns null when the loan type has no detail row, since FirstOrDefault maps a
            // missing row to null.
            return
                Mapper.Map<WF_LoanTypeDetials, LoanTypeDetialsModel>(
                    _dbContext.WF_LoanTypeDetials
                        .FirstOrDefault(p => p.LoanTypeCode == id));
        }

        /// <summary>
        /// Gets the loan type with its details and splits.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>LoanTypeModel.</returns>
        public LoanTypeModel GetById(int id)
        {
            // Single throws when no loan type has this code, unlike GetLoanTypeDetials, which
            // returns null.
            return Mapper.Map<WF_LoanType, LoanTypeModel>(_dbContext.WF_LoanType
                .Include(p => p.WF_LoanTypeDetials)
                .Include(p => p.WF_LoanTypeSplit)
                .Single(p => p.LoanTypeCode == id));
        }

        /// <summary>
        /// Gets the loan type split.
        /// </summary>
        /// <param name="loanTypeCode">The loan type code.</param>
        /// <returns>List&lt;LoanTypeSplitModel&gt;.</returns>
        public List<LoanTypeSplitModel> GetLoanTypeSplit(int loanTypeCode)
        {

            return Mapper.Map<List<WF_LoanTypeSplit>, List<LoanTypeSplitModel>>
                (_dbContext.WF_LoanTypeSplit.Where(p => p.LoanTypeCode == loanTypeCode).ToList());
        }

        /// <summary>
        /// Gets the by loan type identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>LoanTypeModel.</returns>
        public LoanTypeModel GetByLoanTypeById(int id)
        {
            return Mapper.Map<WF_LoanType, LoanTypeModel>(_dbContext.WF_LoanType.Single(p => p.LoanTypeCode == id));
        }

        /// <summary>
        /// Adds the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>System.Int32.</returns>
        public int Add(LoanTypeModel model)
        {
            var loanCreation = Mapper.Map<LoanTypeModel, WF_LoanType>(model);
            
            _dbContext.WF_LoanType.Add(loanCreation);
            OperationResult = _dbContext.SaveChanges();
            // The key is read after SaveChanges because the database assigns it on insert.
            return loanCreation.LoanTypeCode;

        }

        /// <summary>
        /// Edits the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        public void Edit(LoanTypeModel model)
        {
            WF_LoanType loanEdit = _dbContext.WF_LoanType
                .Include(p => p.WF_LoanTypeDetials)
                .Include(p => p.WF_LoanTypeSplit)
                .Single(p => p.LoanTypeCode == model.LoanTypeCode);
            // SetValues copies only scalar properties whose names match the model; navigation
            // collections are untouched and handled below.
            _dbContext.Entry(loanEdit).CurrentValues.SetValues(model);

            // Old detail and split rows are deleted and replaced rather than updated in place, so
            // their keys change on every edit.
            _dbContext.WF_LoanTypeDetials.RemoveRange(loanEdit.WF_LoanTypeDetials.Where(p => p.LoanTypeCode == model.LoanTypeCode));
            _dbContext.WF_LoanTypeSplit.RemoveRange(loanEdit.WF_LoanTypeSplit);
            var workFlow = Mapper.Map<LoanTypeDetialsModel, WF_LoanTypeDetials>(model.LoanTypeDetialNavigation);
            loanEdit.WF_LoanTypeDetials.Add(workFlow); 

           // A null LoanTypeSplitNavigation would leave nothing to enumerate below, so an edit
           // always clears splits unless the model supplies them.
           var isSplitModels=  Mapper.Map < ICollection<LoanTypeSplitModel>, ICollection<WF_LoanTypeSplit>>(model.LoanTypeSplitNavigation);
            foreach (var lo in isSplitModels)
            {
                loanEdit.WF_LoanTypeSplit.Add(lo);
            }
            // Forces detection of the collection additions before saving, in case automatic change
            // detection is turned off on the context.
            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();
            // An edit that changes nothing saves zero rows; it is reported as 1 so callers treat
            // an unchanged record as success.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public void Delete(int id)
        {


            var loanType = _dbContext.WF_LoanType
                 .Include(x => x.WF_LoanTypeDetials)
                 .Include(x => x.WF_LoanTypeSplit)
                .Single(p => p.LoanTypeCode == id);
            // Children are removed explicitly before the parent so the delete does not depend on
            // cascade rules in the database.
            _dbContext.WF_LoanTypeDetials.RemoveRange(loanType.WF_LoanTypeDetials);
            _dbContext.WF_LoanTypeSplit.RemoveRange(loanType.WF_LoanTypeSplit);
            _dbContext.WF_LoanType.Remove(loanType);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Gets the loan types.
        /// </summary>
        /// <returns>List&lt;LoanTypeModel&gt;.</returns>
        public List<LoanTypeModel> GetLoanTypes()
        {
            // Only visible types are listed, and the projection runs in SQL, so only the listed
            // columns are read.
            return _dbContext.WF_LoanType.Include(x => x.WF_LoanTypeDetials).Where(w => w.IsVisible).Select(s => new LoanTypeModel()
            {
                LoanTypeCode = s.LoanTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name,
                IsSplitLoan = s.IsSplitLoan,
                LoanBandCode = s.LoanBandCode,
                LoanTypeDetialNavigation = new LoanTypeDetialsModel
                {
                    IsAttachmentRequired = s.WF_LoanTypeDetials.FirstOrDefault().IsAttachmentRequired
                }


            }).ToList();
        }

        /// <summary>
        /// Gets the loan type details.
        /// </summary>
        /// <param name="lonTypeCode">The lon type code.</param>
        /// <param name="loanCategoryCode">The loan category code.</param>
        /// <returns>LoanTypeDetialsModel.</returns>
        public LoanTypeDetialsModel GetLoanTypeDetails(int lonTypeCode, out int loanCategoryCode)
        {

            // Yields the default value (0 for an int) when the code does not exist, but the Single
            // call below then throws.
            loanCategoryCode = _dbContext.WF_LoanType.Where(p => p.LoanTypeCode == lonTypeCode).Select(p => p.LoanCategoryCode).FirstOrDefault();

            // Single throws when a loan type has no detail row or more than one.
            return
                Mapper.Map<WF_LoanTypeDetials, LoanTypeDetialsModel>(
                    _dbContext.WF_LoanTypeDetials
                        .Single(p => p.LoanTypeCode == lonTypeCode));
        }
    }
}
