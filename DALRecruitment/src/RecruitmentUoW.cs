using BLL.Recruitment;

namespace DAL.Recruitment
{
    /// <summary>
    /// Saves what the recruitment repositories changed on the shared RecruitmentEntities.
    /// </summary>
    public class RecruitmentUoW : IRecruitmentUoW
    {
        private readonly RecruitmentEntities _context;

        public RecruitmentUoW(RecruitmentEntities context)
        {
            _context = context;
        }

        public int Commit()
        {
            return _context.SaveChanges();
        }
    }
}
