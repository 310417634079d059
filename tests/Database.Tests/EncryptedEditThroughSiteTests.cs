using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using static Database.Tests.SlipsThroughSiteTests;

namespace Database.Tests
{
    /// <summary>
    /// Tried through the running site (scripts/start-web.sh) as the screens' Edit links go: on a screen whose Save GET takes the
    /// key encrypted (strId), a row's link asks Common/EncryptUrl for the row's key and the answered address gives the row's form.
    /// </summary>
    public class EncryptedEditThroughSiteTests
    {
        [Fact]
        public async Task The_security_users_screen_opens_the_managers_form_from_the_managers_row()
        {
            var admin = await Session("admin");
            var page = await admin.Client.GetStringAsync("http://127.0.0.1:8080/SecurityUser/Index");
            var edit = WebUtility.HtmlDecode(Regex.Match(page, "data-edit=\"([^\"]*)\"").Groups[1].Value);
            Assert.StartsWith("/Common/EncryptUrl?", edit);

            // the manager's row holds SecurityUserCode 2
            var url = (string)JObject.Parse(await admin.Client.GetStringAsync("http://127.0.0.1:8080" + edit + "2"))["url"];
            var form = await admin.Client.GetStringAsync("http://127.0.0.1:8080" + url);

            Assert.StartsWith("/SecurityUser/Save?strId=", url);
            Assert.Matches("name=\"UserName\" type=\"text\" value=\"manager\"", form);
        }
    }
}
