/*
 * Reads and writes branch groups and their branch membership through DapperDataLayer, using the
 * connection string given to the constructor. Queries against Branches are limited to the client
 * code held by the repository, while the BranchGroups statements use no client filter. Save
 * inserts or updates the group row and then replaces its membership: it detaches every branch of
 * this client from the group and attaches the branches listed in the model's BranchId. Delete
 * removes the group and, only when exactly one row went, clears the group reference on branches.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using Models.ConsolidatedDashboard;
using DALTATO.Dapper;
using Models.Base;
using DAL.Common;
using AutoMapper;

namespace BLL.ConsolidatedDashboard
{
    public class BranchGroupsRepository : BaseRepository
    {
        private readonly string _clientCode;
        private readonly string _appConnectionString;
        public BranchGroupsRepository(string connectionString, string clientCode, Languages language)
     : base(connectionString, language)
        {
            _clientCode = clientCode;
            _appConnectionString = connectionString;
        }
        public List<BranchGroupModel> GetAll()
        {
            return DapperDataLayer.Query<BranchGroupModel>(_appConnectionString, "SELECT * FROM BranchGroups").ToList();
        }
        public BranchGroupModel GetById(int id)
        {
            // The group row is matched on BranchGroupId, and its branches are matched on
            // Branches.BranchGroupCode holding that same id.
            BranchGroupModel _branchGroup = DapperDataLayer.Query<BranchGroupModel>(_appConnectionString, $"SELECT * FROM BranchGroups WHERE  [BranchGroupId]={id}").FirstOrDefault();
            List<BranchModel> _branch = DapperDataLayer.Query<BranchModel>(_appConnectionString, $"SELECT * FROM Branches WHERE  [BranchGroupCode]={id} and [ClientCode]=@ClientCode", new Dictionary<string, object> { { "@ClientCode", _clientCode } }).ToList();
            _branchGroup.Branches = _branch;
            return _branchGroup;

        }
        public BranchGroupModel GetBranchGroupById(int id)
        {
            return DapperDataLayer.Query<BranchGroupModel>(_appConnectionString, $"SELECT * FROM BranchGroups WHERE  [BranchGroupId]={id}").FirstOrDefault();

        }
        public int Save(BranchGroupModel model)
        {
            int o;
            var parameters = new Dictionary<string, object>
            {
                { "@Arabic_Name", model.Arabic_Name ?? string.Empty },
                { "@Name", model.Name ?? string.Empty },
                { "@ClientCode", _clientCode }
            };
            // A model without an id is inserted, and SCOPE_IDENTITY writes the new id back onto
            // the model so the branch statements below can use it. An update returns @@ROWCOUNT
            // instead, which is 0 when no group has that id.
            if (!model.BranchGroupId.HasValue)
            {
                model.BranchGroupId = DapperDataLayer.Query<int>(_appConnectionString,
                     @"INSERT INTO BranchGroups (Arabic_Name,Name)" +
                     "VALUES (@Arabic_Name,@Name) ;SELECT SCOPE_IDENTITY() AS Id", parameters).FirstOrDefault();
                o = 1;
            }
            else
                o = DapperDataLayer.Query<int>(_appConnectionString, $@"UPDATE BranchGroups SET Arabic_Name =@Arabic_Name, Name = @Name WHERE BranchGroupId = {model.BranchGroupId} ;SELECT @@ROWCOUNT", parameters).FirstOrDefault();
            // Clearing must come before assigning. Otherwise branches dropped from the list would
            // keep the group, or the clear would undo the new assignment.
            DapperDataLayer.Query<int>(_appConnectionString, $@"UPDATE Branches SET BranchGroupCode =NULL WHERE BranchGroupCode = {model.BranchGroupId} and [ClientCode]=@ClientCode ;SELECT @@ROWCOUNT", parameters).FirstOrDefault();
            // With BranchId values [3, 7] the list becomes '3,7', which f_split expands
            // server-side into the IN set. The row count is discarded.
            DapperDataLayer.Query<int>(_appConnectionString, $@"UPDate Branches SET BranchGroupCode ={model.BranchGroupId} WHERE [ClientCode]=@ClientCode and BranchId IN (SELECT val FROM [dbo].[f_split]('{string.Join(",", model.BranchId)}',','));SELECT @@ROWCOUNT", parameters).FirstOrDefault();

            // The result reflects only the group row (1 for an insert), not how many branches
            // moved.
            return o;
        }
        public int Delete(int? id)
        {
            int o = DapperDataLayer.Execute(_appConnectionString, $@"DELETE FROM [dbo].[BranchGroups] WHERE BranchGroupId ={id} ");
            // Execute returns the number of affected rows. The follow-up update on Branches
            // carries no ClientCode condition.
            if (o == 1)
            {
                DapperDataLayer.Execute(_appConnectionString, $@"UPDATE Branches SET BranchGroupCode =NULL WHERE BranchGroupCode = {id} ");
            }
            return o;
        }
    }
}
