/*
 * Talks to the api directly over HttpClient for three calls: fetching a user's api token, logging
 * in, and getting a yes/no answer from a url. Each call builds its own HttpClient and request and
 * copies the HTTP status into a WebApiResponse. It then puts the body in Response, either as raw
 * text or deserialized with Json.NET. Login and GetOkFromApi send the selected branch's database
 * and payroll server names, client code and branch id as headers. Those two return null when
 * anything inside them throws, while GetUserApiToken lets a failed send reach its caller.
 */
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ERPWeb.IntegrationService
{
    public class ApiService
    {
        public async Task<WebApiResponse<string>> GetUserApiToken(int userCode, int clientCode, string url)
        {

            HttpClient httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Accept.Clear();
            // The ids are appended as path segments: a url of base/token with user 5 and client 2
            // becomes base/token/5/2.
            url = url + "/" + userCode + "/" + clientCode;

            var response = await httpClient.GetAsync(url);


            // The body is read whatever the status, so a failed call still returns the api's error
            // text in Response.
            string data = await response.Content.ReadAsStringAsync();
            WebApiResponse<string> apiResponse = new WebApiResponse<string>();
            {

                // IsSucceded reflects only the HTTP status; the body is not checked.
                apiResponse.IsSucceded = response.IsSuccessStatusCode;
                apiResponse.StatusCode = response.StatusCode;
            };
            try
            {
                apiResponse.Response = data;
            }

            catch (Exception ex) { }

            return apiResponse;

        }
        public async Task<WebApiResponse<Models.Common.LoggedUser>> Login(Models.Common.LoggedUser loginUser, string url)
        {
            try
            {
                HttpClient httpClient = new HttpClient();
                using (HttpRequestMessage request = new HttpRequestMessage())
                {
                    request.Method = HttpMethod.Post;
                    request.RequestUri = new Uri(url);
                    // A null user name or password is sent as an empty form field instead of being
                    // left out.
                    request.Content = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("userName", loginUser.UserName ?? ""), new KeyValuePair<string, string>("password", loginUser.Password ?? "") });

                    // SelectedBranch is read inside the outer try, so a user with no branch ends
                    // in the null return rather than an exception.
                    request.Headers.Add("dbserver", loginUser.SelectedBranch.ServerName);
                    request.Headers.Add("dbname", loginUser.SelectedBranch.DatabaseName);
                    request.Headers.Add("payrolldbname", loginUser.SelectedBranch.PayrollDataBaseName);
                    request.Headers.Add("payrolldbserver", loginUser.SelectedBranch.PayrollServerName);
                    request.Headers.Add("ClientCode", loginUser.SelectedBranch.ClientCode.ToString());
                    // actionBy is "0" here, while GetOkFromApi sends the user's code.
                    request.Headers.Add("actionBy", "0");
                    request.Headers.Add("BranchId", loginUser.SelectedBranch.BranchId.ToString());
                    request.Headers.Add("Culture", "en");

                    // This sets TLS 1.2 on the process-wide ServicePointManager, so it also
                    // affects every later connection the application opens.
                    ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    try
                    {
                        var response = await httpClient.SendAsync(request).ConfigureAwait(false);
                        string data = await response.Content.ReadAsStringAsync();
                        // The body is deserialized as a LoggedUser even when the status is a
                        // failure, so Response can hold an empty or partial user.
                        var user = JsonConvert.DeserializeObject<Models.Common.LoggedUser>(data);

                        return new WebApiResponse<Models.Common.LoggedUser>
                        {

                            IsSucceded = response.IsSuccessStatusCode,
                            StatusCode = response.StatusCode,
                            Response = user
                        };
                    }
                    catch (Exception ex) { }
                }
            }
            catch (Exception ex) { }
            // Reached only after an exception; callers must handle null as well as IsSucceded
            // false.
            return null;
        }
        public async Task<WebApiResponse<bool>> GetOkFromApi(Models.Common.LoggedUser loginUser, string url)
        {

            try
            {
                HttpClient httpClient = new HttpClient();
                using (HttpRequestMessage request = new HttpRequestMessage())
                {
                    request.Method = HttpMethod.Get;
                    // A null url becomes an empty string, which Uri rejects; the outer catch then
                    // turns that into the null return.
                    request.RequestUri = new Uri(url ?? "");

                    // The token is read from the static AppBranchProperties.Token at call time, so
                    // it must already be set before this call.
                    request.Headers.Add("Authorization", DALTATOWeb.Helper.AppBranchProperties.Token);
                    request.Headers.Add("dbserver", loginUser.SelectedBranch.ServerName);
                    request.Headers.Add("dbname", loginUser.SelectedBranch.DatabaseName);
                    request.Headers.Add("payrolldbname", loginUser.SelectedBranch.PayrollDataBaseName);
                    request.Headers.Add("payrolldbserver", loginUser.SelectedBranch.PayrollServerName);
                    request.Headers.Add("ClientCode", loginUser.SelectedBranch.ClientCode.ToString());
                    request.Headers.Add("actionBy", loginUser.UserCode.ToString());
                    request.Headers.Add("BranchId", loginUser.SelectedBranch.BranchId.ToString());
                    request.Headers.Add("Culture", "en");

                    ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                    try
                    {
                        var response = await httpClient.SendAsync(request).ConfigureAwait(false);
                        string data = await response.Content.ReadAsStringAsync();
                        // A body that is not a JSON boolean throws here and ends in the null
                        // return.
                        var user = JsonConvert.DeserializeObject<bool>(data);

                        return new WebApiResponse<bool>
                        {

                            IsSucceded = response.IsSuccessStatusCode,
                            StatusCode = response.StatusCode,
                            Response = user
                        };
                    }
                    catch (Exception ex) { }
                }
            }
            catch (Exception ex) { }
            return null;
        }

    }
}
