/*
 * Creates a SQL Server backup of the selected branch's database in the branch's configured folder.
 * Index passes the database name to the view through TempData. BackUpAction builds a BACKUP
 * DATABASE statement, runs it through DatabaseConfigurationRepository and returns HTTP 500 on any
 * failure.
 */
using System;
using BLL.Base;
using Models.DALTATOWebClients;
using DALTATOWebClients;
using System.IO;
using System.Web.Mvc;
using ERPWeb.Helper;
namespace ERPWeb.Controllers
{
    public class BackUpController : BaseController
    {
        #region Views

        [Audit]     
        public ActionResult Index()
        {
            TempData["databaseName"] = CommonHelper.BranchDatabaseName;
            return View();
        }

        #endregion  
        
        public ActionResult BackUpAction()
        {
            try
            {
                
                var branchpath = CommonHelper.SelectedBranch.GetAppSettingByKey(ClientKeySetting.BranchPath);

                // The target folder is created first when it does not exist yet.
                if (!Directory.Exists(branchpath))
                {
                    Directory.CreateDirectory(branchpath);
                }

                DatabaseConfigurationRepository objDBRep = new DatabaseConfigurationRepository(CommonHelper.BranchAppConnection);

                // The file name is the database name followed by the current server time as
                // ddMMyyyy_HHmmss and .Bak. It is appended straight onto branchpath after a single
                // leading backslash, so the setting must end with a separator for the file to land
                // inside that folder.
                var query = @"BACKUP DATABASE [" + CommonHelper.BranchDatabaseName + "]" + " To DISK ='" + '\\' + branchpath + CommonHelper.BranchDatabaseName + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".Bak'";
                objDBRep.UpdateDatabase(query);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, " Error backup database ", false);
                return new HttpStatusCodeResult(500, "Database backup failed");
            }

            // On success the Index view is rendered again.
            return View("Index");
        }

    }
}
