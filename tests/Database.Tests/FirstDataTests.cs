using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using AutoMapper;
using BLL.Common;
using DALTATOWebClients;
using Models.Base;
using Models.Common;
using Models.Common.Models;
using Models.DALTATOWebClients;
using Xunit;

namespace Database.Tests
{
    /// <summary>
    /// The first data of a new installation read as the log-in reads it, through the program's own repositories, over
    /// the SQL Server stand-in (started by scripts/start-db.sh): the client registry's client, branch and API list, and
    /// the administrator of the branch database signing in with the seeded password.
    /// </summary>
    public class FirstDataTests
    {
        private const string ClientDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=DALTATO.ERP_Client;User ID=sa;Password=x";
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        static FirstDataTests()
        {
            // The log-in maps the user's menus with the mappings the web start configures.
            Mappings.Initialize();
        }

        [Fact]
        public void The_seeded_administrator_signs_in_on_the_seeded_branch()
        {
            ClientModel client = new ErpClientRepository(ClientDatabase).GetClientByCode("1", true);

            BranchModel branch = Assert.Single(client.Branches);
            Assert.Equal("127.0.0.1,1433", branch.ServerName);
            Assert.Equal("http://127.0.0.1:8095/" + (int)ClientApi.WorkFlow + "/", client.GetApiByKey(ClientApi.WorkFlow));
            Assert.Null(client.UsersCountLicense);

            branch.ConnectionProvider = "User ID=sa;Password=x";
            Assert.Equal("ERP_Branch", new SqlConnectionStringBuilder(branch.BranchAppConnection).InitialCatalog);
            var security = new SecurityRepository(branch.BranchAppConnection, Languages.English);
            var noModuleLicensed = new Dictionary<SystemModules, bool>();

            Assert.Null(security.AuthenticateUser("admin", "wrong", 1, noModuleLicensed, ClientDatabase));
            var user = security.AuthenticateUser("admin", "Admin@123", 1, noModuleLicensed, ClientDatabase);
            Assert.NotNull(user);
            Assert.True(user.IsAdmin);
        }
    

        [Fact]
        public void Five_failed_sign_ins_in_the_log_lock_the_name_out_until_one_succeeds()
        {
            var security = new SecurityRepository(BranchDatabase, Languages.English);
            string userName = "locked" + Guid.NewGuid().ToString("N").Substring(0, 8);

            for (int i = 0; i < 5; i++)
            {
                Assert.False(security.CheckIsExceededValidLogin(userName, 15));
                security.AddLog(new SecurityLoginLogModel { UserName = userName, LoginDate = DateTime.Now.AddMinutes(-i), LoginType = "Invalid Log In", Status = (byte)SecurityLoginStatus.Failed });
            }
            Assert.True(security.CheckIsExceededValidLogin(userName, 15));

            security.AddLog(new SecurityLoginLogModel { UserName = userName, LoginDate = DateTime.Now.AddSeconds(1), LoginType = "Log In", Status = (byte)SecurityLoginStatus.Success });
            Assert.False(security.CheckIsExceededValidLogin(userName, 15));
        }
    }
}
