using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DAL.Appraisal.Migrations
{
	[GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
	public sealed class updateDepAppraisalElementPosition : DbMigration, IMigrationMetadata
	{
		private readonly ResourceManager Resources = new ResourceManager(typeof(updateDepAppraisalElementPosition));

		string IMigrationMetadata.Id
		{
			get
			{
				return "202103080808234_updateDepAppraisalElementPosition";
			}
		}

		string IMigrationMetadata.Source
		{
			get
			{
				return null;
			}
		}

		string IMigrationMetadata.Target
		{
			get
			{
				return this.Resources.GetString("Target");
			}
		}

		public updateDepAppraisalElementPosition()
		{
		}

		public override void Up()
		{
			base.AlterColumn("Appraisal.DepartmentAppraisalElement", "SectionCode", (ColumnBuilder c) => c.String(null, new int?(20), null, null, null, null, null, null, null));
			base.AlterColumn("Appraisal.DepartmentAppraisalElement", "PositionCode", (ColumnBuilder c) => c.String(null, new int?(30), null, null, null, null, null, null, null));
		}

		public override void Down()
		{
			base.AlterColumn("Appraisal.DepartmentAppraisalElement", "PositionCode", (ColumnBuilder c) => c.String(new bool?(false), new int?(30), null, null, null, null, null, null, null));
			base.AlterColumn("Appraisal.DepartmentAppraisalElement", "SectionCode", (ColumnBuilder c) => c.String(new bool?(false), new int?(20), null, null, null, null, null, null, null));
		}
	}
}
