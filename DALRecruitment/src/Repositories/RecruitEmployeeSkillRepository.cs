/*
 * Reads and edits the skills an applicant lists, each with a name and a skill level. Query
 * left-joins the skill-level lookup for a localized level name and orders by skill code; GetAll
 * and GetById filter rows first. Save and Remove stage changes on the shared context, which the
 * caller commits. SavedCode then gives the key of the last skill saved.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Recruitment.Repositories;
using Models.Base;
using Models.Recruitment;

namespace DAL.Recruitment.Repositories
{
    public class RecruitEmployeeSkillRepository : IRecruitEmployeeSkillRepository
    {
        private readonly RecruitmentEntities _context;
        /// <summary>
        /// Holds the latest entity passed through Save, read by SavedCode; each later Save replaces
        /// it.
        /// </summary>
        private RecruitEmployeeSkill _saved;

        public RecruitEmployeeSkillRepository(RecruitmentEntities context)
        {
            _context = context;
        }

        public int SavedCode => _saved?.RecruitEmployeeSkillCode ?? 0;

        public List<RecruitEmployeeSkillModel> GetAll(Languages lang, int recruitEmployeeCode)
        {
            return Query(lang, _context.RecruitEmployeeSkill.Where(p => p.RecruitEmployeeCode == recruitEmployeeCode)).ToList();
        }

        public RecruitEmployeeSkillModel GetById(int code, Languages lang)
        {
            return Query(lang, _context.RecruitEmployeeSkill.Where(p => p.RecruitEmployeeSkillCode == code)).FirstOrDefault();
        }

        public void Save(RecruitEmployeeSkillModel model)
        {
            // A model without a code, or with a code no row has, is added as a new skill instead
            // of failing.
            var entity = model.RecruitEmployeeSkillCode.HasValue ? _context.RecruitEmployeeSkill.Find(model.RecruitEmployeeSkillCode.Value) : null;
            if (entity == null)
            {
                entity = new RecruitEmployeeSkill();
                _context.RecruitEmployeeSkill.Add(entity);
            }
            entity.RecruitEmployeeCode = model.RecruitEmployeeCode;
            entity.SkillName = model.SkillName;
            entity.SkillLevelCode = model.SkillLevelCode;
            _saved = entity;
        }

        public void Remove(int code)
        {
            var entity = _context.RecruitEmployeeSkill.Find(code);
            if (entity != null)
                _context.RecruitEmployeeSkill.Remove(entity);
        }

        private IQueryable<RecruitEmployeeSkillModel> Query(Languages lang, IQueryable<RecruitEmployeeSkill> rows)
        {
            var arabic = lang == Languages.Arabic;
            return from row in rows
                   join l0 in _context.SkillLevel on row.SkillLevelCode equals (int?)l0.SkillLevelCode into l0s
                   from l0 in l0s.DefaultIfEmpty()
                   orderby row.RecruitEmployeeSkillCode
                   select new RecruitEmployeeSkillModel
                   {
                       RecruitEmployeeSkillCode = row.RecruitEmployeeSkillCode,
                       RecruitEmployeeCode = row.RecruitEmployeeCode,
                       SkillName = row.SkillName,
                       SkillLevelCode = row.SkillLevelCode,
                       SkillLevelName = arabic ? l0.Arabic_Name : l0.Name
                   };
        }
    }
}
