/*
 * Join row linking one file to one tag by FileCode and TageCode, with navigation to both.
 */
namespace DAL.Archive
{
    public partial class Arc_FileTages
    {
        public int FileTageCode { get; set; }
        public int TageCode { get; set; }
        public int FileCode { get; set; }

        public virtual Arc_File Arc_File { get; set; }
        public virtual Arc_Tages Arc_Tages { get; set; }
    }
}
