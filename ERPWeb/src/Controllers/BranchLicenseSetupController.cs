/*
 * Shows and refreshes license counts for the signed-in client. Index loads the client record and
 * reads its LicenseByClient flag. That flag decides whether the client's own license values or the
 * selected branch's values go through GetEncryptionLicenseCount before the screen shows them.
 * gridBranch_Read lists the client's branches for a Kendo grid, and Save writes edited branch
 * licenses back. UpdateLicense calls UpdateEmployeeAndUserLicenses, which pulls current licenses
 * from the basic database through CustomerLicenseRepository and copies them onto the client or
 * branch, returning an integer code that UpdateLicense turns into a message.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.DALTATOWebClients;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    /// <summary>
    /// Controller Class contains all actions related for Branch License Setup
    ///</summary> 
    public class BranchLicenseSetupController : BaseController
    {
        /// <summary>
        /// Initialize the data at the first loading of the screen.
        /// </summary>
        /// <returns>The page view based on permissions.</returns>
        [Audit]
        public ActionResult Index()
        {
            // Viewing needs the BranchLicenseSetup privilege; without it the UnAuthorized view is
            // rendered instead of the screen.
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.BranchLicenseSetup))
            {
                return View(UnAuthorized);
            }

            ErpClientRepository erpClient = new ErpClientRepository(AppConnectionString);
            // The client is looked up by the session's ClientCode, and its LicenseByClient flag
            // selects which branch below supplies the counts.
            ClientModel model = erpClient.GetClientByCode(ClientCode);
            BranchLicenseSetupRepository branchLicenseSetupRepository = new BranchLicenseSetupRepository(AppConnectionString);
            if (model.LicenseByClient) //Get licenses by client
            {
                // Each stored count is passed with the client code to GetEncryptionLicenseCount,
                // and the value it returns replaces that field on the model the view receives.
                model.EmployeesCountLicense = branchLicenseSetupRepository.GetEncryptionLicenseCount(model.EmployeesCountLicense, model.ClientCode.Value);
                model.UsersCountLicense = branchLicenseSetupRepository.GetEncryptionLicenseCount(model.UsersCountLicense, model.ClientCode.Value);
                model.ConcurrentUsersCountLicense = branchLicenseSetupRepository.GetEncryptionLicenseCount(model.ConcurrentUsersCountLicense, model.ClientCode.Value);
                model.InventoryBranchCountLicense = branchLicenseSetupRepository.GetEncryptionLicenseCount(model.InventoryBranchCountLicense, model.ClientCode.Value);
                model.InventoryBranchAboveCount = branchLicenseSetupRepository.GetEncryptionLicenseCount(model.InventoryBranchAboveCount, model.ClientCode.Value);
            }
            else //Get licenses by company
            {
                // In branch mode the counts come from the branch currently selected in
                // CommonHelper, but they are written onto the client model, so the view reads the
                // same fields in both modes; BranchId.Value throws if no branch id is set.
                BranchModel branch = erpClient.GetBranchByCode(CommonHelper.SelectedBranch.BranchId.Value);
                model.EmployeesCountLicense = branchLicenseSetupRepository.GetEncryptionLicenseCount(branch.EmployeesCountLicense, branch.BranchCode.Value);
                model.UsersCountLicense = branchLicenseSetupRepository.GetEncryptionLicenseCount(branch.UsersCountLicense, branch.BranchCode.Value);
                model.ConcurrentUsersCountLicense = branchLicenseSetupRepository.GetEncryptionLicenseCount(branch.ConcurrentUsersCountLicense, branch.BranchCode.Value);
                model.InventoryBranchCountLicense = branchLicenseSetupRepository.GetEncryptionLicenseCount(branch.InventoryBranchCountLicense, branch.BranchCode.Value);
                model.InventoryBranchAboveCount = branchLicenseSetupRepository.GetEncryptionLicenseCount(branch.InventoryBranchCountAboveLicense, model.ClientCode.Value);
            }
            // The view gets the client model in both modes, with its count fields replaced by the
            // values computed above.
            return View(model);
        }
        /// <summary>
        /// Return the branches of the client for the grid.
        /// </summary> 
        public ActionResult gridBranch_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Branches are read for the session's client, and the Kendo request's paging, sorting
            // and filtering are applied in memory by ToDataSourceResult; AllowGet lets the grid
            // fetch the result with GET.
            List<BranchLicenseSetupModel> Branchlst = new BranchLicenseSetupRepository(AppConnectionString).GetBranchListByClientCode(ClientCode);
            DataSourceResult result = Branchlst.ToDataSourceResult(request);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saving branch licenses in database.
        /// </summary> 
        [HttpPost]
        [JsonFilter(Param = "lstBranch", JsonDataType = typeof(List<BranchModel>))]
        public ActionResult Save(List<BranchModel> lstBranch)
        {
            // Editing needs the separate EditBranchLicenseSetup privilege, not the one that opens
            // the screen.
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.EditBranchLicenseSetup))
            {
                return View(UnAuthorized);
            }
            try
            {
                bool isSuccess;
                string message;
                // UpdateBranchLst returns a count; any positive value is reported as saved, and
                // zero or below as failed.
                if (new BranchLicenseSetupRepository(AppConnectionString).UpdateBranchLst(lstBranch) > 0)
                {
                    isSuccess = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    isSuccess = false;
                    message = ValidationMessageRes.SaveFailed;
                }
                // The reply is a Tuple serialized as JSON, carrying the success flag and the
                // localized message.
                return Json(new Tuple<bool, string>(isSuccess, message));

            }
            catch (Exception ex)
            {
                // The exception is logged, and control falls through to the general error reply
                // after the catch.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Update branch license  Error", false);
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Update licenses
        /// </summary> 
        public ActionResult UpdateLicense()
        {
            try
            {
                // Result codes: positive means success, -1 means the basic database could not be
                // reached, and anything else (0 after an exception, -2 when no license record is
                // found) is reported as a save failure.
                int result = UpdateEmployeeAndUserLicenses();
                bool isSuccess;
                string message;
                if (result > 0)
                {
                    isSuccess = true;
                    message = ValidationMessageRes.SaveSuccess;
                    RedirectToAction("Index");
                }
                else if (result == -1)
                {
                    isSuccess = false;
                    message = ValidationMessageRes.MsgCantConnectToUpdateLicense;
                }
                else
                {
                    isSuccess = false;
                    message = ValidationMessageRes.SaveFailed;
                }
                return Json(new Tuple<bool, string>(isSuccess, message));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Update branch license  Error", false);
            }
            return Json(new Tuple<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Refreshes local license data from the basic database. It returns 1 on success, -1 if a
        /// connection cannot be opened, -2 if the client or branch has no license record, and 0 if
        /// an exception is thrown inside the try. The client lookup above the try is outside that
        /// catch.
        /// </summary>
        public int UpdateEmployeeAndUserLicenses()
        {
            ErpClientRepository erpClient = new ErpClientRepository(AppConnectionString);
            ClientModel clientLicensingModel = erpClient.GetClientByCode(ClientCode);
            try
            {
                string erpBasicConnection = CommonHelper.BasicDbConnection;

                // A test connection is opened first so that the caller can show a specific
                // cannot-connect message instead of a generic failure.
                if (!CheckConnectionStringValid(erpBasicConnection))
                {
                    return -1;
                }

                CustomerLicenseRepository customerLicenseRepository = new CustomerLicenseRepository(erpBasicConnection, Languages.English);

                // The license record is fetched by the local client's code, so both databases must
                // share the same client code.
                ClientModel clientModel = customerLicenseRepository.GetCustomerLicenses(clientLicensingModel.ClientCode.Value);
                if (clientModel is null)
                {
                    return -2;
                }
                // The licensing mode and check date are copied before the mode split, so both
                // paths save them through erpClient.Edit.
                clientLicensingModel.LicenseByClient = clientModel.LicenseByClient;
                // Only the date part of the server's local time is stored.
                clientLicensingModel.LicenseLastCheckDate = DateTime.Now.Date;

                // The mode reported by the basic database, not the one stored locally, decides
                // which level is refreshed.
                if (clientModel.LicenseByClient)
                {
                    clientLicensingModel.EmployeesCountLicense = clientModel.EmployeesCountLicense;
                    clientLicensingModel.UsersCountLicense = clientModel.UsersCountLicense;
                    clientLicensingModel.ConcurrentUsersCountLicense = clientModel.ConcurrentUsersCountLicense;
                    clientLicensingModel.InventoryBranchCountLicense = clientModel.InventoryBranchCountLicense;
                    clientLicensingModel.InventoryBranchAboveCount = clientModel.InventoryBranchAboveCount;
                    //Update Clint modules and api enterprise licenses
                    erpClient.Edit(clientLicensingModel);
                    // Module licenses are applied after the client record is saved and are keyed
                    // by the session's ClientCode.
                    erpClient.UpdateAppModulesLicenses(clientModel.ClientModuleLicenses, ClientCode);
                }
                else
                {
                    // The client is saved in branch mode too, which keeps the new LicenseByClient
                    // flag and check date; because this comes before the branch lookup, it stays
                    // saved even when the branch record then returns -2.
                    erpClient.Edit(clientLicensingModel);
                    BranchModel branch = erpClient.GetBranchByCode(CommonHelper.SelectedBranch.BranchId.Value);
                    // Branch licenses are looked up in the basic database by the local branch's
                    // BranchCode.
                    BranchModel licensingBranch = customerLicenseRepository.GetBranchLicenses(branch.BranchCode.Value);
                    if (licensingBranch is null)
                    {
                        return -2;
                    }
                    branch.EmployeesCountLicense = licensingBranch.EmployeesCountLicense;
                    branch.UsersCountLicense = licensingBranch.UsersCountLicense;
                    branch.ConcurrentUsersCountLicense = licensingBranch.ConcurrentUsersCountLicense;
                    branch.InventoryBranchCountLicense = licensingBranch.InventoryBranchCountLicense;
                    branch.InventoryBranchCountAboveLicense = licensingBranch.InventoryBranchCountAboveLicense;
                    //Update Branch modules and api enterprise licenses
                    erpClient.EditBranch(branch);
                    // Branch module licenses are keyed by the local BranchId after the branch
                    // itself is saved.
                    erpClient.UpdateBranchAppModulesLicenses(licensingBranch.BranchModuleLicenses, branch.BranchId.Value);
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Reports whether a connection opens with the given string; any exception, including one
        /// from a malformed string, yields false. The using block disposes the connection on every
        /// path.
        /// </summary>
        private bool CheckConnectionStringValid(string connectionString)
        {
            try
            {
                using (SqlConnection con = new SqlConnection(connectionString))
                {
                    con.Open();
                    con.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
