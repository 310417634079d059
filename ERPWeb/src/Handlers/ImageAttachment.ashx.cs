/*
 * Sends back one archived image of the signed-in user's branch. The image is found from the
 * folderName, code and filePath query values. If that fails, a placeholder thumbnail is sent and
 * the error is logged. The branch's archive folder comes from CommonHelper.SelectedBranch, which
 * depends on the session.
 */
using ERPWeb.Helper;

using Models.Common;

using BLL.Base;

using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;

using _LogCategory = BLL.Base.LogInterface.LogCategory;

namespace ERPWeb.Handlers
{
    /// <summary>
    /// Session state is required so the signed-in user's branch (its archive folder) can be read.
    /// </summary>
    public class ImageAttachment : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            string folderName = context.Request.QueryString["folderName"];
            string code = context.Request.QueryString["code"];
            string filePath = context.Request.QueryString["filePath"];

            // If any of the three query values is missing or empty, nothing is written, so the
            // client gets an empty response.
            if (!string.IsNullOrEmpty(folderName) && !string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(filePath))
            {
                byte[] bytes;
                bool isPlaceholder = false;
                try
                {
                    // The root is made absolute so it can be compared as text with the fully
                    // resolved image path below.
                    string archiveRoot = Path.GetFullPath(HttpContext.Current.Server.MapPath(CommonHelper.SelectedBranch.ArchiveFolder ?? ""));
                    // The code is written as a seven-digit, zero-padded subfolder, so "42" becomes
                    // "0000042". A code that is not a number throws FormatException, which leads
                    // to the placeholder.
                    string newImagePath = Path.GetFullPath(Path.Combine(archiveRoot, folderName, Convert.ToInt32(code).ToString("0000000"), filePath));
                    // A trailing separator keeps a sibling folder such as "ArchiveOld" from
                    // passing the prefix test for "Archive".
                    string archiveRootPrefix = archiveRoot.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (!newImagePath.StartsWith(archiveRootPrefix, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new UnauthorizedAccessException("The requested image path is outside the archive folder.");
                    }
                    bytes = System.IO.File.ReadAllBytes(newImagePath);
                }
                catch (Exception exc)
                {
                    // Every failure ends here: a missing file, a bad code, a path outside the
                    // archive or no selected branch. It serves the bundled PNG thumbnail and turns
                    // off caching.
                    isPlaceholder = true;
                    bytes = System.IO.File.ReadAllBytes(HttpContext.Current.Server.MapPath("~/Content/Images/imageThumb.png"));
                    BLL.Base.LogInterface.WriteLog(exc.ToString(), _LogCategory.Exception, "Show File Error", false);
                }

                // Image responses are cached privately for an hour, keyed on every query
                // parameter; placeholder responses are not cached.
                TimeSpan cachelDuration = new TimeSpan(1, 0, 0);
                context.Response.Cache.VaryByParams["*"] = true;
                context.Response.Cache.SetExpires(DateTime.Now.Add(cachelDuration));
                context.Response.Cache.SetMaxAge(cachelDuration);
                context.Response.Cache.SetCacheability(isPlaceholder ? HttpCacheability.NoCache : HttpCacheability.Private);

                // The content type comes from the requested filePath's extension, even when the
                // placeholder PNG is sent.
                context.Response.ContentType = MimeMapping.GetMimeMapping(filePath);
                context.Response.BinaryWrite(bytes);
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
