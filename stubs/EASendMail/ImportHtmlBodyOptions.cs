// Part of the EASendMail stand-in: what ImportHtml takes into the mail besides the HTML.
using System;

namespace EASendMail
{
    [Flags]
    public enum ImportHtmlBodyOptions
    {
        None = 0,
        ImportLocalPictures = 1,
        ImportCss = 2
    }
}
