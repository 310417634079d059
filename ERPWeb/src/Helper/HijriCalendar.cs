/*
 * Renders a text input followed by an inline script that turns it into a calendarsPicker with the
 * chosen calendar system and language. The shorter DatePicker overloads fill in defaults and call
 * the full one. jQuery must already be loaded where the markup appears, because $(...) runs as
 * soon as the script is parsed.
 */
using System;
using System.Web;
using System.Threading;
using System.Web.Mvc;
using System.Web.Routing;

namespace ERPWeb.Helper
{
    public static class HijriCalendar
    {
        /// <summary>
        /// Member names reach the script through ToString, so this lowercase spelling is what
        /// $.calendars.instance receives.
        /// </summary>
        public enum CalendarType : int
        {
            gregorian,
            taiwan,
            thai,
            julian,
            persian,
            islamic,
            ummalqura,
            hebrew,
            ethiopian,
            coptic,
            nepali,
            mayan
        }

        public static MvcHtmlString DatePicker(this HtmlHelper htmlHelper, string name)
        {
            return DatePicker(htmlHelper, name, "+0d", "dd/mm/yyyy", CalendarType.gregorian, "en-us", null);
        }

        public static MvcHtmlString DatePicker(this HtmlHelper htmlHelper, string name, object htmlAttributes)
        {
            return DatePicker(htmlHelper, name, "+0d", "dd/mm/yyyy", CalendarType.gregorian, "en-us", htmlAttributes);
        }

        public static MvcHtmlString DatePicker(this HtmlHelper htmlHelper, string name, CalendarType calendarType, object htmlAttributes)
        {
            //en-US
            String calendarLang = Thread.CurrentThread.CurrentCulture.Name;
            // The current thread's culture name, such as en-US, becomes the calendar language.
            return DatePicker(htmlHelper, name, "+0d", "dd/mm/yyyy", calendarType, calendarLang, htmlAttributes);
        }

        public static MvcHtmlString DatePicker(this HtmlHelper htmlHelper, string name, string defaultDate, string dateFormat,
            CalendarType calendarType, string calendarLang, object htmlAttributes)
        {
            TagBuilder tagBuilder = new TagBuilder("input");
            // MergeAttribute keeps an existing value, so the type and id set here win over
            // htmlAttributes, which protects the id the script selects. name is merged afterwards,
            // so a name in htmlAttributes wins.
            tagBuilder.MergeAttribute("type", "text");
            tagBuilder.MergeAttribute("id", name);
            tagBuilder.MergeAttributes(new RouteValueDictionary(htmlAttributes));
            tagBuilder.MergeAttribute("name", name);

            // Doubled braces are literal braces in string.Format; the script comes before the
            // self-closing input.
            return MvcHtmlString.Create(
              string.Format(
                  @"<script> $(function () {{$('#{0}').calendarsPicker({{ defaultDate: '{1}', dateFormat: '{2}', selectDefaultDate: true, calendar: $.calendars.instance('{3}', '{4}') }});}});</script>",
                  name,
                  defaultDate,
                  dateFormat,
                  calendarType,
                  calendarLang
              ) + tagBuilder.ToString(TagRenderMode.SelfClosing)
            );
        }
    }
}
