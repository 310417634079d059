/*
 * Removes the SpecifiedEvaluate flag from the evaluation-type category table and seeds one
 * category type row with the fixed code 5 through raw SQL. Down restores the column as a
 * non-nullable boolean with a default annotation of 0.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class DeleteSpecifiedEvaluate : DbMigration
    {
        public override void Up()
        {
            // The removed annotation matches the Default of 0 that Down puts back on the column.
            DropColumn("Appraisal.EvaluationTypeCategory", "SpecifiedEvaluate",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "Default", "0" },
                });
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            // IDENTITY_INSERT has to be on so CategoryTypeCode takes the explicit value 5 rather
            // than a generated one, and it is switched off again because SQL Server allows it on
            // only one table per session.
            sql.AppendLine("SET IDENTITY_INSERT [Appraisal].[CategoryType] ON");
            sql.AppendLine("INSERT INTO [Appraisal].[CategoryType] ([CategoryTypeCode], [Arabic_Name] ,[Name]) VALUES (5, N'الإدارات العليا', N'High Departments')");
            sql.AppendLine("SET IDENTITY_INSERT [Appraisal].[CategoryType] OFF");
            Sql(sql.ToString());
            
        }
        
        public override void Down()
        {
            AddColumn("Appraisal.EvaluationTypeCategory", "SpecifiedEvaluate", c => c.Boolean(nullable: false,
                annotations: new Dictionary<string, AnnotationValues>
                {
                    {
                        "Default",
                        new AnnotationValues(oldValue: null, newValue: "0")
                    },
                }));

        }
    }
}
