/*
 * Collects general-ledger helper actions shared across screens. These are JSON lookups for account
 * chart categories, cash transaction reasons and tax type values, a currency rate read, and a file
 * viewer. The file viewer builds a folder path either from a branch loaded by id or from the
 * currently selected branch, and resolves the requested file below it. It checks that the result
 * stays under that branch's GL root, then returns the file's bytes inline with a MIME type taken
 * from the file name. Any failure in the viewer is logged and answered with empty content.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using BLL.ConsolidatedDashboard;
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base;
using Models.ERP.GL;
using Models.ERP.Resources.GL;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class GenCommonController : BaseController
    {
        private readonly IApiGenerlLedgerService _apiService;

        public GenCommonController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }
        public async Task<ActionResult> GetAccountsChartCategories()
        {
            var AccountsChartCategories = await _apiService.GetAccountsChartCategories();
            return AccountsChartCategories.IsSucceded ? Json(AccountsChartCategories.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(AccountsChartCategories.Message, AccountsChartCategories.StatusCode);
        }

        public async Task<ActionResult> ShowRequstFile(string filePath, string FolderName, int branchId = 0)
        {
            try
            {
                // GetFileContent throws when the path resolves outside the GL root or the file
                // cannot be read. Both cases end in the catch and an empty response.
                byte[] fileContent = await GetFileContent(filePath, branchId,FolderName);
                // Inline disposition asks the browser to display the file rather than download it.
                // The file name is the requested path as passed in.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                var mimeType = MimeMapping.GetMimeMapping(filePath);
                return new FileContentResult(fileContent, mimeType);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Show Requst File Error");
            }
            return Content(string.Empty);

        }

        private async Task<byte[]> GetFileContent(string filePath, int branchId, string FolderName)
        {
            string path = string.Empty;
            string rootPath = string.Empty;
            // A positive branchId reads the folders from that branch's record. Zero or a negative
            // id uses CommonHelper.SelectedBranch instead.
            if (branchId > 0)
            {
                var branchRepo= new BranchRepository(CommonHelper.AppConnectionString, ClientCode, Languages.English);
                var branch = branchRepo.GetByBrancheId(branchId);
                // rootPath is the branch's GL folder, and path adds FolderName below it. The
                // containment check further down compares against rootPath, not path.
                rootPath = Server.MapPath(branch.DcRootFolder + "/" + branch.DCenterFolderName + "/GL/");
                path = branch.DcRootFolder +"/"+branch.DCenterFolderName+ "/GL/"+ FolderName + "/";
                path = Path.Combine(Server.MapPath(path ?? ""));
            }
            else
            {
                rootPath = Server.MapPath(CommonHelper.SelectedBranch.GlFolder + "/");
                path = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.GlFolder +"/"+ FolderName + "/"));
            }

            // GetFullPath collapses segments such as ".." after combining. A filePath of
            // "..\a.pdf" under GL\Invoices resolves to GL\a.pdf, which passes because it stays
            // under GL. An absolute filePath replaces path entirely in Path.Combine, and the check
            // then decides.
            string fullPath = Path.GetFullPath(Path.Combine(path, filePath));
            if (!IsInsideFolder(fullPath, rootPath))
            {
                throw new UnauthorizedAccessException("Requested file is outside the ledger folder.");
            }

            byte[] fileContent = System.IO.File.ReadAllBytes(fullPath);
            return fileContent;

        }

        /// <summary>
        /// A separator is appended to the root before the prefix test, so a root of C:\GL\ does not
        /// match C:\GL2\a.pdf. The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string fullPath, string folder)
        {
            string root = Path.GetFullPath(folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        [HttpGet]
        public double? GetCurrencyRate(int currencyCode)
        {
            // Looks up the rate for the currency as of the server's local current time and returns
            // the nullable value directly as the action result.
            var Repo = new LookupRepository(ConnectionString, CurrentLanguage);
            return Repo.GetCurriencyRate(currencyCode, DateTime.Now);
        }
        [HttpGet]
        public async Task<ActionResult> GetTaxTypeValue(int TaxesTypeCode)
        {
            // Makes two service calls in order: the tax type first, then the accounts chart named
            // by that tax type's AccountsChartCode. Both results go into one model returned as
            // JSON.
            var model = new CustomAccountsChartTaxValueModel();
            var taxesTypeResult = await _apiService.GetTaxesType(TaxesTypeCode);
            var taxesTypeId = taxesTypeResult.Response;
            model.Taxes = taxesTypeId;
            var accountsChartCodeResult = await _apiService.GetAccountsChart(taxesTypeId.AccountsChartCode);
            var accountsChartCodeId = accountsChartCodeResult.Response;
            model.Accountschart = accountsChartCodeId;
            return Json(model,JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetCashTransReasonsList()
        {
            var CashTransReasonsList = await _apiService.GetCashTransReasonsList();
            return CashTransReasonsList.IsSucceded ? Json(CashTransReasonsList.Response, JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(CashTransReasonsList.Message, CashTransReasonsList.StatusCode);
        }

        public async Task<ActionResult> GetCashTransReasonsExceptCashList()
        {
            var CashTransReasonsList = await _apiService.GetCashTransReasonsList();
            // Returns the same list as the action above minus entries whose CashTransReasonCode is
            // 3.
            return CashTransReasonsList.IsSucceded ? Json(CashTransReasonsList.Response.Where(p => p.CashTransReasonCode != 3), JsonRequestBehavior.AllowGet) : ResponseFailedMessage<GenerlLedgerCommonRes>(CashTransReasonsList.Message, CashTransReasonsList.StatusCode);
        }
    }
}
