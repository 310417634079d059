/*
 * Reads and updates Branches rows for one client through DapperDataLayer. Every query is filtered
 * by the client code given to the constructor. Full rows come back as the unqualified BranchModel
 * via SELECT *. A narrower ConsolidatedDashboard BranchModel comes back via a fixed column list
 * that renames NameAr to Arabic_Name. Lookups key on different columns: BranchId in GetByBrancheId
 * and EditRoomsCount, BranchCode in GetById and the code-based lists, and BranchGroupCode in
 * GetBranchGroup. EditRoomsCount and IsHotel name the [DALTATO.ERP_Client] database explicitly
 * rather than relying on the connection's default database.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using Models.DALTATOWebClients;
using DALTATO.Dapper;
using Models.Base;
using DAL.Common;
using AutoMapper;

namespace BLL.ConsolidatedDashboard
{
    public class BranchRepository : BaseRepository
    {
        private readonly string _clientCode;
        private readonly string _appConnectionString;
        public BranchRepository(string connectionString, string clientCode, Languages language)
     : base(connectionString, language)
        {
            _clientCode = clientCode;
            _appConnectionString = connectionString;
        }
        /// <summary>
        /// Builds a new dictionary on each call, so no two queries share one parameter set.
        /// </summary>
        private Dictionary<string, object> ClientCodeParameter()
        {
            return new Dictionary<string, object> { { "@ClientCode", _clientCode } };
        }
        public List<BranchModel> GetAll()
        {
            return DapperDataLayer.Query<BranchModel>(_appConnectionString, "SELECT * FROM Branches WHERE  [ClientCode]=@ClientCode", ClientCodeParameter()).ToList();

        }
        /// <summary>
        /// Matches BranchId, whereas GetById below matches BranchCode. Both return null when the
        /// client has no such row.
        /// </summary>
        public BranchModel GetByBrancheId(int id)
        {
            return DapperDataLayer.Query<BranchModel>(_appConnectionString, $"SELECT * FROM Branches WHERE  [BranchId]={id} And [ClientCode]=@ClientCode", ClientCodeParameter()).FirstOrDefault();

        }
        public BranchModel GetById(int id)
        {
            return DapperDataLayer.Query<BranchModel>(_appConnectionString, $"SELECT * FROM Branches WHERE  [BranchCode]={id} And [ClientCode]=@ClientCode", ClientCodeParameter()).FirstOrDefault();

        }

        public List<Models.ConsolidatedDashboard.BranchModel> GetBranches()
        {
            // The NameAr AS Arabic_Name alias lets that column bind to the model's Arabic_Name
            // member by name.
            return DapperDataLayer.Query<Models.ConsolidatedDashboard.BranchModel>(_appConnectionString, "SELECT BranchCode,BranchGroupCode,BranchId , Name, NameAr AS Arabic_Name FROM Branches  where [ClientCode]=@ClientCode", ClientCodeParameter()).ToList();
        }
        public List<Models.ConsolidatedDashboard.BranchModel> GetBranchesNotEquelCurrent(int branchCode)
        {
            // Under SQL comparison rules, rows whose BranchCode is NULL are also left out, not
            // just the given code.
            return DapperDataLayer.Query<Models.ConsolidatedDashboard.BranchModel>(_appConnectionString, $"SELECT BranchCode,BranchGroupCode,BranchId , Name, NameAr AS Arabic_Name FROM Branches  where [ClientCode]=@ClientCode and BranchCode != {branchCode}", ClientCodeParameter()).ToList();
        }
        public List<int> GetBranchCodes()
        {
            // Read as int? because BranchCode can be NULL. GetValueOrDefault turns each NULL into
            // 0, so codes (5, NULL) yield [5, 0].
            var o = DapperDataLayer.Query<int?>(_appConnectionString, "SELECT BranchCode FROM Branches WHERE [ClientCode]=@ClientCode ", ClientCodeParameter()).ToList();
            List<int> inValues = new List<int>();
            if (o != null)
            {
                foreach (int? b in o)
                {
                    inValues.Add(b.GetValueOrDefault());
                }
            };
            return inValues;



        }
        public List<BranchModel> GetBranchesByIds(List<int> srchBranches)
        {
            // The codes are joined with commas, for example [2, 9] becomes '2,9', and split
            // server-side by f_split. The match is on BranchCode, not BranchId.
            return new List<BranchModel>(DapperDataLayer.Query<BranchModel>(_appConnectionString, $"SELECT * FROM Branches  WHERE [ClientCode]=@ClientCode and BranchCode IN (SELECT val FROM [dbo].[f_split]('{string.Join(",", srchBranches)}',','))", ClientCodeParameter()).ToList());
        }
        public int EditRoomsCount(BranchModel model)
        {
            // Returns @@ROWCOUNT, which is 0 when the BranchId is not one of this client's
            // branches. A null BranchColor is stored as an empty string.
            return DapperDataLayer.Query<int>(_appConnectionString, $"UPDATE [DALTATO.ERP_Client].dbo.Branches SET [RoomsCount]={model.RoomsCount},[BranchColor]=@BranchColor WHERE BranchId={model.BranchId} AND [ClientCode]=@ClientCode ;SELECT @@ROWCOUNT", new Dictionary<string, object> { { "@BranchColor", model.BranchColor ?? string.Empty }, { "@ClientCode", _clientCode } }).FirstOrDefault();
        }
        public bool IsHotel()
        {
            // FirstOrDefault gives false when no Clients row matches the code.
            return DapperDataLayer.Query<bool>(_appConnectionString, "Select ISHotel  from  [DALTATO.ERP_Client].dbo.Clients WHERE ClientCode=@ClientCode;", ClientCodeParameter()).FirstOrDefault();
        }
        public List<Models.ConsolidatedDashboard.BranchModel> GetBranchGroup(int id)
        {
            // Here the group id goes in as a bound parameter rather than being interpolated into
            // the text.
            return DapperDataLayer.Query<Models.ConsolidatedDashboard.BranchModel>(_appConnectionString, "SELECT BranchCode,BranchId ,BranchGroupCode, Name, NameAr AS Arabic_Name FROM Branches  where [ClientCode]=@ClientCode and [BranchGroupCode]=@BranchGroupCode", new Dictionary<string, object> { { "@ClientCode", _clientCode }, { "@BranchGroupCode", id } }).ToList();
        }
    }
}
