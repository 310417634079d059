/*
 * Stores and queries email notification rows through an Entity Framework context owned by each
 * instance, converting WF_EmailNotification entities to and from EmailNotificationModel with
 * AutoMapper. Two queries split the pending notifications by send level. The write methods save
 * immediately and record the SaveChanges count in the inherited OperationResult, and Dispose
 * releases the context.
 */
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.WorkFlow
{
    public class EmailNotificationRepository : BaseRepository, IRepository<EmailNotificationModel, int>, IDisposable
    {

        private bool _disposed = false;
        /// <summary>
        /// One context per instance, created in the constructor and used by every method.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public EmailNotificationRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag stops a second Dispose call from disposing the context again.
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



        public List<EmailNotificationModel> GetAll()
        {
            return Mapper.Map<List<WF_EmailNotification>, List<EmailNotificationModel>>(_dbContext.WF_EmailNotification.ToList());
        }

        public List<EmailNotificationModel> GetFirstLevelPendingList()
        {
            // This returns only rows still pending with SendToLevel 1. A pending row at level 3,
            // for example, appears in neither this list nor the up-level list.
            return Mapper.Map<List<WF_EmailNotification>, List<EmailNotificationModel>>(_dbContext.WF_EmailNotification.Where(p => p.PendingForSent == true && p.SendToLevel == 1).ToList());
        }

        public List<EmailNotificationModel> GetUpLevelPendingList()
        {
            return Mapper.Map<List<WF_EmailNotification>, List<EmailNotificationModel>>(_dbContext.WF_EmailNotification.Where(p => p.PendingForSent == true && p.SendToLevel == 2).ToList());
        }

        public EmailNotificationModel GetById(int id)
        {
            // Single throws if the code matches no row or several rows.
            return Mapper.Map<WF_EmailNotification, EmailNotificationModel>(_dbContext.WF_EmailNotification.Single(p => p.EmailNotificationCode == id));
        }
        public int Add(EmailNotificationModel model)
        {
            WF_EmailNotification entity = Mapper.Map<EmailNotificationModel, WF_EmailNotification>(model);

            _dbContext.WF_EmailNotification.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            // This is taken after SaveChanges, once any key the database generates has been filled
            // in.
            return entity.EmailNotificationCode;
        }

        public void Edit(EmailNotificationModel model)
        {
            WF_EmailNotification _Entity = _dbContext.WF_EmailNotification.Single(p => p.EmailNotificationCode == model.EmailNotificationCode);
            // Matching model properties overwrite the tracked entity's values, and the Modified
            // state sends every column in the update.
            _dbContext.Entry(_Entity).CurrentValues.SetValues(model);
            _dbContext.Entry(_Entity).State = System.Data.Entity.EntityState.Modified;

            OperationResult = _dbContext.SaveChanges();
            // A zero row count is turned into 1, so OperationResult reads as success.
            if (OperationResult == 0) OperationResult = 1;
        }

        public void Delete(int id)
        {
            // An unknown code throws here, before Remove is reached.
            WF_EmailNotification _Entity = _dbContext.WF_EmailNotification.Single(p => p.EmailNotificationCode == id);
            _dbContext.WF_EmailNotification.Remove(_Entity);
            OperationResult = _dbContext.SaveChanges();
        }



    }


}
