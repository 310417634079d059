/*
 * Reads and maintains configuration parameters, their categories and their lookup values through
 * one CommonEntities context held until Dispose. Some queries load whole entities and map them
 * with AutoMapper, while others project only a few fields inside the query. Category queries keep
 * only categories that have at least one licensed module. Writes store the SaveChanges result in
 * OperationResult from the base class. Save and Edit turn a zero count into 1.
 */
using BLL.Base;
using DAL.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using AutoMapper;
using Models.Base;
using Models.Common;
using DAL.Common;

namespace BLL.Common
{
    public class ConfigParameterRepository : BaseRepository, IDisposable
    {
        #region Constructors

        private bool _disposed = false;
        /// <summary>
        /// Created in the constructor and used by every method of this instance until Dispose
        /// releases it.
        /// </summary>
        private readonly CommonEntities _dbContext;

        public ConfigParameterRepository(string connectionString, Languages language) : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        #endregion Constructors

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            // The flag is set on every call, so the context is released at most once and only when
            // disposing is true.
            if (!_disposed && disposing)
            {
                _dbContext.Dispose();
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable

        #region Fill Methods

        public List<ConfigParameterModel> GetByIdz(List<string> configKeys)
        {
            // Filters with configKeys.Contains inside the query. Keys with no matching row are
            // left out, so the result can be shorter than the input.
            return Mapper.Map<List<DAL.Common.ConfigParameter>, List<ConfigParameterModel>>(_dbContext.ConfigParameters.Where(p => configKeys.Contains(p.ConfigKey)).ToList());
        }

        public List<ConfigParameterModel> GetKeysAndValueByIdz(List<string> configKeys)
        {
            // Fills only ConfigKey and ConfigValue, which avoids loading the other columns.
            return _dbContext.ConfigParameters.Where(p => configKeys.Contains(p.ConfigKey)).Select(p => new ConfigParameterModel() { ConfigKey = p.ConfigKey, ConfigValue = p.ConfigValue }).ToList();
        }

        public ConfigParameterModel GetById(string configKey)
        {
            // SingleOrDefault finds no row for an unknown key and throws if more than one row has
            // the key.
            return Mapper.Map<DAL.Common.ConfigParameter, ConfigParameterModel>(_dbContext.ConfigParameters.SingleOrDefault(p => p.ConfigKey == configKey));
        }

        public List<ConfigParameterModel> GetByCategory(int categoryId)
        {
            // Sorted by OrderNo so the parameters of a category come back in their display order.
            return Mapper.Map<List<DAL.Common.ConfigParameter>, List<ConfigParameterModel>>(_dbContext.ConfigParameters.Where(p => p.ConfigCategoryCode == categoryId).OrderBy(p => p.OrderNo).ToList());
        }

        public List<ConfigParameterModel> GetByRequestType(int requestTypeId)
        {
            return Mapper.Map<List<DAL.Common.ConfigParameter>, List<ConfigParameterModel>>(_dbContext.ConfigParameters.Where(p => p.RequestTypeId == requestTypeId).OrderBy(p => p.OrderNo).ToList());
        }

        /// <summary>
        /// Loads each key with its own query and skips keys that have no row. For example,
        /// {"A":"1","X":"2"} with only A stored updates just A. All changes are then written by a
        /// single SaveChanges.
        /// </summary>
        public void Save(Dictionary<string, string> model, int modifiedby, DateTime modificationDateTime)
        {
            foreach (var item in model)
            {

                var cofigParam = _dbContext.ConfigParameters.SingleOrDefault(a => a.ConfigKey == item.Key);

                if (cofigParam != null)
                {
                    cofigParam.ConfigValue = item.Value;
                    cofigParam.ModifiedBy = modifiedby;
                    cofigParam.ModificationDate = modificationDateTime;

                    // Marks every column as changed, so the row is written even when the new
                    // values equal the stored ones.
                    _dbContext.Entry(cofigParam).State = System.Data.Entity.EntityState.Modified;
                }
            }
            OperationResult = _dbContext.SaveChanges();
            // A zero count is reported as 1, so OperationResult is 1 when nothing was written.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        public List<ConfigCategoryModel> GetAllConfigCategories()
        {
            // A category is kept only if one of its module links points to an AppModule whose
            // IsLicensed is true; unlicensed categories never appear.
            return Mapper.Map<List<DAL.Common.ConfigCategory>, List<ConfigCategoryModel>>(_dbContext.ConfigCategories
                .Where(p => p.ConfigCategoryModules.Any(x => x.ConfigCategoryCode == p.ConfigCategoryCode && x.AppModule.IsLicensed == true))
                .ToList());
        }

        /// <summary>
        /// Combines the id filter with the same licence check as GetAllConfigCategories. An id that
        /// matches no licensed category is simply missing from the result.
        /// </summary>
        public List<ConfigCategoryModel> GetAllConfigCategoriesByIdz(List<int> categoryIdz)
        {
            return Mapper.Map<List<DAL.Common.ConfigCategory>, List<ConfigCategoryModel>>(_dbContext.ConfigCategories
                .Where(p =>
                    categoryIdz.Contains(p.ConfigCategoryCode)
                    &&
                    p.ConfigCategoryModules.Any(x => x.ConfigCategoryCode == p.ConfigCategoryCode && x.AppModule.IsLicensed == true))
                .ToList());
        }

        /// <summary>
        /// Applies the same filter as GetAllConfigCategoriesByIdz(List&lt;int&gt;): the listed
        /// codes, licensed modules only.
        /// </summary>
        public List<ConfigCategoryModel> GetAllConfigCategoriesById(List<int> Id)
        {
            return Mapper.Map<List<DAL.Common.ConfigCategory>, List<ConfigCategoryModel>>(_dbContext.ConfigCategories
                .Where(p =>
                    Id.Contains(p.ConfigCategoryCode)
                    &&
                    p.ConfigCategoryModules.Any(x => x.ConfigCategoryCode == p.ConfigCategoryCode && x.AppModule.IsLicensed == true))
                .ToList());
        }

        /// <summary>
        /// Without an id list, this overload returns every category linked to any licensed module.
        /// </summary>
        public List<ConfigCategoryModel> GetAllConfigCategoriesByIdz() {
            return Mapper.Map<List<DAL.Common.ConfigCategory>, List<ConfigCategoryModel>>(_dbContext.ConfigCategories
                .Where(p =>p.ConfigCategoryModules.Any(x => x.AppModule.IsLicensed == true))
                .ToList());
        }

        public List<ConfigLookupModel> GetConfigLookups(string configKey)
        {
            // Projects only the code and both names of each lookup for the key. A key without
            // lookups gives an empty list.
            return _dbContext.ConfigLookups
                .Where(p => p.ConfigKey == configKey)
                .Select(s => new ConfigLookupModel { ConfigLookupCode = s.ConfigLookupCode, Name = s.Name, Arabic_Name = s.Arabic_Name })
                .ToList();
        }

        public ConfigLookupModel GetConfigLookupsNameByConfigLookupCode(int configKey)
        {
            // Matches the argument against ConfigLookupCode and takes the first row if there is
            // one.
            return Mapper.Map<ConfigLookupModel>(_dbContext.ConfigLookups
                .Where(p => p.ConfigLookupCode == configKey).FirstOrDefault());
        }

        #endregion Fill Methods

        public List<int?> GetRequestTypeIdz()
        {
            // Collects each positive request type id once, from parameters outside category code
            // 20. GetAcademicRequestTypeIdz covers category 20 itself.
            return _dbContext.ConfigParameters.Where(p => p.RequestTypeId != null && p.RequestTypeId > 0 && p.ConfigCategoryCode != 20).Select(p => p.RequestTypeId).Distinct().ToList();
        }

		public List<int?> GetAcademicRequestTypeIdz()
		{
            return _dbContext.ConfigParameters.Where(p => p.RequestTypeId != null && p.RequestTypeId > 0 && p.ConfigCategoryCode == 20)
            .Select(p => p.RequestTypeId).Distinct().ToList();
		}

		public List<ConfigParameterModel> GetAllConfigParameters()
        {
            return Mapper.Map<List<DAL.Common.ConfigParameter>, List<ConfigParameterModel>>
                (_dbContext.ConfigParameters.ToList());
        }

        public List<ConfigParameterModel> GeConfigParameterSearch(int? configCategoryCode)
        {
            // A null category returns all parameters. Only key, category, names and OrderNo are
            // filled, not ConfigValue.
            return _dbContext.ConfigParameters.Where(p => !configCategoryCode.HasValue || p.ConfigCategoryCode == configCategoryCode)
                .Select(p => new ConfigParameterModel()
                {
                    ConfigKey = p.ConfigKey,
                    ConfigCategoryCode = p.ConfigCategoryCode,
                    Name=p.Name,
                    Arabic_Name=p.Arabic_Name,
                    OrderNo=p.OrderNo
                })
                .ToList();
        }

        public string Add(ConfigParameterModel model)
        {
            var configParameter = Mapper.Map<ConfigParameterModel, DAL.Common.ConfigParameter>(model);
            _dbContext.ConfigParameters.Add(configParameter);
            OperationResult = _dbContext.SaveChanges();
            // ConfigKey comes from the model, so this returns the key the caller supplied once the
            // row is saved.
            return configParameter.ConfigKey;
        }

        public int Edit(ConfigParameterModel model)
        {
            // Single throws when the key is missing. SetValues marks as modified only the
            // properties whose values differ.
            var configParameter = _dbContext.ConfigParameters.Single(p => p.ConfigKey == model.ConfigKey);

            _dbContext.Entry(configParameter).CurrentValues.SetValues(model);
            OperationResult = _dbContext.SaveChanges();
            // If the model equals the stored row, nothing is written. The 0 is reported as 1 and
            // also returned.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
            return OperationResult;
        }

        public void Delete(string configKey)
        {
            // Single throws for an unknown key before anything is removed.
            var configParameter = _dbContext.ConfigParameters.Single(p => p.ConfigKey == configKey);
            _dbContext.ConfigParameters.Remove(configParameter);
            OperationResult = _dbContext.SaveChanges();
        }

        public List<ConfigCategoryModel> GetConfigCategory()
        {
            // Lists every category with code and names, with no licence check, unlike
            // GetAllConfigCategories.
            return _dbContext.ConfigCategories.Select(s => new ConfigCategoryModel { ConfigCategoryCode = s.ConfigCategoryCode, Name = s.Name, Arabic_Name = s.Arabic_Name }).ToList();
        }
      
        public int GetOrderNoByRequestType(int requestTypeId)
        {
            // Max runs in the query over the matching rows. For example, OrderNo values 1, 3 and 2
            // give 3.
            var OrderNo = _dbContext.ConfigParameters.Where(p => p.RequestTypeId == requestTypeId).Max(s => s.OrderNo);
            return OrderNo;
        }

        public int GetOrderNoByCategory(int categoryId)
        {
            // Uses the same maximum as GetOrderNoByRequestType, taken over the parameters of one
            // category.
            var OrderNo = _dbContext.ConfigParameters.Where(p => p.ConfigCategoryCode == categoryId).Max(s => s.OrderNo);
            return OrderNo;
        }
    }
}
