/*
 * Checks FillAuditProperty called with Edit and an earlier result. The modifier fields come from
 * the new arguments, while the creator and creation dates set by the first Create call come back
 * unchanged.
 */
using System;
using Models.Base;
using Xunit;

namespace Models.Tests
{
    public class CreateModifyModelTests
    {
        [Fact]
        public void An_edit_stamps_the_modifier_and_keeps_who_created_the_record()
        {
            var created = new DateTime(2024, 1, 10, 9, 0, 0);
            var audit = CreateModifyModel.FillAuditProperty(created, "1445/06/28", 7, CreateModifyModel.FillOptions.Create);
            Assert.Null(audit.ModifiedBy);

            var edited = new DateTime(2024, 3, 15, 12, 30, 0);
            // The Create result goes in as the last argument, and the asserts below expect creator
            // 7 and its two creation dates to return beside modifier 9.
            audit = CreateModifyModel.FillAuditProperty(edited, "1445/09/05", 9, CreateModifyModel.FillOptions.Edit, audit);

            Assert.Equal(7, audit.CreatedBy);
            Assert.Equal(created, audit.CreationDate);
            Assert.Equal("1445/06/28", audit.CreationDateHijri);
            Assert.Equal(9, audit.ModifiedBy);
            Assert.Equal(edited, audit.ModificationDate);
            Assert.Equal("1445/09/05", audit.ModificationDateHijri);
        }
    }
}
