/*
 * Reads and updates penalty records through one WorkFlowEntities context that the repository
 * creates from the connection string and keeps until it is disposed. GetAll and
 * GetPenalitiesRequest build PenaltiesListModel objects inside the query. GetById maps a whole row
 * with AutoMapper. Edit writes back only the ShowInRequest flag, and it saves each record as it
 * goes. Callers should dispose the repository when they are done with it so the context is
 * released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.Common
{
    /// <summary>
    ///     Penalties List Repository
    /// </summary>
    /// <seealso cref="BLL.Base.BaseRepository" />
    /// <seealso cref="BLL.Base.IRepository{Models.WorkFlow.PenaltiesListModel, System.Int32}" />
    public partial class PenaltiesListRepository : BaseRepository, IRepository<PenaltiesListModel, int>, IDisposable
    {

        #region  Fields
        /// <summary>
        /// Set by the first Dispose call, so later calls do not dispose the context again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Created in the constructor and used by every method; it keeps tracking the entities that
        /// Edit loads until it is disposed.
        /// </summary>
        private readonly WorkFlowEntities dbContext;
        #endregion Fields
        #region Constructors and Destructors
        public PenaltiesListRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            dbContext = new WorkFlowEntities(connectionString);
        }
        #endregion Constructors and Destructors
        #region  Methods
        /// <summary>
        /// The context is disposed only when this is called with true; the false path just marks
        /// the object as disposed.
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
            disposed = true;
        }
        public void Dispose()
        {

            Dispose(true);

            // Tells the runtime that no finalizer needs to run, because the context was released
            // just above.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        ///     Gets all penalties.
        /// </summary>
        /// <returns>List of PenaltiesListModel</returns>
        public List<PenaltiesListModel> GetAll()
        {
            // The projection runs inside the query, so only these columns are read;
            // IsAttachmentMandatory is not among them and keeps its default value.
            var penaltiesListList = dbContext.PenaltiesList.Select(s => new PenaltiesListModel()
            {
                PenaltyCode = s.PenaltyCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name,
                Amount1 = s.Amount1,
                Amount2 = s.Amount2,
                Amount3 = s.Amount3,
                Amount4 = s.Amount4,
                PenaltyCategoryCode = s.PenaltyCategoryCode,
                ShowInRequest=s.ShowInRequest
            }).ToList();

            return penaltiesListList;
        }

        public void Edit(List<PenaltiesListModel> PenaltiesListList)
        {
            foreach (var item in PenaltiesListList)
            {
                // Single throws when no row, or more than one row, has this code, and the loop
                // stops at that item.
                var entity = dbContext.PenaltiesList.Single(p => p.PenaltyCode == item.PenaltyCode);
                entity.ShowInRequest = item.ShowInRequest;
                dbContext.Entry(entity).State = System.Data.Entity.EntityState.Modified;
                // Saving once per item means that items handled before a failing one are already
                // stored.
                dbContext.SaveChanges();
            }
            // Only a Failed value is changed to success; any other value is left as it is, and an
            // empty list still reaches this check.
            if (OperationResult == Result.Failed)
            {
                OperationResult = Result.Successfull;
            }
        }

        /// <summary>
        ///     Gets the by id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        ///     PenaltiesListModel Model
        /// </returns>
        public PenaltiesListModel GetById(int id)
        {

            // mapping
            var vacationType = Mapper.Map<PenaltiesList, PenaltiesListModel>(dbContext.PenaltiesList.Single(p => p.PenaltyCode == id));

            return vacationType;
        }

        public List<PenaltiesListModel> GetPenalitiesRequest()
        {
            // Only penalties flagged ShowInRequest are returned, and their names are wrapped for
            // display: code 5 with name Late becomes "(5_Late )", and the Arabic name is wrapped
            // the same way.
            var penaltiesListList = dbContext.PenaltiesList.Where(p => p.ShowInRequest)
                 .Select(s => new PenaltiesListModel()
                 {
                     PenaltyCode = s.PenaltyCode,
                     IsAttachmentMandatory = s.IsAttachmentMandatory,
                     Name = "(" + s.PenaltyCode + "_" + s.Name + " )",
                     Arabic_Name = "(" + s.PenaltyCode + "_" + s.Arabic_Name + " )",
                 }).ToList();

            return penaltiesListList;
        }
        #endregion Methods
    }
}
