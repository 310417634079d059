using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DAL.Appraisal.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddCalcAnnualWorkIncentive : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddCalcAnnualWorkIncentive));
        
        string IMigrationMetadata.Id
        {
            get { return "202110270803049_AddCalcAnnualWorkIncentive"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "Appraisal.CalcAnnualWorkIncentive",
                c => new
                    {
                        CalcAnnualWorkIncentiveId = c.Int(nullable: false, identity: true),
                        FiscalyearId = c.Int(nullable: false),
                        OrginizationId = c.Int(nullable: false),
                        PositionId = c.Int(nullable: false),
                        EmployeeId = c.Int(nullable: false),
                        EmployeeNumber = c.Int(nullable: false),
                        WeightEvaluationType1 = c.Double(nullable: false),
                        WeightEvaluationType2 = c.Single(nullable: false),
                        WeightKpi = c.Double(nullable: false),
                        WeightCompetence = c.Double(nullable: false),
                        WeightGeneral = c.Double(nullable: false),
                        StatusId = c.Int(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedByUserId = c.Int(),
                        ModifiedDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.CalcAnnualWorkIncentiveId);
            
        }
        
        public override void Down()
        {
            DropTable("Appraisal.CalcAnnualWorkIncentive");
        }
    }
}
