/*
 * Batch payload pairing files with the tags to save. Both lists start empty, so they are not null
 * by default.
 */
using System.Collections.Generic;

namespace Models.Archive
{
    public class FileSaveModel
    {
        public List<FileAPIModel> SaveFiles { get; set; } = new List<FileAPIModel>();
        public List<TageModel> SaveTags { get; set; } = new List<TageModel>();
    }
}
