/*
 * Maps Division onto the Divisions table in the dbo schema and sets only its key, so all its other
 * columns follow EF conventions.
 */
using Domain.Appraisal.DomainModels;
using System.Data.Entity.ModelConfiguration;

namespace DAL.Appraisal.DbModel
{
    public class DivisionConfiguration : EntityTypeConfiguration<Division>
    {
        public DivisionConfiguration()
        {
            ToTable("Divisions", "dbo");
            HasKey(b => b.DivisionCode);
        }
    }
}
