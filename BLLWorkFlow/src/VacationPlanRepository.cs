using System;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using DAL.WorkFlow;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Class VacationPlanRepository.
    /// </summary>
    public partial class VacationPlanRepository : BaseRepository, IRepository<VacationPlanModel, int>
    {
        private bool disposed;

        /// <summary>
        /// The database context
        /// </summary>
        private readonly WorkFlowEntities dbContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="VacationPlanRepository"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="language">The language.</param>
        public VacationPlanRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// Releases managed resources except database connections
        /// </summary>
        /// <param name="disposing"></param>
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

        /// <summary>
        /// Release all resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Adds the plan of the employee for the month and year, or updates it when it exists.
        /// </summary>
        /// <param name="model">The model.</param>
        public void Edit(VacationPlanModel model)
        {
            // At most one plan may exist per employee, month and year; a duplicate makes
            // SingleOrDefault throw.
            var vp = dbContext.WF_VacationPlan.SingleOrDefault(p => p.EmployeeCode == model.EmployeeCode && p.Month == model.Month && p.Year == model.Year);

            if (vp == null)
            {
                vp = Mapper.Map<VacationPlanModel, WF_VacationPlan>(model);
                dbContext.WF_VacationPlan.Add(vp);
            }
            else
            {
                // Only matching scalar values are copied onto the tracked row; the key fields are
                // the same ones matched above.
                dbContext.Entry(vp).CurrentValues.SetValues(model);
            }

            OperationResult = dbContext.SaveChanges();
            // Saving unchanged values writes no rows; reporting 1 keeps an unchanged plan from
            // reading as a failure.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }
    }
}
