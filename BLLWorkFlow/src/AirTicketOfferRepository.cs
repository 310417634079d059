/*
 * Reads and writes air ticket offers that belong to an air ticket request, through one Entity
 * Framework context that the repository creates from the connection string and releases in
 * Dispose. Read methods either load whole entities and map them with AutoMapper, or build models
 * inside the query, taking the Arabic airline name when LanguageId is 1 and the plain name
 * otherwise. Write methods load the row, change it, call SaveChanges and store the returned row
 * count in the inherited OperationResult. SelectAirTicketOffer keeps a single selected offer per
 * request by clearing the flag on the other offers in the same save.
 */
using AutoMapper;
using BLL.Base;
using DAL.WorkFlow;
using Models.Base;
using Models.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
//-----------------------------
namespace BLL.WorkFlow
{
    public class AirTicketOfferRepository : BaseRepository, IRepository<AirTicketOfferModel, int>
    {
        private bool disposed;
        /// <summary>
        /// Every method shares this context, so entities tracked by one call stay tracked for later
        /// calls on the same instance.
        /// </summary>
        private readonly WorkFlowEntities dbContext;
        //------------------------------
        public AirTicketOfferRepository(string connectionString, Languages language)
             : base(connectionString, language)
        {
            this.dbContext = new WorkFlowEntities(connectionString);
        }

        /// <summary>
        /// Only the context is released, and only when disposing is true; the flag turns any later
        /// call into a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                    dbContext.Dispose();
            }
            this.disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        //---------------------------------
        public List<AirTicketOfferModel> GetAll()
        {
            return Mapper.Map<List<WF_AirTicketOffer>, List<AirTicketOfferModel>>(dbContext.WF_AirTicketOffer.ToList());
        }
        //======================================
        public List<AirTicketOfferModel> GetAll(int airTicketRequestCode)
        {
            // The projection runs in SQL, so only the listed columns come back, and MainType is
            // read from the parent request; ChildPrice, InfantPrice and the Hijri dates stay at
            // their defaults here, unlike in GetDetails.
            return dbContext.WF_AirTicketOffer.Include(p => p.WF_AirTicketRequest).Where(p => p.AirTicketRequestCode == airTicketRequestCode).Select(p => new AirTicketOfferModel
            {
                AirTicketOfferCode = p.AirTicketOfferCode,
                GoingFromDate = p.GoingFromDate,
                GoingToDate = p.GoingToDate,
                BackFromDate = p.BackFromDate,
                BackToDate = p.BackToDate,
                AirlinesCompanyName = (int)LanguageId == 1 ? p.AirlinesCompany.Arabic_Name : p.AirlinesCompany.Name,
                AdultPrice = p.AdultPrice,
                Remarks = p.Remarks,
                IsRecommended = p.IsRecommended,
                IsSelected = p.IsSelected,
                MainType = p.WF_AirTicketRequest.MainType
            }).ToList();
        }
        public List<AirTicketOfferModel> GetAirTicketOfferList(int airTicketRequestCode)
        {
            return Mapper.Map<List<WF_AirTicketOffer>, List<AirTicketOfferModel>>(dbContext.WF_AirTicketOffer.Where(p => p.AirTicketRequestCode == airTicketRequestCode).ToList());
        }
        //-----------------------------------
        public bool CheckDuplicateAirTicketOffer(AirTicketOfferModel model, List<AirTicketOfferModel> employeeRequests)
        {
            // Skipping entries with the model's own code lets an edited offer be checked against a
            // list that contains itself. Example: model code 5 with airline 3 against a list
            // holding only code 5 with airline 3 gives false; adding code 7 with airline 3 gives
            // true.
            return employeeRequests.Count(p => p.AirlinesCompanyCode == model.AirlinesCompanyCode && p.AirTicketOfferCode != model.AirTicketOfferCode) > 0;
        }

        public AirTicketOfferModel GetById(int id)
        {
            // Single throws when no offer has this code, and the Include loads the files so the
            // mapper can fill the file list.
            var result = Mapper.Map<WF_AirTicketOffer, AirTicketOfferModel>(dbContext.WF_AirTicketOffer.Include(p => p.WF_AirTicketOfferFile).Single(p => p.AirTicketOfferCode == id));
            return result;
        }
        //--------------------------------------
        public int Add(AirTicketOfferModel model)
        {
            WF_AirTicketOffer row = Mapper.Map<AirTicketOfferModel, WF_AirTicketOffer>(model);
            dbContext.WF_AirTicketOffer.Add(row);
            OperationResult = dbContext.SaveChanges();
            // EF writes the database-generated key back onto row during SaveChanges, so the new
            // offer's code is returned.
            return row.AirTicketOfferCode;
        }
        //---------------------------------------
        public void Edit(AirTicketOfferModel model)
        {
            var row = dbContext.WF_AirTicketOffer.Include(p => p.WF_AirTicketOfferFile).Single(p => p.AirTicketOfferCode == model.AirTicketOfferCode);
            // SetValues copies model properties whose names match entity properties onto the
            // tracked row; names with no match are ignored.
            dbContext.Entry(row).CurrentValues.SetValues(model);
            // Files are replaced as a whole: the old rows are deleted and each model file becomes
            // a new row attached through the navigation collection, so an empty list leaves the
            // offer with no files.
            dbContext.WF_AirTicketOfferFile.RemoveRange(row.WF_AirTicketOfferFile);
            foreach (var file in model.WfAirTicketOfferFiles)
            {
                var fileRow = Mapper.Map<AirTicketOfferFileModel, WF_AirTicketOfferFile>(file);
                row.WF_AirTicketOfferFile.Add(fileRow);
            }
            dbContext.ChangeTracker.DetectChanges();
            OperationResult = dbContext.SaveChanges();
            // SaveChanges returns 0 when nothing changed, and forcing 1 makes an edit with no
            // changes still report success.
            if (OperationResult == 0) OperationResult = 1;
        }

        public void Delete(int id)
        {
            var model = dbContext.WF_AirTicketOffer.Include(p => p.WF_AirTicketOfferFile).Single(p => p.AirTicketOfferCode == id);
            // Deleting the file rows along with the offer sends both in the same SaveChanges, so
            // no file row is left pointing at a removed offer.
            dbContext.WF_AirTicketOfferFile.RemoveRange(model.WF_AirTicketOfferFile);
            dbContext.WF_AirTicketOffer.Remove(model);
            OperationResult = dbContext.SaveChanges();
        }

        public void RecommendAirTicketOffer(int id, bool isRecommended)
        {
            var row = dbContext.WF_AirTicketOffer.Single(p => p.AirTicketOfferCode == id);
            row.IsRecommended = isRecommended;
            // Setting the state to Modified makes EF update every column of the row, not only
            // IsRecommended.
            dbContext.Entry(row).State = EntityState.Modified;
            OperationResult = dbContext.SaveChanges();
        }

        public void SelectAirTicketOffer(int id)
        {
            var row = dbContext.WF_AirTicketOffer.Single(p => p.AirTicketOfferCode == id);
            row.IsSelected = true;
            dbContext.Entry(row).State = EntityState.Modified;
            // The query runs when the loop enumerates it. Example: a request with offers 1, 2 and
            // 3, selecting 2, leaves 2 true and 1 and 3 false, all written in one save.
            var otherAirTicketOffers = dbContext.WF_AirTicketOffer.Where(p => p.AirTicketRequestCode == row.AirTicketRequestCode && p.AirTicketOfferCode != id);
            foreach (var item in otherAirTicketOffers)
            {
                item.IsSelected = false;
                dbContext.Entry(item).State = EntityState.Modified;
            }
            OperationResult = dbContext.SaveChanges();
        }

        public AirTicketOfferModel GetDetails(int id)
        {
            // FirstOrDefault returns null for an unknown code, whereas GetById throws; the files
            // are projected with their offer code and path only.
            return dbContext.WF_AirTicketOffer.Where(p => p.AirTicketOfferCode == id).Select(p => new AirTicketOfferModel
            {
                GoingFromDate = p.GoingFromDate,
                GoingFromDateHijri = p.GoingFromDateHijri,
                GoingToDate = p.GoingToDate,
                GoingToDateHijri = p.GoingToDateHijri,
                BackFromDate = p.BackFromDate,
                BackFromDateHijri = p.BackFromDateHijri,
                BackToDate = p.BackToDate,
                BackToDateHijri = p.BackToDateHijri,
                AirlinesCompanyName = (int)LanguageId == 1 ? p.AirlinesCompany.Arabic_Name : p.AirlinesCompany.Name,
                AdultPrice = p.AdultPrice,
                ChildPrice = p.ChildPrice,
                InfantPrice = p.InfantPrice,
                Remarks = p.Remarks,
                IsRecommended = p.IsRecommended,
                IsSelected = p.IsSelected,
                WfAirTicketOfferFiles = p.WF_AirTicketOfferFile.Select(f => new AirTicketOfferFileModel
                {
                    AirTicketOfferCode = f.AirTicketOfferCode,
                    FilePath = f.FilePath
                }).ToList()
            }).FirstOrDefault();
        }

        public List<AirTicketOfferModel> GetAirTicketOffers(int id)
        {
            // The id here is the request code, and the Include loads each offer's files before
            // mapping.
            return Mapper.Map<List<WF_AirTicketOffer>, List<AirTicketOfferModel>>(dbContext.WF_AirTicketOffer.Include(p => p.WF_AirTicketOfferFile).Where(p => p.AirTicketRequestCode == id).ToList());
        }
    }
}
