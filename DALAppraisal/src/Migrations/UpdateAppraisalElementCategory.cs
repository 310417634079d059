/*
 * Adds a required integer SortNumber column to Appraisal.AppraisalElementCategory, carrying a
 * "Default" annotation of "0", and then sets every existing row to 0. Downgrading drops the column
 * together with that annotation.
 */
namespace DAL.Appraisal.Migrations
{
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateAppraisalElementCategory : DbMigration
    {
        public override void Up()
        {
            // The annotation's oldValue of null and newValue of "0" record that the column had no
            // default before this migration.
            AddColumn("Appraisal.AppraisalElementCategory", "SortNumber", c => c.Int(nullable: false,
                annotations: new Dictionary<string, AnnotationValues>
                {
                    { "Default", new AnnotationValues(oldValue: null, newValue: "0") },
                }));
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            // This runs after AddColumn, so the column already exists, and every existing row ends
            // up with SortNumber 0.
            sql.AppendLine("update Appraisal.AppraisalElementCategory set SortNumber=0");
            Sql(sql.ToString());
        }


        public override void Down()
        {
            // The "0" in removedAnnotations matches the default added in Up, so the annotation is
            // removed along with the column.
            DropColumn("Appraisal.AppraisalElementCategory", "SortNumber",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "Default", "0" },
                });
        }
    }
}
