/*
 * Points the editor image browser at the selected branch's email files folder, creating that
 * folder on disk whenever it is missing.
 */
namespace ERPWeb.Controllers
{
    using System.IO;
    using System.Web;
    using System.Web.Mvc;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.Extensions;
    using ERPWeb.Helper;
    using Models.Base;

    public class EmailImageBrowserController : EditorImageBrowserController
    {
        public override string ContentPath
        {
            get { return CreateUserFolder(); }
        }

        private string CreateUserFolder()
        {
            string emailFilesFolderPath = CommonHelper.SelectedBranch.EmailFilesFolder;
            string imgFullPath = Server.MapPath(emailFilesFolderPath);
            if (!Directory.Exists(imgFullPath))
                Directory.CreateDirectory(imgFullPath);

            // The virtual path is returned, not the mapped physical path.
            return emailFilesFolderPath;
        }
    }

}
