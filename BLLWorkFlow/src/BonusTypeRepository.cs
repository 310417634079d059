/*
 * Reads and writes bonus types and the penalty-category rows attached to them, using a
 * WorkFlowEntities context that the repository creates and owns. Entities are turned into models
 * with AutoMapper. Each write method stores its result in OperationResult. That value is normally
 * the row count from SaveChanges, but Delete sets it to -1 when bonus requests still use the type.
 * Edit and Delete load the type together with its penalty rows, so those rows can be replaced or
 * removed in the same save.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.WorkFlow
{
    public class BonusTypeRepository : BaseRepository, IRepository<BonusTypeModel, int>
    {
        /// <summary>
        /// Created in the constructor and released only through Dispose(true).
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public BonusTypeRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        #region IDisposable

        private bool _disposed;

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }
            }
            // Set even when disposing is false, so a later Dispose(true) will not dispose the
            // context.
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Repository Methods

        /// <summary>
        /// Bonus types marked RelatedToAppraisal are left out here, though GetBonusType returns
        /// them.
        /// </summary>
        public List<BonusTypeModel> GetAll()
        {
            return
                Mapper.Map<List<WF_BonusType>, List<BonusTypeModel>>(
                    _dbContext.WF_BonusType.Include(p => p.WF_BonusTypePenalty).Where(p => !p.RelatedToAppraisal).ToList());
        }

        /// <summary>
        /// Single throws when no row, or more than one row, has this code.
        /// </summary>
        public BonusTypeModel GetById(int id)
        {
            return
                 Mapper.Map<WF_BonusType, BonusTypeModel>(_dbContext.WF_BonusType.Include(p => p.WF_BonusTypePenalty).Single(p => p.BonusTypeCode == id));
        }

        public int Add(BonusTypeModel model)
        {
            var entity = Mapper.Map<BonusTypeModel, WF_BonusType>(model);
            _dbContext.WF_BonusType.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            // The key is read only after SaveChanges has written the entity.
            return entity.BonusTypeCode;
        }

        public void Edit(BonusTypeModel model)
        {
            var entity = _dbContext.WF_BonusType.Include(p => p.WF_BonusTypePenalty).Single(p => p.BonusTypeCode == model.BonusTypeCode);

            // SetValues copies model properties whose names match the entity's scalar properties;
            // navigation collections are not touched.
            _dbContext.Entry(entity).CurrentValues.SetValues(model);

            // Existing penalty rows are deleted and replaced by the mapped list, instead of being
            // matched one by one.
            _dbContext.WF_BonusTypePenalty.RemoveRange(entity.WF_BonusTypePenalty);

            var mappedList = Mapper.Map<IEnumerable<BonusTypePenaltyModel>, IEnumerable<WF_BonusTypePenalty>>(model.BonusTypePenaltyNavigations);

            _dbContext.WF_BonusTypePenalty.AddRange(mappedList);

            _dbContext.ChangeTracker.DetectChanges();
            OperationResult = _dbContext.SaveChanges();

            // An edit that changes no rows would report 0, so it is raised to 1.
            if (OperationResult == 0)
                OperationResult = 1;
        }

        public void Delete(int id)
        {

            if (_dbContext.WF_BonusesRequest.Any(p=>p.BonusTypeCode == id))
            {
                // Related Key 'Can't Delete'
                OperationResult = -1;
                return;
            }

            var entity = _dbContext.WF_BonusType.Include(p => p.WF_BonusTypePenalty).Single(p => p.BonusTypeCode == id);

            // Penalty rows are removed in the same save as their bonus type.
            _dbContext.WF_BonusTypePenalty.RemoveRange(entity.WF_BonusTypePenalty);

            _dbContext.WF_BonusType.Remove(entity);

            OperationResult = _dbContext.SaveChanges();
        }

        public List<BonusTypeModel> GetBonusType()
        {
            return _dbContext.WF_BonusType.Select(s => new BonusTypeModel { BonusTypeCode = s.BonusTypeCode, Name = s.Name, Arabic_Name = s.Arabic_Name }).ToList();
        }

        public List<BonusTypePenaltyModel> GetBonusTypePenalty(int? bonusTypeCode)
        {
            var result = new List<BonusTypePenaltyModel>();

            // A null code loads penalty rows for every bonus type.
            var penaltyCategories = _dbContext.WF_BonusTypePenalty.Where(p => (bonusTypeCode == null || p.BonusTypeCode == bonusTypeCode)).Include(p => p.PenaltyCategory).ToList();

            foreach (var item in penaltyCategories)
            {
                result.Add(new BonusTypePenaltyModel
                {
                    IsSelected = true,
                    BonusTypePenaltyCode = item.BonusTypePenaltyCode,
                    PenaltyCategoryName = LanguageId == Languages.English ? item.PenaltyCategory.Name : item.PenaltyCategory.Arabic_Name,
                    PenaltyCategoryCode = item.PenaltyCategoryCode,
                    BonusTypeCode = item.BonusTypeCode,
                    PreventFromBonus = item.PreventFromBonus,
                    BonusAfterMonthsCount = item.BonusAfterMonthsCount
                });
            }
            // Categories already linked, by any loaded row, are left out of the second list; with
            // categories 1, 2 and 3 and a row for 2, the result is 2 as selected, then 1 and 3 as
            // unselected.
            var penaltyCategoryCodes = penaltyCategories.Select(p => p.PenaltyCategoryCode).ToList();

            var remainingPenaltyCategories = _dbContext.PenaltyCategories.Where(p => !penaltyCategoryCodes.Contains(p.PenaltyCategoryCode)).ToList();

            foreach (var item in remainingPenaltyCategories)
            {
                result.Add(new BonusTypePenaltyModel
                {
                    IsSelected = false,
                    PenaltyCategoryName = LanguageId == Languages.English ? item.Name : item.Arabic_Name,
                    BonusTypeCode = bonusTypeCode ?? 0,
                    PenaltyCategoryCode = item.PenaltyCategoryCode
                });
            }
            return result;
        }

        public int GetBonusTypeCodeRelatedToAppraisal()
        {
            return _dbContext.WF_BonusType.FirstOrDefault(p => p.RelatedToAppraisal).BonusTypeCode;
        }


        #endregion


    }
}
