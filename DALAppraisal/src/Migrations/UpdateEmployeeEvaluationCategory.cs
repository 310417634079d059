/*
 * Adds two double columns, CategoryWeightCompetency and CategoryWeightKpi, to
 * Appraisal.EmployeeEvaluationCategory, each with a "Default" annotation of "0". Downgrading drops
 * them in reverse order and removes their annotations.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class UpdateEmployeeEvaluationCategory : DbMigration
    {
        public override void Up()
        {
            // c.Double is called without nullable: false, so unlike SortNumber these columns
            // accept null. The annotation moves the default from none (null) to "0".
            AddColumn("Appraisal.EmployeeEvaluationCategory", "CategoryWeightCompetency", c => c.Double(
                annotations: new Dictionary<string, AnnotationValues>
                {
                    { "Default", new AnnotationValues(oldValue: null, newValue: "0") },
                }));
            AddColumn("Appraisal.EmployeeEvaluationCategory", "CategoryWeightKpi", c => c.Double(
                annotations: new Dictionary<string, AnnotationValues>
                {
                    { "Default", new AnnotationValues(oldValue: null, newValue: "0") },
                }));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of Up's order, Kpi first and then Competency.
            // Each removedAnnotations entry mirrors the "0" default added in Up.
            DropColumn("Appraisal.EmployeeEvaluationCategory", "CategoryWeightKpi",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "Default", "0" },
                });
            DropColumn("Appraisal.EmployeeEvaluationCategory", "CategoryWeightCompetency",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "Default", "0" },
                });
        }
    }
}
