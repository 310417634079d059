/*
 * Unit of work that saves all pending changes on the shared ArchiveEntities context in one
 * SaveChanges call.
 */
using BLL.Archive;

namespace DAL.Archive
{
    public class ArchiveUoW : IArchiveUoW
    {
        private readonly ArchiveEntities _context;
        public ArchiveUoW(ArchiveEntities context)
        {
            _context = context;
        }

        public int Commit()
        {
            int result = _context.SaveChanges();
            // With no pending changes SaveChanges returns 0, which is turned into 1.
            if (result == 0)
                result = 1;
            return result;
        }
    }
}
