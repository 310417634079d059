/*
 * Exposes JSON lookup endpoints that call the injected admin-comm API service and return each
 * result's Response, with GET allowed. Three status and action-type lookups and the employee
 * status lookup let the browser cache the reply for 60 seconds. The user lookups take a location
 * from the caller or from the current user. Some endpoints turn a null Response into an empty list
 * so the client gets [] instead of null. The image-receipt action returns nothing and only logs
 * failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Controllers;
using Models.AdminComm;
using Models.Common;
using ERPWeb.Helper;
namespace ERPWeb.Areas.AdminComm.Controllers;

public class AdminCommCommonController : BaseController
{
    /// <summary>
    /// Supplied through the constructor and used by every action; the controller keeps no other
    /// state.
    /// </summary>
    private readonly IApiAdminCommService _apiService;

    public AdminCommCommonController(IApiAdminCommService adminCommService)
    {
        _apiService = adminCommService;
    }

    /// <summary>
    /// Client-side caching lets the browser reuse this JSON for up to 60 seconds without reaching
    /// the service, so status changes can appear late.
    /// </summary>
    [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
    public async Task<JsonResult> GetActionTypes()
    {

        var result = await _apiService.GetActionTypesList();
        var model = result.Response;
        return Json(model, JsonRequestBehavior.AllowGet);

    }

    [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
    public async Task<JsonResult> GetTransactionStatuses()
    {

        var result = await _apiService.GetTransactionStatusList();
        var model = result.Response;
        return Json(model, JsonRequestBehavior.AllowGet);
    }

    [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
    public async Task<JsonResult> GetTransactionStatusesFilterd()
    {

        var result = await _apiService.GetTransactionStatusesFilterd();
        var model = result.Response;
        return Json(model, JsonRequestBehavior.AllowGet);
    }

    public async Task<JsonResult> GetFilterSecurityUserByLocation(string filter, byte? locationCode = null)
    {
        // An omitted locationCode falls back to the current user's location; if both are null, the
        // cast in the next line throws InvalidOperationException.
        locationCode ??= CurrentUser.LocationCode;
        var result = await _apiService.GetSecurityUserFilterByLocation((byte)locationCode, filter);
        // A null Response becomes an empty list, so the caller always receives a JSON array.
        var model = result.Response ?? new List<SecurityUserModel>();
        return Json(model, JsonRequestBehavior.AllowGet);
    }
    public async Task<JsonResult> GetFilterSecurityUser(string filter)
    {

        // GetValueOrDefault sends location 0 when the current user has none, instead of throwing
        // as the cast in GetFilterSecurityUserByLocation does.
        var result = await _apiService.GetSecurityUserFilterByLocation(CurrentUser.LocationCode.GetValueOrDefault(), filter);
        var model = result.Response ?? new List<SecurityUserModel>();
        return Json(model, JsonRequestBehavior.AllowGet);
    }

    [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
    public async Task<JsonResult> GetEmpTransactionStatuses()
    {
        var result = await _apiService.GetEmpTransactionStatuses();
        var model = result.Response ?? new List<TransactionStatusModel>();
        return Json(model, JsonRequestBehavior.AllowGet);
    }
    public async Task<JsonResult> GetUserTypeLevels()
    {
        var result = await _apiService.GetUserTypeLevels();
        var model = result.Response ?? new List<SecurityUserLevelModel>();
        return Json(model, JsonRequestBehavior.AllowGet);
    }

    /// <summary>
    /// Returns no value to the caller, and any failure is logged and swallowed, so the request
    /// completes even when the service call fails.
    /// </summary>
    public async Task ReceivingTransactionAuthorityImage(int NotificationCode)
    {

        try
        {
            // Passes only the authority codes from the current user's authority list.
            await _apiService.ReceivingTransactionAuthorityImage(NotificationCode, CurrentUser.UserAuthorityLst.Select(x => x.AuthorityCode).ToList());
        }
        catch (Exception ex)
        {
            LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Data, $"Mark All Receiving TransactionAuthority Image Type as Read Error", false);
        }
    }
}
