/*
 * Runs MeasureSettingController.Save inside a Site harness whose session caps each element's
 * contribution rate at 40, then reads the JSON reply's fields by name. A valid numeric setting is
 * read back straight from ApiPMSService.GetMeasureSetting, so the assertion sees what the back end
 * holds rather than what the controller answered. Settings with a rate over the cap, or with lower
 * and upper values on the wrong side of the target (as numbers or as dates), are refused with the
 * matching PMSCommonRes message. A Details call for a code the back end lacks answers with result
 * false. Each test opens its own Site and disposes it when its using block ends.
 */
using TestSupport;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration;
using ERPWeb.Areas.PMS.Controllers;
using ERPWeb.Areas.PMS.Services;
using Models.Common;
using Models.PMS;
using Models.PMS.Resources;
using Xunit;

namespace Areas.Tests
{
    /// <summary>
    /// A KPI measure setting's default values (MeasureSettingController, ApiPMSService, IntegrationManager): the
    /// contribution rate stays within the branch's maximum, the lower and upper values lie on the right side of the
    /// target for the way the measure is read (1: the more the better, 2: the less the better), and they reach the
    /// back end as text.
    /// </summary>
    public class PmsMeasureSettingTests
    {
        /// <summary>
        /// Every save goes through this helper, so each test runs under the same cap. The
        /// controller is built over a fresh service and IntegrationManager, and its Save runs
        /// inside site.Ask, whose task the tests await.
        /// </summary>
        private static Task<ActionResult> Save(Site site, MeasureSettingModel model)
        {
            // The session's AllConfigParameters list is replaced by this single entry, so the
            // per-element maximum the controller checks is 40: a rate of 40 passes and 41 is
            // refused.
            site.Context.Session["AllConfigParameters"] = new List<ConfigParameterModel> { new ConfigParameterModel { ConfigKey = "Trgt_MaxContributionRateForEachElement", ConfigValue = "40" } };
            return site.Ask(() => site.Controller(new MeasureSettingController(new ApiPMSService(new IntegrationManager()))).Save(model));
        }

        [Fact]
        public async Task A_setting_read_upwards_reaches_the_back_end_with_its_default_values_as_text()
        {
            using (var site = new Site())
            {
                // The rate equals the cap, so it must be accepted. An upper value of 15.5 checks
                // that a fractional number keeps its decimals when it is turned into text.
                var saved = await Save(site, new MeasureSettingModel { HowToMeasureCode = 1, NumberDefaultLowerValue = 5, NumberDefaultTargetValue = 10, NumberDefaultUpperValue = 15.5, DefaultContributionRate = 40 });
                var stored = (await site.Ask(() => new ApiPMSService(new IntegrationManager()).GetMeasureSetting((object)1))).Response;

                Assert.Equal(true, Site.Json(saved, "Succeeded"));
                // The defaults are held as strings: 5, 10 and 15.5 come back as "5", "10" and
                // "15.5", with no added decimals or trailing zeros.
                Assert.Equal(("5", "10", "15.5"), (stored.DefaultLowerValue, stored.DefaultTargetValue, stored.DefaultUpperValue));
            }
        }

        [Fact]
        public async Task A_contribution_rate_above_the_branch_maximum_is_refused()
        {
            using (var site = new Site())
            {
                // 41 is one above the cap of 40, and the other values are valid for reading
                // upwards, so only the rate can cause the refusal.
                var result = await Save(site, new MeasureSettingModel { HowToMeasureCode = 1, NumberDefaultLowerValue = 5, NumberDefaultTargetValue = 10, NumberDefaultUpperValue = 15, DefaultContributionRate = 41 });

                Assert.Equal(false, Site.Json(result, "Succeeded"));
                // The expected text is the resource format filled with 40, which ties the refusal
                // to the config value seeded in Save.
                Assert.Equal(string.Format(PMSCommonRes.MsgMaxDefaultContributionRate, 40), Site.Json(result, "Message"));
            }
        }

        /// <summary>
        /// The arguments are targetValueType (0 for numbers, 1 for dates), howToMeasure (1 upwards,
        /// 2 downwards), lower, target, upper, and the resource key of the expected message.
        /// Reading upwards needs lower below target and upper above it; reading downwards needs the
        /// reverse, and equality is refused either way. For example, the last row reads downwards
        /// with lower 15, target 10 and upper 12: lower is fine, but 12 lies above 10, so the
        /// upper-less-than-target message is expected.
        /// </summary>
        [Theory]
        [InlineData(0, 1, 10, 10, 15, nameof(PMSCommonRes.MsgDefaultLowerLessThanDefaultTargetValue))]
        [InlineData(0, 1, 5, 10, 10, nameof(PMSCommonRes.MsgDefaultUpperGraterThanDefaultTargetValue))]
        [InlineData(0, 2, 10, 10, 5, nameof(PMSCommonRes.MsgDefaultLowerGraterThanDefaultTargetValue))]
        [InlineData(0, 2, 15, 10, 10, nameof(PMSCommonRes.MsgDefaultUpperLessThanDefaultTargetValue))]
        [InlineData(1, 1, 12, 10, 15, nameof(PMSCommonRes.MsgDefaultLowerLessThanDefaultTargetValue))]
        [InlineData(1, 2, 15, 10, 12, nameof(PMSCommonRes.MsgDefaultUpperLessThanDefaultTargetValue))]
        public async Task Default_values_on_the_wrong_side_of_the_target_are_refused(int targetValueType, int howToMeasure, int lower, int target, int upper, string message)
        {
            using (var site = new Site())
            {
                // Date rows turn each number into that many days after one fixed day, so the dates
                // keep the same order as the numbers.
                var day = new DateTime(2026, 1, 1);
                var model = targetValueType == 1
                    ? new MeasureSettingModel { TargetValueTypeCode = 1, HowToMeasureCode = howToMeasure, DefaultLowerValueDate = day.AddDays(lower), DefaultTargetDate = day.AddDays(target), DefaultUpperValueDate = day.AddDays(upper) }
                    : new MeasureSettingModel { HowToMeasureCode = howToMeasure, NumberDefaultLowerValue = lower, NumberDefaultTargetValue = target, NumberDefaultUpperValue = upper };

                var result = await Save(site, model);

                // A row can only pass a constant, so it passes the resource key through nameof,
                // and the text is looked up here.
                Assert.Equal(PMSCommonRes.ResourceManager.GetString(message), Site.Json(result, "Message"));
            }
        }

        [Fact]
        public async Task A_setting_without_default_values_is_saved_and_one_for_specific_employees_needs_them()
        {
            using (var site = new Site())
            {
                // A setting with no defaults at all must save. The same setting flagged
                // IsSpecificEmployees is refused with MsgMustSelectSpecificEmployees.
                var plain = await Save(site, new MeasureSettingModel { HowToMeasureCode = 1 });
                var specific = await Save(site, new MeasureSettingModel { HowToMeasureCode = 1, IsSpecificEmployees = true });

                Assert.Equal(true, Site.Json(plain, "Succeeded"));
                Assert.Equal(PMSCommonRes.MsgMustSelectSpecificEmployees, Site.Json(specific, "Message"));
            }
        }

        [Fact]
        public async Task Details_of_a_setting_the_back_end_does_not_hold_answer_with_a_message()
        {
            using (var site = new Site())
            {
                // Details takes the id encrypted as URLs carry it, and code 9 is one the back end
                // does not hold.
                var details = await site.Ask(() => site.Controller(new MeasureSettingController(new ApiPMSService(new IntegrationManager()))).Details(BLL.Base.EncryptionManager.EncryptUrl("9")));

                Assert.Equal(false, Site.Json(details, "result"));
            }
        }
    }
}
