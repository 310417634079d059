/*
 * Checks that GetAcademicCommitteeType filters the types returned by the service by the category
 * code it is given, and passes every type through when the code is null.
 */
using TestSupport;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Areas.WFAcademic;
using ERPWeb.Areas.WFAcademic.Controllers;
using Models.WorkFlow.AcademicDto;
using Xunit;

namespace Academic.Tests
{
    public class CommitteeTypeLookupTests
    {
        /// <summary>
        /// The service answers with three types: codes 1 and 3 belong to category 3, code 2 to
        /// category 4. The JSON data is cast back to the model sequence.
        /// </summary>
        private static async Task<IEnumerable<AcademicCommitteeTypeModel>> Lookup(int? categoryCode)
        {
            var api = new RecordingApi<IApiWFAcademicService>();
            api.Responses["GetAcademicCommitteeType"] = new List<AcademicCommitteeTypeModel>
            {
                new AcademicCommitteeTypeModel { CommitteeTypeCode = 1, CommitteeCategoryCode = 3 },
                new AcademicCommitteeTypeModel { CommitteeTypeCode = 2, CommitteeCategoryCode = 4 },
                new AcademicCommitteeTypeModel { CommitteeTypeCode = 3, CommitteeCategoryCode = 3 },
            };
            var result = (JsonResult)await new CommitteeTypeController(api.Service).GetAcademicCommitteeType(categoryCode);
            return (IEnumerable<AcademicCommitteeTypeModel>)result.Data;
        }

        [Fact]
        public async Task ACategoryKeepsOnlyItsTypes()
        {
            // Category 3 keeps types 1 and 3, in the service's order, and drops type 2 of category
            // 4.
            Assert.Equal(new int?[] { 1, 3 }, (await Lookup(3)).Select(t => t.CommitteeTypeCode));
        }

        [Fact]
        public async Task NoCategoryKeepsEveryType()
        {
            // A null category applies no filter, so all 3 types remain.
            Assert.Equal(3, (await Lookup(null)).Count());
        }
    }
}
