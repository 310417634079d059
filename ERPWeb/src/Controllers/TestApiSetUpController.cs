/*
 * Builds a status page of the web APIs a client is licensed for. Index reads the client's licensed
 * module codes and turns each into an API id through GetApiByModuel. It keeps the client's API URL
 * rows whose ApiId is among those ids, then probes each one with a GET to its URL plus
 * "WeatherForecast" and marks it active on an HTTP 200. The resulting list becomes the view model.
 * A client with no licensed modules gets the view with no model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using Models.DALTATOWebClients;
using AppModules = Models.Base.SystemModules;

namespace ERPWeb.Controllers
{
    public class TestApiSetUpController : BaseController
    {
        /// <summary>
        /// Created once per controller instance in the constructor and reused for every probe Index
        /// sends.
        /// </summary>
        private readonly HttpClient _httpClient;
        public TestApiSetUpController()
        {
            _httpClient = new HttpClient();
        }

        /// <summary>
        /// Probes run one after another, each awaited before the next starts, so page time grows
        /// with the number of matched APIs. An empty licence list skips both the URL query and all
        /// probes.
        /// </summary>
        [Audit]
        public async System.Threading.Tasks.Task<ActionResult> Index()
        {
            var clientApis = new List<ClientAPIWithURLModel>();
            // Licensed module codes come from ConnectionString, while the API URLs below come from
            // AppConnectionString; both are keyed by the same ClientCode.
            var appModules = new CustomerLicenseRepository(ConnectionString, CurrentLanguage).GetAppModuleLicence(Convert.ToInt32(ClientCode));
            if (appModules.Count > 0)
            {
                var apiUrls = new CustomerLicenseRepository(AppConnectionString, CurrentLanguage).GetAllAPIsWithURL(Convert.ToInt32(ClientCode));
                // Modules with no API mapping yield null and are dropped, so apiIdz holds only
                // mapped API ids. A duplicate id does no harm because the list is used only for
                // Contains.
                var apiIdz = new List<int>();
                appModules.ForEach(x =>
                {
                    var api = GetApiByModuel(x);
                    if (api != null)
                        apiIdz.Add((int)api);
                });
                // Only URL rows whose ApiId was produced by a licensed module survive. For
                // example, licensed Payroll and Personnel keep just the Payroll and ERPWeb rows,
                // even if the client has other URL rows.
                clientApis = apiUrls.Where(x => apiIdz.Contains(x.ApiId)).ToList();
                foreach (var api in clientApis)
                {
                    // Every branch of this chain, including the final else, builds the same
                    // request and applies the same status rules. The ApiId only decides which
                    // branch runs, not what is sent.
                    if (api.ApiId == (int)APIsCodes.Payroll)
                    {
                        // The two parts are joined by plain concatenation with nothing inserted
                        // between them, so ApiUrl must already end with a path separator for the
                        // result to be a valid path.
                        var requestUrl = api.ApiUrl + "WeatherForecast";
                        try
                        {
                            var result = await _httpClient.GetAsync(requestUrl);
                            // Only a 200 sets IsActive true. Any other status, such as 404 or 500,
                            // leaves IsActive as it was loaded with the URL row.
                            if (result.StatusCode == HttpStatusCode.OK)
                                api.IsActive = true;
                        }
                        catch (Exception ex)
                        {
                            // A request that throws, for example on an unreachable host or an
                            // invalid URL, marks the API inactive, and the loop goes on to the
                            // next one.
                            api.IsActive = false;
                        }
                    }
                    else if (api.ApiId == (int)APIsCodes.Appraisal)
                    {
                        var requestUrl = api.ApiUrl + "WeatherForecast";
                        try
                        {
                            var result = await _httpClient.GetAsync(requestUrl);
                            if (result.StatusCode == HttpStatusCode.OK)
                                api.IsActive = true;
                        }
                        catch (Exception ex)
                        {
                            api.IsActive = false;
                        }
                    }
                    else if (api.ApiId == (int)APIsCodes.Recruitment)
                    {
                        var requestUrl = api.ApiUrl + "WeatherForecast";
                        try
                        {
                            var result = await _httpClient.GetAsync(requestUrl);
                            if (result.StatusCode == HttpStatusCode.OK)
                                api.IsActive = true;
                        }
                        catch (Exception ex)
                        {
                            api.IsActive = false;
                        }
                    }
                    else if (api.ApiId == (int)APIsCodes.Integration)
                    {
                        var requestUrl = api.ApiUrl + "WeatherForecast";
                        try
                        {
                            var result = await _httpClient.GetAsync(requestUrl);
                            if (result.StatusCode == HttpStatusCode.OK)
                                api.IsActive = true;
                        }
                        catch (Exception ex)
                        {
                            api.IsActive = false;
                        }
                    }
                    else if (api.ApiId == 5)
                    {
                        var requestUrl = api.ApiUrl + "WeatherForecast";
                        try
                        {
                            var result = await _httpClient.GetAsync(requestUrl);
                            if (result.StatusCode == HttpStatusCode.OK)
                                api.IsActive = true;
                        }
                        catch (Exception ex)
                        {
                            api.IsActive = false;
                        }
                    }
                    else if (api.ApiId == (int)APIsCodes.Attendance)
                    {
                        var requestUrl = api.ApiUrl + "WeatherForecast";
                        try
                        {
                            var result = await _httpClient.GetAsync(requestUrl);
                            if (result.StatusCode == HttpStatusCode.OK)
                                api.IsActive = true;
                        }
                        catch (Exception ex)
                        {
                            api.IsActive = false;
                        }
                    }
                    else if (api.ApiId == 7)
                    {
                        var requestUrl = api.ApiUrl + "WeatherForecast";
                        try
                        {
                            var result = await _httpClient.GetAsync(requestUrl);
                            if (result.StatusCode == HttpStatusCode.OK)
                                api.IsActive = true;
                        }
                        catch (Exception ex)
                        {
                            api.IsActive = false;
                        }
                    }
                    else if (api.ApiId == 10)
                    {
                        var requestUrl = api.ApiUrl + "WeatherForecast";
                        try
                        {
                            var result = await _httpClient.GetAsync(requestUrl);
                            if (result.StatusCode == HttpStatusCode.OK)
                                api.IsActive = true;
                        }
                        catch (Exception ex)
                        {
                            api.IsActive = false;
                        }
                    }
                    else if (api.ApiId == (int)APIsCodes.ERPWeb)
                    {
                        var requestUrl = api.ApiUrl + "WeatherForecast";
                        try
                        {
                            var result = await _httpClient.GetAsync(requestUrl);
                            if (result.StatusCode == HttpStatusCode.OK)
                                api.IsActive = true;
                        }
                        catch (Exception ex)
                        {
                            api.IsActive = false;
                        }
                    }
                    else
                    {
                        // Any ApiId not matched above still gets the same probe, so every row in
                        // clientApis is checked.
                        var requestUrl = api.ApiUrl + "WeatherForecast";
                        try
                        {
                            var result = await _httpClient.GetAsync(requestUrl);
                            if (result.StatusCode == HttpStatusCode.OK)
                                api.IsActive = true;
                        }
                        catch (Exception ex)
                        {
                            api.IsActive = false;
                        }
                    }
                }
                // The view receives the filtered list even when it is empty, unlike the no-licence
                // path, which passes no model at all.
                return View(clientApis);
            }
            else
            {
                return View();
            }

        }
        /// <summary>
        /// Maps an application module code to the API id that serves it. Most pairs share a name,
        /// but Personnel maps to ERPWeb and ConsolidatedDashboard to Dashboard. Any other module
        /// returns null, which Index treats as having no API and skips.
        /// </summary>
        private int? GetApiByModuel(int appModuleCode)
        {
            switch (appModuleCode)
            {
                case (int)AppModules.Recruitment:
                    {
                        return (int)APIsCodes.Recruitment;
                    }
                case (int)AppModules.Payroll:
                    {
                        return (int)APIsCodes.Payroll;
                    }
                case (int)AppModules.Appraisal:
                    {
                        return (int)APIsCodes.Appraisal;
                    }

                case (int)AppModules.Integration:
                    {
                        return (int)APIsCodes.Integration;
                    }
                case (int)AppModules.Assets:
                    {
                        return (int)APIsCodes.Assets;
                    }
                case (int)AppModules.Personnel:
                    {
                        return (int)APIsCodes.ERPWeb;
                    }
                case (int)AppModules.ConsolidatedDashboard:
                    {
                        return (int)APIsCodes.Dashboard;
                    }
                case (int)AppModules.Sales:
                    {
                        return (int)APIsCodes.Sales;
                    }
                case (int)AppModules.Recurring_Billing:
                    {
                        return (int)APIsCodes.Recurring_Billing;
                    }
                case (int)AppModules.Archive:
                    {
                        return (int)APIsCodes.Archive;
                    }
                default:
                    return null;
            }
        }
    }
}
