/*
 * Activates a foreigner account and signs it in. Index and Save both show the unauthorized view
 * when the AbpPortal module is unlicensed. Save loads the account by code, marks it active, stores
 * a ForeignerLoggedUser in session, and passes before and after snapshots to LogDataSave, which
 * writes the audit entry on a background thread.
 */
using BLL.Common;
using ERPWeb.Helper;
using Models.Base;
using Models.Common;
using System.Threading;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class ActivateSubscriptionController : BaseForeignerController
    {
        [Audit]
        public ActionResult Index()
        {
            if (AppSettings.ModulesLicenses[SystemModules.AbpPortal] == false)
            {
                return View("Security/UnAuthorizedForeigner");
            }

            ViewBag.LayoutUrl = CurrentUser == null ? "~/Views/Shared/_AnonymousLayoutNew.cshtml" : "~/Views/Shared/_ForeignerLayoutNew.cshtml";
            ViewBag.ImgPath = "../assets/Online/images/bg-5.jpg";
            return View();
        }

        public ActionResult Save(string branch, int foreignerUserCode)
        {
            // A branch is filled only when a name is given and none is selected yet, so an
            // existing selection is kept.
            if (!string.IsNullOrEmpty(branch) && CommonHelper.CurrentForeignerSelectedBranch == null)
            {
                FillForeignerBranch(branch);
            }

            if (AppSettings.ModulesLicenses[SystemModules.AbpPortal] == false)
            {
                return View("Security/UnAuthorizedForeigner");
            }


            ForeignerUserRepository _foreignerRepos = new ForeignerUserRepository(ConnectionString, CurrentLanguage);
            ForeignerUserModel entity = _foreignerRepos.GetForeignerById(foreignerUserCode);
            // An unknown code updates nothing and renders the same view with the anonymous layout.
            if (entity == null)
            {
                ViewBag.LayoutUrl = "~/Views/Shared/_AnonymousLayoutNew.cshtml";
            }
            else
            {
                // Read before the update so it keeps the inactive state as the audit log's old
                // entity, since entity itself is changed below.
                ForeignerUserModel copyForeignerUserModel = _foreignerRepos.GetForeignerById(foreignerUserCode);
                entity.IsActive = true;
                _foreignerRepos.UpdateForeignerUser(entity);

                ViewBag.LayoutUrl = "~/Views/Shared/_ForeignerLayoutNew.cshtml";

                ForeignerLoggedUser loggedUser = new ForeignerLoggedUser();
                // A null code becomes 0.
                loggedUser.ForeignerUserCode = entity.ForeignerUserCode.GetValueOrDefault();
                loggedUser.UserName = entity.UserName;
                loggedUser.PersonalPhoto = entity.PersonalPhoto;
                Session["ForeignerLoggedUser"] = loggedUser;


                // Read after the update so the logged new entity is the stored state, not the
                // in-memory object.
                var copyEntity = _foreignerRepos.GetForeignerById(foreignerUserCode);
                LogDataSave(copyEntity, copyForeignerUserModel);
            }

            return View();
        }

        private void LogDataSave(ForeignerUserModel newEntity, ForeignerUserModel oldEntity)
        {
            // Request, user code and connection strings are read here, on the request thread, and
            // captured by the thread's delegate.
            var request = HttpContext.Request;
            int userCode = CurrentUser.ForeignerUserCode;
            // With no selected branch, both connections fall back to the controller's defaults.
            string connectionString = CommonHelper.CurrentForeignerSelectedBranch?.BranchAppConnection ?? ConnectionString;
            string loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch?.BranchLogConnection ?? LoggingConnectionString;

            Thread thread = new Thread(delegate (object t)
            {
                var auditLog = new LoggingModel();

                auditLog.OldEntity = oldEntity;
                auditLog.NewEntity = newEntity;
                auditLog.Remarks = "Updating Foreigner User To be Active";
                auditLog.RemarksAr = "تنشيط حساب المتقدم للوظائف";
                auditLog.AuditType = AuditTypes.Update;

                LogAsync(request, userCode, new System.Collections.Generic.List<LoggingModel>
                {
                    auditLog
                }, connectionString, loggingConnectionString);
            })
            {
                // Save returns without waiting for the log to be written.
                IsBackground = true
            };
            thread.Start();
        }
    }
}
