/*
 * Builds HTML and Kendo template fragments, as plain strings, for grid row action buttons, add,
 * search, save and close toolbar buttons, dropdown action menus and yes/no badge columns. Most
 * builders return an anchor whose onclick or href calls a page-side JavaScript function by name,
 * such as OpenSaveWindowCommon, ConfirmActionSwal or DeleteCommon, and pass titles, URLs and
 * window and grid ids as single-quoted string arguments. Row-bound values are written as Kendo '#=
 * field #' expressions, which the grid fills in for each row, and conditional parts use
 * '#if(...){# ... #}#' blocks. Default texts come from CommonRes and ValidationMessageRes, and
 * layout direction comes from Helper.CommonHelper.IsRtl. The class holds no state, and the
 * composite builders concatenate the output of the single-button builders.
 */
using Models.Base;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using System.Web;

namespace ERPWeb
{
    public static class ConstantVariables
    {
        
        /// <summary>
        /// Reads the localized loading message from CommonRes on every access, so it follows the
        /// current resource culture rather than a value fixed at startup.
        /// </summary>
        public static string Loading
        {
            get
            {
                return CommonRes.MsgLoading;
            }
        }
        /// <summary>
        /// Fixed value of 5, exposed as a read-only property; nothing in this class reads it.
        /// </summary>
        public static int GridButtonCount { get { return 5; } }
        /// <summary>
        /// Chooses the look of the add buttons. In every add builder, Head gives a full-size 'btn
        /// btn-primary' style button with no icon, Single gives a small 'btn-sm' button with a plus
        /// icon, and Child gives a bare anchor with no class and no icon.
        /// </summary>
        public enum AddButtonTemplate
        {
            Single = 1,
            Head = 2,
            Child = 3
        }

        /// <summary>
        /// Produces a row-level details link. codeProperty is wrapped as '#=codeProperty#' inside
        /// quotes, so with codeProperty "Id" the grid emits OpenSaveWindowCommon('#=Id#', title,
        /// url, windowId) and the row's Id reaches JavaScript as a string. The title, URL and
        /// window id are inserted verbatim between single quotes.
        /// </summary>
        public static string GetDetailsButton(string codeProperty, string detailsWindowTitle, string detailsUrl, string windowsId, string buttonText = "", string anchorCssClass = "cursor-pointer dropdown-item d-flex align-items-center ", string anchorIconCssClass = "fa-regular fa-file-lines")
        {
            // An empty or null buttonText falls back to the localized Details label.
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Details : buttonText;

            return "<a class='" + anchorCssClass + "' onclick=\"OpenSaveWindowCommon('#=" + codeProperty + "#' ,'" + detailsWindowTitle + "' ,'" + detailsUrl + "' ,'" + windowsId + "')\"><i class='" + anchorIconCssClass + "'>&nbsp;</i>" + buttonText + "</a> ";
        }

        /// <summary>
        /// Same link as GetDetailsButton, except that properties is inserted unquoted as the first
        /// part of the argument list. The caller therefore supplies the complete argument text, for
        /// example one or more template expressions separated by commas, and
        /// OpenSaveWindowCommonWithParams receives them before the title, URL and window id.
        /// </summary>
        public static string GetDetailsButtonMultiParams(string properties, string detailsWindowTitle, string detailsUrl, string windowsId, string buttonText = "", string anchorCssClass = "", string anchorIconCssClass = "fa-regular fa-file-lines")
        {
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Details : buttonText;
            // An empty class argument falls back to a dropdown-item style, because the parameter's
            // default is an empty string rather than the class list.
            anchorCssClass = string.IsNullOrEmpty(anchorCssClass) ? "cursor-pointer dropdown-item d-flex align-items-center" : anchorCssClass;
            return "<a class='" + anchorCssClass + "' onclick=\"OpenSaveWindowCommonWithParams(" + properties + " ,'" + detailsWindowTitle + "' ,'" + detailsUrl + "' ,'" + windowsId + "')\"><i class='" + anchorIconCssClass + "'>&nbsp;</i>" + buttonText + "</a> ";
        }

        /// <summary>
        /// Builds the same call as GetDetailsButtonMultiParams, wrapped in its own li element for
        /// direct use inside a dropdown ul. It defaults to a list icon and to waves-effect
        /// dropdown-item classes. The button text is still included.
        /// </summary>
        public static string GetDetailsButtonMultiParamsNoTextli(string properties, string detailsWindowTitle, string detailsUrl, string windowsId, string buttonText = "", string anchorCssClass = "", string anchorIconCssClass = "fa-solid fa-list")
        {
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Details : buttonText;
            anchorCssClass = string.IsNullOrEmpty(anchorCssClass) ? "dropdown-item waves-effect cursor-pointer" : anchorCssClass;
            return "<li><a class='" + anchorCssClass + "' onclick=\"OpenSaveWindowCommonWithParams(" + properties + " ,'" + detailsWindowTitle + "' ,'" + detailsUrl + "' ,'" + windowsId + "')\"><i class='" + anchorIconCssClass + "'>&nbsp;</i>" + buttonText + "</a> </li>";
        }

        /// <summary>
        /// Builds the li-wrapped variant with a glyphicon default icon. There is no fallback for
        /// anchorCssClass, so the default empty value renders class=''.
        /// </summary>
        public static string GetDetailsButtonMultiParamsNotUi(string properties, string detailsWindowTitle, string detailsUrl, string windowsId, string buttonText = "", string anchorCssClass = "", string anchorIconCssClass = "icon glyphicon glyphicon-list")
        {
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Details : buttonText;
            return "<li ><a class='" + anchorCssClass + "' onclick=\"OpenSaveWindowCommonWithParams(" + properties + " ,'" + detailsWindowTitle + "' ,'" + detailsUrl + "' ,'" + windowsId + "')\"><i class='" + anchorIconCssClass + "'>&nbsp;</i>" + buttonText + "</a> </li>";
        }

        /// <summary>
        /// Builds the grid-row edit button. It has the same call shape as GetDetailsButton, with a
        /// quoted '#=codeProperty#' value, but takes the button-style classes and the Edit label as
        /// defaults. Note that buttonText is the last parameter here, whereas in GetDetailsButton
        /// it comes before the class arguments.
        /// </summary>
        public static string GetEditButton(string codeProperty, string editWindowTitle, string editUrl, string windowsId, string anchorCssClass = "btn btn-minier btn-info shadow rounded", string anchorIconCssClass = "fa-regular fa-pen-to-square", string buttonText = "")
        {
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Edit : buttonText;
            return "<a class='" + anchorCssClass + "' onclick=\"OpenSaveWindowCommon('#=" + codeProperty + "#' ,'" + editWindowTitle + "' ,'" + editUrl + "' ,'" + windowsId + "')\"><i class='" + anchorIconCssClass + "'>&nbsp;</i>" + buttonText + "</a> ";
        }

        /// <summary>
        /// Calls the named JavaScript function with only the quoted row value. For example,
        /// jsRedirectFunctionName "GoToEdit" and codeProperty "Id" give
        /// onclick="GoToEdit('#=Id#')". No window title or URL is passed, so the function decides
        /// where to go.
        /// </summary>
        public static string GetEditButtonRedirect(string codeProperty, string jsRedirectFunctionName, string buttonText = "", string anchorCssClass = "btn btn-minier btn-info shadow rounded", string anchorIconCssClass = "fa-regular fa-pen-to-square")
        {
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Edit : buttonText;
            return "<a class='" + anchorCssClass + "' onclick=\"" + jsRedirectFunctionName + "('#=" + codeProperty + "#')\"><i class='" + anchorIconCssClass + "'>&nbsp;</i>" + buttonText + "</a> ";
        }

        /// <summary>
        /// Gives the same markup as GetEditButtonRedirect; only the parameter order differs, with
        /// buttonText placed last after the CSS arguments.
        /// </summary>
        public static string GetEditButtonNotPopup(string codeProperty, string javaScriptFunctionName, string anchorCssClass = "btn btn-minier btn-info shadow rounded", string anchorIconCssClass = "fa-regular fa-pen-to-square", string buttonText = "")
        {
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Edit : buttonText;
            return "<a class='" + anchorCssClass + "' onclick=\"" + javaScriptFunctionName + "('#=" + codeProperty + "#')\"><i class='" + anchorIconCssClass + "'>&nbsp;</i>" + buttonText + "</a> ";
        }

        /// <summary>
        /// Opens a save window for the row, like GetEditButton, but always shows the
        /// JobConditionsLabel text from the recruitment resources, and there is no text parameter.
        /// </summary>
        public static string GetJobConditionButton(string codeProperty, string editWindowTitle, string editUrl, string windowsId, string anchorCssClass = "btn btn-minier shadow rounded", string anchorIconCssClass = "icon glyphicon glyphicon-list")
        {
            return "<a class='" + anchorCssClass + "' onclick=\"OpenSaveWindowCommon('#=" + codeProperty + "#' ,'" + editWindowTitle + "' ,'" + editUrl + "' ,'" + windowsId + "')\"><i class='" + anchorIconCssClass + "'>&nbsp;</i>" + Models.Recruitment.Resources.JobRes.JobConditionsLabel + "</a> ";
        }

        /// <summary>
        /// Unlike the edit builders, the row value #=codeProperty# is not wrapped in quotes, so the
        /// target function receives it as a bare JavaScript token, which suits numeric ids.
        /// GetDeleteButtonSprit can add quotes instead. IsRtl goes through string.Format, so the
        /// function receives the string 'True' or 'False'.
        /// </summary>
        public static string GetDeleteButton(string codeProperty, string deleteUrl, string gridId, string anchorCssClass = "btn btn-minier btn-danger shadow rounded", string anchorIconCssClass = "ace-icon fa fa-trash-o", string buttonText = "", string confirmMessage = "", string funcationName = "")
        {
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Delete : buttonText;
            confirmMessage = string.IsNullOrEmpty(confirmMessage) ? ValidationMessageRes.DeleteMessage : confirmMessage;
            // Lets a caller replace DeleteCommon with another function that takes the same
            // eight-argument signature: id, title, message, rtl flag, URL, grid id. The shared
            // icon class is also passed in.
            funcationName = string.IsNullOrEmpty(funcationName) ? "DeleteCommon" : funcationName;
            return string.Format("<a class='{0}' onclick=\"{1}(#={2}#, '{3}', '{4}', '{5}', '{6}','{7}')\"><i class='{8}'>&nbsp;</i>", anchorCssClass, funcationName, codeProperty, ValidationMessageRes.Information, confirmMessage, Helper.CommonHelper.IsRtl, deleteUrl, gridId, anchorIconCssClass) + buttonText + "</a> ";
        }

        /// <summary>
        /// Multi-value form of GetDeleteButton. The properties text becomes the leading unquoted
        /// arguments of DeleteCommonWithParams, and the confirmation text is always
        /// ValidationMessageRes.DeleteMessage, with no override parameter.
        /// </summary>
        public static string GetDeleteButtonMultiParams(string properties, string deleteUrl, string gridId, string anchorCssClass = "btn btn-minier btn-danger shadow rounded", string anchorIconCssClass = "ace-icon fa fa-trash-o", string buttonText = "")
        {
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Delete : buttonText;
            return string.Format("<a class='{0}' onclick=\"DeleteCommonWithParams({1}, '{2}', '{3}', '{4}', '{5}','{6}')\"><i class='{7}'>&nbsp;</i>", anchorCssClass, properties, ValidationMessageRes.Information, ValidationMessageRes.DeleteMessage, Helper.CommonHelper.IsRtl, deleteUrl, gridId, anchorIconCssClass) + buttonText + "</a> ";
        }
        /// <summary>
        /// Same markup as GetEditButton, but the first arguments come from the caller's unquoted
        /// properties text instead of one quoted row value.
        /// </summary>
        public static string GetEditButtonMultiParams(string properties, string editWindowTitle, string editUrl, string windowsId, string anchorCssClass = "btn btn-minier btn-info shadow rounded", string anchorIconCssClass = "fa-regular fa-pen-to-square", string buttonText = "")
        {
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Edit : buttonText;
            return "<a class='" + anchorCssClass + "' onclick=\"OpenSaveWindowCommonWithParams(" + properties + " ,'" + editWindowTitle + "' ,'" + editUrl + "' ,'" + windowsId + "')\"><i class='" + anchorIconCssClass + "'>&nbsp;</i>" + buttonText + "</a> ";
        }

        /// <summary>
        /// Lets the caller name the JavaScript function that receives (properties, title, url,
        /// windowId) in place of OpenSaveWindowCommonWithParams.
        /// </summary>
        public static string GetEditButtonMultiParamsCustomFunction(string functionName, string properties, string editWindowTitle, string editUrl, string windowsId, string anchorCssClass = "btn btn-minier btn-info shadow rounded", string anchorIconCssClass = "fa-regular fa-pen-to-square", string buttonText = "")
        {
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Edit : buttonText;
            return "<a class='" + anchorCssClass + "' onclick=\"" + functionName + "(" + properties + " ,'" + editWindowTitle + "' ,'" + editUrl + "' ,'" + windowsId + "')\"><i class='" + anchorIconCssClass + "'>&nbsp;</i>" + buttonText + "</a> ";
        }

        /// <summary>
        /// Opens an empty save window, passing the JavaScript literal null as the code, to create a
        /// new record. The template picks the CSS and icon. For example, Child gives '&lt;a
        /// onclick=...&gt;Add&lt;/a&gt;' with no class and no icon.
        /// </summary>
        public static string GetAddButton(string addWindowTitle, string addUrl, string windowsId, AddButtonTemplate addButtonTemplate = ConstantVariables.AddButtonTemplate.Single, string buttonText = "")
        {
            var addButtonCss = addButtonTemplate == AddButtonTemplate.Head ? "class='btn btn-primary shadow rounded'" : addButtonTemplate == AddButtonTemplate.Single ? "class='btn btn-sm btn-primary shadow rounded'" : string.Empty;
            var addBtnIcon = addButtonTemplate == AddButtonTemplate.Single ? "<i class=' fa fa-plus'>&nbsp;</i>" : string.Empty;
            // Only an exact empty string falls back to CommonRes.Add; a null buttonText stays null
            // and is concatenated as nothing, so the anchor has no label.
            buttonText = buttonText == string.Empty ? CommonRes.Add : buttonText;
            return "<a " + addButtonCss + " onclick=\"OpenSaveWindowCommon(null, '" + addWindowTitle + "', '" + addUrl + "', '" + windowsId + "');\">" + addBtnIcon + buttonText + "</a>";
        }
        /// <summary>
        /// For the Single template the label is always CommonRes.Add and addButtonTitle is ignored.
        /// Head and Child show addButtonTitle. The named function is called with no arguments,
        /// because "();" is appended.
        /// </summary>
        public static string GetAddButton(string javaScriptFunctionName, string addButtonTitle, AddButtonTemplate addButtonTemplate = ConstantVariables.AddButtonTemplate.Single)
        {
            var addButtonCss = addButtonTemplate == AddButtonTemplate.Head ? "class='btn btn-primary shadow rounded'" : addButtonTemplate == AddButtonTemplate.Single ? "class='btn btn-sm btn-primary shadow rounded'" : string.Empty;
            var addBtnIcon = addButtonTemplate == AddButtonTemplate.Single ? "<i class='ace-icon fa fa-plus'>&nbsp;</i>" : string.Empty;
            var btnText = addButtonTemplate == AddButtonTemplate.Single ? CommonRes.Add : addButtonTitle;
            return "<a " + addButtonCss + " onclick=\"" + javaScriptFunctionName + "();\">" + addBtnIcon + btnText + "</a>";
        }
        /// <summary>
        /// Builds an icon-only add button whose label appears only in the Bootstrap tooltip title.
        /// colorClass is spliced into both the button and tooltip classes, so "success" gives 'btn
        /// btn-sm btn-success' and 'tooltip-success'. With Head or Child there is no icon and the
        /// anchor has no content.
        /// </summary>
        public static string GetAddButtonEmptytext(string javaScriptFunctionName, string addButtonTitle, AddButtonTemplate addButtonTemplate = ConstantVariables.AddButtonTemplate.Single,string cssIconClass="fa-plus",string colorClass="primary")
        {
            var addButtonCss = addButtonTemplate == AddButtonTemplate.Head ? "class='btn btn-"+colorClass+" shadow rounded  p-2'" : addButtonTemplate == AddButtonTemplate.Single ? "class='btn btn-sm btn-"+colorClass+" shadow rounded  p-2'" : string.Empty;
            var addBtnIcon = addButtonTemplate == AddButtonTemplate.Single ? "<i class=' fa "+cssIconClass+"'>&nbsp;</i>" : string.Empty;  
            var btnText = string.IsNullOrEmpty(addButtonTitle) ? CommonRes.Add : addButtonTitle;
            return "<a data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-"+colorClass+"' title='" + btnText + "' " + addButtonCss + " onclick=\"" + javaScriptFunctionName + "();\">" + addBtnIcon + "</a>";
        }

        /// <summary>
        /// Navigates with a plain href instead of an onclick handler. The label rule matches the
        /// JavaScript overload of GetAddButton: Single always shows Add, and the other templates
        /// show addButtonTitle.
        /// </summary>
        public static string GetAddButtonRedirect(string redirectURL, string addButtonTitle, AddButtonTemplate addButtonTemplate = ConstantVariables.AddButtonTemplate.Single)
        {
            var addButtonCss = addButtonTemplate == AddButtonTemplate.Head ? "class='btn btn-primary shadow rounded'" : addButtonTemplate == AddButtonTemplate.Single ? "class='btn btn-sm btn-primary shadow rounded'" : string.Empty;
            var addBtnIcon = addButtonTemplate == AddButtonTemplate.Single ? "<i class='ace-icon fa fa-plus'>&nbsp;</i>" : string.Empty;
            var btnText = addButtonTemplate == AddButtonTemplate.Single ? CommonRes.Add : addButtonTitle;
            return "<a " + addButtonCss + " href=\"" + redirectURL + "\">" + addBtnIcon + btnText + "</a>";
        }

        /// <summary>
        /// Passes the caller's unquoted properties text to OpenSaveWindowCommonWithParams, so a new
        /// record can start with preset values. Under Single the visible label is Add, and under
        /// the other templates it is the window title.
        /// </summary>
        public static string GetAddButtonMultiParams(string properties, string addWindowTitle, string addUrl, string windowsId, AddButtonTemplate addButtonTemplate = ConstantVariables.AddButtonTemplate.Single)
        {
            var addButtonCss = addButtonTemplate == AddButtonTemplate.Head ? "class='btn btn-primary shadow rounded'" : addButtonTemplate == AddButtonTemplate.Single ? "class='btn btn-sm btn-primary shadow rounded'" : string.Empty;
            var addBtnIcon = addButtonTemplate == AddButtonTemplate.Single ? "<i class='ace-icon fa fa-plus'>&nbsp;</i>" : string.Empty;
            var btnText = addButtonTemplate == AddButtonTemplate.Single ? CommonRes.Add : addWindowTitle;
            return "<a " + addButtonCss + " onclick=\"OpenSaveWindowCommonWithParams(" + properties + ", '" + addWindowTitle + "', '" + addUrl + "', '" + windowsId + "');\">" + addBtnIcon + btnText + "</a>";
        }

        /// <summary>
        /// Wraps each given button string in its own li inside a toggle dropdown. An empty params
        /// list gives the toggle with an empty ul. An empty header falls back to the MsgOptions
        /// text.
        /// </summary>
        public static string GetGridListButtons(string listHeaderTitle = "", params string[] buttonsStringList)
        {
            listHeaderTitle = string.IsNullOrEmpty(listHeaderTitle) ? CommonRes.MsgOptions : listHeaderTitle;
            var html = new StringBuilder("<div class='btn-group'> <button data-toggle='dropdown' class='btn btn-sm btn-primary shadow rounded btn-white dropdown-toggle' aria-expanded='true'> " + listHeaderTitle + " <i class='ace-icon fa fa-angle-down icon-on-right'> </i> </button> <ul class='dropdown-menu'>");

            foreach (var btnString in buttonsStringList)
            {
                html.Append("<li> " + btnString + " </li>");
            }

            html.Append("</ul></div>");
            return html.ToString();
        }

        /// <summary>
        /// Head-style add anchor whose visible text is the window title itself; it is equivalent to
        /// GetAddButton with the Head template and that title as the text.
        /// </summary>
        private static string GetAddHeadButton(string addWindowTitle, string addUrl, string windowsId)
        {
            return "<a class='btn btn-primary shadow rounded' onclick=\"OpenSaveWindowCommon(null, '" + addWindowTitle + "', '" + addUrl + "', '" + windowsId + "');\">" + addWindowTitle + "</a>";
        }

        /// <summary>
        /// Bare anchor with no class, equivalent to the Child template.
        /// </summary>
        private static string GetAddChildButton(string addWindowTitle, string addUrl, string windowsId)
        {
            return "<a onclick=\"OpenSaveWindowCommon(null, '" + addWindowTitle + "', '" + addUrl + "', '" + windowsId + "');\">" + addWindowTitle + "</a>";
        }

        /// <summary>
        /// Builds an icon-only button whose tooltip shows addWindowTitle, or Add when that is
        /// empty. When isRedirectWindow is true, only properties and addUrl reach
        /// OpenRedirectWindowCommonMultiParams, and windowsId and the title are not used in the
        /// call.
        /// </summary>
        public static string GetAddButtonMultiParamsEmptytext(string properties, string addWindowTitle, string addUrl, string windowsId, AddButtonTemplate addButtonTemplate = ConstantVariables.AddButtonTemplate.Single,bool isRedirectWindow=false,string cssIconClass="fa-plus")
        {
            var addButtonCss = addButtonTemplate == AddButtonTemplate.Head ? "class='btn btn-primary shadow rounded'" : addButtonTemplate == AddButtonTemplate.Single ? "class='btn btn-sm btn-primary shadow rounded'" : string.Empty;
            var addBtnIcon = addButtonTemplate == AddButtonTemplate.Single ? "<i class=' fa "+cssIconClass+"'>&nbsp;</i>" : string.Empty;
            var btnText = string.IsNullOrEmpty(addWindowTitle) ?  CommonRes.Add : addWindowTitle;
            var str = "";
            if (isRedirectWindow)
            {
                str = "<a  data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-primary' title='"+btnText+"' " + addButtonCss + " onclick=\"OpenRedirectWindowCommonMultiParams(" + properties + ", '" + addUrl + "');\">" + addBtnIcon  + "</a>";
            }
            else
            {
                // The raw addWindowTitle, even when empty, is passed as the window title here; the
                // Add fallback applies only to the tooltip.
                str = "<a  data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-primary' title='"+btnText+"' " + addButtonCss + " onclick=\"OpenSaveWindowCommonWithParams(" + properties + ", '" + addWindowTitle + "', '" + addUrl + "', '" + windowsId + "');\">" + addBtnIcon + "</a>";
            }
            return str;
        }

        /// <summary>
        /// Unlike the other add builders, this one can bind the new window to a row. A null or
        /// empty codeProperty becomes the JavaScript literal null, and otherwise it becomes a
        /// quoted template value, so "ParentId" gives '#=ParentId#'. The tooltip always uses
        /// addWindowTitle, with no fallback.
        /// </summary>
        public static string GetAddButtonEmptytext(string addWindowTitle, string addUrl, string windowsId = "", bool isRedirectWindow=false, AddButtonTemplate addButtonTemplate = ConstantVariables.AddButtonTemplate.Single, string buttonText="", string cssIconClass = "fa-plus", string codeProperty=null,string colorClass="primary")
        {
            var addButtonCss = addButtonTemplate == AddButtonTemplate.Head ? "class='btn btn-"+colorClass+" shadow rounded mx-2'" : addButtonTemplate == AddButtonTemplate.Single ? "class='btn btn-sm btn-"+colorClass+" shadow rounded p-2 '" : string.Empty;
            var addBtnIcon = addButtonTemplate == AddButtonTemplate.Single ? "<i class=' fa " + cssIconClass + "'></i>" : string.Empty;
            var ParamCodeProperty = string.IsNullOrEmpty(codeProperty) ? "null" : "'#=" + codeProperty + "#'";
            var str = "";
            if (isRedirectWindow)
            {
                // The redirect variant passes only the code and the URL, and never appends
                // buttonText, so it always renders with the icon alone.
                str = "<a style='margin: 0px 8px !important'  data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-" + colorClass + "' title='" + addWindowTitle + "' " + addButtonCss + " onclick=\"OpenRedirectWindowCommon(" + ParamCodeProperty + ", '" + addUrl + "');\">" + addBtnIcon + "</a>";
            }
            else
            {
                // In this branch buttonText is appended after the icon, so a caller can turn the
                // icon-only button into a labelled one.
                str = "<a style='margin: 0px 8px !important' data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-" + colorClass + "' title='" + addWindowTitle + "' " + addButtonCss + " onclick=\"OpenSaveWindowCommon(" + ParamCodeProperty + ", '" + addWindowTitle + "', '" + addUrl + "', '" + windowsId + "');\">" + addBtnIcon + buttonText + "</a>";
            }
            return str;
        }


        /// <summary>
        /// Groups several add actions under one icon toggle. childrenButtons are joined as they
        /// are, with no li wrapping, so each entry must already be dropdown content, such as the
        /// dropdown-item anchor from GetAddDropDownButtons. In right-to-left mode the menu gets
        /// dropdown-menu-right.
        /// </summary>
        public static string GetAddButtonsEmptytext(string headerTitle, List<string>childrenButtons, string cssClass = "primary", string cssIconClass = "fa-plus")
        {
            var str = "<div class='btn-group'>" +
                        "<button type='button' title='"+ headerTitle + "' class='btn btn-label-"+ cssClass +"  dropdown-toggle waves-effect' data-bs-toggle='dropdown' data-bs-placement='top' data-bs-custom-class='tooltip-primary' aria-expanded='false' ><i class=' fa " + cssIconClass + "'>&nbsp;</i></button>" +
                        "<ul class='dropdown-menu "+ (Helper.CommonHelper.IsRtl ? "dropdown-menu-right": "") +"'>" + string.Join("", childrenButtons) +"</ul>" +
                       "</div>";
                        
            return str;
        }
        /// <summary>
        /// onclickFunction is inserted verbatim as the handler, so it must be a full call
        /// expression, for example "AddItem(1)"; nothing is appended.
        /// </summary>
        public static string GetAddDropDownButtons(string onclickFunction, string buttonText = "")
        {
            var str = "<a class='dropdown-item waves-effect' onclick=\"" + onclickFunction + "\">" + buttonText + "</a>";

            return str;
        }
        /// <summary>
        /// jsCallingFunction is followed only by ";", not "();", so the caller passes a complete
        /// call such as "OpenImport()". title is used only as the tooltip. An empty bgBtnClass
        /// yields the classes 'btn-' and 'tooltip-'.
        /// </summary>
        public static string GetAddButtonEmptytextWithJavaScriptFunctionCall(string jsCallingFunction,string title="",string bgBtnClass="", string cssIconClass = "fa-plus", AddButtonTemplate addButtonTemplate = ConstantVariables.AddButtonTemplate.Single)
        {
            var addButtonCss = addButtonTemplate == AddButtonTemplate.Head ? "class='btn btn-" + bgBtnClass + " shadow rounded'" : addButtonTemplate == AddButtonTemplate.Single ? "class='btn btn-sm btn-" + bgBtnClass + " shadow rounded p-2 mx-2'" : string.Empty;
            var addBtnIcon = addButtonTemplate == AddButtonTemplate.Single ? "<i class=' fa " + cssIconClass + "'>&nbsp;</i>" : string.Empty;
  
            return "<a  data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-"+bgBtnClass+"' title='"+title+"' " + addButtonCss + " onclick=\"" + jsCallingFunction +";\">" + addBtnIcon + "</a>";
        }

        /// <summary>
        /// Builds a Kendo row template for a three-dot dropdown. Each dictionary in actions
        /// describes one menu entry, and its ActionType chooses the icon, label, colour and onclick
        /// expression. Values are read through dynamic, so each key's value must have the type its
        /// local variable expects, such as string, bool or string[]; otherwise the assignment fails
        /// at run time. codeProperty is the default row field for entries that give no IdProperty.
        /// </summary>
        public static string GetActionButtonDropdown(string codeProperty, List<Dictionary<ActionsKeys, dynamic>> actions, string dropdownButtonIcon= "ti ti-dots-vertical text-primary fw-bold")
        {
            var links = string.Empty;
            foreach (var item in actions)
            {
                // A missing ActionType means None, which skips the entry.
                ActionTypes actType = item.ContainsKey(ActionsKeys.ActionType)  ? item[ActionsKeys.ActionType] : ActionTypes.None;
                // Url is the starting onclick expression. Only Print keeps it unchanged, and every
                // other handled type replaces it.
                string func = item.ContainsKey(ActionsKeys.Url) ? item[ActionsKeys.Url]: string.Empty;
                string icon, text,buttonText, specialFunc, idProperty, paramsProperty, redirectFunc, redirectUrl, editWindowId,deleteGridId,arFlagProperty,encryptFlagProperty,encryptArValProperty,encryptValType,encryptValLength;
                // text first holds the caller's label. Inside the switch it is copied into
                // buttonText and then reused for the icon's colour class, which is why the final
                // markup writes icon + text as the classes of the i element.
                text = item.ContainsKey(ActionsKeys.Text) ? item[ActionsKeys.Text] : "";
                specialFunc = item.ContainsKey(ActionsKeys.SpecialFunc) ? item[ActionsKeys.SpecialFunc] : string.Empty;
                idProperty = item.ContainsKey(ActionsKeys.IdProperty) ? item[ActionsKeys.IdProperty] : codeProperty;
                paramsProperty = item.ContainsKey(ActionsKeys.ParamsProperty) ? item[ActionsKeys.ParamsProperty] : string.Empty;
                string[] jsFunctionParams = item.ContainsKey(ActionsKeys.jsFunctionParams) ? item[ActionsKeys.jsFunctionParams] : new string[0];
                redirectFunc = item.ContainsKey(ActionsKeys.RedirectFunc) ? item[ActionsKeys.RedirectFunc] : string.Empty;
                redirectUrl = item.ContainsKey(ActionsKeys.RedirectUrl) ? item[ActionsKeys.RedirectUrl] : string.Empty;
                editWindowId = item.ContainsKey(ActionsKeys.EditWindowId) ? item[ActionsKeys.EditWindowId] : string.Empty;
                deleteGridId = item.ContainsKey(ActionsKeys.DeleteGridId) ? item[ActionsKeys.DeleteGridId]: string.Empty;
                arFlagProperty = item.ContainsKey(ActionsKeys.ArFlagProperty) ? item[ActionsKeys.ArFlagProperty]: string.Empty;
                encryptFlagProperty = item.ContainsKey(ActionsKeys.EncryptFlagProperty) ? item[ActionsKeys.EncryptFlagProperty]: string.Empty;
                encryptArValProperty = item.ContainsKey(ActionsKeys.EncryptArValProperty) ? item[ActionsKeys.EncryptArValProperty]: string.Empty;
                encryptValType = item.ContainsKey(ActionsKeys.EncryptValTypeProperty) ? item[ActionsKeys.EncryptValTypeProperty]: string.Empty;
                encryptValLength = item.ContainsKey(ActionsKeys.EncryptValLengthProperty) ? item[ActionsKeys.EncryptValLengthProperty]: string.Empty;
                // Only a boxed bool is accepted. Any other value, including the string "true",
                // leaves isOpenRedirect false and so selects the popup-window path.
                var isOpenRedirect = item.ContainsKey(ActionsKeys.isOpenRedirect) && item[ActionsKeys.isOpenRedirect] is bool ?(bool)item[ActionsKeys.isOpenRedirect]: false;
                // The same rule applies to this flag. Through string interpolation it reaches
                // JavaScript as the string 'True' or 'False'.
                var isDisableReasonApiUrlProperty = item.ContainsKey(ActionsKeys.IsDisableReasonApiUrlProperty) && item[ActionsKeys.IsDisableReasonApiUrlProperty] is bool ? (bool)item[ActionsKeys.IsDisableReasonApiUrlProperty] : false;
                // After the switch, each case has set icon, buttonText, text (now a colour class)
                // and func. The None and default cases continue, so entries of unknown types
                // produce no markup.
                switch (actType)
                {
                    case ActionTypes.None:
                        continue;
                    case ActionTypes.Details:
                        icon = "fa-regular fa-file-lines";
                        buttonText = string.IsNullOrEmpty(text) ? CommonRes.Details : text;
                        text = item.ContainsKey(ActionsKeys.Colors_Class) ? item[ActionsKeys.Colors_Class] : "text-info";
                        // Three ways to open the target. If any encryption setting is present, the
                        // id goes through OpenCommonEncryptUrl. Otherwise a RedirectFunc is called
                        // with ParamsProperty. Otherwise the page redirects with the quoted id.
                        // When isOpenRedirect is false, the popup branch runs instead.
                        if (isOpenRedirect)
                        {
                            if (!string.IsNullOrEmpty(encryptValType) || !string.IsNullOrEmpty(encryptValLength) || !string.IsNullOrEmpty(encryptFlagProperty))
                            {
                                func = "OpenCommonEncryptUrl('#=" + idProperty + "#','" + encryptValType + "','" + encryptValLength + "','" + encryptFlagProperty + "')";
                            }
                            else if (!string.IsNullOrEmpty(redirectFunc))
                            {
                                func = redirectFunc + "(" + paramsProperty + ")";

                            }
                            else
                            {
                                func = "OpenRedirectWindowCommon('#=" + idProperty + "#','" + redirectUrl + "')";
                            }
                        }
                        else
                        {
                            // The Details popup always uses the localized Details title, even when
                            // a custom Text was supplied.
                            func = "OpenSaveWindowCommon('#=" + idProperty + "#', '" + CommonRes.Details + "', '" + redirectUrl + "', '" + editWindowId + "')";
                        }
                        break;
                    // Print sets no function of its own, so the caller's Url entry is used as the
                    // onclick expression, or an empty handler when none is given.
                    case ActionTypes.Print:
                        icon = "fa-regular fa-print";
                        buttonText = string.IsNullOrEmpty(text) ? CommonRes.MsgPrint : text;
                        text = item.ContainsKey(ActionsKeys.Colors_Class) ? item[ActionsKeys.Colors_Class] : "text-info";
                        break;
                    case ActionTypes.EditAjax:
                        icon = item.ContainsKey(ActionsKeys.Icon) ? item[ActionsKeys.Icon] : "fa-regular fa-pen-to-square";
                        buttonText = string.IsNullOrEmpty(text) ? CommonRes.Edit : text;
                        text = item.ContainsKey(ActionsKeys.Colors_Class) ? item[ActionsKeys.Colors_Class] : "text-primary";
                        if (isOpenRedirect)
                        {
                            if (!string.IsNullOrEmpty(encryptValType) || !string.IsNullOrEmpty(encryptValLength) || !string.IsNullOrEmpty(encryptFlagProperty))
                            {
                                // Unlike the Details encryption call, this one also passes the
                                // disable-reason flag as a fifth argument. The Details and View
                                // cases pass only four.
                                func = $"OpenCommonEncryptUrl('#={idProperty}#','{encryptValType}','{encryptValLength}','{encryptFlagProperty}','{isDisableReasonApiUrlProperty}')";
                            }
                            else if (!string.IsNullOrEmpty(redirectFunc))
                            {
                                func = redirectFunc + "(" + paramsProperty + ")";

                            }
                            else
                            {
                                func = "OpenRedirectWindowCommon('#=" + idProperty + "#','" + redirectUrl + "')";
                            }
                        }
                        else
                        {
                            // The popup title is the resolved button text, so a custom Text
                            // becomes both the menu label and the window title.
                            func = "OpenSaveWindowCommon('#=" + idProperty + "#', '" + buttonText + "', '" + redirectUrl + "', '" + editWindowId + "')";
                        }
                        break;
                    // Same choice as EditAjax, but the unquoted ParamsProperty text replaces the
                    // single quoted id, and there is no RedirectFunc branch.
                    case ActionTypes.EditAjaxMultiParam:
                        icon = item.ContainsKey(ActionsKeys.Icon) ? item[ActionsKeys.Icon] : "fa-solid fa-thumbtack";
                        buttonText = string.IsNullOrEmpty(text) ? CommonRes.Edit : text;
                        text = item.ContainsKey(ActionsKeys.Colors_Class) ? item[ActionsKeys.Colors_Class] : "text-primary";
                         
                        if (isOpenRedirect)
                        {
                            if(!string.IsNullOrEmpty(encryptValType) || !string.IsNullOrEmpty(encryptValLength) || !string.IsNullOrEmpty(encryptFlagProperty))
                            {
                                func = $"OpenCommonEncryptUrlMultiParams({paramsProperty}, '{encryptValType}', '{encryptValLength}', '{encryptFlagProperty}','{isDisableReasonApiUrlProperty}')";
                            }
                            else
                            {
                                func = $"OpenRedirectWindowCommonMultiParams({paramsProperty}, '{redirectUrl}','{isDisableReasonApiUrlProperty}')";
                            }
                        }
                        else
                        {
                            func = "OpenSaveWindowCommonWithParams(" + paramsProperty + ", '" + buttonText + "', '" + redirectUrl + "', '" + editWindowId + "')";
                        }
                        
                        break;
                    // Icon and colour are fixed for Delete; Icon and Colors_Class entries are
                    // ignored. The confirmation goes through ConfirmActionSwal with the quoted row
                    // id, the delete message, the RTL string and RedirectUrl as the endpoint.
                    case ActionTypes.Delete:
                        icon = "fa fa-trash-o";
                        buttonText = string.IsNullOrEmpty(text) ? CommonRes.Delete : text;
                        text = "text-danger";
                        func = string.Format("ConfirmActionSwal('#={0}#', '{1}', '{2}', '{3}', '{4}', '{5}')", idProperty, ValidationMessageRes.Information, ValidationMessageRes.DeleteMessage, Helper.CommonHelper.IsRtl, redirectUrl, deleteGridId);
                        break;
                    case ActionTypes.Ativate:
                        icon = item.ContainsKey(ActionsKeys.Icon) ? item[ActionsKeys.Icon] : "fa-solid fa-check";
                        // No fallback applies to the label here, so an activate entry without Text
                        // shows only its icon.
                        buttonText = text;
                        text = item.ContainsKey(ActionsKeys.Colors_Class) ? item[ActionsKeys.Colors_Class] : "text-sandstone";
                        // SpecialFunc is passed in the message position of ConfirmActionSwal, so
                        // for these confirm actions it carries the confirmation text. DeleteGridId
                        // names the grid in every one of them.
                        func = string.Format("ConfirmActionSwal('#={0}#', '{1}', '{2}', '{3}', '{4}', '{5}')", idProperty, ValidationMessageRes.Information, specialFunc, Helper.CommonHelper.IsRtl, redirectUrl, deleteGridId);
                        break;
                    // Multi-parameter form of Ativate, with ParamsProperty inserted unquoted in
                    // place of the quoted id.
                    case ActionTypes.ActivateMultiParams:
                        icon = item.ContainsKey(ActionsKeys.Icon) ? item[ActionsKeys.Icon] : "fa-solid fa-check";
                        buttonText = text;
                        text = item.ContainsKey(ActionsKeys.Colors_Class) ? item[ActionsKeys.Colors_Class] : "text-sandstone";
                        func = string.Format("ConfirmActionMultiParamsSwal({0}, '{1}', '{2}', '{3}', '{4}', '{5}')", paramsProperty, ValidationMessageRes.Information, specialFunc, Helper.CommonHelper.IsRtl, redirectUrl, deleteGridId);
                        break;
                    // ActionSwitchWithParameters and ActionWithMultipleParameters follow the
                    // Ativate pattern, but call ConfirmParametersActionSwal or
                    // ConfirmMultipleParametersActionSwal instead. The first takes a quoted id and
                    // the second takes the unquoted ParamsProperty text.
                    case ActionTypes.ActionSwitchWithParameters:
                        icon = item.ContainsKey(ActionsKeys.Icon) ? item[ActionsKeys.Icon] : "fa-solid fa-check";
                        buttonText = text;
                        text = item.ContainsKey(ActionsKeys.Colors_Class) ? item[ActionsKeys.Colors_Class] : "text-sandstone";
                        func = string.Format("ConfirmParametersActionSwal('#={0}#', '{1}', '{2}', '{3}', '{4}', '{5}')", idProperty, ValidationMessageRes.Information, specialFunc, Helper.CommonHelper.IsRtl, redirectUrl, deleteGridId);
                        break;
                    case ActionTypes.ActionWithMultipleParameters:
                        icon = item.ContainsKey(ActionsKeys.Icon) ? item[ActionsKeys.Icon] : "fa-solid fa-check";
                        buttonText = text;
                        text = item.ContainsKey(ActionsKeys.Colors_Class) ? item[ActionsKeys.Colors_Class] : "text-sandstone";
                        func = string.Format("ConfirmMultipleParametersActionSwal({0}, '{1}', '{2}', '{3}', '{4}', '{5}')", paramsProperty, ValidationMessageRes.Information, specialFunc, Helper.CommonHelper.IsRtl, redirectUrl, deleteGridId);
                        break;
                    // Same as Details except for the defaults: View label, thumbtack icon, muted
                    // colour. It has no RedirectFunc branch, and the popup title is the resolved
                    // button text.
                    case ActionTypes.View:
                        icon = item.ContainsKey(ActionsKeys.Icon) ? item[ActionsKeys.Icon] : "fa-solid fa-thumbtack";
                        buttonText = string.IsNullOrEmpty(text) ? CommonRes.ViewLabel : text;
                        text = item.ContainsKey(ActionsKeys.Colors_Class) ? item[ActionsKeys.Colors_Class] : "text-Muted-blue";
                        if (isOpenRedirect)
                        {
                            if (!string.IsNullOrEmpty(encryptValType) || !string.IsNullOrEmpty(encryptValLength) || !string.IsNullOrEmpty(encryptFlagProperty))
                            {
                                func = "OpenCommonEncryptUrl('#=" + idProperty + "#','" + encryptValType + "','" + encryptValLength + "','" + encryptFlagProperty + "')";
                            }
                            else
                            {
                                func = "OpenRedirectWindowCommon('#=" + idProperty + "#','" + redirectUrl + "')";
                            }
                        }
                        else
                        {
                            func = "OpenSaveWindowCommon('#=" + idProperty + "#', '" + buttonText + "', '" + redirectUrl + "', '" + editWindowId + "')";
                        }
                        break;
                    // The label is always CommonRes.Delete, and the Text entry is ignored. The
                    // browser's event object goes first, and no row id or URL is passed; only the
                    // title, the message (SpecialFunc or the default delete text), the RTL string
                    // and the grid id follow.
                    case ActionTypes.DeleteCustom:
                        icon = "fa fa-trash-o";
                        buttonText = CommonRes.Delete;
                        text = "text-danger";
                        specialFunc = string.IsNullOrEmpty(specialFunc) ? ValidationMessageRes.DeleteMessage : specialFunc;
                        func = string.Format("DeleteAlertCustem(event,'{0}', '{1}', '{2}','{3}')", ValidationMessageRes.Information, specialFunc, Helper.CommonHelper.IsRtl, deleteGridId);
                        break;
                    // Calls RedirectFunc with ParamsProperty as the argument list, for example
                    // RedirectFunc "ShowLog" and ParamsProperty "'#=Id#'" give ShowLog('#=Id#').
                    case ActionTypes.CustomFunction:
                        icon = item.ContainsKey(ActionsKeys.Icon) ? item[ActionsKeys.Icon] : "fa-solid fa-thumbtack";
                        buttonText = string.IsNullOrEmpty(text) ? CommonRes.ViewLabel : text;
                        text = item.ContainsKey(ActionsKeys.Colors_Class) ? item[ActionsKeys.Colors_Class] : "text-Muted-blue";
                        func = redirectFunc + "(" + paramsProperty + ")";
                        break;
                    default:
                        continue;
                }
                // Entries with jsFunctionParams are shown only when all their conditions hold. For
                // example, ["IsActive","CanEdit"] gives '#if(IsActive&&CanEdit){#<li>…</li>#}#'.
                // This wrap applies only when at least one of ArFlagProperty and
                // EncryptArValProperty is empty; when both are set the entry falls through to the
                // plain link below.
                if (jsFunctionParams.Length != 0)
                {
                    if (string.IsNullOrEmpty(arFlagProperty) || string.IsNullOrEmpty(encryptArValProperty))
                    {
                        var result = string.Join("&&", jsFunctionParams);
                        var conditionOpen = "#if(" + result + "){#";
                        var conditionClose = "#}#";
                        links += conditionOpen + "<li><a class='dropdown-item waves-effect cursor-pointer' onclick=\"" + func + "\"><i class='" + icon + " " + text + " me-1'></i> " + buttonText + "</a></li>" + conditionClose;
                        continue;
                    }
                }
                else if (!string.IsNullOrEmpty(arFlagProperty) || !string.IsNullOrEmpty(encryptArValProperty))
                {
                    // With no jsFunctionParams, ArFlagProperty and EncryptArValProperty are placed
                    // as raw text before and after the li. This lets a caller supply its own
                    // template prefix and suffix, for example a matching '#if(...){#' and '#}#'.
                    links += arFlagProperty + "<li><a class='dropdown-item waves-effect cursor-pointer' onclick=\"" + func + "\"><i class='" + icon + " " + text + " me-1'></i> " + buttonText + "</a></li>" + encryptArValProperty;
                    continue;
                }
     
                    // Plain entry with no condition.
                    links += "<li><a class='dropdown-item waves-effect cursor-pointer' onclick=\"" + func + "\"><i class='" + icon + " " + text + " me-1'></i> " + buttonText + "</a></li>";
                
            }
            // Gathers every condition string from every action, including actions of type None.
            // The whole menu is OR-ed over them. For example, ["A"] and ["B","C"] give
            // '#if(A||B||C){#', so the toggle is hidden when no conditional entry would show. Each
            // stored value must be a string[], or the cast fails.
            var allCheck = actions.SelectMany(p => p).Where(p => p.Key == ActionsKeys.jsFunctionParams).Select(p => (string[])p.Value).SelectMany(p => p);
            var result1 = string.Join("||", allCheck);
            // When no action has conditions, the menu is emitted without a wrapper.
            var conditionCheckMenu = allCheck.Any() ? "#if(" + result1 + "){#" : string.Empty;
            var closeConditionCheckMenu = allCheck.Any() ? "#}#": string.Empty;


            // The conditional wrapper encloses the whole toggle and list.
            return conditionCheckMenu + " <div style='display: initial;'>"+
                "<div class=''><a class='mt-0 mb-1 dropdown-toggle hide-arrow waves-effect waves-light' data-bs-toggle='dropdown' aria-expanded='false'><i class='" + dropdownButtonIcon + "'></i></a>" +
                "<ul class='dropdown-menu dropdown-menu-end'>" + links + "</ul></div></div> " + closeConditionCheckMenu;
        }

        /// <summary>
        /// Builds a li-wrapped delete item for a dropdown menu. It calls ConfirmActionSwal with the
        /// unquoted #=codeProperty# value, the localized title, the confirmation message, the RTL
        /// string, the URL and the grid id, so it matches the argument order used by the Delete
        /// case of GetActionButtonDropdown.
        /// </summary>
        public static string GetDeleteButtonNew(string codeProperty, string deleteUrl, string gridId, string anchorCssClass = "dropdown-item waves-effect", string anchorIconCssClass = "text-danger fa fa-trash-o", string buttonText = "", string confirmMessage = "")
        {
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Delete : buttonText;
            confirmMessage = string.IsNullOrEmpty(confirmMessage) ? ValidationMessageRes.DeleteMessage : confirmMessage;
            return string.Format("<li><a class='{0}' onclick=\"ConfirmActionSwal(#={1}#, '{2}', '{3}', '{4}', '{5}', '{6}')\"><i class='{7}'>&nbsp;</i> {8}</a></li>", anchorCssClass, codeProperty, ValidationMessageRes.Information, confirmMessage, Helper.CommonHelper.IsRtl, deleteUrl, gridId, anchorIconCssClass, buttonText);
        }

        /// <summary>
        /// Builds an icon-only save button that calls actionBtn + "()" through a javascript: href,
        /// by default Save(). idAttribute is written as whole attribute text, not a bare id, so
        /// "id='btnSave'" is the default and GetActionButtons passes a ready-made attribute.
        /// </summary>
        public static string GetSaveButton(string tooltipText = null, string actionBtn = null, string idAttribute = null)
        {
            tooltipText = string.IsNullOrWhiteSpace(tooltipText) ? Models.Base.Resources.CommonRes.Save : tooltipText;
            actionBtn = string.IsNullOrWhiteSpace(actionBtn) ? "Save" : actionBtn;

            idAttribute = string.IsNullOrWhiteSpace(idAttribute) ? "id='btnSave'" : idAttribute;


            var html = "<a " + idAttribute + " class='btn btn-sm btn-post btn-primary  shadow rounded  mx-1' href='javascript: " + actionBtn + "();' data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-primary' title='" + tooltipText + "'><i class='fa fa-check px-1 pt-1'></i></a>";



            return html;
        }

        /// <summary>
        /// Returns an empty string unless isVisible is true, and isVisible defaults to false, so
        /// callers must pass true explicitly to get markup. The id value is HTML-encoded before it
        /// becomes an attribute.
        /// </summary>
        public static string GetActionButton(string tooltipText = null, string actionBtn = null, string btnCssClass = null, string btnIcon = null, bool isVisible = false, string id = null)
        {
            if (!isVisible)
            {
                return string.Empty;
            }


            tooltipText = string.IsNullOrWhiteSpace(tooltipText) ? Models.Base.Resources.CommonRes.Save : tooltipText;
            actionBtn = string.IsNullOrWhiteSpace(actionBtn) ? "Save" : actionBtn;
            btnCssClass = string.IsNullOrWhiteSpace(btnCssClass) ? "btn-primary" : btnCssClass;
            btnIcon = string.IsNullOrWhiteSpace(btnIcon) ? "fa-check" : btnIcon;
            string extractedIdAttribute = string.IsNullOrWhiteSpace(id) ? string.Empty : ("id='" + System.Net.WebUtility.HtmlEncode(id) + "'");


            // The tooltip class comes from the button class by replacing every "btn-" with
            // "tooltip-", so "btn-success" gives "tooltip-success" and the default "btn-primary"
            // gives "tooltip-primary".
            var html = "<a " + extractedIdAttribute + " class='btn btn-sm btn-post " + btnCssClass + " shadow rounded  mx-1' href='javascript: " + actionBtn + "();' data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='" + btnCssClass.Replace("btn-", "tooltip-") + "' title='" + tooltipText + "'><i class='fa " + btnIcon + " px-2 pt-1'></i></a>";



            return html;
        }

        /// <summary>
        /// Builds an icon-only cancel button calling actionBtn + "()", by default Close(), with the
        /// localized Cancel tooltip.
        /// </summary>
        public static string GetCloseButton(string tooltipText = null, string actionBtn = null)
        {
            tooltipText = string.IsNullOrWhiteSpace(tooltipText) ? Models.Base.Resources.CommonRes.Cancel : tooltipText;
            actionBtn = string.IsNullOrWhiteSpace(actionBtn) ? "Close" : actionBtn;

            var html = "<a class='btn btn-sm btn-secondary shadow rounded mx-1' href='javascript: " + actionBtn + "();' data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-secondary' title='" + tooltipText + "'><i class='fa fa-times px-1 pt-1'></i></a>";

            return html;
        }
        /// <summary>
        /// Builds a form footer bar. The save button comes before the close button in the output,
        /// even though close is built first, and when both flags are false the result is an empty
        /// div. The id is HTML-encoded and passed to GetSaveButton as a complete id attribute.
        /// </summary>
        public static string GetActionButtons(bool canSave,
            bool canCancel = true,
            string saveTooltipText = null,
            string closeTooltipText = null,
            string actionSaveBtn = null,
            string actionCloseBtn = null,
            string id = null)
        {
            string divHeader = "<div class='text-center border-top py-2'> ";
            string divFooter = "</div> ";

            string htmlSaveButton = string.Empty;
            string htmlCloseButton = string.Empty;
            var extractedIdAttribute = string.IsNullOrWhiteSpace(id) ? string.Empty : ("id='" + System.Net.WebUtility.HtmlEncode(id) + "'");
            if (canCancel)
            {
                htmlCloseButton = GetCloseButton(closeTooltipText, actionCloseBtn);
            }

            if (canSave)
            {
                htmlSaveButton = GetSaveButton(saveTooltipText, actionSaveBtn, extractedIdAttribute);
            }

            return divHeader + htmlSaveButton + htmlCloseButton + divFooter;
        }

        /// <summary>
        /// Joins the caller's ready-made buttons in order and appends a close button unless
        /// showCloseButton is false. A null otherButtons array makes string.Join throw
        /// ArgumentNullException.
        /// </summary>
        public static string GetActionButtons(string[] otherButtons,
                bool showCloseButton = true,
                string closeTooltipText = null,
                string actionCloseBtn = null)
        {

            string divHeader = "<div class='text-center border-top py-2'> ";
            string divFooter = "</div> ";
            string htmlCloseButton = showCloseButton ? GetCloseButton(closeTooltipText, actionCloseBtn) : string.Empty;

            return divHeader + string.Join("", otherButtons) + htmlCloseButton + divFooter;
        }

        /// <summary>
        /// Inline style text, not markup, for blocks of grid buttons.
        /// </summary>
        public static string GetGridButtonsStyle()
        {
            return "display: block;text-align: center;";
        }

        /// <summary>
        /// Always renders id='btnSearch', so only one such button can appear on a page without
        /// duplicate ids. GetSearchButtonWithId lets the id vary. actionBtn defaults to the
        /// function btnSearch, called with no arguments.
        /// </summary>
        public static string GetSearchButton(string tooltipText = null, string actionBtn = null, string icon = null, string btnCssClass = null)
        {
            tooltipText = string.IsNullOrWhiteSpace(tooltipText) ? Models.Base.Resources.CommonRes.Search : tooltipText;
            actionBtn = string.IsNullOrWhiteSpace(actionBtn) ? "btnSearch" : actionBtn;
            icon = string.IsNullOrWhiteSpace(icon) ? "fa-search" : icon;
            btnCssClass = string.IsNullOrWhiteSpace(btnCssClass) ? "bg-info" : btnCssClass;

            var html = "<a id='btnSearch' class='btn btn-sm  shadow rounded " + btnCssClass + " ' href='javascript: " + actionBtn + "();' data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-primary' title='" + tooltipText + "' style=''><i class='fa " + icon + " px-2 pt-1 text-white '></i></a>";
            return html;
        }

        /// <summary>
        /// Same as GetSearchButton, with strId used as the element id and btnSearch as the
        /// fallback.
        /// </summary>
        public static string GetSearchButtonWithId(string tooltipText = null, string actionBtn = null, string icon = null, string btnCssClass = null,string strId = null)
        {
            tooltipText = string.IsNullOrWhiteSpace(tooltipText) ? Models.Base.Resources.CommonRes.Search : tooltipText;
            actionBtn = string.IsNullOrWhiteSpace(actionBtn) ? "btnSearch" : actionBtn;
            strId = string.IsNullOrWhiteSpace(strId) ? "btnSearch" : strId;
            icon = string.IsNullOrWhiteSpace(icon) ? "fa-search" : icon;
            btnCssClass = string.IsNullOrWhiteSpace(btnCssClass) ? "bg-info" : btnCssClass;

            var html = "<a id='"+strId+"' class='btn btn-sm  shadow rounded " + btnCssClass + " ' href='javascript: " + actionBtn + "();' data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-primary' title='" + tooltipText + "' style=''><i class='fa " + icon + " px-2 pt-1 text-white '></i></a>";
            return html;
        }
        /// <summary>
        /// Calls btnSearch("grid", "form"), using escaped double quotes because the href itself is
        /// single-quoted. The form id defaults to frmSearch.
        /// </summary>
        public static string GetSearchButtonCommon(string gridName, string formId = null)
        {
            formId = string.IsNullOrWhiteSpace(formId) ? "frmSearch" : formId;
            var html = "<a class='btn btn-sm  shadow rounded bg-info ' href='javascript: btnSearch(\"" + gridName + "\", \"" + formId + "\");' data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-info' title='"+ Models.Base.Resources.CommonRes.Search + "' style=''><i class='fa fa-search px-2 pt-1 text-white '></i></a>";
            return html;
        }
        /// <summary>
        /// Builds an icon-only delete badge. isCodeIsDigit decides whether the row value is quoted.
        /// When it is true, "Id" gives ConfirmActionSwal(#=Id#, …) for numeric keys; when it is
        /// false, "Code" gives ConfirmActionSwal('#=Code#', …) so string keys stay valid
        /// JavaScript. buttonText is used only as the tooltip.
        /// </summary>
        public static string GetDeleteButtonSprit(string codeProperty,string deleteUrl, string gridId, bool isCodeIsDigit = true, string anchorCssClass = "waves-effect", string anchorIconCssClass = "text-danger fa fa-trash-o fa-2x", string buttonText = "", string confirmMessage = "")
        {
            buttonText = string.IsNullOrEmpty(buttonText) ? CommonRes.Delete : buttonText;
            confirmMessage = string.IsNullOrEmpty(confirmMessage) ? ValidationMessageRes.DeleteMessage : confirmMessage;
            var parameter = isCodeIsDigit ? "" : "'";
            return string.Format("<a class='{0}  btn badge' data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-danger' title='{1}'  onclick=\"ConfirmActionSwal({2}#={3}#{4}, '{5}', '{6}', '{7}', '{8}', '{9}')\"><i class='{10}'>&nbsp;</i></a>", anchorCssClass,buttonText, parameter, codeProperty, parameter, ValidationMessageRes.Information, confirmMessage, Helper.CommonHelper.IsRtl, deleteUrl, gridId, anchorIconCssClass);
        }
        /// <summary>
        /// Renders a Yes badge when all the template expressions are true and a No badge otherwise.
        /// For example, "IsActive","IsPaid" gives
        /// '#if(IsActive&amp;&amp;IsPaid){#…Yes…#}else{#…No…#}#'.
        /// </summary>
        public static string GetKendoGridColumnYesNoAnd(params string[] properties)
        {
            var result = string.Join("&&", properties);

            return "#if("+result+"){#<div class='badge rounded bg-label-success px-4'> " + CommonRes.Yes + "</div>#"+"}else{#<div class='badge rounded bg-label-danger px-5'> " + CommonRes.No + "</div>#}#";
        }
        /// <summary>
        /// OR form of the same badge: Yes when any of the expressions is true.
        /// </summary>
        public static string GetKendoGridColumnYesNoOr(params string[] properties)
        {
            var result = string.Join("||", properties);
            return "#if(" + result + "){#<div class='badge rounded bg-label-success px-4'> " + CommonRes.Yes + "</div>#}else{#<div class='badge rounded bg-label-danger px-5'> " + CommonRes.No + "</div>#}#";
        }
        /// <summary>
        /// Builds an if / else-if chain of badges from parallel arrays, where checkTemplates[i]
        /// selects labels[i]. Arrays of different lengths give an empty string, and empty arrays
        /// also give an empty string because the loop never runs.
        /// </summary>
        public static string GetKendoGridColumnYesNoMultiCases(string[]checkTemplates,string[] labels)
        {
            if (checkTemplates.Length != labels.Length)
            {
                return string.Empty;
            }

            string finalTemplate = "";
            for (int i = 0; i < checkTemplates.Length; i++)
            {
                // The first entry opens the block. With exactly one entry it also closes the
                // block, giving '#if(c0){#<L0>#}#' with no else, so nothing is shown when c0 is
                // false. For example, with two entries the output is '#if(c0){#<L0>#}  else{#
                // <L1>#}#'.
                if (i == 0)
                {
                    finalTemplate += "#if("+ checkTemplates[i] + "){#<div class='badge rounded bg-label-success px-4'> " + labels[i] + "</div>#}" + (checkTemplates.Length == 1 ? "#" : "") + " ";
                }else if (i == checkTemplates.Length-1)
                {
                    // The last entry's condition is never used, because it becomes the
                    // unconditional red else. With two or more entries, only this branch emits the "#" that closes the
                    // template code block. For example, 3 entries give if(c0) L0, else if(c1) L1,
                    // else L2.
                    finalTemplate += "  else{# <div class='badge rounded bg-label-danger px-5'> " + labels[i] + "</div>#}# ";
                }
                else
                {
                    // Middle entries add green else-if branches and leave the template code open
                    // for the next branch.
                    finalTemplate += "  else if(" + checkTemplates[i] + "){#<div class='badge rounded bg-label-success px-4'> " + labels[i] + "</div>#} ";
                }
                
            }

            return finalTemplate;
        }
        /// <summary>
        /// Renders the footer bar from descriptor dictionaries, in list order. Only Type values
        /// "Save", "Close" and "Back" produce a button; entries with another Type or no Type are
        /// skipped. Type is compared through dynamic, so it must be a string.
        /// </summary>
        public static string GenerateFormActionButtons(List<Dictionary<ActionsButtonKeys, dynamic>> actions)
        {
            var parentHtml = "<div class='text-center border-top py-2'>";
            var parentCloseHtml = "</div>";
            var formActions = string.Empty;
            foreach (var item in actions)
            {
                if (item.ContainsKey(ActionsButtonKeys.Type))
                {
                    if (item[ActionsButtonKeys.Type] == "Save")
                    {
                            // For save buttons the defaults are SaveWindowCommon, form frmSave,
                            // empty window and grid ids, and ExtraValidationValid true.
                            // GenerateSaveButton's own default for that flag is false.
                            formActions += GenerateSaveButton(item.ContainsKey(ActionsButtonKeys.ToolTipText) ? item[ActionsButtonKeys.ToolTipText] : null, item.ContainsKey(ActionsButtonKeys.ActionType) ? item[ActionsButtonKeys.ActionType] : "SaveWindowCommon", item.ContainsKey(ActionsButtonKeys.FormId) ? item[ActionsButtonKeys.FormId] : "frmSave", item.ContainsKey(ActionsButtonKeys.WindowId) ? item[ActionsButtonKeys.WindowId] : string.Empty, item.ContainsKey(ActionsButtonKeys.GridId) ? item[ActionsButtonKeys.GridId] : string.Empty, item.ContainsKey(ActionsButtonKeys.ExtraValidationValid) ? item[ActionsButtonKeys.ExtraValidationValid] : true, item.ContainsKey(ActionsButtonKeys.ActionParamFileName) ? item[ActionsButtonKeys.ActionParamFileName] : string.Empty);
                    }
                    else if (item[ActionsButtonKeys.Type] == "Close")
                    {
                            // Close calls CloseSaveWindowCommon with the window id unless an
                            // ActionType is given.
                            formActions += GenerateCloseButton(item.ContainsKey(ActionsButtonKeys.ToolTipText) ? item[ActionsButtonKeys.ToolTipText] : null, item.ContainsKey(ActionsButtonKeys.ActionType) ? item[ActionsButtonKeys.ActionType] : "CloseSaveWindowCommon", item.ContainsKey(ActionsButtonKeys.WindowId) ? item[ActionsButtonKeys.WindowId] : string.Empty);
                    }
                    else if (item[ActionsButtonKeys.Type] == "Back")
                    {
                            // Back uses BackUrl as its href; an empty value makes
                            // GenerateBackButton fall back to history.back().
                            formActions += GenerateBackButton(item.ContainsKey(ActionsButtonKeys.ToolTipText) ? item[ActionsButtonKeys.ToolTipText] : null, item.ContainsKey(ActionsButtonKeys.BackUrl) ? item[ActionsButtonKeys.BackUrl] : string.Empty);
                    }
                }
                
            }

            return parentHtml + formActions + parentCloseHtml;

        }

        /// <summary>
        /// Calls actionBtn with five arguments. The boolean is lowercased so JavaScript gets the
        /// literal true or false, not 'True'. For example, SaveWindowCommon, frmSave, winEdit,
        /// grdItems and true give javascript: SaveWindowCommon('frmSave', 'winEdit', 'grdItems',
        /// true, '').
        /// </summary>
        public static string GenerateSaveButton(string tooltipText = null, string actionBtn = null, string formId = null, string windowId = null, string gridId = null, bool isExtraValidationValid = false, string fileName = null)
        {
            tooltipText = string.IsNullOrWhiteSpace(tooltipText) ? CommonRes.Save : tooltipText;


            var html = "<a class='btn btn-sm btn-primary shadow rounded mx-1 px-4' href=\"javascript: " + actionBtn + "('" + formId + "', '" + windowId + "', '" + gridId + "', " + isExtraValidationValid.ToString().ToLower() + ", '" + fileName + "');\" data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-primary' title='" + tooltipText + "'><i class='ace-icon fa fa-check'></i></a>";

            return html;
        }

        /// <summary>
        /// Builds an icon-only cancel link that calls actionBtn with the window id as its only
        /// quoted argument. Only the tooltip has a fallback here, to the Cancel text.
        /// </summary>
        public static string GenerateCloseButton(string tooltipText = null, string actionBtn = null,  string windowId = null)
        {
            tooltipText = string.IsNullOrWhiteSpace(tooltipText) ? CommonRes.Cancel : tooltipText;
            
            var html = "<a class='btn btn-sm btn shadow rounded mx-1 px-4' href=\"javascript: " + actionBtn + "('" + windowId + "');\" data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-secondary' title='" + tooltipText + "'><i class='ace-icon fa fa-times'></i></a>";

            return html;
        }

        /// <summary>
        /// An empty backUrl makes the link step back in browser history; otherwise backUrl is
        /// written as the href as given.
        /// </summary>
        public static string GenerateBackButton(string tooltipText = null,  string backUrl = null)
        {
            tooltipText = string.IsNullOrWhiteSpace(tooltipText) ? CommonRes.Back : tooltipText;

            backUrl = string.IsNullOrWhiteSpace(backUrl) ? "javascript:history.back();" : backUrl;

            var html = "<a class='btn btn-sm btn shadow rounded mx-1 px-4' href=\"" + backUrl + "\" data-bs-toggle='tooltip' data-bs-placement='top' data-bs-custom-class='tooltip-secondary' title='" + tooltipText + "'><i class='fa fa-exchange'></i> </a>";

            return html;
        }
     
    }
}
