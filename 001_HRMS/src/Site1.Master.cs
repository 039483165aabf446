/*
 * Serves as the master page for the HR web pages: it sends visitors without both session ids to
 * the login page, and on first load fills the shared header and sidebar. It shows the notification
 * count and list, the effective and today's dates, the profile picture and user name, and a nested
 * sidebar menu built as an HTML string from two tables returned by a stored procedure. While
 * building the menu it compares the current page path, captured into strValue just before, with
 * each link. The matching group's links become a secondary link strip, cached in session under
 * "prvht" and "MenuName" for later pages that match nothing. Notification clicks mark the row
 * seen, then redirect to a relative URL with encrypted query values. The date buttons change the
 * shared system date through Global and reload the page.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Configuration;
using System.Web.UI;
using HRMS;
using System.Web.UI.HtmlControls;


namespace HRMS
{
    public partial class Site1 : System.Web.UI.MasterPage
    {  DataSet ds = new DataSet();
        /// <summary>
        /// Database helper reused by UserLoginImage, Username and update_notify_status, each of
        /// which assigns a fresh instance before use.
        /// </summary>
        Database db_obj;
         /// <summary>
         /// Parameter array filled by get_notification for its stored procedure call.
         /// </summary>
         SqlParameter[] spParam;
        string a;
        /// <summary>
        /// App-relative path of the page being served, for example "~/HR/Leave.aspx". It is set in
        /// Page_Load before generate_menu reads it, so that call order must be kept; generate_menu
        /// strips the "~" and compares the rest with each link's ObjectName.
        /// </summary>
        string strValue;
        string prVal;
        #region  : Events Handling :

        /// <summary>
        /// Runs on every request for any page using this master, before the content page's own work
        /// touches the sidebar or header.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both ids must be present; if either is missing, Response.Redirect ends the response
            // here, so nothing below runs for an anonymous request.
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                    Response.Redirect("/Login1.aspx");
            }

            Global.YMDtoDMY(Global.GetSysDate());
            // The database lookups and menu building run only on the first GET; postbacks skip
            // them.
            if (!IsPostBack)
            {
                // Captured before generate_menu, which reads strValue to find the menu group
                // containing this page.
                strValue = Page.AppRelativeVirtualPath;
                get_notification();
                // The effective-date box shows the shared system date from Global, reordered from
                // year-first to day-first form; btn_submit writes this box back.
                txt_effective_date.Text = Global.YMDtoDMY(Global.GetSysDate());
                // Today's date as two-digit day, two-digit month and four-digit year joined by
                // dashes; btn_reset copies this text into the effective-date box.
                txt_todays_date.Text = DateTime.Now.ToString("dd-MM-yyyy");
                // Also fills the user name label, but only when a current profile picture exists.
                UserLoginImage();
                generate_menu();
            }
        }
        #endregion
        /// <summary>
        /// Handles a confirmation button whose answer arrives in the posted form field
        /// "confirm_value".
        /// </summary>
        public void OnConfirm(object sender, EventArgs e)
        {
            string confirmValue = Request.Form["confirm_value"];
            // Only the exact text "Yes" leads to the login page; any other value, including a
            // missing field, leaves the current page in place.
            if (confirmValue == "Yes")
            {
                Response.Redirect("/Login1.aspx");
            }
            
        }
        /// <summary>
        /// Builds a sidebar tree with the same layout as generate_menu, but from SP_GetMenu, with a
        /// dashboard entry that does not navigate and without the current-page link strip.
        /// </summary>
        private void get_menu()
        {
            try
            {
                Database db_obj = new Database();
                QueryStringModule QSObj = new QueryStringModule();
                DataSet ds = new DataSet();
                string UserID = Session["u_id"].ToString();
                SqlParameter[] spParam = new SqlParameter[3];

                
                spParam[0] = db_obj.dbParameter("@UGrpId", "GroupId", "Int32", "In");
                spParam[1] = db_obj.dbParameter("@MenuCode", "%", "String", "In");
                spParam[2] = db_obj.dbParameter("@OptionAllow", "Y", "String", "In");

                // Tables[0] holds menu nodes (MenuCode, parent PMenuCode, MenuSeq, Allow,
                // Description, MenuImg); Tables[1] holds the pages under each node (MenuCode,
                // ObjectName, Description, MenuDtlSeq, Allow).
                ds = db_obj.Local_GetDataSetSP("SP_GetMenu", spParam);

                if (ds != null && ds.Tables.Count > 0)
                {

                    string menu = "<ul class='sidebar-menu' id='nav-accordion'><li><a class='active' href='javascript:;'><i class='fa fa-dashboard'></i><span>Dashboard</span></a></li>";
                   

                    DataTable item = new DataTable();
                    // Top-level nodes are the allowed rows with an empty PMenuCode. The count is
                    // checked first because CopyToDataTable throws on an empty row array.
                    if (ds.Tables[0].Select("Allow = 'Y' and PMenuCode= ''", "MenuSeq ASC").Count() > 0)
                    {
                        item = (ds.Tables[0].Select("Allow = 'Y' and PMenuCode= ''", "MenuSeq ASC")).CopyToDataTable();
                        for (int i = 0; i < item.Rows.Count; i++)
                        {
                            string MenuCode = item.Rows[i]["MenuCode"].ToString();
                            string MenuDesc = item.Rows[i]["Description"].ToString();
                            string MenuImg = item.Rows[i]["MenuImg"].ToString();


                            // The anchor is left open here and closed further down, either by an
                            // icon plus a nested list when the node has content, or by a plain
                            // "</a></li>" when it has none.
                            menu += "<li class='sub-menu dcjq-parent-li'><a class='dcjq-parent' href='javascript:;'><span>" + MenuDesc + "</span>";

                            

                            // A node gets a collapsible sublist when it has either allowed pages
                            // of its own or allowed child nodes.
                            if ((ds.Tables[1].Select("MenuCode='" + MenuCode + "' and Allow='Y'", "MenuDtlSeq ASC").Count() > 0) || ds.Tables[0].Select("Allow = 'Y' and PMenuCode= '" + MenuCode + "'", "MenuSeq ASC").Count() > 0)
                            {

                                menu += "<span class='dcjq-icon'></span></a><ul style='display: none;' class='sub'>";

                                DataTable subitem1 = new DataTable();

                                // Child nodes are written before the node's own pages (added after
                                // this block), so nested groups appear above direct links in the
                                // sublist.
                                if (ds.Tables[0].Select("Allow = 'Y' and PMenuCode= '" + MenuCode + "'", "MenuSeq ASC").Count() > 0)
                                {
                                    subitem1 = (ds.Tables[0].Select("Allow = 'Y' and PMenuCode= '" + MenuCode + "'", "MenuSeq ASC")).CopyToDataTable();
                                    for (int i2 = 0; i2 < subitem1.Rows.Count; i2++)
                                    {
                                        string MenuCode2 = subitem1.Rows[i2]["MenuCode"].ToString();
                                        string MenuDesc2 = subitem1.Rows[i2]["Description"].ToString();
                                        string MenuImg2 = subitem1.Rows[i2]["MenuImg"].ToString();



                                        menu += "<li class='sub-menu dcjq-parent-li'><a class='dcjq-parent' href='javascript:;'>" + MenuDesc2;


                                        if ((ds.Tables[1].Select("MenuCode='" + MenuCode2 + "' and Allow='Y'", "MenuDtlSeq ASC").Count() > 0) || ds.Tables[0].Select("Allow = 'Y' and PMenuCode= '" + MenuCode2 + "'", "MenuSeq ASC").Count() > 0)
                                        {
                                            menu += "<span class='dcjq-icon'></span></a><ul style='display: none;' class='sub'>";
                                            DataTable subitem2 = new DataTable();

                                            if (ds.Tables[0].Select("Allow = 'Y' and PMenuCode= '" + MenuCode2 + "'", "MenuSeq ASC").Count() > 0)
                                            {
                                                subitem2 = (ds.Tables[0].Select("Allow = 'Y' and PMenuCode= '" + MenuCode2 + "'", "MenuSeq ASC")).CopyToDataTable();
                                                for (int i3 = 0; i3 < subitem2.Rows.Count; i3++)
                                                {
                                                    string MenuCode3 = subitem2.Rows[i3]["MenuCode"].ToString();
                                                    string MenuDesc3 = subitem2.Rows[i3]["Description"].ToString();
                                                    string MenuImg3 = subitem2.Rows[i3]["MenuImg"].ToString();

                                                    // Third-level nodes only list their own pages; no
                                                    // child nodes are looked up below this depth.
                                                    menu += "<li class='sub-menu dcjq-parent-li'><a class='dcjq-parent' href='javascript:;'>" + MenuDesc3;
                                                    DataTable subitemMenu = new DataTable();
                                                    if (ds.Tables[1].Select("MenuCode='" + MenuCode3 + "' and Allow='Y'", "MenuDtlSeq ASC").Count() > 0)
                                                    {
                                                        menu += "<span class='dcjq-icon'></span></a><ul style='display: none;' class='sub'>";
                                                        subitemMenu = (ds.Tables[1].Select("MenuCode='" + MenuCode3 + "' and Allow='Y'", "MenuDtlSeq ASC")).CopyToDataTable();

                                                        if (subitemMenu.Rows.Count > 0)
                                                        {
                                                            for (int i4 = 0; i4 < subitemMenu.Rows.Count; i4++)
                                                            {
                                                                string mnuUrl1 = subitemMenu.Rows[i4]["ObjectName"].ToString();
                                                                string mnuDesc1 = subitemMenu.Rows[i4]["Description"].ToString();

                                                                // The link is ObjectName followed directly by the
                                                                // encrypted "user=<id>" text; no separator is added
                                                                // here, so any "?" or delimiter has to come from
                                                                // ObjectName or Encrypt's output.
                                                                string mnuUrl2 = mnuUrl1 + QSObj.Encrypt("user=" + UserID);
                                                                menu += "<li><a href='" + mnuUrl2 + "'>" + mnuDesc1 + "</a></li>";

                                                            }
                                                        }

                                                        menu += "</ul></li>";

                                                    }
                                                    else
                                                    {
                                                        // A third-level node with no allowed pages is closed
                                                        // as a plain, non-navigating entry.
                                                        menu += "</a></li>";
                                                    }



                                                }
                                            }

                                            DataTable subitemMenu2 = new DataTable();
                                            if (ds.Tables[1].Select("MenuCode='" + MenuCode2 + "' and Allow='Y'", "MenuDtlSeq ASC").Count() > 0)
                                            {
                                                subitemMenu2 = (ds.Tables[1].Select("MenuCode='" + MenuCode2 + "' and Allow='Y'", "MenuDtlSeq ASC")).CopyToDataTable();

                                                if (subitemMenu2.Rows.Count > 0)
                                                {
                                                    for (int i5 = 0; i5 < subitemMenu2.Rows.Count; i5++)
                                                    {
                                                        string mnuUrl3 = subitemMenu2.Rows[i5]["ObjectName"].ToString();
                                                        string mnuDesc3 = subitemMenu2.Rows[i5]["Description"].ToString();

                                                        string mnuUrl4 = mnuUrl3 + QSObj.Encrypt("user=" + UserID);
                                                        menu += "<li><a href='" + mnuUrl4 + "'>" + mnuDesc3 + "</a></li>";

                                                    }
                                                }

                                            }

                                            menu += "</ul></li>";
                                        }
                                        else
                                        {
                                            menu += "</a></li>";
                                        }

                                    }
                                }


                                DataTable subitemMenu3 = new DataTable();
                                if (ds.Tables[1].Select("MenuCode='" + MenuCode + "' and Allow='Y'", "MenuDtlSeq ASC").Count() > 0)
                                {
                                    subitemMenu3 = (ds.Tables[1].Select("MenuCode='" + MenuCode + "' and Allow='Y'", "MenuDtlSeq ASC")).CopyToDataTable();

                                    if (subitemMenu3.Rows.Count > 0)
                                    {
                                        for (int i6 = 0; i6 < subitemMenu3.Rows.Count; i6++)
                                        {
                                            string mnuUrl5 = subitemMenu3.Rows[i6]["ObjectName"].ToString();
                                            string mnuDesc5 = subitemMenu3.Rows[i6]["Description"].ToString();

                                            string mnuUrl6 = mnuUrl5 + QSObj.Encrypt("user=" + UserID);
                                            menu += "<li><a href='" + mnuUrl6 + "'>" + mnuDesc5 + "</a></li>";

                                        }
                                    }

                                }

                                menu += "</ul></li>";

                            }
                            else
                            {
                                menu += "</a></li>";
                            }
                        }
                    }

                    // Closes the outer sidebar list opened with the dashboard entry.
                    menu += "</ul>";

                    ltr.Text = menu;
                }
            }
            catch (Exception ex)
            {
                // Any failure reaches the caller as a plain Exception carrying only the original
                // message text.
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Builds the sidebar for the logged-in user from SP_GET_USERMENU and, in the same pass,
        /// the link strip for the group containing the current page (shown in lt inside dv). It
        /// reads strValue, so Page_Load must set that field first.
        /// </summary>
        private void generate_menu()
        {
            try
            {
                Database db_obj = new Database();
                QueryStringModule QSObj = new QueryStringModule();
                DataSet ds = new DataSet();
                string MenuName = "";

                // Page_Load has already redirected when u_id is missing, so the value is present
                // at this point.
                string UserID = Session["u_id"].ToString();

                SqlParameter[] fetch = new SqlParameter[1];

                fetch[0] = db_obj.dbParameter("@USERID", UserID, "Int32", "In");
                // Returns the same two tables as SP_GetMenu in get_menu: Tables[0] holds the nodes
                // keyed by MenuCode/PMenuCode, and Tables[1] holds the pages per MenuCode with
                // ObjectName as the URL.
                ds = db_obj.Local_GetDataSetSP("SP_GET_USERMENU", fetch);


                if (ds != null && ds.Tables.Count > 0)
                {
                    string menu;
                    // Collects the sibling links of the group whose page matches the current URL;
                    // an empty value after the loops means no link matched.
                    string UnlinkMenu = "";

                    // A policy value of "1" gets the admin dashboard link, and any other value
                    // gets the employee dashboard link. A missing key makes ToString throw, and
                    // the catch below rethrows it.
                    if (Session["UA_Policy"].ToString() == "1")
                    {
                        menu = "<ul class='sidebar-menu' id='nav-accordion'><li><a class='active' href='/HR/Dashboard/AdminDashboard.aspx'><i class='fa fa-dashboard'></i><span>Dashboard</span></a></li>";
                    }
                    else
                    {
                        menu = "<ul class='sidebar-menu' id='nav-accordion'><li><a class='active' href='/HR/Dashboard/EmployeeDashboard.aspx'><i class='fa fa-dashboard'></i><span>Dashboard</span></a></li>";
                    }


                    DataTable item = new DataTable();
                    // Top-level nodes have an empty PMenuCode; the count guard avoids
                    // CopyToDataTable throwing on an empty selection.
                    if (ds.Tables[0].Select("Allow = 'Y' and PMenuCode= ''", "MenuSeq ASC").Count() > 0)
                    {
                        item = (ds.Tables[0].Select("Allow = 'Y' and PMenuCode= ''", "MenuSeq ASC")).CopyToDataTable();
                        for (int i = 0; i < item.Rows.Count; i++)
                        {
                            string MenuCode = item.Rows[i]["MenuCode"].ToString();
                            string MenuDesc = item.Rows[i]["Description"].ToString();
                            string MenuImg = item.Rows[i]["MenuImg"].ToString();


                            menu += "<li class='sub-menu dcjq-parent-li'><a class='dcjq-parent' href='javascript:;'><span>" + MenuDesc + "</span>";



                            // The sublist is opened only if the node has allowed pages or allowed
                            // child nodes; otherwise the else branch closes it as a plain entry.
                            if ((ds.Tables[1].Select("MenuCode='" + MenuCode + "' and Allow='Y'", "MenuDtlSeq ASC").Count() > 0) || ds.Tables[0].Select("Allow = 'Y' and PMenuCode= '" + MenuCode + "'", "MenuSeq ASC").Count() > 0)
                            {

                                menu += "<span class='dcjq-icon'></span></a><ul style='display: none;' class='sub'>";

                                DataTable subitem1 = new DataTable();

                                // Child groups are emitted first; the node's own pages follow
                                // after this block.
                                if (ds.Tables[0].Select("Allow = 'Y' and PMenuCode= '" + MenuCode + "'", "MenuSeq ASC").Count() > 0)
                                {
                                    subitem1 = (ds.Tables[0].Select("Allow = 'Y' and PMenuCode= '" + MenuCode + "'", "MenuSeq ASC")).CopyToDataTable();
                                    for (int i2 = 0; i2 < subitem1.Rows.Count; i2++)
                                    {
                                        string MenuCode2 = subitem1.Rows[i2]["MenuCode"].ToString();
                                        string MenuDesc2 = subitem1.Rows[i2]["Description"].ToString();
                                        string MenuImg2 = subitem1.Rows[i2]["MenuImg"].ToString();



                                        menu += "<li class='sub-menu dcjq-parent-li'><a class='dcjq-parent' href='javascript:;'>" + MenuDesc2;


                                        if ((ds.Tables[1].Select("MenuCode='" + MenuCode2 + "' and Allow='Y'", "MenuDtlSeq ASC").Count() > 0) || ds.Tables[0].Select("Allow = 'Y' and PMenuCode= '" + MenuCode2 + "'", "MenuSeq ASC").Count() > 0)
                                        {
                                            menu += "<span class='dcjq-icon'></span></a><ul style='display: none;' class='sub'>";
                                            DataTable subitem2 = new DataTable();

                                            if (ds.Tables[0].Select("Allow = 'Y' and PMenuCode= '" + MenuCode2 + "'", "MenuSeq ASC").Count() > 0)
                                            {
                                                subitem2 = (ds.Tables[0].Select("Allow = 'Y' and PMenuCode= '" + MenuCode2 + "'", "MenuSeq ASC")).CopyToDataTable();
                                                for (int i3 = 0; i3 < subitem2.Rows.Count; i3++)
                                                {
                                                    string MenuCode3 = subitem2.Rows[i3]["MenuCode"].ToString();
                                                    string MenuDesc3 = subitem2.Rows[i3]["Description"].ToString();
                                                    string MenuImg3 = subitem2.Rows[i3]["MenuImg"].ToString();

                                                    // Third-level node; only its pages are read, and no
                                                    // deeper nodes are looked up.
                                                    menu += "<li class='sub-menu dcjq-parent-li'><a class='dcjq-parent' href='javascript:;'>" + MenuDesc3;
                                                    DataTable subitemMenu = new DataTable();
                                                    if (ds.Tables[1].Select("MenuCode='" + MenuCode3 + "' and Allow='Y'", "MenuDtlSeq ASC").Count() > 0)
                                                    {
                                                        menu += "<span class='dcjq-icon'></span></a><ul style='display: none;' class='sub'>";
                                                        subitemMenu = (ds.Tables[1].Select("MenuCode='" + MenuCode3 + "' and Allow='Y'", "MenuDtlSeq ASC")).CopyToDataTable();

                                                        if (subitemMenu.Rows.Count > 0)
                                                        {
                                                            for (int i4 = 0; i4 < subitemMenu.Rows.Count; i4++)
                                                            {
                                                                string mnuUrl1 = subitemMenu.Rows[i4]["ObjectName"].ToString();
                                                                string mnuDesc1 = subitemMenu.Rows[i4]["Description"].ToString();

                                                                // The link URL is ObjectName with the encrypted user
                                                                // text appended directly.
                                                                string mnuUrl2 = mnuUrl1 + QSObj.Encrypt("user=" + UserID);
                                                                menu += "<li><a href='" + mnuUrl2 + "'>" + mnuDesc1 + "</a></li>";
                                                                // Match test: the current path with "~" removed,
                                                                // such as "/HR/Leave.aspx", must equal ObjectName
                                                                // exactly, including case. On a match, all pages of
                                                                // this node are re-emitted into UnlinkMenu.
                                                                if (strValue.Replace("~", "") == mnuUrl1)
                                                                {
                                                                    for (int i5 = 0; i5 < subitemMenu.Rows.Count; i5++)
                                                                    {
                                                                        string mnuUrl11 = subitemMenu.Rows[i5]["ObjectName"].ToString();
                                                                        string mnuDesc11 = subitemMenu.Rows[i5]["Description"].ToString();

                                                                        string mnuUrl21 = mnuUrl11 + QSObj.Encrypt("user=" + UserID);
                                                                        // The first row restarts UnlinkMenu, so a later
                                                                        // matching group replaces an earlier one instead of
                                                                        // appending to it; the last match in menu order
                                                                        // wins.
                                                                        if (i5 == 0)
                                                                        {
                                                                            UnlinkMenu = "<li><a href='" + mnuUrl21 + "'>" + mnuDesc11 + "</a></li>";
                                                                        }
                                                                        else
                                                                        {
                                                                            UnlinkMenu = UnlinkMenu + "<li><a href='" + mnuUrl21 + "'>" + mnuDesc11 + "</a></li>";
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Interim value only; lt.Text is overwritten after
                                                        // the loops, in both branches of the UnlinkMenu
                                                        // check.
                                                        lt.Text = UnlinkMenu;
                                                        menu += "</ul></li>";
                                                    }
                                                    else
                                                    {
                                                        menu += "</a></li>";
                                                    }



                                                }
                                            }

                                            DataTable subitemMenu2 = new DataTable();
                                            // Pages owned directly by the second-level node,
                                            // listed after its child nodes.
                                            if (ds.Tables[1].Select("MenuCode='" + MenuCode2 + "' and Allow='Y'", "MenuDtlSeq ASC").Count() > 0)
                                            {
                                                subitemMenu2 = (ds.Tables[1].Select("MenuCode='" + MenuCode2 + "' and Allow='Y'", "MenuDtlSeq ASC")).CopyToDataTable();

                                                if (subitemMenu2.Rows.Count > 0)
                                                {
                                                    for (int i5 = 0; i5 < subitemMenu2.Rows.Count; i5++)
                                                    {
                                                        string mnuUrl3 = subitemMenu2.Rows[i5]["ObjectName"].ToString();
                                                        string mnuDesc3 = subitemMenu2.Rows[i5]["Description"].ToString();

                                                        string mnuUrl4 = mnuUrl3 + QSObj.Encrypt("user=" + UserID);
                                                        menu += "<li><a href='" + mnuUrl4 + "'>" + mnuDesc3 + "</a></li>";

                                                        // Same exact-path match as the third level, but this
                                                        // level also records the group's MenuName for the
                                                        // strip label.
                                                        if (strValue.Replace("~", "") == mnuUrl3)
                                                        {
                                                            for (int i7 = 0; i7 < subitemMenu2.Rows.Count; i7++)
                                                            {
                                                                string mnuUrl31 = subitemMenu2.Rows[i7]["ObjectName"].ToString();
                                                                string mnuDesc31 = subitemMenu2.Rows[i7]["Description"].ToString();

                                                                string mnuUrl41 = mnuUrl31 + QSObj.Encrypt("user=" + UserID);
                                                                MenuName = subitemMenu2.Rows[i7]["MenuName"].ToString();
                                                                // Kept in session so a later page that matches no
                                                                // link can still label the cached strip.
                                                                Session["MenuName"] = MenuName;
                                                                if (i7 == 0)
                                                                {
                                                                    UnlinkMenu = "<li><a href='" + mnuUrl41 + "'>" + mnuDesc31 + "</a></li>";
                                                                }
                                                                else
                                                                {
                                                                    UnlinkMenu = UnlinkMenu + "<li><a href='" + mnuUrl41 + "'>" + mnuDesc31 + "</a></li>";
                                                                }
                                                            }
                                                        }

                                                    }
                                                }

                                            }

                                            menu += "</ul></li>";
                                        }
                                        else
                                        {
                                            menu += "</a></li>";
                                        }

                                    }
                                }


                                DataTable subitemMenu3 = new DataTable();
                                // Pages owned directly by the top-level node, listed after its
                                // child groups.
                                if (ds.Tables[1].Select("MenuCode='" + MenuCode + "' and Allow='Y'", "MenuDtlSeq ASC").Count() > 0)
                                {
                                    subitemMenu3 = (ds.Tables[1].Select("MenuCode='" + MenuCode + "' and Allow='Y'", "MenuDtlSeq ASC")).CopyToDataTable();

                                    if (subitemMenu3.Rows.Count > 0)
                                    {
                                        for (int i6 = 0; i6 < subitemMenu3.Rows.Count; i6++)
                                        {
                                            string mnuUrl5 = subitemMenu3.Rows[i6]["ObjectName"].ToString();
                                            string mnuDesc5 = subitemMenu3.Rows[i6]["Description"].ToString();

                                            string mnuUrl6 = mnuUrl5 + QSObj.Encrypt("user=" + UserID);
                                            menu += "<li><a href='" + mnuUrl6 + "'>" + mnuDesc5 + "</a></li>";

                                            // Top-level match: the strip is rebuilt from this
                                            // node's pages and MenuName is stored, the same way as
                                            // at the second level.
                                            if (strValue.Replace("~", "") == mnuUrl5)
                                            {
                                                for (int i8 = 0; i8 < subitemMenu3.Rows.Count; i8++)
                                                {
                                                    string mnuUrl51 = subitemMenu3.Rows[i8]["ObjectName"].ToString();
                                                    string mnuDesc51 = subitemMenu3.Rows[i8]["Description"].ToString();

                                                    string mnuUrl61 = mnuUrl51 + QSObj.Encrypt("user=" + UserID);
                                                    MenuName = subitemMenu3.Rows[i8]["MenuName"].ToString();
                                                    Session["MenuName"] = MenuName;
                                                    if (i8 == 0)
                                                    {
                                                        UnlinkMenu = "<li><a href='" + mnuUrl51 + "'>" + mnuDesc51 + "</a></li>";
                                                    }
                                                    else
                                                    {
                                                        UnlinkMenu = UnlinkMenu + "<li><a href='" + mnuUrl51 + "'>" + mnuDesc51 + "</a></li>";
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }

                                menu += "</ul></li>";

                            }
                            else
                            {


                                menu += "</a></li>";
                            }

                        }
                    }

                    // Closes the outer sidebar list opened with the dashboard entry.
                    menu += "</ul>";
                    ltr.Text = menu;

                    // When this page matched a link, the strip gets the group name as a header and
                    // is cached in Session["prvht"]. A third-level match never sets MenuName, so
                    // the header then shows whatever an earlier match stored in MenuName, which is
                    // empty if nothing else matched.
                    if (UnlinkMenu != "")
                    {
                        lt.Text = "<h4 class='label label-primary' style='font-size:12px'>" + MenuName + "  :</h4>  " + UnlinkMenu;
                        Session["prvht"] = UnlinkMenu;
                        dv.Visible = true;
                    }
                    else
                    {
                        // No match, for example on a dashboard page: the strip last cached by a
                        // matching page is reused, or an empty string if none was cached.
                        UnlinkMenu = Session["prvht"]?.ToString() ?? "";
                        lt.Text = "<h4 class='label label-primary' style='font-size:12px'>" + Session["MenuName"]?.ToString() + "  :</h4>  " + UnlinkMenu;
                        // The strip container is shown only when a cached strip exists; otherwise
                        // dv keeps its markup visibility.
                        if (Session["prvht"] != null)
                        {
                            dv.Visible = true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Loads the user's current profile picture path into the header image and then fills the
        /// user name.
        /// </summary>
        private void UserLoginImage()
        {
            db_obj = new Database();
            ds = new DataSet();
            // Convert.ToInt64 turns the session id into a number before it is placed in the SQL
            // text, so a non-numeric id throws before any query runs.
            ds = db_obj.Local_GetDataSet("select h.att_physical_file_path,u.UserName  from hr_attachments as h " +
                "inner join SMIM_UserProfile_ST as u on u.PERSON_ID=h.person_id where h.is_current_profile='Y' and tag_name='PROFILE_PICTURE' and userid=" + Convert.ToInt64(Session["u_id"]));
            // With no current profile picture, the image keeps its markup source and Username is
            // not called, so the name label stays unfilled.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // If several current rows exist, only the first returned row is used.
                img.Src = ds.Tables[0].Rows[0]["att_physical_file_path"].ToString();
                Username();
            }
        }
        /// <summary>
        /// Called only after UserLoginImage found a picture row for this user, so the join with the
        /// attachments table returns at least one row and Rows[0] exists. The join can return one
        /// row per attachment; the first one is used.
        /// </summary>
        private void Username()
        {
            db_obj = new Database();
            ds = new DataSet();
            ds = db_obj.Local_GetDataSet("select u.UserName from SMIM_UserProfile_ST as u inner join hr_attachments as h on h.person_id=u.PERSON_ID where u.userid=" + Convert.ToInt64(Session["u_id"]));
            username.Text = ds.Tables[0].Rows[0]["UserName"].ToString();
        }
        /// <summary>
        /// Stores the typed date as the shared system date, then redirects to the same URL. The
        /// redirect turns the postback into a fresh GET, so the non-postback branch of Page_Load
        /// runs again and reloads the date box and menu.
        /// </summary>
        protected void btn_submit_Click(object sender, EventArgs e)
        {
            Global.SetSysDate(txt_effective_date.Text);
            Response.Redirect(Request.Url.ToString());
        }

        /// <summary>
        /// Resets the effective date to today's date text and reloads the page the same way as
        /// btn_submit.
        /// </summary>
        protected void btn_reset_Click(object sender, EventArgs e)
        {
            txt_effective_date.Text = txt_todays_date.Text;
            Global.SetSysDate(txt_effective_date.Text);
            Response.Redirect(Request.Url.ToString());
        }

        /// <summary>
        /// Finds the hidden process id in the same repeater item as the clicked link, through the
        /// link's parent container.
        /// </summary>
        protected void hl_notif_onclick(object sender, EventArgs e)
        {
            LinkButton lb = (LinkButton)sender;
            HiddenField hid_prc_id = (HiddenField)lb.Parent.FindControl("hid_prc_id");
            string PRC_ID = hid_prc_id.Value.ToString();
        }
        /// <summary>
        /// Fills the notification badge and dropdown from sp_get_notification, called with the
        /// current user id.
        /// </summary>
        private void get_notification()
        {
            try
            {
                Database db_obj = new Database();
                DataSet ds = new DataSet();
                spParam = new SqlParameter[1];
                spParam[0] = db_obj.dbParameter("@user_id", Session["u_id"].ToString(), "Int32", "In");
                ds = db_obj.Local_GetDataSetSP("sp_get_notification", spParam);
                // Tables[0] carries the count in its first row; a value of 3 gives the badge "3"
                // and the text "You have 3 new notifications".
                if (ds.Tables[0].Rows.Count > 0)
                {
                    lbl_notifications.Text = ds.Tables[0].Rows[0]["notification"].ToString();
                    lbl_notifications2.Text = "You have " + ds.Tables[0].Rows[0]["notification"].ToString() + " new notifications";
                }
                // The repeater is bound only when rows exist; with none, it is not bound on this
                // request.
                if (ds.Tables[1].Rows.Count > 0)
                {
                    Rpt_notification.DataSource = ds.Tables[1];
                    Rpt_notification.DataBind();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Handles a click on one notification in the repeater, reading its hidden fields from the
        /// item that holds the clicked link.
        /// </summary>
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            LinkButton lb = (LinkButton)sender;
            HiddenField hid_prc_id = (HiddenField)lb.Parent.FindControl("hid_prc_id");
            HiddenField hid_url = (HiddenField)lb.Parent.FindControl("hid_url");
            HiddenField hid_seq_no = (HiddenField)lb.Parent.FindControl("hid_seq_no");
            HiddenField hid_subject = (HiddenField)lb.Parent.FindControl("hid_subject");
            HiddenField hid_notify_id = (HiddenField)lb.Parent.FindControl("hid_notify_id");
            string NOTIFY_ID = hid_notify_id.Value.ToString();
            string PRC_ID = hid_prc_id.Value.ToString();
            string URL = hid_url.Value.ToString();
            string SEQ_NO = hid_seq_no.Value.ToString();
            string SUBJECT = hid_subject.Value.ToString();
            // The notification is marked seen before the URL check, so it is marked even when the
            // click goes nowhere.
            update_notify_status(NOTIFY_ID);

            // A URL that fails the relative-path test makes the click end here and leaves the
            // current page in place.
            if (!IsLocalUrl(URL))
            {
                return;
            }

            // The stored URL is treated as a bare path: "?" starts the query, and id, sq and sb
            // each carry a Global.Encrypt result.
            Response.Redirect(URL + "?id=" + Global.Encrypt(PRC_ID) + "&sq=" + Global.Encrypt(SEQ_NO) + "&sb=" + Global.Encrypt(SUBJECT));
        }

        private static bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"))
            {
                return false;
            }
            Uri relative;
            return Uri.TryCreate(url, UriKind.Relative, out relative);
        }

        protected void rpt_notification_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items have none of the looked-up controls, so only data
            // rows are styled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                HiddenField hid_notification_status = (HiddenField)e.Item.FindControl("hid_notify_status");

                string NOTIFY_STATUS = hid_notification_status.Value.ToString();

                /*change the colour of notification*/
                HtmlGenericControl div_ = (HtmlGenericControl)e.Item.FindControl("div_");
                Label lb = (Label)e.Item.FindControl("lb");
                // The label holds the bound timestamp text; Convert.ToDateTime throws if that text
                // is empty or unparsable, which stops the data binding.
                DateTime dt = Convert.ToDateTime(lb.Text);
                // Day, abbreviated month and two-digit year, then two spaces and a 12-hour time
                // with AM/PM.
                string dt1 = String.Format("{0:dd-MMM-yy  hh:mm tt}", dt);
                if (dt1 != "")
                {
                    lb.Text = dt1;
                }
                
                // Status "S" is the value update_notify_status writes once a notification has been
                // opened. Seen items get a grey link, a white background and a visible check mark.
                if (NOTIFY_STATUS == "S")
                {
                    LinkButton NotificationLink = (LinkButton)e.Item.FindControl("LinkButton1");
                    NotificationLink.ForeColor = System.Drawing.Color.LightSlateGray;
                    div_.Style.Add("background-color", "white");
                    HtmlGenericControl div_check = (HtmlGenericControl)e.Item.FindControl("div_check");
                    div_check.Visible = true;

                }
                else
                {
                    // Any other status is shown as unread: the check mark is hidden and the
                    // background is a light grey.
                    HtmlGenericControl div_check = (HtmlGenericControl)e.Item.FindControl("div_check");
                    div_check.Visible = false;
                    div_.Style.Add("background-color", "whitesmoke");
                }
            }
        }

        /// <summary>
        /// Marks one notification as seen, using the database's own clock for SEEN_ON.
        /// </summary>
        private void update_notify_status(string notify_id)
        {
            long notifyId;
            // A notify id that is not a whole number, such as an empty hidden field, skips the
            // update without an error.
            if (!long.TryParse(notify_id, out notifyId))
            {
                return;
            }
            db_obj = new Database();
            // The value is a parsed long, so only digits and an optional sign reach the SQL text.
            db_obj.ExecuteNonQuery("update WF_NOTIFICATION set SEEN_ON = GetDate(),NOTIFY_STATUS = 'S' where NOTIFY_ID =" + notifyId);
        }
        protected void btn_log_out_ServerClick(object sender, EventArgs e)
        {
            // Clearing both ids makes Page_Load on the next master-page request redirect to login.
            // Other session keys, such as "prvht", "MenuName" and "UA_Policy", are left in place.
            Session["s_id"] = null;
            Session["u_id"] = null;
            Response.Redirect("/Login1.aspx?t=O");
        }


    }


}
