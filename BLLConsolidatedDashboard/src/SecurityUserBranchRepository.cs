/*
 * Lists and saves which branches a security user may see in the consolidated dashboard. Branch
 * records for a client come from the application database through Dapper, while the user-to-branch
 * links are kept in the Entity Framework context created in the constructor.
 * GetSecurityUserBranchs and GetUserBranches both join these two sources in memory by branch code.
 * SaveUserBranchs replaces all of one user's links in a single SaveChanges call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AutoMapper;
using BLL.Base;
using DAL.Common;
using Models.Base;
using Models.ConsolidatedDashboard;
using DALTATO.Dapper;

namespace BLL.ConsolidatedDashboard
{
    public class SecurityUserBranchRepository : BaseRepository
    {
        #region prop
        /// <summary>
        /// Guards the Dispose(bool) method against disposing the context a second time.
        /// </summary>
        private bool _disposed; //alredy run dispose method?
        /// <summary>
        /// Owned by this repository and released only through Dispose.
        /// </summary>
        private readonly CommonEntities _dbContext;
        #endregion

        #region Construction
        /// <summary>
        /// Standard dispose pattern: the context is released only when disposing is true and the
        /// object has not been disposed before.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
                if (disposing)
                    _dbContext.Dispose();

            _disposed = true;
        }
        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running once the context has been released here.
            GC.SuppressFinalize(this);
        }
        public SecurityUserBranchRepository(string connectionString, Languages language) : base(connectionString, language)
        { _dbContext = new CommonEntities(connectionString); }
        #endregion

        #region CRUD

        /// <summary>
        /// Returns one row per branch of the client, with IsSelected marking the branches already
        /// linked to the user. A null, zero or negative userId gives an empty list before any query
        /// runs. Example: the client has branches 1, 2 and 3 and the user is linked to 2, which
        /// gives three rows with only branch 2 selected.
        /// </summary>
        public List<SecurityUserBranchModel> GetSecurityUserBranchs(int? userId, string clientCode, string appConnectionString)
        {
            List<SecurityUserBranchModel> lstModel = new List<SecurityUserBranchModel>();
            if (userId.GetValueOrDefault() <= 0) return lstModel;
            int userCode = userId.GetValueOrDefault();

            var ClientBranchs = GetBranchesByClientCode(clientCode, appConnectionString);

            // Loaded once as a list, so each Contains check below runs in memory and not as a
            // query.
            var lstBranchs = _dbContext.SecurityUserBranches.Where(p => p.SecurityUserCode == userCode).Select(p => p.BranchCode).ToList();


            foreach (var row in ClientBranchs)
            {
                lstModel.Add(new SecurityUserBranchModel()
                {
                    IsSelected = (lstBranchs.Contains(row.BranchCode.GetValueOrDefault())),
                    SecurityUserCode = userCode,
                    BranchCode = row.BranchCode.GetValueOrDefault(),
                    BranchName = LanguageId == Languages.Arabic ? row.Arabic_Name : row.Name
                });
            }
            return lstModel;
        }

        /// <summary>
        /// The client code is passed as a parameter and is not written into the SQL text. The query
        /// runs against appConnectionString rather than this repository's own connection.
        /// </summary>
        public List<BranchModel> GetBranchesByClientCode(string clientCode, string appConnectionString)
        {
            StringBuilder sql = new StringBuilder();
 
            sql.AppendLine("SELECT  BranchCode , Name as Name, NameAr as Arabic_Name");
            sql.AppendLine("FROM Branches");
            sql.AppendLine("WHERE ClientCode=@ClientCode");
 

            return DapperDataLayer.Query<BranchModel>(appConnectionString, sql.ToString(),
                new Dictionary<string, object> { { "@ClientCode", clientCode } });

        }

        /// <summary>
        /// The list must not be empty, because its first item supplies the user code. Every
        /// existing link for that user is removed and the given rows are added in their place, all
        /// within one SaveChanges call.
        /// </summary>
        public void SaveUserBranchs(List<SecurityUserBranchModel> userBranchs)
        {
            int userCode = userBranchs[0].SecurityUserCode;
            _dbContext.SecurityUserBranches.RemoveRange(_dbContext.SecurityUserBranches.Where(p => p.SecurityUserCode == userCode));
            foreach (var row in userBranchs)
            {
                var entityModel = Mapper.Map<SecurityUserBranchModel, SecurityUserBranch>(row);
                // Every saved link is marked as consolidated, whatever value the incoming model
                // holds.
                entityModel.IsConsolidated = true;
                _dbContext.SecurityUserBranches.Add(entityModel);
            }
            OperationResult = _dbContext.SaveChanges();
            // A save that changes no rows is still reported as 1, so OperationResult is never left
            // at 0 by this method.
            if (OperationResult == 0) OperationResult = 1;
        }

        /// <summary>
        /// Returns only the branches linked to the user and takes their names from the client's
        /// branch list. A linked branch code that the client list lacks gets null names.
        /// </summary>
        public List<BranchModel> GetUserBranches(int securityUserCode, string clientCode, string appConnectionString)
        {
            var ClientBranchs = GetBranchesByClientCode(clientCode, appConnectionString);

            return _dbContext.SecurityUserBranches
                .Where(p => p.SecurityUserCode == securityUserCode)
                .AsEnumerable()
                .Select(s => new BranchModel()
                {
                    BranchCode = s.BranchCode,
                    Name = ClientBranchs.Where(p => p.BranchCode == s.BranchCode).Select(p => p.Name).FirstOrDefault(),
                    Arabic_Name = ClientBranchs.Where(p => p.BranchCode == s.BranchCode).Select(p => p.Arabic_Name).FirstOrDefault()
                }).ToList();
        }

        #endregion
    }
}
