using System.Collections.Generic;

namespace SharedKernel
{
    /// <summary>
    /// A file sent to or received from a back end: its name, its extension (with the dot, e.g.
    /// ".xlsx") and its bytes.
    /// </summary>
    public class PostedFileDataModel
    {
        public string FileName { get; set; }

        public string FileExtension { get; set; }

        public byte[] FileContent { get; set; }

        /// <summary>The rows the back end could not take, with why; null when there were none.</summary>
        public List<PostedFileProblemModel> Problems { get; set; }

        /// <summary>The name with its extension, e.g. "safes.xlsx".</summary>
        public string FileFullName => FileName + FileExtension;
    }
}
