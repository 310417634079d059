/*
 * Adds KpiRatio and CompetencyRatio byte columns to Appraisal.AppraisalCategory and sets both to
 * 50 on existing rows.
 */
using System.Data.Entity.Migrations;
using System.Text;

namespace DAL.Appraisal.Migrations
{
    public partial class AddNewColumnsToAppraisalCategoryTable : DbMigration
    {
        public override void Up()
        {
            AddColumn("Appraisal.AppraisalCategory", "KpiRatio", c => c.Byte(nullable: false));
            AddColumn("Appraisal.AppraisalCategory", "CompetencyRatio", c => c.Byte(nullable: false));

            var sqlStatement = new StringBuilder();
            // With no WHERE clause, every existing category gets 50 and 50, a split that sums to
            // 100.
            sqlStatement.AppendLine("Update [Appraisal].[AppraisalCategory] Set KpiRatio = 50, CompetencyRatio = 50");

            Sql(sqlStatement.ToString());
        }
        
        public override void Down()
        {
            // Down drops both columns, and their values are lost.
            DropColumn("Appraisal.AppraisalCategory", "CompetencyRatio");
            DropColumn("Appraisal.AppraisalCategory", "KpiRatio");
        }
    }
}
