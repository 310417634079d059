/*
 * Wipes the data of one chosen application module, and optionally all security users, inside one
 * database transaction, and removes that module's archive folders from disk. Index lists the
 * modules for the page, and RebootModule receives the chosen module code and a flag. It then runs
 * one repository or service per module and treats a result above zero as success. The transaction
 * is completed only when something succeeded, but the folder deletions go straight to the file
 * system and do not roll back with it. Helper methods walk directory trees to find a file, collect
 * subfolders, or rename archive folders to codes from the folder service.
 */
using BLL.Appraisal.AppServices;
using BLL.Archive.Services;
using BLL.Base;
using BLL.Common;
using BLL.Recruitment.Services;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.ERP;
using Models.Recruitment;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Transactions;

namespace ERPWeb.Controllers
{
    public class RebootSystemController : BaseController
    {
        /// <summary>
        /// Recruitment service that deletes the jobs and then reports how that went through its
        /// OperationResult property.
        /// </summary>
        private readonly IRecruitJobService _recruitJobervice;
        private readonly DeleteAppraisalDomainService _DeleteAppraisalDomainService;
        /// <summary>
        /// Used only by RenameFolderArchiveRec, which maps folder names to folder codes.
        /// </summary>
        private readonly IFolderService _folderService;

        public RebootSystemController(IRecruitJobService jobService,
            DeleteAppraisalDomainService deleteAppraisalDomainService,
            IFolderService folderService)
        {
            if (jobService == null)
                throw new ArgumentNullException("jobService");

            _recruitJobervice = jobService;
            _DeleteAppraisalDomainService = deleteAppraisalDomainService;
            _folderService = folderService;
        }

        public ActionResult GetToken()
        {
            // Passes the current user as the view model.
            return View(CommonHelper.CurrentUser);
        }

        [Audit]
        public ActionResult Index()
        {
            // Index checks the MasterPagesEnum entry, while RebootModule checks the
            // UtilityPagesEnum entry for the same page name.
            if (!CheckAuthorization((int)MasterPagesEnum.RebootSystem)) return View(UnAuthorized);
            // Loads every app module in the current language so the view can offer them for
            // selection.
            var list = new AppModuleRepository(ConnectionString, CurrentLanguage).GetAll();
            ViewBag.AppModules = list;
            return View();
        }

        [HttpPost]
        public ActionResult RebootModule(int appModuleCode, bool deleteUsers)
        {
            if (!CheckAuthorization((int)UtilityPagesEnum.RebootSystem)) return View(UnAuthorized);

            string message;
            var succ = false;
            // Only one module branch fills this per request, so it holds just the folders of the
            // chosen module.
            var selectedFolderPath = new ArrayList();
            // Filled by ref by the workflow repository; when it is non-empty, it replaces the
            // generic success message at the end.
            string deletedProceduresNames = "";
            try
            {
                // Uses a 60-minute timeout. Database work that enlists in this ambient transaction
                // is committed only if Complete is reached, and otherwise rolls back when the
                // scope is disposed.
                using (var scope = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(0, 60, 0)))
                {
                    // Only the Inventory and Dashboard branches use this repository.
                    var repo = new RebootApiDatatRepository(ConnectionString);


                    if (appModuleCode == (int)AppModuleEnum.AdministrativeCommunication)
                    {
                        var comnrepo = new AdminCommCommonRepository(ConnectionString, CurrentLanguage);
                        comnrepo.DeleteAllTransactions();
                        // A result of zero or less leaves succ false and the folders untouched.
                        if (comnrepo.OperationResult > 0)
                        {
                            selectedFolderPath.Add(Server.MapPath($"{CommonHelper.SelectedBranch.AdminCommDecisionFolder}"));
                            selectedFolderPath.Add(Server.MapPath($"{CommonHelper.SelectedBranch.AdminCommEmpTransactionFolder}"));
                            selectedFolderPath.Add(Server.MapPath($"{CommonHelper.SelectedBranch.AdminCommTransactionFolder}"));
                            selectedFolderPath.Add(Server.MapPath($"{CommonHelper.SelectedBranch.AdminCommTransactionReplyFolder}"));

                            foreach (var item in selectedFolderPath)
                            {
                                // Folders that do not exist are skipped; passing true deletes each
                                // folder together with all of its contents.
                                if (Directory.Exists(item.ToString()))
                                {
                                    Directory.Delete(item.ToString(), true);
                                }
                            }
                            succ = true;

                        }

                    }


                    else if (appModuleCode == (int)AppModuleEnum.Recruitment)
                    {
                        _recruitJobervice.DeleteAllRecruitJobs();
                        if (_recruitJobervice.OperationResult > 0)
                        {
                            selectedFolderPath.Add(Server.MapPath("~/Archive/RecruitEmployee/"));
                            foreach (var item in selectedFolderPath)
                            {
                                if (Directory.Exists(item.ToString()))
                                {
                                    Directory.Delete(item.ToString(), true);
                                }
                            }
                            succ = true;
                           
                        }
                    }


                    else if (appModuleCode == (int)AppModuleEnum.Workflow)
                    {
                        var workflowRepo = new RebootWorkflowDatatRepository(ConnectionString, CurrentLanguage);
                        // The repository may return the names of deleted procedures through the
                        // ref string.
                        workflowRepo.DeleteAllWorkflowData(ref deletedProceduresNames);
                        if (workflowRepo.OperationResult > 0)
                        {
                            selectedFolderPath.Add(Server.MapPath($"{CommonHelper.SelectedBranch.WorkFlowFolder}"));
                            foreach (var item in selectedFolderPath)
                            {
                                if (Directory.Exists(item.ToString()))
                                {
                                    Directory.Delete(item.ToString(), true);
                                }

                            }
                            // A result of 2 means procedure names came back; the final message is
                            // chosen again from the same string after the branches.
                            if (workflowRepo.OperationResult == 2)
                                message = deletedProceduresNames;
                            succ = true;
                        }
                    }
                                      
                 else   if (appModuleCode == (int)AppModuleEnum.Appraisal)
                    {
                        
                        // The appraisal service returns its count directly instead of through an
                        // OperationResult property.
                        var result = _DeleteAppraisalDomainService.DeleteAllAppraisal();
                        if (result > 0)
                        {
                            selectedFolderPath.Add(Server.MapPath($"{CommonHelper.SelectedBranch.AppraisalFolder}"));
                            foreach (var item in selectedFolderPath)
                            {
                                if (Directory.Exists(item.ToString()))
                                {
                                    Directory.Delete(item.ToString(), true);
                                }
                            }
                            succ = true;
                        }
                    }

                    else if (appModuleCode == (int)AppModuleEnum.Inventory)
                    {
                        // Inventory and Dashboard keep no archive folders, so only the database
                        // result matters for them.
                        if (repo.DeleteApiInventoryData()>0)
                        {
                            succ = true;
                        }
                    }

                    else if (appModuleCode == (int)AppModuleEnum.Dashboard)
                    {
                        if (repo.DeleteApiBudgetData()>0)
                        {
                            succ = true;
                        }
                    }

                    // Runs whatever the module branch did and sets succ on its own. For example,
                    // an unknown module code with deleteUsers true still deletes all users and
                    // reports success.
                    if (deleteUsers)
                    {
                       new SecurityUserRepository(ConnectionString, CurrentLanguage).DeleteAllSecurityUser();
                        succ = true;
                    }
                    if (succ)
                    {
                        scope.Complete();
                        // If workflow returned names such as "A,B", those names are shown instead
                        // of the generic success text.
                        message = (String.IsNullOrEmpty(deletedProceduresNames)) ? ValidationMessageRes.RebootSystemSavedSuccess : deletedProceduresNames;
                    }

                    else
                        message = ValidationMessageRes.SaveFailed;

                    // Returning inside the using disposes the scope; when Complete was not called,
                    // disposal rolls back the database changes.
                    return Json(new { succ, message });
                }

               

                
            }
            catch (Exception ex)

            {
                // Any failure, including a file system error during folder deletion, is logged and
                // ends in the general error reply, and work in the uncompleted scope is rolled
                // back.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Reboot System Error", false);
            }
            
            return Json(new { succ = false, message = ValidationMessageRes.GeneralError });
        }

        public ActionResult FixIssues()
        {
            // Access here depends on the user's IsDALTATO flag rather than page authorization.
            if (!CurrentUser.IsDALTATO)
                return View(UnAuthorized);
            return View();
        }

        [HttpPost]
        public ActionResult TryFixIssues()
        {
            if (!CurrentUser.IsDALTATO)
                return View(UnAuthorized);

            try
            {
                return Json(new { succ = true, message = ValidationMessageRes.SaveSuccess });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Fix Issues Error", false);
            }

            return Json(new { succ = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Looks exactly one level down and returns the first file whose full path equals the
        /// subdirectory joined with the given file name. Files directly in targetDirectory and in
        /// deeper folders are not checked, and an empty string means no match.
        /// </summary>
        public string ProcessDirectory(string targetDirectory, string vacationFileNmae)
        {
            string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
            foreach (string subdirectory in subdirectoryEntries)
            {
                var folder = Path.Combine(subdirectory, vacationFileNmae);
                string[] fileEntries = Directory.GetFiles(subdirectory);
                foreach (string sFilepath in fileEntries)
                {
                    if (folder == sFilepath)
                        return sFilepath;
                }
            }

            return "";
        }

        /// <summary>
        /// Adds the descendants of each child before the children themselves, so deeper folders
        /// come first. For example, root containing A, which contains B, gives [B, A].
        /// </summary>
        private List<string> GetALLDirectories(string root, List<string> list)
        {
            var dirs = Directory.GetDirectories(root).ToList();
            dirs.ForEach(p =>
            {
                var dirsTemp = Directory.GetDirectories(p).ToList();
                list = GetALLDirectories(p, list);
            });

            list.AddRange(dirs);
            return list;
        }

        /// <summary>
        /// Renames each subfolder to the code the folder service returns for its name under
        /// parentCode. Each child is renamed with the code resolved for its own folder as its
        /// parent code.
        /// </summary>
        private void RenameFolderArchiveRec(int userId, string directoryName, int? parentCode = null)
        {            
            foreach (string subdirectory in Directory.GetDirectories(directoryName))
            {
                var f = Directory.GetDirectories(subdirectory);
                var directoryInfo = new DirectoryInfo(subdirectory);
                var code = _folderService.GetFolderCodeForRenaming(userId, directoryInfo.Name, parentCode);
                // A code of zero under the given parent triggers a second lookup by name alone.
                if (code == 0)
                    code = _folderService.GetFolderCodeForRenaming(userId, directoryInfo.Name, null);                
                // Children are handled before this folder is moved, because the recursion still
                // needs the folder's current path.
                if (f.Length > 0)
                {
                    RenameFolderArchiveRec(userId, subdirectory, code);
                }
                // Folders already named after their code are left alone, which avoids moving a
                // folder onto itself.
                if (directoryInfo.Name != code.ToString())
                {
                    // Builds both paths with a backslash separator, keeping the folder in the same
                    // parent and changing only its name.
                    Directory.Move(directoryInfo.Parent.FullName + "\\" + directoryInfo.Name, directoryInfo.Parent.FullName + "\\" + code);
                }
            }           
        }
    }
}
