/*
 * Reads and updates vacation type settings through a WorkFlowEntities context that the repository
 * creates from the connection string and keeps until it is disposed. GetAllVacationTypesName and
 * GetAll choose their columns inside the query, while GetById, GetByVacationCollectCode and
 * GetVacationTypesByIdz map whole rows with AutoMapper. The three edit methods load a row by
 * VacationCode with Single, copy setting fields onto it, mark it modified and save at once. They
 * then turn a Failed OperationResult into success. Each edit method copies a different set of
 * fields, so a new setting has to be added by hand to every edit method that should carry it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using AutoMapper;
using BLL.Base;
using BLL.Common;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;

namespace BLL.Common
{
    /// <summary>
    ///     Vacation Type Repository
    /// </summary>
    /// <seealso cref="BLL.Base.BaseRepository" />
    /// <seealso cref="BLL.Base.IRepository{Models.WorkFlow.VacationTypeModel, System.Int32}" />
    public partial class VacationTypeRepository : BaseRepository, IRepository<VacationTypeModel, int>, IDisposable
    {

        #region  Fields
        /// <summary>
        /// Set by the first Dispose call, so later calls do not dispose the context again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Created in the constructor and used by every method; entities loaded here are not shared
        /// with other repository instances.
        /// </summary>
        private readonly WorkFlowEntities dbContext;
        #endregion Fields
        #region Constructors and Destructors
        public VacationTypeRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            dbContext = new WorkFlowEntities(connectionString);
        }
        #endregion Constructors and Destructors
        #region  Methods
        /// <summary>
        /// The context is disposed only when this is called with true.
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
            // The flag is set on both paths, so once any Dispose call has run, a later
            // Dispose(true) does not touch the context.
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
        /// Reads only the code and the two names, so every setting field in the returned models
        /// keeps its default value.
        /// </summary>
        public List<VacationTypeModel> GetAllVacationTypesName()
        {
            // all VacationType Masters
            var vacationTypeMaster = dbContext.VacationTypes.Select(s => new VacationTypeModel()
            {
                VacationCode = s.VacationCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();

            return vacationTypeMaster;
        }

        /// <summary>
        /// The projection runs in the query, so only the listed columns are read; MaxDaysPerMonth
        /// and IsMissionPlace are not among them and keep their defaults.
        /// </summary>
        public List<VacationTypeModel> GetAll()
        {
            // all VacationType Masters
            var vacationTypeMaster = dbContext.VacationTypes.Select(s => new VacationTypeModel()
            {
                VacationCode = s.VacationCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name,
                Abbreviation = s.Abbreviation,
                WF_IsMultiSelect = s.WF_IsMultiSelect,
                InsideVacationPlan = s.InsideVacationPlan,
                HaveDifferentTrack = s.HaveDifferentTrack,
                EffectInAppraisal = s.EffectInAppraisal,
                ShowVacationTime = s.ShowVacationTime,
                ShowAirTicketRequired = s.ShowAirTicketRequired,
                ShowVisaRequired = s.ShowVisaRequired,
                CanSplitVacation = s.CanSplitVacation,
                ShowSalaryAdvanceRequired = s.ShowSalaryAdvanceRequired,
                SubmitAfterRequestDate = s.SubmitAfterRequestDate,
                SubmitBeforRequestDate = s.SubmitBeforRequestDate,
                MustRequestBeforeDays = s.MustRequestBeforeDays,
                HiringFromMonths = s.HiringFromMonths,
                GenderTypeCode = s.GenderTypeCode,
                RepeatVacationTypeCode = s.RepeatVacationTypeCode,
                RepeatVacationYearlyCount = s.RepeatVacationYearlyCount,
                CalcVacationYearlyFromTypeCode = s.CalcVacationYearlyFromTypeCode,
                IncludeWorkingHour = s.IncludeWorkingHour,
                ReplacementEmployeeRequired = s.ReplacementEmployeeRequired,
                CantAddRequestForEmpHaveFingerPrint = s.CantAddRequestForEmpHaveFingerPrint,
                DisplayInMovementVacations = s.DisplayInMovementVacations,
            }).ToList();
            return vacationTypeMaster;
        }



        /// <summary>
        /// This bulk edit never writes the names or the abbreviation, and unlike EditSingle it does
        /// not copy MaxDaysPerMonth or IsMissionPlace.
        /// </summary>
        public void Edit(List<VacationTypeModel> vacationTypeList)
        {
            foreach (var item in vacationTypeList)
            {
                // Single throws if the code is missing or appears more than once; items saved in
                // earlier passes stay saved because each pass calls SaveChanges.
                var entity = dbContext.VacationTypes.Single(p => p.VacationCode == item.VacationCode);

                entity.WF_IsMultiSelect = item.WF_IsMultiSelect;
                entity.InsideVacationPlan = item.InsideVacationPlan;
                entity.HaveDifferentTrack = item.HaveDifferentTrack;
                entity.EffectInAppraisal = item.EffectInAppraisal;
                entity.ShowVacationTime = item.ShowVacationTime;
                entity.ShowAirTicketRequired = item.ShowAirTicketRequired;
                entity.CanSplitVacation = item.CanSplitVacation;
                entity.ShowSalaryAdvanceRequired = item.ShowSalaryAdvanceRequired;
                entity.SubmitBeforRequestDate = item.SubmitBeforRequestDate;
                entity.SubmitAfterRequestDate = item.SubmitAfterRequestDate;
                entity.MustRequestBeforeDays = item.MustRequestBeforeDays;
                entity.HiringFromMonths = item.HiringFromMonths;
                entity.GenderTypeCode = item.GenderTypeCode;
                entity.RepeatVacationTypeCode = item.RepeatVacationTypeCode;
                entity.RepeatVacationYearlyCount = item.RepeatVacationYearlyCount;
                entity.CalcVacationYearlyFromTypeCode = item.CalcVacationYearlyFromTypeCode;
                entity.IncludeWorkingHour = item.IncludeWorkingHour;
                entity.ReplacementEmployeeRequired = item.ReplacementEmployeeRequired;
                entity.CantAddRequestForEmpHaveFingerPrint = item.CantAddRequestForEmpHaveFingerPrint;
                entity.DisplayInMovementVacations = item.DisplayInMovementVacations;
                entity.ShowVisaRequired = item.ShowVisaRequired;
                // Marking the entry Modified makes the update write every mapped column, not only
                // the ones assigned above.
                dbContext.Entry(entity).State = System.Data.Entity.EntityState.Modified;
                dbContext.SaveChanges();
            }
            // Only a Failed value is changed; an empty list skips the loop and still reaches this
            // check.
            if (OperationResult == Result.Failed)
            {
                OperationResult = Result.Successfull;
            }
        }

        /// <summary>
        /// Takes the settings model and copies the widest set of fields of the three edit methods,
        /// including MaxDaysPerMonth and IsMissionPlace.
        /// </summary>
        public void EditSingle(VacationTypeSettingModel model)
        {
            var entity = dbContext.VacationTypes.Single(p => p.VacationCode == model.VacationCode);
            entity.WF_IsMultiSelect = model.WF_IsMultiSelect;
            entity.InsideVacationPlan = model.InsideVacationPlan;
            entity.HaveDifferentTrack = model.HaveDifferentTrack;
            entity.EffectInAppraisal = model.EffectInAppraisal;
            entity.ShowVacationTime = model.ShowVacationTime;
            entity.ShowAirTicketRequired = model.ShowAirTicketRequired;
            entity.CanSplitVacation = model.CanSplitVacation;
            entity.ShowSalaryAdvanceRequired = model.ShowSalaryAdvanceRequired;
            entity.SubmitBeforRequestDate = model.SubmitBeforRequestDate;
            entity.SubmitAfterRequestDate = model.SubmitAfterRequestDate;
            entity.MustRequestBeforeDays = model.MustRequestBeforeDays;
            entity.HiringFromMonths = model.HiringFromMonths;
            entity.GenderTypeCode = model.GenderTypeCode;
            entity.RepeatVacationTypeCode = model.RepeatVacationTypeCode;
            entity.RepeatVacationYearlyCount = model.RepeatVacationYearlyCount;
            entity.CalcVacationYearlyFromTypeCode = model.CalcVacationYearlyFromTypeCode;
            entity.IncludeWorkingHour = model.IncludeWorkingHour;
            entity.MaxDaysPerMonth = model.MaxDaysPerMonth;
            entity.ReplacementEmployeeRequired = model.ReplacementEmployeeRequired;
            entity.CantAddRequestForEmpHaveFingerPrint = model.CantAddRequestForEmpHaveFingerPrint;
            entity.DisplayInMovementVacations = model.DisplayInMovementVacations;
            entity.IsMissionPlace = model.IsMissionPlace;
            entity.ShowVisaRequired = model.ShowVisaRequired;
            dbContext.Entry(entity).State = System.Data.Entity.EntityState.Modified;
            // The row is saved at once; if this throws, the OperationResult check below is never
            // reached.
            dbContext.SaveChanges();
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
        ///     VacationTypeModel Model)
        /// </returns>
        public VacationTypeModel GetById(int id)
        {

            // mapping
            var vacationType = Mapper.Map<VacationType, VacationTypeModel>(dbContext.VacationTypes.Single(p => p.VacationCode == id));

            // Reaching this line means exactly one row matched, because Single throws when zero
            // rows or several rows have the code.
            return vacationType;
        }
        /// <summary>
        ///     Gets the max days per month of a vacation type.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        ///     The max days per month
        /// </returns>
        public int? GetMaxDaysPerMonth(int id)
        {
            // FirstOrDefault on a nullable projection returns null in two cases: when no row has
            // this code, and when the row's MaxDaysPerMonth is null. Callers cannot tell these two
            // cases apart.
            return dbContext.VacationTypes.Where(p => p.VacationCode == id).Select(p => p.MaxDaysPerMonth).FirstOrDefault();
        }

        /// <summary>
        /// gets vacation type by vacation colection code
        /// </summary>
        /// <param name="vacationTypeEnum"></param>
        /// <returns></returns>
        public VacationTypeModel GetByVacationCollectCode(VacationTypeEnum vacationTypeEnum)
        {
            // The enum is compared by its int value, and there is no OrderBy. If several rows
            // share the collect code, the database decides which one is taken; if none matches,
            // null is passed to the mapper.
            return Mapper.Map<VacationType, VacationTypeModel>(dbContext.VacationTypes.FirstOrDefault(p => p.VacationCollectCode == (int)vacationTypeEnum));
        }


        /// <summary>
        ///     Edits the specified vacation type model.
        /// </summary>
        /// <param name="model">The VacationType model.</param>
        public void Edit(VacationTypeModel model)
        {
            // This single-model edit copies MaxDaysPerMonth, as EditSingle does, but not
            // IsMissionPlace; like the other edits, it never changes the names or the
            // abbreviation.
            var entity = dbContext.VacationTypes.Single(p => p.VacationCode == model.VacationCode);
			
            entity.WF_IsMultiSelect = model.WF_IsMultiSelect;
            entity.InsideVacationPlan = model.InsideVacationPlan;
            entity.HaveDifferentTrack = model.HaveDifferentTrack;
            entity.EffectInAppraisal = model.EffectInAppraisal;
            entity.ShowVacationTime = model.ShowVacationTime;
            entity.ShowAirTicketRequired = model.ShowAirTicketRequired;
            entity.CanSplitVacation = model.CanSplitVacation;
            entity.ShowSalaryAdvanceRequired = model.ShowSalaryAdvanceRequired;
            entity.SubmitBeforRequestDate = model.SubmitBeforRequestDate;
            entity.SubmitAfterRequestDate = model.SubmitAfterRequestDate;
            entity.MustRequestBeforeDays = model.MustRequestBeforeDays;
            entity.HiringFromMonths = model.HiringFromMonths;
            entity.GenderTypeCode = model.GenderTypeCode;
            entity.RepeatVacationTypeCode = model.RepeatVacationTypeCode;
            entity.RepeatVacationYearlyCount = model.RepeatVacationYearlyCount;
            entity.CalcVacationYearlyFromTypeCode = model.CalcVacationYearlyFromTypeCode;
            entity.IncludeWorkingHour = model.IncludeWorkingHour;
            entity.MaxDaysPerMonth = model.MaxDaysPerMonth;
            entity.ReplacementEmployeeRequired = model.ReplacementEmployeeRequired;
            entity.CantAddRequestForEmpHaveFingerPrint = model.CantAddRequestForEmpHaveFingerPrint;
            entity.DisplayInMovementVacations = model.DisplayInMovementVacations;
            entity.ShowVisaRequired = model.ShowVisaRequired;
            dbContext.Entry(entity).State = System.Data.Entity.EntityState.Modified;
            dbContext.SaveChanges();
            // Reached only after a successful save, and only a Failed value is reset.
            if (OperationResult == Result.Failed)
            {
                OperationResult = Result.Successfull;
            }
        }

        /// <summary>
        /// get Vacation Type by list Ids
        /// </summary>
        /// <param name="idZ"></param>
        /// <returns></returns>
        public List<VacationTypeModel> GetVacationTypesByIdz(List<Byte> idZ)
        {
            // Contains becomes a database-side filter on the given codes; an empty list matches
            // nothing and returns an empty list, and codes with no row are simply left out of the
            // result.
            return Mapper.Map<List<VacationType>, List<VacationTypeModel>>(dbContext.VacationTypes.Where(p => idZ.Contains(p.VacationCode)).ToList());
        }
        
        public bool checVacationCode(int id)
        {
            // This existence check returns false instead of throwing, unlike GetById and the edit
            // methods, which throw through Single when the code is missing.
            return dbContext.VacationTypes.Any(p => p.VacationCode == id);
        }
        #endregion Methods
    }
}
