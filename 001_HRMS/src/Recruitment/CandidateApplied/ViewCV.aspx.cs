/*
 * Sends a user without both session ids to the login page. Otherwise it decrypts the `id` query
 * value into a path and reads that file from the server path. It then writes the bytes to the
 * response as a PDF.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using HRMS;
using System.Net;
namespace HRMS.Recruitment.CandidateApplied
{
    public partial class ViewCV : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["s_id"] == null || Session["u_id"] == null)
            {
                Response.Redirect("/Login1.aspx");
            }
            if (!IsPostBack)
            {

               string pth= Global.Decrypt(Request.QueryString["id"].ToString());
                WebClient client = new WebClient();
                // The decrypted path goes through `Server.MapPath`, so it must be a path inside
                // the site.
                byte[] data = client.DownloadData(Server.MapPath(pth));
                if (data != null)
                {
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-length", data.Length.ToString());
                    Response.BinaryWrite(data);

                }
            }
        }
        
    }
}
