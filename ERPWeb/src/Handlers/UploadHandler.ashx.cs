/*
 * Receives a file in base64 chunks over POST. Action "create" returns a bare file name built from
 * a name and an extension. Repeated "append" calls then add decoded bytes to that file in the
 * user's temporary archive folder. Any exception, such as a missing action or invalid base64,
 * becomes a 400 "Bad Request" response.
 */
using ERPWeb.Helper;

using Models.Common;

using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;

namespace ERPWeb.Handlers
{
    public class UploadHandler : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            try
            {
                if (context.Request.HttpMethod == "POST")
                {
                    var queryString = context.Request.Params;
                    // If "action" is missing, ToLower throws and the request gets a 400. Any other
                    // unknown action writes nothing.
                    switch (queryString["action"].ToLower())
                    {
                        case "create":
                            context.Response.Write(Create(
                                queryString["fname"],
                                queryString["ext"]
                            ));
                            break;

                        case "append":
                            Append(
                                queryString["name"],
                                Convert.FromBase64String(queryString["data"])
                            );
                            break;
                    }
                }
            }
            catch (Exception)
            {
                context.Response.StatusCode = 400;
                context.Response.StatusDescription = "Bad Request";
                string errorData = "Bad Request";
                context.Response.Write(errorData);
            }
        }

        private string Create(string fname, string ext)
        {
            // For example, fname "C:\tmp\report.docx" with ext "pdf" gives "report.pdf".
            // GetFileName removes any directory part.
            return Path.GetFileName(Path.ChangeExtension(fname, ext));
        }

        private void Append(string name, byte[] data)
        {
            // If the session has no logged-in user, the chunk is dropped without any error.
            LoggedUser loggedUser = HttpContext.Current.Session?["LoggedUser"] as LoggedUser;
            if (loggedUser != null)
            {
                // The folder is TempArchiveFolder joined directly to the seven-digit user code;
                // user 15 gives "...0000015".
                string archiveFolder = HostingEnvironment.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + loggedUser.UserCode.ToString("0000000"));
                if (!Directory.Exists(archiveFolder))
                {
                    Directory.CreateDirectory(archiveFolder);
                }
                // FileMode.Append creates the file if it is missing. Chunks pile up in the order
                // the calls arrive, and a file with the same name from an earlier upload is
                // extended.
                using (FileStream fs = System.IO.File.Open(Path.Combine(archiveFolder, Path.GetFileName(name)), FileMode.Append))
                {
                    fs.Write(data, 0, data.Length);
                }
            }
        }

        public bool IsReusable
        {
            get { return false; }
        }
    }
}
