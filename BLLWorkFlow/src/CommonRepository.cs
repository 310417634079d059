/*
 * Answers workflow lookups and small writes: the latest closed year and period, inventory stores,
 * items and units, vendors, customers, health insurance types, establishments and residence types,
 * plus email and WhatsApp notification log rows. Entity Framework reads go through one context
 * that the repository creates and owns until Dispose. Dapper calls open a fresh SqlConnection per
 * query, using either the base ConnectionString, the configured string from CommonFunctions, or a
 * caller-supplied one. Entity results are mapped to models with AutoMapper or projected inside the
 * query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using AutoMapper;
using BLL.Base;
using Models.Base;
using Models.WorkFlow;
using Dapper;
using DAL.WorkFlow;
using DALTATOArchitectureBase.ExtensionMethods;
using System.Transactions;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Holds an owned EF context, so callers should dispose it when finished to release the
    /// context's database resources.
    /// </summary>
    public class CommonRepository : BaseRepository
    {
        #region Construction and Overrides
        private bool _disposed;
        /// <summary>
        /// Created in the constructor from the same connection string given to the base class, and
        /// released only by Dispose.
        /// </summary>
        private readonly WorkFlowEntities _dbContext;

        public CommonRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new WorkFlowEntities(connectionString);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless: the context is disposed at most
            // once, and only on the disposing path.
            if (!_disposed) if (disposing) _dbContext.Dispose();
            _disposed = true;
        }

        // ReSharper disable once UnusedMember.Global
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Takes the highest PYear, then the highest period within that year only. Closings
        /// (2023,12) and (2024,3) yield 2024/3, not month 12.
        /// </summary>
        public ClosingModel GetMaxClosingYearMonth()
        {
            // DefaultIfEmpty turns an empty Closing table into year 0 instead of an exception from
            // Max over no rows.
            var maxYear =
         _dbContext.Closings.Select(p => p.PYear)
           .DefaultIfEmpty(0)
           .Max();
            // With year 0 no row matches, so the byte default makes the result 0/0 when nothing is
            // closed.
            var maxMonth =
         _dbContext.Closings.Where(p => p.PYear == maxYear)
           .Select(p => p.period)
           .DefaultIfEmpty((byte)0)
           .Max();
            var model = new ClosingModel
            {
                PYear = maxYear,
                Period = maxMonth,

            };

            return model;
        }

        /// <summary>
        /// Same year-then-period rule as GetMaxClosingYearMonth, but read through Dapper against
        /// the configured connection. Any exception yields null, so callers must handle a null
        /// model.
        /// </summary>
        public ClosingModel GetMaxClosingYearMonthByConfig(bool isGetStartPeriodTransaction = false)
        {
            try
            {
                int year = 0;
                byte month = 0;
                // Closing is read through the configured connection string, while the start-period
                // setting further down uses the repository's own ConnectionString.
                using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Select max(PYear) from Closing ");
                    year = db.Query<int>(sb.ToString()).FirstOrDefault();

                    StringBuilder sb2 = new StringBuilder();
                    sb2.AppendLine("Select max(period) from Closing where PYear=@year ");
                    // The period query is bound to the year just read, so the month always belongs
                    // to the latest closed year.
                    month = db.Query<byte>(sb2.ToString(), new { year = year }).FirstOrDefault();
                }


                var model = new ClosingModel
                {
                    PYear = year,
                    Period = month,

                };
                // The ConfigParameter lookup and close date run only when asked, so plain callers
                // get a model without StartPeriodTransaction set.
                if (isGetStartPeriodTransaction)
                {
                    using (IDbConnection db = new SqlConnection(ConnectionString))
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("SELECT configvalue FROM ConfigParameter WHERE ConfigKey = N'WFStartPeriodTransaction'");
                        // FirstOrDefault gives 0 when the WFStartPeriodTransaction key has no row.
                        var startPeriodTransaction = db.Query<int>(sb.ToString()).FirstOrDefault();
                        model.StartPeriodTransaction = startPeriodTransaction;
                        // The close date is the configured start day of that month, the month's
                        // last day where the month is shorter; none while no month is closed.
                        model.FillCloseDate();
                    }
                }

                return model;

            }
            catch (Exception dxs)
            {
                return null;
            }
        }
        /// <summary>
        /// Reads the latest closed year and period from MultiClose or Closing, falling back to the
        /// current date when nothing is closed. Returns null on any exception.
        /// </summary>
        public ClosingModel GetMaxClosingYearMonthForMyEmpSalaryDetail(bool salHaveMoreCalc)
        {
            try
            {
                string TBName = "";
                // TBName is only ever one of these two fixed names, which are concatenated into
                // both queries.
                if (salHaveMoreCalc) { TBName = "MultiClose"; } else { TBName = "Closing"; }
                using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Select max(PYear) from " + TBName + " ");
                    // Nullable reads let an empty table come back as null rather than 0, which
                    // drives the fallback below.
                    int? year = db.Query<int?>(sb.ToString()).FirstOrDefault();

                    StringBuilder sb2 = new StringBuilder();
                    sb2.AppendLine("Select max(period) from " + TBName + " where PYear=@year ");
                    byte? month = db.Query<byte?>(sb2.ToString(), new { year = year }).FirstOrDefault();
                    // When the table is empty, year is null, the period query matches no row,
                    // month is null too, and the model becomes the current year and current month.
                    if (year == null)
                    {
                        year = DateTime.Now.Year;
                    }
                    if (month == null)
                    {
                        month = (byte)DateTime.Now.Month;
                    }

                    var model = new ClosingModel
                    {
                        PYear = year.GetValueOrDefault(),
                        Period = month.GetValueOrDefault(),

                    };

                    return model;
                }
            }
            catch (Exception dxs)
            {
                return null;
            }
        }

        public List<InvStoresModel> GetStores()
        {
            // Loads every store row and maps the list; no filter or paging.
            return Mapper.Map<List<INV_Stores>, List<InvStoresModel>>(_dbContext.INV_Stores.ToList());
        }

        public List<VendorModel> GetVendors()
        {
            return Mapper.Map<List<WF_Vendor>, List<VendorModel>>(_dbContext.WF_Vendor.ToList());
        }

        public List<CustomerModel> GetCustomers()
        {
            return Mapper.Map<List<WF_Customer>, List<CustomerModel>>(_dbContext.WF_Customer.ToList());
        }

        /// <summary>
        /// WhereIf receives the category comparison together with categoryCode != null as its
        /// condition; store item data is eagerly loaded so the mapping can read it after the query.
        /// </summary>
        public List<InvItemsModel> GetItemsByCategoryCode(int? categoryCode = null)
        {
            return
                Mapper.Map<List<INV_Items>,
                    List<InvItemsModel>>(
                        _dbContext.INV_Items.Include(p => p.INV_StoreItemsData)
                            .WhereIf(categoryCode != null, p => p.CategoryCode == categoryCode)
                            .ToList());
        }

        /// <summary>
        /// Projects from store-item rows to their items with no Distinct, so an item linked by
        /// several rows appears once per row.
        /// </summary>
        public List<InvItemsModel> GetItemsByStoreCode(int? storeCode = null)
        {
            return
                Mapper.Map<List<INV_Items>,
                    List<InvItemsModel>>(
                        _dbContext.INV_StoreItemsData.Include(p => p.INV_Items)
                            .WhereIf(storeCode != null, p => p.StoreCode == storeCode)
                            .Select(p => p.INV_Items)
                            .ToList());
        }

        /// <summary>
        /// Lists requested items the store cannot supply, as "(A / C)", or an empty string when
        /// every line is covered.
        /// </summary>
        public string GetItemsNotMatchQuantity(int storeCode, IEnumerable<StoreTransactionRequestsDetailsModel> requisitionFormRequestDetailsModelList)
        {
            List<INV_StoreItemsData> listOfStoreItemData =
                _dbContext.INV_StoreItemsData.Where(p => p.StoreCode == storeCode).ToList();

            // Left join of request lines to the store's balance rows. Example: A asks 5 with
            // balance 3, B asks 2 with balance 10, C has no row; A and C are kept. A null
            // ActualBalance counts as 0. Each line is checked on its own, so two lines for one
            // item are not summed.
            var allList = requisitionFormRequestDetailsModelList.ToList().
                GroupJoin(listOfStoreItemData, p => p.ItemCode, p => p.ItemCode, (pk, fk) => new { pk, fk })
                .SelectMany(x => x.fk.DefaultIfEmpty(), (x, y) => new { x.pk, fk = y })
                .Where(p => p.fk == null || p.fk.ActualBalance.GetValueOrDefault() < p.pk.Quantity)
                .Select(p => p.pk.ItemName);

            // The query is materialised once so Any and Join below do not each run it again.
            var requisitionFormRequestDetailsModel = allList as string[] ?? allList.ToArray();
            return requisitionFormRequestDetailsModel.Any()
                ? "(" + string.Join(" / ", requisitionFormRequestDetailsModel) + ")"
                : string.Empty;
        }

        public InvItemsModel GetItem(int itemCode)
        {
            // Null when no item has that code; the result is then the mapping of null.
            var result = _dbContext.INV_Items.FirstOrDefault(p => p.ItemCode == itemCode);
            return Mapper.Map<INV_Items, InvItemsModel>(result);

        }

        /// <summary>
        /// With an item code, each matching item contributes its single INV_ItemUnits reference;
        /// without one, every unit row is returned.
        /// </summary>
        public List<InvItemUnitsModel> GetUnits(int? itemCode)
        {
            return
                Mapper.Map<List<INV_ItemUnits>,
                    List<InvItemUnitsModel>>(
                        itemCode != null
                            ? _dbContext.INV_Items.Include(p => p.INV_ItemUnits)
                                .Where(p => p.ItemCode == itemCode)
                                .Select(p => p.INV_ItemUnits)
                                .ToList()
                            : _dbContext.INV_ItemUnits.ToList());
        }

        /// <summary>
        /// Returns the one unit whose UnitCode matches, or the mapping of null when none does.
        /// </summary>
        public InvItemUnitsModel GetAllUnits(int unitCode)
        {
            
                return
                    Mapper.Map<INV_ItemUnits,
                        InvItemUnitsModel>(
                            _dbContext.INV_ItemUnits.Where(p => p.UnitCode == unitCode).FirstOrDefault());
            
        }
        public InvStoresModel GetStoreById(int storeCode)
        {

            return
                Mapper.Map<INV_Stores,
                    InvStoresModel>(
                        _dbContext.INV_Stores.Where(p => p.StoreCode == storeCode).FirstOrDefault());

        }

        public VendorModel GetVendorsById(int vendorCode)
        {
            return
                Mapper.Map<WF_Vendor,
                    VendorModel>(
                        _dbContext.WF_Vendor.Where(p => p.VendorCode == vendorCode).FirstOrDefault());
        }
        public List<HealthInsuranceTypeModel> GetHealthInsuranceTypes()
        {
            // Projection runs in SQL, so only the three mapped columns are fetched.
            return _dbContext.HealthInsuranceTypes.Select(s => new HealthInsuranceTypeModel
            {
                HealthInsuranceTypeCode = s.HealthInsuranceTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();

        }

        public List<LookUpModel> GetEstablishment()
        {
            // EstablishmentCode becomes the generic LookUpCode so the result fits the shared
            // lookup model.
            return _dbContext.Establishments.Select(s => new LookUpModel
            {
                LookUpCode = s.EstablishmentCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name

            }).ToList();

        }

        /// <summary>
        /// Queries through the connection string passed in, not the repository's, and maps columns
        /// to model properties by name.
        /// </summary>
        public List<ResidenceTypeFromPayrollModel> GetResidenceTypes(string connectionString)
        {
            List<ResidenceTypeFromPayrollModel> AllRslt = new List<ResidenceTypeFromPayrollModel>();
            using (IDbConnection db = new SqlConnection(connectionString))
            {
                StringBuilder sbb = new StringBuilder();
                sbb.Append("select * from [dbo].[ResidenceTypes] ");

                AllRslt = db.Query<ResidenceTypeFromPayrollModel>(sbb.ToString()).ToList();
            }
            return AllRslt;

        }


        public void SaveEmailNotificationLog(EmailNotificationLogDto model)
        {
            try
            {

         

                // The bool is written as 1 or 0; CreationDate is set by the server's GETDATE(),
                // not by the caller.
                int Status = model.Status ? 1 : 0;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("insert into EmailNotificationLog");
            sb.AppendLine("([TransactionCode],[ToUsers] ,[CCUsers] ,[Status] ,[ErrorMessage],[AppModuleCode],[RequestTypeId] ,[CreationDate],[CreatedBy])  values");
            sb.AppendLine("(@TransactionCode,@ToUsers ,@CCUsers ,@Status,@ErrorMessage,@AppModuleCode,@RequestTypeId ,GETDATE(),@CreatedBy)");
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
                // Anonymous-object property names must match the @parameters in the SQL; Status is
                // the local int rather than model.Status.
                db.Execute(sb.ToString(), new { model.TransactionCode, model.ToUsers, model.CCUsers, Status, model.ErrorMessage, model.AppModuleCode, model.RequestTypeId, model.CreatedBy });
            }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same pattern as the email log: one insert on a fresh connection, with any exception
        /// caught here and not passed to the caller.
        /// </summary>
        public void SaveWhatsAppNotificationLog(WhatsAppNotificationLogDto model)
        {
            try
              {
                int Status = model.Status ? 1 : 0;
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("insert into WhatsAppNotificationLog");
                sb.AppendLine("([TransactionCode], [Mobile], [Status], [ResponseMessage], [AppModuleCode], [RequestTypeId], [CreationDate], [CreatedBy])  values");
                sb.AppendLine("(@TransactionCode, @Mobile, @Status, @ResponseMessage, @AppModuleCode, @RequestTypeId, GETDATE(),@CreatedBy)");
                using (IDbConnection db = new SqlConnection(ConnectionString))
                {
                    db.Execute(sb.ToString(), new { model.TransactionCode, model.Mobile, Status, model.ResponseMessage, model.AppModuleCode, model.RequestTypeId, model.CreatedBy });
                }

            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// True when at least one WF_TargetRequest row references any of the given assignation
        /// codes.
        /// </summary>
        public bool CheckMeasureSettingAssHaveTargetRequest(List<int> masureSettingAssignationCodes)
        {
          
           // The codes become a comma list inside the IN clause, e.g. [3, 7] becomes "3,7".
           var   measureSettingAssignationCodesConcat = string.Join(",", masureSettingAssignationCodes.Select(n => n.ToString()).ToArray());
            List<int> list = new List<int>();
             
            using (IDbConnection db = new SqlConnection(ConnectionString))
            {
          
                StringBuilder sb = new StringBuilder();
                
                sb.Append(
                    " select MasterRequestCode from [dbo].[WF_TargetRequest]"
                    + "where [MeasureSettingAssignationCode] in(" + measureSettingAssignationCodesConcat + ") ");
               
                list = db.Query<int>(sb.ToString()).ToList();
            

            }
          
            // Only whether rows exist matters; the returned MasterRequestCode values are not used.
            return list.Any();
        }

    }

}
