/*
 * Lists the web APIs the current client is licensed for and hosts or updates one of them as a site
 * on the local IIS server. HostAPI first resolves the API record and its folders, then runs
 * HostApplications. That call creates a new site and app pool, or stops the existing site for an
 * update, before any files are fetched. Only after that succeeds is the RAR archive downloaded
 * from the license's FTP URL, extracted into a temp folder and copied over the site's physical
 * folder, and the temp folder emptied. On an update the stopped site is started again, and if an
 * exception occurs the catch block tries to restart it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;
using Models.DALTATOWebClients;
using Models.DALTATOWebClients.Enums;
using BLL.Common;
using ERPWeb.Helper;
using Microsoft.Web.Administration;
using BLL.Base;
using Models.Base;
using SharpCompress.Archives.Rar;
using SharpCompress.Archives;
using SharpCompress.Common;
using ERPWeb.WebModels;
using Models.WorkFlow;

namespace ERPWeb.Controllers
{
    public class HostAndUpdatePublishController : BaseController

    {
        //
        // GET: /HostAndUpdatePublish/
        [Audit]
        public ActionResult Index()
        {
            // Starts empty so the view still gets a list when the client has no licensed modules.
            List<ClientAPIModel> apis=new List<ClientAPIModel>();  
                      
            var customerLicenseRepository = new CustomerLicenseRepository(CommonHelper.BasicDbConnection, CurrentLanguage);

            var licenseModel = customerLicenseRepository.GetCustomerLicenses(Convert.ToInt32(ClientCode));

            if (licenseModel.ClientModuleLicenses.Count > 0)
            {
                if (licenseModel.ClientModuleLicenses.Count(x => x.IsLicensed == true) > 0)
                {
                    // Keeps only the module codes of licensed entries; each one is mapped below to
                    // the API that serves it.
                    var upnexpiredModules = licenseModel.ClientModuleLicenses.Where(x => x.IsLicensed == true).Select(x => x.AppModuleCode).ToList();
                    // The Utilities API is always offered once any module is licensed, even if no
                    // licensed module maps to an API.
                    List<int> apiIdz = new List<int> { (int)ApiList.Utilities };

                    // Modules with no mapped API add nothing. Two modules that map to the same API
                    // add the same id twice, which does not matter for the Contains filter below.
                    upnexpiredModules.ForEach(x =>
                    {
                        var service = GetApiByModuel(x);
                        if (service != null)
                            apiIdz.Add(service.Value);

                    });

                    // Narrows the full API catalog to the ids collected above.
                    apis = customerLicenseRepository.GetAllAPIs().Where(x => apiIdz.Contains(x.ApiId)).ToList();                    
                }
            }

            return View(apis);
        }

        /// <summary>
        /// Returns the API id that serves a module code, or null when the module has no API of its
        /// own.
        /// </summary>
        int? GetApiByModuel(int appModuleCode)
        {
            switch (appModuleCode)
            {                            
                case (int)Modules.Recruitment:
                    {
                        return (int)ApiList.RecApi;
                    }
                case (int)Modules.TransportationManagement:
                    {
                        return (int)ApiList.Transportation;
                    }

                case (int)Modules.Mail:
                    {
                        return (int)ApiList.Mail;
                    }
                // Both modules share one API.
                case (int)Modules.MyDashboard:
                case (int)Modules.ERPSetup:
                    {
                        return (int)ApiList.SharedApi;
                    }
                case (int)Modules.PayrollManagement:
                    {
                        return (int)ApiList.PayrollApi;
                    }
                case (int)Modules.Reports:
                    {
                        return (int)ApiList.DashboardApi;
                    }
                case (int)Modules.LoanMangement:
                    {
                        return (int)ApiList.Loans;
                    }
                case (int)Modules.fingerprints:
                    {
                        return (int)ApiList.EmployeeRequest;
                    }
                case (int)Modules.Appraisal:
                    {
                        return (int)ApiList.AppraisalMg;
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        [HttpPost]
        public ActionResult HostAPI(int apiCode , bool isUpdate)
        {
            // Holds the name of a site this request stopped, so the catch block can restart it. It
            // is cleared once the site has been started normally.
            string stoppedSite = null;
            try
            {
                // Also deletes the files left in the temp download folder and makes sure the
                // hosting folder exists.
                prepareFoldersAndGetApiUrl(apiCode, out var api, out var apiUrl, out var targetDownload, out var extractPath);

                string strMessage= "";
                // The site name comes from the archive name without its extension, e.g. "X.rar"
                // gives site "X", and the same name is used for the hosting folder and the app
                // pool.
                var hostName = Path.GetFileNameWithoutExtension(api.FileName);             

                // For an update of an existing site, this only stops it and returns true with an
                // empty message. For a new host, it creates the site pointing at extractPath,
                // which may still be empty. A name clash or IIS error returns false with a
                // message.
                var result = HostApplications(extractPath, api.PortNo,hostName, out strMessage,isUpdate);
               
                // A false result skips the download; strMessage is then non-empty and is returned
                // below with success false.
                if (result == true)
                {
                    if (isUpdate)
                        stoppedSite = hostName;
                    string compressedFileName = Path.Combine(targetDownload, api.FileName);

                    // Step 1 : Download the api from the remote

                    ServicePointManager.Expect100Continue = true;
                    // Sets TLS 1.2 for the whole process before the download.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    var options = new ExtractionOptions()
                    {
                        ExtractFullPath = true,
                        Overwrite = true
                    };

                    // Per-API extraction folder inside the temp download folder.
                    string downloadedExtractedApi = Path.Combine(targetDownload, Path.GetFileNameWithoutExtension(api.FileName));

                    if (!Directory.Exists(downloadedExtractedApi))
                    {
                        Directory.CreateDirectory(downloadedExtractedApi);
                    }

                    WebClient wc = new WebClient();
                    // Synchronous download; any network or file error goes to the catch block,
                    // which restarts a stopped site.
                    wc.DownloadFile(apiUrl, compressedFileName);


                    //    // Step 2 : Extract the api from the Rar file

                    var archive = RarArchive.Open(compressedFileName);
                    // ExtractFullPath keeps the archive's folder layout and Overwrite replaces
                    // files already present.
                    archive.WriteToDirectory(downloadedExtractedApi, options);
                    // Releases the archive file before step 4 deletes the contents of the temp
                    // folder.
                    archive.Dispose();


                    //    // Step 3 : Copy directory from temp folder

                    CopyDirectory(downloadedExtractedApi, extractPath);

                    //    // Step 4 : Clear api Temp Folders
                    DirectoryInfo di = new DirectoryInfo(targetDownload);

                    // Removes the downloaded archive and then the extraction folders, leaving the
                    // temp folder empty for the next request.
                    foreach (FileInfo file in di.GetFiles())
                    {
                       
                        file.Delete();
                    }
                    foreach (DirectoryInfo dir in di.GetDirectories())
                    {                       
                        dir.Delete(true);
                    }

                    // Restarts the site stopped by HostApplications now that the new files are in
                    // place.
                    if (isUpdate)
                    {
                        ServerManager serverManager = new ServerManager();
                        var Mysite = serverManager.Sites.FirstOrDefault(s => s.Name == hostName);
                        Mysite.Start();
                        stoppedSite = null;
                    }
                }


                // A new host returns its "added" message here. An update leaves strMessage empty
                // and falls through to the generic save message.
                if (!string.IsNullOrEmpty(strMessage))
                {
                    return Json(new
                    {
                        success = result,
                        message = strMessage
                    });
                }

                strMessage = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                return Json(new
                {
                    success = true,
                    message = strMessage
                });
            }
            catch (Exception e)
            {
                // Best-effort restart; any error here is swallowed so the original exception's
                // message is the one returned.
                if (stoppedSite != null)
                {
                    try
                    {
                        new ServerManager().Sites.FirstOrDefault(s => s.Name == stoppedSite)?.Start();
                    }
                    catch
                    {
                    }
                }
               
                return Json(new
                {
                    success = false,
                    message = e.Message.ToString()
                });
            }
        }

        /// <summary>
        /// Recursively copies every file and subfolder, overwriting existing targets.
        /// </summary>
        void CopyDirectory(string sourceDir, string targetDir)
        {
            if (!new DirectoryInfo(targetDir).Exists)
            {
                Directory.CreateDirectory(targetDir);
            }

            foreach (var file in Directory.GetFiles(sourceDir))
            {
                // Read-only attributes are cleared on the source and on any existing target,
                // because File.Copy with overwrite fails on a read-only destination.
                System.IO.File.SetAttributes(file, FileAttributes.Normal);
                if (System.IO.File.Exists(Path.Combine(targetDir, Path.GetFileName(file))))
                    System.IO.File.SetAttributes(Path.Combine(targetDir, Path.GetFileName(file)), FileAttributes.Normal);
                System.IO.File.Copy(file, Path.Combine(targetDir, Path.GetFileName(file)), true);
            }


            foreach (var directory in Directory.GetDirectories(sourceDir))
            {
                string dirName = Path.GetFileName(directory);
                CopyDirectory(directory, Path.Combine(targetDir, dirName));
            }

        }

        /// <summary>
        /// All paths sit on the root drive of the application's base directory, e.g. base "D:\app\"
        /// gives "D:\TargetDownload" and "D:\_DALTATOProjectsApi\&lt;name&gt;".
        /// </summary>
        private void prepareFoldersAndGetApiUrl(int apiCode, out ClientAPIModel api, out string apiUrl, out string targetDownload, out string extractPath)
        {
            // Step 1 : get the api and prepare its folders
            var customerLicenseRepository = new CustomerLicenseRepository(CommonHelper.BasicDbConnection, CurrentLanguage);
            api = customerLicenseRepository.GetAPIById(apiCode);

            var licenseModel = customerLicenseRepository.GetCustomerLicenses(Convert.ToInt32(ClientCode));

            // Download URL is the license's FtpApiUrl with the API's file name appended.
            apiUrl = Path.Combine(licenseModel.FtpApiUrl, api.FileName);
            string propertyPath = (Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory));

            targetDownload = Path.Combine(propertyPath, "TargetDownload");

            string hostingPath = Path.Combine(propertyPath, "_DALTATOProjectsApi");
            extractPath = Path.Combine(hostingPath, Path.GetFileNameWithoutExtension(api.FileName));

            if (!Directory.Exists(targetDownload))
            {
                Directory.CreateDirectory(targetDownload);
            }
            DirectoryInfo di = new DirectoryInfo(targetDownload);

            // Only loose files are removed here; leftover subfolders stay until the cleanup after
            // a successful download.
            foreach (FileInfo file in di.GetFiles())
            {
                file.Delete();
            }

            if (!Directory.Exists(extractPath))
            {
                Directory.CreateDirectory(extractPath);
            }
        }

        /// <summary>
        /// Creates an app pool with the given name only if none exists. An empty
        /// ManagedRuntimeVersion means no managed CLR, and the pool runs 64-bit in integrated
        /// pipeline mode.
        /// </summary>
        private void CreateAppPool(string poolname)
        {
            using (ServerManager serverManager = new ServerManager())
            {
                if (!serverManager.ApplicationPools.Any(x => x.Name == poolname))
                {
                    var apppool = serverManager.ApplicationPools.Add(poolname);
                    apppool.ManagedRuntimeVersion = "";
                    apppool.Enable32BitAppOnWin64 = false;
                    apppool.ManagedPipelineMode = ManagedPipelineMode.Integrated;

                    serverManager.CommitChanges();
                }

            }
        }

        public bool HostApplications(string urlPath, Int32 port, string websiteName, out string message, bool isUpdate)
        {

            message = string.Empty;
            ServerManager serverManager = new ServerManager();


            try
            {
                var bExists = IsWebsiteExists(websiteName);
                // The update path stops the running site so its files can be overwritten, and
                // creates nothing.
                if (isUpdate && bExists)
                {
                    var Mysite = serverManager.Sites.FirstOrDefault(s => s.Name == websiteName);
                    Mysite.Stop();
                    return true;
                }
                else if (!isUpdate && bExists)
                {
                    message = "Name should be unique, " + websiteName + "  is already exists. ";
                    return false;
                }

                CreateAppPool(websiteName);
                string apppool = websiteName;

                // Binding "*:{port}:" listens on all addresses on the given port with no host
                // name, e.g. port 8080 gives "*:8080:". The site's physical path is urlPath.
                Site NewPortalSite = serverManager.Sites.Add(websiteName, "http", String.Format("*:{0}:", port), urlPath);
                // The site runs in the app pool created just above, which has the same name as the
                // site.
                NewPortalSite.ApplicationDefaults.ApplicationPoolName = apppool;
                NewPortalSite.TraceFailedRequestsLogging.Enabled = true;
                NewPortalSite.TraceFailedRequestsLogging.Directory = @"C:\inetpub\customfolder\site";
                serverManager.CommitChanges();

                message = $"New website  {websiteName} added sucessfully";
                return true;
            }
            catch (Exception ex)
            {
                // Any IIS failure is returned as false with a message rather than thrown.
                message = $"Cant acess IIs. {ex.Message.ToString()}";
                return false;
            }
        }

        /// <summary>
        /// Scans every IIS site and returns true on the first exact, case-sensitive name match.
        /// </summary>
        public bool IsWebsiteExists(string strWebsitename)
        {
            bool flag = false;
            ServerManager siteExistsServerManager = new ServerManager();

            foreach (Site site in siteExistsServerManager.Sites)
            {

                if (site.Name == strWebsitename.ToString())
                {
                    flag = true;
                    return (flag);
                }
                else
                    flag = false;
            }
            return (flag);
        }
    }
}
