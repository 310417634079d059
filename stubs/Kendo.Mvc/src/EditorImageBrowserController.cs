using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Kendo.Mvc.UI
{
    /// <summary>
    /// The editor's image browser: lists, uploads, serves, creates and deletes the files and
    /// folders under ContentPath (a virtual path) for the editor's image dialog.
    /// </summary>
    public abstract class EditorImageBrowserController : Controller
    {
        public abstract string ContentPath { get; }

        private string FullPath(string path)
        {
            string root = Server.MapPath(ContentPath);
            string full = Path.GetFullPath(Path.Combine(root, (path ?? string.Empty).TrimStart('/', '\\')));
            if (!full.StartsWith(Path.GetFullPath(root)))
            {
                throw new HttpException(403, "Forbidden");
            }
            return full;
        }

        /// <summary>
        /// All files are listed here; Kendo's image browser lists only those matching its image
        /// filter.
        /// </summary>
        public virtual JsonResult Read(string path)
        {
            var folder = new DirectoryInfo(FullPath(path));
            var entries = folder.GetDirectories().Select(d => new { name = d.Name, type = "d", size = 0L })
                .Concat(folder.GetFiles().Select(f => new { name = f.Name, type = "f", size = f.Length }));
            return Json(entries.ToList(), JsonRequestBehavior.AllowGet);
        }

        public virtual ActionResult Image(string path)
        {
            string file = FullPath(path);
            return System.IO.File.Exists(file) ? (ActionResult)File(file, MimeMapping.GetMimeMapping(file)) : HttpNotFound();
        }

        /// <summary>
        /// A file is saved whatever its extension; Kendo's image browser refuses one outside its
        /// image filter.
        /// </summary>
        [HttpPost]
        public virtual ActionResult Upload(string path, HttpPostedFileBase file)
        {
            string name = Path.GetFileName(file.FileName);
            file.SaveAs(Path.Combine(FullPath(path), name));
            return Json(new { name, type = "f", size = (long)file.ContentLength }, "text/plain");
        }

        [HttpPost]
        public virtual ActionResult Create(string path, string name)
        {
            Directory.CreateDirectory(Path.Combine(FullPath(path), Path.GetFileName(name)));
            return Json(new { name, type = "d", size = 0L });
        }

        [HttpPost]
        public virtual ActionResult Destroy(string path, string name, string type)
        {
            string target = Path.Combine(FullPath(path), Path.GetFileName(name));
            if (type == "d") Directory.Delete(target, true); else System.IO.File.Delete(target);
            return Json(new object[0]);
        }
    }
}
