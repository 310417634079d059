/*
 * Exercises the root's administration endpoints on the running site: applying an update script
 * file whose middle batch fails, running an UPDATE through the SQL screen, and saving and then
 * clearing a privilege for a new security group. The Post helpers open a fresh client for every
 * request, log in, read the anti-forgery token from the profile page and send it ahead of the
 * given form fields, so each call stands alone. The privileges test writes straight to the branch
 * database to create the group that the site then edits.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Database.Tests.LogInThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// The root's database update, SQL and privileges screens, through the site started by scripts/start-web.sh.
    /// </summary>
    public class RootAdministrationThroughSiteTests
    {
        private const string Site = "http://127.0.0.1:8080";
        private const string BranchDatabase = "Data Source=127.0.0.1,1433;Initial Catalog=ERP_Branch;User ID=sa;Password=x";

        [Fact]
        public async Task A_database_update_script_whose_batch_fails_is_not_reported_as_applied()
        {
            // the site's update scripts (~/DBScript/script/), one named by its number
            var folder = Path.Combine(SiteRoot(), "DBScript", "script");
            // CreateDirectory does nothing when the folder already exists, so the test also works
            // on a site tree that has never had scripts.
            Directory.CreateDirectory(folder);
            var script = Path.Combine(folder, "98761 update test.txt");
            // Three batches separated by GO lines; the middle one names a table that does not
            // exist, so the failure falls between two batches that succeed.
            File.WriteAllText(script, "SELECT 1\nGO\nSELECT * FROM NoSuchTableOfTheUpdateTest\nGO\nSELECT 2\n");
            try
            {
                // The number posted is the leading number of the file name written above.
                var answer = await Post("/LastestSqlUpdate/Save", "fileNumber", "98761");

                Assert.DoesNotContain("\"result\":true", answer);
                // Lower-casing lets the missing table's name match however the error message
                // capitalises it.
                Assert.Contains("nosuchtableoftheupdatetest", answer.ToLowerInvariant());
            }
            finally
            {
                File.Delete(script);
            }
        }

        [Fact]
        public async Task An_update_whose_where_clause_compares_with_another_operator_is_run()
        {
            // The WHERE clause uses < rather than =, and the statement leaves every value as it
            // was, because each Sequence is set to itself.
            var answer = await Post("/SqlInterface/RunQuary", "textquary", "update SystemMenu set Sequence = Sequence where SystemMenuCode < 0");

            // A <table> in the answer is what the test takes as the statement having run.
            Assert.Contains("<table>", answer);
        }

        [Fact]
        public async Task A_groups_last_privilege_cleared_on_the_privileges_screen_is_saved()
        {
            int groupCode;
            using (var db = new SqlConnection(BranchDatabase))
            {
                db.Open();
                // SCOPE_IDENTITY comes back as a decimal, so Convert.ToInt32 is used; a direct
                // cast to int would throw.
                groupCode = Convert.ToInt32(new SqlCommand("INSERT INTO SecurityGroup (Name, Arabic_Name, IsEditable) VALUES ('Privileges test', 'Privileges test', 1); SELECT SCOPE_IDENTITY()", db).ExecuteScalar());
            }

            var added = await Post("/SecurityPrivilege/Save", Field("groups", groupCode.ToString()), Field("privilages", "1018"), Field("privilagesReset", ""));
            // The second save sends no privileges and puts 1018 under privilagesReset, clearing
            // the only privilege the first save gave the group.
            var cleared = await Post("/SecurityPrivilege/Save", Field("groups", groupCode.ToString()), Field("privilages", ""), Field("privilagesReset", "1018"));

            Assert.Contains("\"success\":true", added);
            Assert.Contains("\"success\":true", cleared);
        }

        /// <summary>
        /// Shorthand for a form with a single field.
        /// </summary>
        private static Task<string> Post(string path, string name, string value) => Post(path, Field(name, value));

        private static async Task<string> Post(string path, params KeyValuePair<string, string>[] fields)
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                await LogIn(client);
                var token = Regex.Match(await client.GetStringAsync(Site + "/Home/MyProfile"), "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
                // The token pair comes first, and the caller's fields follow in their given order.
                return await (await client.PostAsync(Site + path, new FormUrlEncodedContent(new[] { Field("__RequestVerificationToken", token) }.Concat(fields))))
                    .Content.ReadAsStringAsync();
            }
        }
    }
}
