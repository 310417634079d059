/*
 * Creates the Appraisal.NotifEvaluationStage table and fills it with rows from the SQL that
 * InsertQuery.GetInsertNotifEvaluationStage returns. Down drops the whole table, so those rows go
 * with it.
 */
namespace DAL.Appraisal.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using DAL.Appraisal.DbModel;
    
    public sealed partial class addNotifEvaluationStage : DbMigration
    {
        public override void Up()
        {
            // NotifEvaluationStageCode is an identity column and the primary key. Title and Body
            // are required and capped at 150 characters each.
            CreateTable(
                "Appraisal.NotifEvaluationStage",
                c => new
                    {
                        NotifEvaluationStageCode = c.Int(nullable: false, identity: true),
                        Title = c.String(nullable: false, maxLength: 150),
                        Body = c.String(nullable: false, maxLength: 150),
                        IsSendToEmp = c.Boolean(nullable: false, annotations: new System.Collections.Generic.Dictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>
                        {
                            { "Default", new System.Data.Entity.Infrastructure.Annotations.AnnotationValues(oldValue: null, newValue: "0") }
                        }),
                        
                    })
                .PrimaryKey(t => t.NotifEvaluationStageCode);
            
            // The seed SQL runs after CreateTable because the rows it inserts need the table to
            // exist.
            Sql(InsertQuery.GetInsertNotifEvaluationStage());
        }
        
        public override void Down()
        {
            DropTable("Appraisal.NotifEvaluationStage", new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<string, object>>
            {
                {
                    "IsSendToHr",
                    new System.Collections.Generic.Dictionary<string, object>
                    {
                        { "Default", "0" },
                    }
                },
            });
        }
    }
}
