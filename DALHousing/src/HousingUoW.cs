using BLL.Housing;

namespace DAL.Housing
{
    /// <summary>
    /// Saves what the housing repositories changed on the shared HousingEntities.
    /// </summary>
    public class HousingUoW : IHousingUoW
    {
        private readonly HousingEntities _context;

        public HousingUoW(HousingEntities context)
        {
            _context = context;
        }

        public int Commit()
        {
            return _context.SaveChanges();
        }
    }
}
