/*
 * Reads and writes compensation allowance types, and their factor types, through one
 * WorkFlowEntities context that each instance creates and releases in Dispose. Listing methods
 * project rows straight into models inside the query, while single-row reads go through
 * AutoMapper. Add can fan one model out into one row per weekday, skipping days already taken,
 * with CheckDuplicateByDayOfWeek and GetDayOfWeekName supplying the check and the row names. Edit
 * and Delete load the child level rows with their parent, so they change or remove them in the
 * same SaveChanges. Each write stores its SaveChanges result in the inherited OperationResult.
 */
using AutoMapper;
using DAL.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Models.WorkFlow;
using DAL.Base45;
using BLL.Base;
using DALTATOArchitectureBase.ExtensionMethods;
using Models.Base;

namespace BLL.WorkFlow
{

    public class CompensationAllowanceTypeRepository : BaseRepository, IRepository<CompensationAllowanceTypesModel, int>, IDisposable
    {

        private bool disposed;
        /// <summary>
        /// Owned by this instance: created in the constructor and disposed by Dispose(true), so a
        /// repository must not be used after Dispose.
        /// </summary>
        private readonly WorkFlowEntities dbContext;

        public CompensationAllowanceTypeRepository(string connectionString, Languages language) : base(connectionString, language)
        {
            dbContext = new WorkFlowEntities(connectionString);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    dbContext.Dispose();
                }
            }
            // Set even when disposing is false, so a later Dispose(true) will not release the
            // context.
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public List<CompensationAllowanceTypesModel> GetAll()
        {
            // The projection runs as SQL, so WF_FactorType is joined without Include. FactorType
            // holds the English Name when LanguageId is 1 and Arabic_Name for any other value,
            // whereas the CompensationAllowanceTypes methods return FactorTypeCode instead.
            return dbContext.WF_CompensationAllowanceTypes.Select(p => new CompensationAllowanceTypesModel
            {
                CompensationAllowanceTypeCode = p.CompensationAllowanceTypeCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name,
                VacationType = p.VacationType,
                AllowanceType = p.AllowanceType,
                ItemNumber = p.ItemNumber,
                Factor = p.Factor,
                FactorType = (int)LanguageId == 1 ? p.WF_FactorType.Name : p.WF_FactorType.Arabic_Name,
                CalculationNumber = p.CalculationNumber,
                IsVisable = p.IsVisable,
                DayOfWeek = p.DayOfWeek
            }).
            ToList();
        }

        public CompensationAllowanceTypesModel GetById(int id)
        {
            // Single throws when no row, or more than one, has this code. Include loads the level
            // rows so the mapper can copy them into the model.
            return Mapper.Map<WF_CompensationAllowanceTypes, CompensationAllowanceTypesModel>(dbContext.WF_CompensationAllowanceTypes.Include(x=>x.WF_CompensationAllowanceLevels).Single(p => p.CompensationAllowanceTypeCode == id));
        }

        public int Add(CompensationAllowanceTypesModel model)
        {
            var newRow = Mapper.Map<CompensationAllowanceTypesModel, WF_CompensationAllowanceTypes>(model);

            // A vacation type of 1 with no day is treated as a template and expanded into
            // day-specific rows. Otherwise the mapped row is inserted as it is.
            if (newRow.VacationType == 1 && newRow.DayOfWeek == null)
            {                
                var list = new List<WF_CompensationAllowanceTypes>();
                // i runs from 1 to 7, which GetDayOfWeekName maps to Saturday through Friday. For
                // example, if rows already exist for days 1 and 2 with this AllowanceType, five
                // rows are built, named "<Name> - Monday" through "<Name> - Friday".
                for (int i = 1; i < 8; i++)
                {
                    // The duplicate check uses model.AllowanceType and passes no id, so every
                    // existing vacation-type-1 row with that day and allowance type counts.
                    if (!CheckDuplicateByDayOfWeek(i,model.AllowanceType))
                    {
                        list.Add(new WF_CompensationAllowanceTypes
                        {
                            AllowanceType = newRow.AllowanceType,
                            Name = newRow.Name + " - " + GetDayOfWeekName(i,Languages.English),
                            Arabic_Name = newRow.Arabic_Name + " - " + GetDayOfWeekName(i,Languages.Arabic),
                            BalanceFactor = newRow.BalanceFactor,
                            BalanceFactorTypeCode = newRow.BalanceFactorTypeCode,
                            CalculationNumber = newRow.CalculationNumber,
                            CompensationAllowanceTypeCode = newRow.CompensationAllowanceTypeCode,
                            DayOfWeek = i,
                            DeserveOverTime = newRow.DeserveOverTime,
                            Factor = newRow.Factor,
                            FactorTypeCode = newRow.FactorTypeCode,
                            IsVisable = newRow.IsVisable,
                            ItemNumber = newRow.ItemNumber,
                            OverTimeBandCode = newRow.OverTimeBandCode,
                            ShiftCode = newRow.ShiftCode,
                            VacationType = newRow.VacationType,
                            WorkingHourExchangeCode = newRow.WorkingHourExchangeCode
                        });
                    }
                }

                // If all seven days are already taken, the list is empty, nothing is inserted and
                // SaveChanges returns 0.
                dbContext.WF_CompensationAllowanceTypes.AddRange(list);
            }
            else
            {
                dbContext.WF_CompensationAllowanceTypes.Add(newRow);
            }

            // SaveChanges returns the number of rows written. For example, the expansion above
            // gives 5.
            OperationResult = dbContext.SaveChanges();

            // In the expansion branch newRow itself is never added to the context, so this returns
            // the code it got from mapping, not the key of any inserted row.
            return newRow.CompensationAllowanceTypeCode;
        }

        public string GetDayOfWeekName(int DayOfWeekNumber, Languages language)
        {            
            // The same numbering, Saturday = 1, is used by Add, and numbers outside 1 to 7 go to
            // the default branch.
            switch (DayOfWeekNumber)
            {
                case 1:
                    if(language == Languages.Arabic) { return "السبت"; } else { return "Saturday"; }
                case 2:
                    if (language == Languages.Arabic) { return "الأحد"; } else { return "Sunday"; }
                case 3:
                    if (language == Languages.Arabic) { return "الإثنين"; } else { return "Monday"; }
                case 4:
                    if (language == Languages.Arabic) { return "الثلاثاء"; } else { return "Tuesday"; }
                case 5:
                    if (language == Languages.Arabic) { return "الأربعاء"; } else { return "Wednesday"; }
                case 6:
                    if (language == Languages.Arabic) { return "الخميس"; } else { return "Thursday"; }
                case 7:
                    if (language == Languages.Arabic) { return "الجمعة"; } else { return "Friday"; }
                default:
                    return string.Empty;
            }
        }

        public void Edit(CompensationAllowanceTypesModel model)
        {
            // Include is needed so the existing level rows are tracked and can be removed below.
            var entity = dbContext.WF_CompensationAllowanceTypes.Include(x => x.WF_CompensationAllowanceLevels).Single(p => p.CompensationAllowanceTypeCode == model.CompensationAllowanceTypeCode);
            // SetValues copies only the model properties whose names match scalar properties of
            // the entity. Entity properties the model lacks keep their stored values.
            dbContext.Entry(entity).CurrentValues.SetValues(model);

            // The level set is replaced wholesale: all old rows are deleted and every level on the
            // model is inserted again, rather than compared row by row.
            dbContext.WF_CompensationAllowanceLevels.RemoveRange(entity.WF_CompensationAllowanceLevels);
            var models = Mapper.Map<IEnumerable<CompensationAllowanceLevelsModel>, IEnumerable<WF_CompensationAllowanceLevels>>(model.CompensationAllowanceLevels);
            dbContext.WF_CompensationAllowanceLevels.AddRange(models);

            dbContext.ChangeTracker.DetectChanges();
            OperationResult = dbContext.SaveChanges();

            // SaveChanges returns 0 when nothing changed, so an edit that leaves the data the same
            // still reports 1.
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        public void Delete(int id)
        {
            var entity = dbContext.WF_CompensationAllowanceTypes.Include(x => x.WF_CompensationAllowanceLevels).Single(p => p.CompensationAllowanceTypeCode == id);
            // Child levels are marked for removal with the parent, so both deletions go in one
            // SaveChanges.
            dbContext.WF_CompensationAllowanceLevels.RemoveRange(entity.WF_CompensationAllowanceLevels);
            dbContext.WF_CompensationAllowanceTypes.Remove(entity);
            // Single throws when the code does not exist, before anything is removed.
            OperationResult = dbContext.SaveChanges();
        }

        //check duplicate by day of week for vacation types
        public bool CheckDuplicateByDayOfWeek(int? dayOfWeek,int allowanceType, int? id = null)
        {
            // When id is given, that row is excluded, so an edit does not count the row being
            // edited as its own duplicate.
            return (dbContext.WF_CompensationAllowanceTypes
                  .WhereIf(id.HasValue, p => p.CompensationAllowanceTypeCode != id.Value)
                  .Any(p => p.VacationType == 1 && p.DayOfWeek == dayOfWeek && p.AllowanceType == allowanceType));
        }

        public List<CompensationAllowanceTypesModel> CompensationAllowanceTypes()
        {
            // Only rows with IsVisable true are returned, with FactorTypeCode rather than a factor
            // type name.
            return dbContext.WF_CompensationAllowanceTypes.Where(p => p.IsVisable == true).Select(s => new CompensationAllowanceTypesModel
            {
                CompensationAllowanceTypeCode = s.CompensationAllowanceTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name,
                VacationType = s.VacationType,
                AllowanceType = s.AllowanceType,
                ItemNumber = s.ItemNumber,
                Factor = s.Factor,
                FactorTypeCode = s.FactorTypeCode,
                CalculationNumber = s.CalculationNumber,
                IsVisable = s.IsVisable,
                DayOfWeek = s.DayOfWeek
            }).ToList();
        }

        public List<CompensationAllowanceTypesModel> CompensationAllowanceTypes(int vacationType, byte levelCode, int? dayOfWeek = null)
        {
            // Restricted to visible rows of the given vacation type, then narrowed further by the
            // two WhereIf filters on level membership and day of week.
            return dbContext.WF_CompensationAllowanceTypes.Include(x=>x.WF_CompensationAllowanceLevels)
                .Where(p => p.IsVisable == true && p.VacationType == vacationType)
                .WhereIf(p => p.WF_CompensationAllowanceLevels.Count != 0, p => p.WF_CompensationAllowanceLevels.Select(x => x.LevelCode).Contains(levelCode))
                .WhereIf(p => p.VacationType == 1, p => p.DayOfWeek == dayOfWeek)
                .Select(s => new CompensationAllowanceTypesModel
                {
                    CompensationAllowanceTypeCode = s.CompensationAllowanceTypeCode,
                    Name = s.Name,
                    Arabic_Name = s.Arabic_Name,
                    VacationType = s.VacationType,
                    AllowanceType = s.AllowanceType,
                    ItemNumber = s.ItemNumber,
                    Factor = s.Factor,
                    FactorTypeCode = s.FactorTypeCode,
                    CalculationNumber = s.CalculationNumber,
                    IsVisable = s.IsVisable,
                    DayOfWeek = s.DayOfWeek
                }).ToList();
        }

        public List<FactorTypeModel> FactorTypes()
        {
            // Both names are returned for every factor type. The language setting is not applied
            // here.
            return dbContext.WF_FactorType.Select(s => new FactorTypeModel
            {
                FactorTypeCode = s.FactorTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public FactorTypeModel GetFactorTypeById(int id)
        {
            // Single throws if no factor type has this code.
            return Mapper.Map<WF_FactorType, FactorTypeModel>(dbContext.WF_FactorType.Single(p => p.FactorTypeCode == id));
        }
    }
}
