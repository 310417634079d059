/*
 * Reads and writes notification templates, their types and levels in the notification database,
 * and turns entity rows into model objects for callers. Each instance opens its own
 * NotificationEntities context from the connection string in the constructor and keeps it until
 * Dispose, so every query and save in the class runs on that one context. Display names follow the
 * inherited LanguageId: 1 selects the Arabic column in most lookups, while the dropdown list
 * treats 2 as the English case. Writes store the row count returned by SaveChanges in the
 * inherited OperationResult.
 */
using AutoMapper;
using System.Collections.Generic;
using System.Linq;
using DAL.NotificationService;
using Models.Base;
using Models.NotificationService;
using System.Data.Entity;
using BLL.Base;
using System;

namespace BLL.NotificationService
{
    public class NotificationTemplateRepository : BaseRepository, IRepository<NotificationTemplateModel, int>
    {
        /// <summary>
        /// Guards Dispose(bool) so the context is released at most once, however often Dispose is
        /// called.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Owned by this repository: created in the constructor and disposed in Dispose(true).
        /// Every method below queries through it.
        /// </summary>
        private readonly NotificationEntities dbContext;

        /// <summary>
        ///     Provides a simple way to return and create notification template objects from storage
        /// </summary>
        public NotificationTemplateRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            dbContext = new NotificationEntities(connectionString);
        }

        /// <summary>
        /// Disposes the context only when disposing is true and it has not been disposed yet; the
        /// flag is set on every call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
                if (disposing)
                    dbContext.Dispose();
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already released the context, so finalization is skipped.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        ///     Get all Item
        /// </summary>
        public List<NotificationTemplateModel> GetAll()
        {
            // Builds one query that the provider translates to SQL. The type name is read through
            // the NotificationTemplateType navigation inside the projection, taking Arabic_Name
            // when LanguageId is 1 and Name otherwise.
            return dbContext.NotificationTemplates.Include(p => p.NotificationTemplateType).Select(p => new NotificationTemplateModel
            {
                NotificationTemplateCode = p.NotificationTemplateCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name,
                NotificationTemplateTypeCode = p.NotificationTemplateTypeCode,
                NotificationTemplateTypeName = (int)LanguageId == 1 ? p.NotificationTemplateType.Arabic_Name : p.NotificationTemplateType.Name,
                Subject = p.Subject,
                Body = p.Body,
                NotificationBody_Arabic = p.NotificationBody_Arabic,
                NotificationBody = p.NotificationBody,
                IsDefault = p.IsDefault
            }).ToList();
        }
        /// <summary>
        ///     Get Item by id
        /// </summary>
        public NotificationTemplateModel GetById(int id)
        {
            // Single throws when no template, or more than one, has this code. Unlike GetAll, this
            // leaves NotificationTemplateTypeName unset.
            return dbContext.NotificationTemplates.Where(p => p.NotificationTemplateCode == id).Select(p => new NotificationTemplateModel
            {
                NotificationTemplateCode = p.NotificationTemplateCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name,
                NotificationTemplateTypeCode = p.NotificationTemplateTypeCode,
                Subject = p.Subject,
                Body = p.Body,
                NotificationBody_Arabic = p.NotificationBody_Arabic,
                NotificationBody = p.NotificationBody,
                IsDefault = p.IsDefault
            }).Single();
        }
        /// <summary>
        ///     Add new  Item
        /// </summary>
        public int Add(NotificationTemplateModel model)
        {
            // Relies on an AutoMapper map from NotificationTemplateModel to NotificationTemplate
            // having been configured.
            var entity = Mapper.Map<NotificationTemplateModel, NotificationTemplate>(model);
            dbContext.NotificationTemplates.Add(entity);
            OperationResult = dbContext.SaveChanges();
            // Read after SaveChanges so that a key generated by the store is what the caller
            // receives.
            return entity.NotificationTemplateCode;
        }
        /// <summary>
        ///     Edit existing Item
        /// </summary>
        public void Edit(NotificationTemplateModel model)
        {
            var item = dbContext.NotificationTemplates.Single(p => p.NotificationTemplateCode == model.NotificationTemplateCode);
            // SetValues copies each model property whose name matches an entity property onto the
            // tracked row, so only the values that differ are marked changed.
            dbContext.Entry(item).CurrentValues.SetValues(model);
            OperationResult = dbContext.SaveChanges();

            // SaveChanges returns 0 when the model matched the stored values. Forcing 1 makes an
            // edit with nothing to change report the same result as a successful one.
            if (OperationResult == 0)
                OperationResult = 1;
        }
        /// <summary>
        ///     Delete existing Item
        /// </summary>
        public void Delete(int id)
        {
            // Single throws if the code does not exist, so nothing is removed or saved in that
            // case.
            var item = dbContext.NotificationTemplates.Single(p => p.NotificationTemplateCode == id);
            dbContext.NotificationTemplates.Remove(item);
            OperationResult = dbContext.SaveChanges();
        }

        public List<NotificationTemplateTypeModel> GetNotificationTemplateTypes()
        {
            // Each type is named by Arabic_Name when LanguageId is 1, and by Name otherwise.
            return dbContext.NotificationTemplateTypes
                .Select(s => new NotificationTemplateTypeModel
                {
                    NotificationTemplateTypeCode = s.NotificationTemplateTypeCode,
                    Name = (int)LanguageId == 1 ? s.Arabic_Name : s.Name,
                }).ToList();
        }

        public NotificationTemplateModel GetNotificationTemplate(int templateTypeCode,byte levelCode)
        {
            // Matches on the template type only. SingleOrDefault yields null when the type has no
            // template and throws when it has more than one. Only Subject and Body are filled in.
            return dbContext.NotificationTemplates.Where(p => p.NotificationTemplateTypeCode == templateTypeCode ).Select(p => new NotificationTemplateModel
            {

                Subject = p.Subject,
                Body = p.Body,

            }).SingleOrDefault();
        }

        public List<NotificationTemplateModel> GetNotificationTemplatesDropDown()
        {
            // Here LanguageId 2 selects Name and every other value selects Arabic_Name, which
            // reverses the default used by the other lookups. For example, with LanguageId 3,
            // GetAll shows the English type name while this list shows the Arabic template name.
            return dbContext.NotificationTemplates
                    .Select(p => new NotificationTemplateModel
                    {
                        NotificationTemplateCode = p.NotificationTemplateCode,
                        Name = (int)LanguageId == 2 ? p.Name : p.Arabic_Name,
                        NotificationTemplateTypeCode = p.NotificationTemplateTypeCode
                    }).ToList(); 
        }

        public List<LevelModel> GetLevels()
        {
            // Lists levels for callers, named by the same LanguageId 1 rule as the template types.
            return dbContext.Levels
                .Select(s => new LevelModel
                {
                    LevelCode = s.LevelCode,
                    Name = (int)LanguageId == 1 ? s.Arabic_Name : s.Name,
                }).ToList();
        }

    }
}
