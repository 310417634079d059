/*
 * Returns one page of notification log entries that match a search, plus the employees and
 * template types those entries refer to. The filtered query is built once and reused: it feeds two
 * code lookups, the total count and the paged result, and each of these runs as its own database
 * query. The repository owns its NotificationEntities context, which is released through Dispose.
 */
using AutoMapper;
using BLL.Base;
using DAL.NotificationService;
using Models.Base;
using Models.NotificationService;
using DALTATO.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BLL.NotificationService
{
	public class EmployeeNotificationRepository : BaseRepository, IDisposable
	{
        #region Fields

        /// <summary>
        /// Set once Dispose has run, so a second call does not dispose the context again.
        /// </summary>
        private bool disposed;
		private readonly NotificationEntities dbContext;
		#endregion

		#region Construction & Destruction

		public EmployeeNotificationRepository(string connectionString, Languages language)
				: base(connectionString, language)
		{
			dbContext = new NotificationEntities(connectionString);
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
			disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

        #region CLR Methods

        /// <summary>
        /// Returns the requested page. The employees and template types cover every matching log,
        /// not only the returned page, and total is the count before paging.
        /// </summary>
        public List<NotificationServiceLogModel> GetAll(EmployeeNotificationSearch search, int skip, int pageSize, out int total, out List<EmployeeModel> employees, out List<NotificationTemplateTypeModel> notificationTemplateTypes)
        {
            // Each optional filter is written as "no value or match", so an unset search field
            // adds nothing to the query. TruncateTime compares date parts only, so a log created
            // late on the ToCreationDate day still matches.
            var query = dbContext.NotificationServiceLogs.Where(p => !search.SrchEmployeeId.HasValue || p.EmployeeCode == search.SrchEmployeeId)
                                                         .Where(p => !search.NotificationTemplateTypeCode.HasValue || p.NotificationTemplateTypeCode == search.NotificationTemplateTypeCode)
                                                         .Where(p => !search.FromCreationDate.HasValue || DbFunctions.TruncateTime(p.CreationDate) >= DbFunctions.TruncateTime((DateTime?)search.FromCreationDate))
                                                         .Where(p => !search.ToCreationDate.HasValue || DbFunctions.TruncateTime(p.CreationDate) <= DbFunctions.TruncateTime((DateTime?)search.ToCreationDate))
                                                         .WhereIf(search.SendByCode != null && search.SendByCode != 0, p => ((int?)p.SendBy) == search.SendByCode)
                                                         .WhereIf(!search.SrchEmployeeId.HasValue && search.UserEmployees.Any(), p => search.UserEmployees.Contains(p.EmployeeCode))
                                                         .AsQueryable();
            // These lists take codes from every matching row, so they can repeat. Contains then
            // turns them into IN lists for the lookups below.
            var notificationTemplateTypeCodeList = query.Select(p => p.NotificationTemplateTypeCode).ToList();
            var employeeCodeList = query.Select(p => p.EmployeeCode).ToList();
            employees = dbContext.Employees.Where(p => employeeCodeList.Contains(p.EmployeeCode)).Select(p=> new EmployeeModel{ 
                EmployeeCode= p.EmployeeCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name
            }).ToList();
            notificationTemplateTypes = dbContext.NotificationTemplateTypes.Where(p => notificationTemplateTypeCodeList.Contains(p.NotificationTemplateTypeCode))
                .Select(p => new NotificationTemplateTypeModel
                {
                    NotificationTemplateTypeCode = p.NotificationTemplateTypeCode,
                    Name = p.Name,
                    Arabic_Name = p.Arabic_Name
                }).ToList();
            var log = query.Select(p => new NotificationServiceLogModel
                                            {
                                                NotificationServiceLogCode = p.NotificationServiceLogCode,
                                                EmployeeCode = p.EmployeeCode,
                                                SendBy = p.SendBy,
                                                CreationDate = p.CreationDate,
                                                Message = p.Message,
                                                NotificationTemplateTypeCode = p.NotificationTemplateTypeCode
                                            }).AsQueryable();
            // Counted from the unpaged query, so paging does not change total.
            total= query.Count();
            // Newest first by log code. The lambda forms of Skip and Take let Entity Framework
            // pass skip and pageSize as query parameters.
            return log.OrderByDescending(p => p.NotificationServiceLogCode).Skip(() => skip).Take(() => pageSize).ToList();
        }


        #endregion
    }
}
