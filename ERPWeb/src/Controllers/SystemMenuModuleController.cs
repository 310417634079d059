/*
 * Manages which system menus belong to each licensed app module and which privileges each security
 * group holds. Index fills the page with licensed modules and system menus and seeds
 * Session["firstModule"], and LoadPrivilegeView returns a module's privileges as rendered HTML
 * inside JSON. ChangePrivilege stores a snapshot of the selected privilege codes in
 * Session["ChangePrivList"], and CheckChangePrivilege later compares the current selection against
 * it, so ChangePrivilege must run first. SaveChangeSelect and Save both take comma-separated code
 * lists, clear the "reset" codes and then add the selected ones.
 */
using BLL.Base;
using Models.Base.Resources;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BLL.Common;

namespace ERPWeb.Controllers
{
    public class SystemMenuModuleController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            // Viewing needs privilege code 1054, while both save actions require 1055.
            if (!CheckAuthorization(1054))
                return View(UnAuthorized);

            var moduels = new AppModuleRepository(ConnectionString, CurrentLanguage).GetLicensedAppModules();
            ViewBag.AppModules = moduels;

            // The first licensed module's code lets the view preselect a module; with no modules,
            // FirstAppModuleCode is left unset.
            if (moduels != null && moduels.Any())
            {
                var appModuel = moduels.First();

                ViewBag.FirstAppModuleCode = appModuel.AppModuleCode;
            }
            var modules = new SecurityRepository(ConnectionString, CurrentLanguage).GetSystemMenusForAppModuel();
            ViewBag.Modules = modules;
            
            if (modules != null && modules.Any())
            {
                // Session["firstModule"] falls back to 0 when no system menus exist, so the key is
                // set in either case.
                Session["firstModule"] = modules.First().SystemMenuCode;
            }
            else
            {
                Session["firstModule"] = 0;
            }
            if (Request.IsAjaxRequest())
                return PartialView();
            else
                return View();
        }
        [HttpPost]
        public ActionResult LoadPrivilegeView(string appModules, int module =0)
        {
            try
            {
                // The module is stored in session before parsing, so the stored value changes even
                // when the load below fails.
                Session["firstModule"] = module;
                // int.Parse throws on a null or non-numeric appModules; the catch turns that, or
                // any repository or render error, into a Success = false reply.
                var privilages = new SecurityRepository(ConnectionString, CurrentLanguage).GetSecurityPrivilegesByModuel(int.Parse(appModules));
                return Json(new {Success = true, Title = "Privileges", Message = RenderRazorViewToString("AppModulePrivileges", privilages)});
            }
            catch (Exception)
            {
                return Json(new {Success = false, Title = "Privileges", Message ="Load Module Privileges Failed" });
            }
        }

        [HttpPost]
        public ActionResult SaveChangeSelect(string groups, string privilages, string privilagesReset)
        {
            if (!CheckAuthorization(1055))
                return View(UnAuthorized);

            if (groups == null)
                return
                    Json(new {Success = false, Title = "Save", Message = "Save Group Module Privileges Failed"});

            // Codes are split on commas only and are not trimmed, so "5,7" yields ["5","7"].
            List<string> privlageIds = privilages == null ? new List<string>() : privilages.Split(',').ToList();
            List<string> privlageResetIds = privilagesReset == null ? new List<string>() : privilagesReset.Split(',').ToList();
            SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
            DateTime clientTime = GetClientDateTime(DateTime.UtcNow);
            int currentuserCode = CurrentUser.UserCode;
            // Resets run before additions, so a code listed in both privilagesReset and privilages
            // ends up granted. Each code is a separate repository call.
            foreach (string privilegeCode in privlageResetIds)
            {
                securityRepository.ClearGroupPrivilage(privilegeCode, Convert.ToInt32(groups));
            }

            // With nothing to add, only the clears have run, and the call still reports success.
            if (string.IsNullOrEmpty(privilages) || privlageIds.Count <= 0)
                return Json(new
                {
                    Success = true,
                    Title = "Save",
                    Message = "Save Group Module Privileges Succeded"
                });

            foreach (string privilegeCode in privlageIds)
            {
                securityRepository.AddGroupPrivilege(Convert.ToInt32(groups), privilegeCode, clientTime,
                    Convert.ToInt32(currentuserCode));
            }

            return Json(new {Success = true, Title = "Save", Message = "Save Group Module Privileges Succeded"});
        }

        [HttpPost]
        public ActionResult CheckChangePrivilege(string privilages)
        {
            List<string> privlageIds = privilages.Split(',').ToList();
            // Relies on ChangePrivilege having stored the list earlier in the same session.
            List<string> privlageSessionIds = (List<string>)Session["ChangePrivList"];
            bool isChanged = false;
            // Except is a set difference that drops duplicates and ignores order. Stored
            // ["1","2","3"] against new ["2","3","4"] gives difOld ["1"] and difNew ["4"], so
            // isChanged is true, while ["2","1"] against ["1","2","2"] reports no change.
            List<string> difOld = privlageSessionIds.Except(privlageIds).ToList();
            List<string> difNew = privlageIds.Except(privlageSessionIds).ToList();

            if (difOld.Count > 0 || difNew.Count > 0)
            {
                isChanged = true;
            }
            return Json(isChanged);
        }

        [HttpPost]
        public ActionResult Save(string appModules, string privilages, string privilagesReset)
        {
            if (!CheckAuthorization(1055))
                return View(UnAuthorized);

            if (appModules == null)
                return
                    Json(new { Success = false, Title = "Save", Message = "Save Group Module Privileges Failed" });

            List<string> privlageIds = privilages == null ? new List<string>() : privilages.Split(',').ToList();
            List<string> privlageResetIds = privilagesReset == null ? new List<string>() : privilagesReset.Split(',').ToList();
            AppModuleRepository appModule = new AppModuleRepository(ConnectionString, CurrentLanguage);
            // Works like SaveChangeSelect but on the app module to system menu mapping: listed
            // codes are detached from the module first, then the selected codes are attached.
            foreach (string privilegeCode in privlageResetIds)
            {
                appModule.ClearSystemMenuModule(privilegeCode, Convert.ToInt32(appModules));
            }

            if (string.IsNullOrEmpty(privilages) || privlageIds.Count <= 0)
                return Json(new
                {
                    Success = true,
                    Title = "Save",
                    Message = "Save Group Module Privileges success"
                });

            foreach (string privilegeCode in privlageIds)
            {
                appModule.AddSystemMenuModule(Convert.ToInt32(appModules), privilegeCode);
            }

            return Json(new { Success = true, Title = "Save", Message = "Save Group Module Privileges Succeded" });
        }

        [HttpPost]
        public ActionResult ChangePrivilege(string privilages)
        {
            
            List<string> privlageIds = privilages.Split(',').ToList();
            // The snapshot replaces any earlier one; a null privilages throws at Split before
            // anything is stored.
            Session["ChangePrivList"] = privlageIds;
            return Json(true);
        }
    }
}
