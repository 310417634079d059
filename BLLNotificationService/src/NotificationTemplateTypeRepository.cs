/*
 * Manages notification template types, which carry the sender mail settings and a list of receiver
 * details, along with the lookup and user-type lists used with them. Like the template repository,
 * it holds one NotificationEntities context for its lifetime and releases it in Dispose. Sender
 * passwords are stored encrypted: GetById decrypts them after loading, while Edit and ApplySetting
 * encrypt them before saving, so the model a caller works with holds the plain password. Types can
 * be read and edited, but Add and Delete throw NotSupportedException.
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
    public class NotificationTemplateTypeRepository :BaseRepository, IRepository<NotificationTemplateTypeModel, int>, IDisposable
    {
        /// <summary>
        /// Ensures the context is disposed at most once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Created from the connection string in the constructor, used by every query and save
        /// below, and released by Dispose(true).
        /// </summary>
        private readonly NotificationEntities dbContext;
        /// <summary>
        ///     Provides a simple way to return and create notification template type objects from storage
        /// </summary>
        public NotificationTemplateTypeRepository(string connectionString, Languages language)
            : base(connectionString,language)
        {
            dbContext = new NotificationEntities(connectionString);
        }

        /// <summary>
        /// Releases the context only on the first call with disposing true; the flag is set on
        /// every call.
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
            GC.SuppressFinalize(this);
        }
        /// <summary>
        ///     Get all Item
        /// </summary>
        public List<NotificationTemplateTypeModel> GetAll()
        {
            // IsApply is always false in this list. The other fields are copied as stored, with no
            // language selection.
            return dbContext.NotificationTemplateTypes
                .Select(p => new NotificationTemplateTypeModel
                {
                    NotificationTemplateTypeCode = p.NotificationTemplateTypeCode,
                    Name = p.Name,
                    Arabic_Name = p.Arabic_Name,
                    IsApply = false

                })
                .ToList();
        }
        /// <summary>
        ///     Get Item by id
        /// </summary>
        public NotificationTemplateTypeModel GetById(int id)
        {
            // Loads the type together with its receiver details and maps it through AutoMapper.
            // Single throws when the code is absent.
            var item = Mapper.Map<NotificationTemplateType, NotificationTemplateTypeModel>(dbContext.NotificationTemplateTypes.Include(p => p.NotificationRecieverDetails).Single(p => p.NotificationTemplateTypeCode == id));
            // The stored value is encrypted, so the returned model carries the decrypted password.
            item.SenderPassword = EncryptAndDecrypt.Decrypt(item.SenderPassword);
        return item;
        }
        /// <summary>
        ///     Adding template types is not supported
        /// </summary>
        public int Add(NotificationTemplateTypeModel model)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        ///     Edit existing Item
        /// </summary>
        public void Edit(NotificationTemplateTypeModel model)
        {

            // With EnableSsl true, the password is encrypted before SetValues copies it to the
            // entity. Otherwise both sender credentials are blanked and saved as empty strings.
            if (model.EnableSsl == true)
                model.SenderPassword = EncryptAndDecrypt.Encrypt(model.SenderPassword);
            else
            {
                model.SenderUserName = string.Empty;
                model.SenderPassword = string.Empty;
            }
            // Receiver details are included so the collection below holds the current rows to be
            // replaced.
            var existingEntity = dbContext.NotificationTemplateTypes.Include(p => p.NotificationRecieverDetails).Single(p => p.NotificationTemplateTypeCode == model.NotificationTemplateTypeCode);
            dbContext.Entry(existingEntity).CurrentValues.SetValues(model);

            // Replaces the receiver list as a whole: every existing detail for this type is
            // removed, and each detail in the model is mapped and added as a new entity, so the
            // saved list matches the model.
            dbContext.NotificationRecieverDetails.RemoveRange(existingEntity.NotificationRecieverDetails.Where(p => p.NotificationTemplateTypeCode == model.NotificationTemplateTypeCode));
            foreach (var item in model.NotificationRecieverDetails)
            {
                var entity = Mapper.Map<NotificationRecieverDetailModel, NotificationRecieverDetail>(item);
                existingEntity.NotificationRecieverDetails.Add(entity);
            }

            // Scans the tracked entities so the copied values, removals and additions are all
            // recorded before saving.
            dbContext.ChangeTracker.DetectChanges();
            OperationResult = dbContext.SaveChanges();

            // As in the template repository, a save that changed 0 rows is reported as 1.
            if (OperationResult == 0)
                OperationResult = 1;
        }

        /// <summary>
        /// Updates only the six sender connection fields, leaving the names, receiver details and
        /// SSL flag as stored. The password is encrypted whatever EnableSsl holds.
        /// </summary>
        public void ApplySetting(NotificationTemplateTypeModel model)
        {
            string password = EncryptAndDecrypt.Encrypt(model.SenderPassword);
            var existingEntity = dbContext.NotificationTemplateTypes.Single(p => p.NotificationTemplateTypeCode == model.NotificationTemplateTypeCode);
            existingEntity.SenderPort = model.SenderPort;
            existingEntity.SenderHostName = model.SenderHostName;
            existingEntity.SenderName = model.SenderName;
            existingEntity.SenderUserName = model.SenderUserName;
            existingEntity.SenderFrom = model.SenderFrom;
            existingEntity.SenderPassword = password;

            // Marks every property of the row as modified, so the update writes all columns from
            // the tracked entity, not just the six set above.
            dbContext.Entry(existingEntity).State = EntityState.Modified;
            OperationResult = dbContext.SaveChanges();

            if (OperationResult == 0)
                OperationResult = 1;
        }
        /// <summary>
        ///     Deleting template types is not supported
        /// </summary>
        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        public List<NotificationLookupModel> GetEmailLookups(int lookupType)
        {
            // Returns the detail rows of one lookup group, named by the LanguageId 1 Arabic rule.
            return dbContext.NotificationLookups
                .Where(p => p.LookupCode == lookupType)
                .Select(s => new NotificationLookupModel
                {
                    LookupDetailCode = s.LookupDetailCode,
                    Name = (int)LanguageId == 1 ? s.Arabic_Name : s.Name,
                }).ToList();
        }

        public List<NotificationUserTypeModel> GetEmailUserTypes()
        {
            // Leaves out the System user type, so it never appears in the returned list.
            return dbContext.NotificationUserTypes
                .Where(p=>p.NotificationUserTypeCode!=(int)NotificationUserTypeEnum.System)
                .Select(s => new NotificationUserTypeModel
                {
                    NotificationUserTypeCode = s.NotificationUserTypeCode,
                    Name = (int)LanguageId == 1 ? s.Arabic_Name : s.Name,
                }).ToList();
        }
    }
}
