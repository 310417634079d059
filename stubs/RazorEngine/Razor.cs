// Stand-in for RazorEngine's Razor.Parse (RazorEngine 3 is not served). A small replacement for the mail
// templates: the "@model Type" line is dropped; @Model.A.B and @(Model.A.B) are replaced by the model's values,
// HTML-encoded as Razor writes them; "@@" gives "@"; an @ after a letter or digit (an e-mail address) and any
// other @word stay as they are.
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace RazorEngine
{
    public static class Razor
    {
        public static string Parse<T>(string razorTemplate, T model)
        {
            var template = razorTemplate ?? "";
            if (template.StartsWith("@model ", StringComparison.Ordinal))
            {
                var end = template.IndexOf('\n');
                template = end < 0 ? "" : template.Substring(end + 1);
            }

            var output = new StringBuilder(template.Length);
            var i = 0;
            while (i < template.Length)
            {
                var c = template[i];
                if (c != '@')
                {
                    output.Append(c);
                    i++;
                    continue;
                }
                if (i + 1 < template.Length && template[i + 1] == '@')
                {
                    output.Append('@');
                    i += 2;
                    continue;
                }
                if (i > 0 && char.IsLetterOrDigit(template[i - 1]))
                {
                    output.Append(c);
                    i++;
                    continue;
                }

                var explicitExpression = i + 1 < template.Length && template[i + 1] == '(';
                var start = explicitExpression ? i + 2 : i + 1;
                var length = ReadPath(template, start);
                var path = template.Substring(start, length);
                var close = start + length;
                // Only a Model path is filled in; any other expression, such as @(1 + 2) or a
                // helper call, is copied as plain text, whereas RazorEngine compiles the template
                // as C# and runs it.
                if ((path != "Model" && !path.StartsWith("Model.", StringComparison.Ordinal))
                    || (explicitExpression && (close >= template.Length || template[close] != ')')))
                {
                    output.Append(c);
                    i++;
                    continue;
                }

                output.Append(HttpUtility.HtmlEncode(Convert.ToString(Evaluate(model, path))));
                i = explicitExpression ? close + 1 : close;
            }
            return output.ToString();
        }

        // identifiers joined by dots; a dot not followed by an identifier is text
        private static int ReadPath(string text, int start)
        {
            var i = start;
            while (true)
            {
                var begin = i;
                while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
                    i++;
                if (i == begin)
                    return Math.Max(begin - 1 - start, 0);
                if (i + 1 < text.Length && text[i] == '.' && (char.IsLetter(text[i + 1]) || text[i + 1] == '_'))
                {
                    i++;
                    continue;
                }
                return i - start;
            }
        }

        private static object Evaluate(object model, string path)
        {
            object current = model;
            var names = path.Split('.');
            // A null partway along the path stops the walk and prints as empty text, where the
            // compiled template would throw a NullReferenceException on the next member access.
            for (var n = 1; n < names.Length && current != null; n++)
            {
                if (current is IDictionary<string, object> values)
                {
                    values.TryGetValue(names[n], out current);
                    continue;
                }
                var property = current.GetType().GetProperty(names[n]);
                if (property == null)
                    throw new InvalidOperationException("The model has no member '" + names[n] + "' (" + path + ").");
                current = property.GetValue(current);
            }
            return current;
        }
    }
}
