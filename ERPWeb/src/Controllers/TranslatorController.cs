/*
 * Translates a piece of text through BingTranslator and returns the first translation, stripped of
 * punctuation, as JSON. The browser caches the response for 60 seconds.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Common;
using ERPWeb.Helper;
using DALTATOWeb.Helper;

namespace ERPWeb.Controllers
{
    public class TranslatorController : Controller
    {
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetTranslator(string sourceText, string sourceLanguage, string targetLanguage)
        {
            var userLang = AppBranchProperties.CurrentUser.Lang;

            // English text is sent to Greek when the user's language is "el" or
            // SecondLangDirection is 2. For an "el" user, Arabic input is treated as Greek and
            // translated to English.
            if (sourceLanguage == "English")
            {
                if (userLang == "el" || CommonHelper.SecondLangDirection == 2)
                    targetLanguage = "Greek";
            }
            if (sourceLanguage == "Arabic" && userLang == "el")
            {
                sourceLanguage = "Greek";
                targetLanguage = "English";
            }

            var result = await BingTranslator.Translate(sourceText, sourceLanguage, targetLanguage);
            var str = result.FirstOrDefault().Translations.FirstOrDefault().Text;
            //To remove punctuation from the translation.
            if (!string.IsNullOrEmpty(str))
            {
                // Any character that is neither a word character nor whitespace is dropped, so
                // "Hello, world!" becomes "Hello world".
                str = System.Text.RegularExpressions.Regex.Replace(str, @"[^\w\s]", "");
            }
            return Json(str, JsonRequestBehavior.AllowGet);
        }
    }
}
