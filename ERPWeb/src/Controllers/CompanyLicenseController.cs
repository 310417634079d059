/*
 * Renders the client's license page. After the CompanyLicenseSetup privilege check, it loads the
 * client record for the current ClientCode. Each of five license count fields is replaced with the
 * value that the branch license repository's GetEncryptionLicenseCount returns for that field and
 * the client code. The page also shows the number of entries in the online users dictionary before
 * the view is rendered.
 */
using System;
using System.Web.Mvc;
using DALTATOWebClients;
using ERPWeb.Helper;
using System.Collections.Generic;
using Models.DALTATOWebClients;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using DALTATOArchitectureBase.Paging;
using BLL.Logging;
using Models.Logging;
using Models.Base;
using Models.Common;
using BLL.Common;
using Models.WorkFlow;
using ERPWeb.Controllers;
using BLL.Base;
using BLL.Personal;
using Models.Personal;
using BLL.Recruitment;
using Models.Recruitment;
using Models.ERP;
using Models.Attendance;
using System.Net.NetworkInformation;

namespace ERPWeb.Controllers
{
    /// <summary>
    /// Company License Controller
    /// </summary>
    public class CompanyLicenseController : BaseController
    {
        #region CompanyLicense

        /// <summary>
        /// Get Index
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            // A failed privilege check returns the unauthorized view before any repository is
            // created or queried.
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.CompanyLicenseSetup))
            {
                return View(UnAuthorized);
            }

            var branchLicenseSetupRepository = new BranchLicenseSetupRepository(AppConnectionString);
            var clientRepository = new ErpClientRepository(AppConnectionString);
            var clientModel = clientRepository.GetClientByCode(ClientCode);

            // Each field is overwritten in place with the converted value. GetValueOrDefault
            // passes 0 as the client code when ClientCode is null. The same call pattern repeats
            // for all five license fields.
            clientModel.EmployeesCountLicense = branchLicenseSetupRepository.GetEncryptionLicenseCount(clientModel.EmployeesCountLicense, clientModel.ClientCode.GetValueOrDefault());
            clientModel.UsersCountLicense = branchLicenseSetupRepository.GetEncryptionLicenseCount(clientModel.UsersCountLicense, clientModel.ClientCode.GetValueOrDefault());
            clientModel.ConcurrentUsersCountLicense = branchLicenseSetupRepository.GetEncryptionLicenseCount(clientModel.ConcurrentUsersCountLicense, clientModel.ClientCode.GetValueOrDefault());
            clientModel.InventoryBranchCountLicense = branchLicenseSetupRepository.GetEncryptionLicenseCount(clientModel.InventoryBranchCountLicense, clientModel.ClientCode.GetValueOrDefault());
            clientModel.InventoryBranchAboveCount = branchLicenseSetupRepository.GetEncryptionLicenseCount(clientModel.InventoryBranchAboveCount, clientModel.ClientCode.GetValueOrDefault());

            // The online count is the number of keys in the dictionary the helper returns. For
            // example, three entries give OnlineUsersCount = 3.
            Dictionary<string, OnlineUsersModel> users = OnlineUsersHelper.GetOnlineUsers();
            clientModel.OnlineUsersCount = users.Count;

            return View(clientModel);
        }

        #endregion
    }
}
