/*
 * Reads and stages Arc_Delegation rows through an Entity Framework context, using AutoMapper to
 * convert between entities and Arc_DelegationModel. Add, Edit and Remove only change the context's
 * tracked state and never call SaveChanges, so the caller must save afterwards. GetArcDelegation
 * builds a single IQueryable: it applies either the field filters or the quick search, fills in
 * user names from SecurityUser in the requested language, and pages the result. ValidateModel and
 * checkIsDelegator answer overlap and currently-active questions with Any queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BLL.Archive;
using BLL.Archive.Repositories;
using Models.Archive;
using AutoMapper;
using Models.Base;
using System.Data.Entity;
using BLL.Base;
using DALTATOArchitectureBase.Paging;
using PagingResult = DALTATOArchitectureBase.Paging.PagingResult<Models.Archive.Arc_DelegationModel>;

namespace DAL.Archive.Repositories
{
    public class ArcDelegationRepository : IArcDelegationRepository
    {
        private readonly ArchiveEntities _context;
        public ArcDelegationRepository(ArchiveEntities context)
        {
            _context = context;
        }
        public Arc_DelegationModel GetById(int id, Languages languageId)
        {
            return Mapper.Map<Arc_Delegation, Arc_DelegationModel>(_context.Arc_Delegation.Find(id));
        }
        public IEnumerable<Arc_DelegationModel> GetAll(Languages languageId)
        {
            return Mapper.Map<List<Arc_Delegation>, List<Arc_DelegationModel>>(_context.Arc_Delegation.ToList());
        }

        public void Add(Arc_DelegationModel entityModel)
        {
            var model = Mapper.Map<Arc_DelegationModel, Arc_Delegation>(entityModel);
            _context.Arc_Delegation.Add(model);
        }
        public void AddRange(IEnumerable<Arc_DelegationModel> entities)
        {
            throw new NotSupportedException();
        }
        public void Edit(Arc_DelegationModel entityModel)
        {
            // Find returns an entity the context already tracks, or loads it. SetValues then
            // copies model properties whose names match onto that entity, so only the changed
            // columns are marked modified.
            var model = _context.Arc_Delegation.Find(entityModel.DelegationId);
            _context.Entry(model).CurrentValues.SetValues(entityModel);
        }
        public void Remove(int id)
        {
            // Single throws when no row has this id.
            var model = _context.Arc_Delegation.Single(p => p.DelegationId == id);
            _context.Arc_Delegation.Remove(model);
        }
        public void RemoveRange(IEnumerable<Arc_DelegationModel> entities)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// A true result means a conflict: another delegation for the same user and delegator has a
        /// date range that overlaps, ends included. For example, an existing range of 1–10 and a
        /// new range of 5–15 give 1 &lt;= 15 and 10 &gt;= 5, so the result is true. A non-null
        /// DelegationId leaves that row out, so an edit is not compared with itself.
        /// </summary>
        public bool ValidateModel(Arc_DelegationModel model)
        {
            return _context.Arc_Delegation
                    .Where(p => model.DelegationId == null || p.DelegationId != model.DelegationId)
                    .Any(p => p.UserCode == model.UserCode && p.DelegatorUserCode == model.DelegatorUserCode && p.FromDate <= model.ToDate && p.ToDate >= model.FromDate);
        }
        public PagingResult GetArcDelegation(Languages languageId, ArcDelegationSearch search)
        {
            IQueryable<Arc_Delegation> queryableEntities = _context.Arc_Delegation.AsQueryable();

            // Each filter is skipped when its search value is null. The two date filters keep only
            // delegations that lie wholly inside the searched range. A quick search with empty
            // text applies no filter at all.
            if (!search.IsQuickSearch)
            {
                queryableEntities = queryableEntities
                    .Where(x => search.SrchUserCode == null || x.UserCode == search.SrchUserCode)
                    .Where(x => search.SrchDelegatedUserCode == null || x.DelegatorUserCode == search.SrchDelegatedUserCode)
                    .Where(x => search.SrchDelegationDateFrom == null || x.FromDate >= search.SrchDelegationDateFrom)
                    .Where(x => search.SrchDelegationDateTo == null || x.ToDate <= search.SrchDelegationDateTo);
            }

            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
                queryableEntities = ApplayQuickSearch(search, queryableEntities);


            // The projection runs in the database. Each name comes from a SecurityUser subquery
            // and is Arabic_Name for Arabic and Name for any other language. ToPagingResult then
            // pages the projected query.
            return queryableEntities.Select(p => new Arc_DelegationModel
            {
                DelegationId = p.DelegationId,
                UserCode = p.UserCode,
                DelegatorUserCode = p.DelegatorUserCode,
                FromDate = p.FromDate,
                ToDate = p.ToDate,
                UserName = (int)languageId == (int)Languages.Arabic ? _context.SecurityUser.FirstOrDefault(x => x.SecurityUserCode == p.UserCode).Arabic_Name : _context.SecurityUser.FirstOrDefault(x => x.SecurityUserCode == p.UserCode).Name,
                DelegationName = (int)languageId == (int)Languages.Arabic ? _context.SecurityUser.FirstOrDefault(x => x.SecurityUserCode == p.DelegatorUserCode).Arabic_Name : _context.SecurityUser.FirstOrDefault(x => x.SecurityUserCode == p.DelegatorUserCode).Name,
            }).ToPagingResult(search.PagingRequest);
        }
        /// <summary>
        /// Contains here tests whether a name is in the sequence, so a name must match the text
        /// exactly, not as a substring. A user code matches only by its exact string form. Dates
        /// match when the day of FromDate or ToDate equals the parsed text.
        /// </summary>
        private IQueryable<Arc_Delegation> ApplayQuickSearch(ArcDelegationSearch search, IQueryable<Arc_Delegation> queryableEntities)
        {
            var securityUserQueryable = _context.SecurityUser.AsQueryable();
            var dateNewFromat = CommonFunctions.TryParseStringToDate(search.SrchQuickSearch);

            queryableEntities = queryableEntities.Where(p => p.UserCode.ToString() == search.SrchQuickSearch
                     || securityUserQueryable.Where(x => x.SecurityUserCode == p.UserCode).Select(x => x.Name).Contains(search.SrchQuickSearch)
                     || securityUserQueryable.Where(x => x.SecurityUserCode == p.UserCode).Select(x => x.Arabic_Name).Contains(search.SrchQuickSearch)
                     || securityUserQueryable.Where(x => x.SecurityUserCode == p.DelegatorUserCode).Select(x => x.Name).Contains(search.SrchQuickSearch)
                     || securityUserQueryable.Where(x => x.SecurityUserCode == p.DelegatorUserCode).Select(x => x.Arabic_Name).Contains(search.SrchQuickSearch)
                     || DbFunctions.TruncateTime(p.FromDate) == dateNewFromat
                     || DbFunctions.TruncateTime(p.ToDate) == dateNewFromat);
            return queryableEntities;
        }
        /// <summary>
        /// True when a delegation for this pair covers today. TruncateTime compares only the date
        /// part, so the whole of the ToDate day still counts.
        /// </summary>
        public bool checkIsDelegator(int userCode, int delegatorUserCode)
        {
            return _context.Arc_Delegation.Any(x => x.DelegatorUserCode == delegatorUserCode && x.UserCode == userCode &&
             DbFunctions.TruncateTime(DateTime.Now) >= DbFunctions.TruncateTime(x.FromDate) && DbFunctions.TruncateTime(DateTime.Now) <= DbFunctions.TruncateTime(x.ToDate));
        }
    }
}
