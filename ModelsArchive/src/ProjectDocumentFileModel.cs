/*
 * One file attached to a project document: optional codes, name, description, extension and its
 * raw bytes held in memory.
 */
using System.ComponentModel.DataAnnotations;

namespace Models.Archive
{
    public class ProjectDocumentFileModel
    {
        public int? ProjectDocumentFileCode { get; set; }
        public int? ProjectDocumentCode { get; set; }
        public string FileName { get; set; }
        public string FileDescription { get; set; }
        public string Extention { get; set; }
        public byte[] Content { get; set; }
    }
}
