/*
 * Hosts the new comer views inside one web part by loading a user control chosen from the "page"
 * query string on every request. The edit and list views build their links and return URLs on this
 * same page, so this switch is what moves the user between them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebPartPages;
using System.Web.UI.WebControls.WebParts;


using DORDATIA.Galdefen.NewComers.ModelNewComer;
using DORDATIA.Galdefen.NewComers.PresenterNewComer;
namespace DORDATIA.Galdefen.NewComers.NewComerWebPart
{
    public partial class NewComerWebPartUserControl : UserControl
    {
        private string direction = string.Empty;
        private Presenter _presenter;
        List<NewComer> list;

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {            
            direction = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            string page = Request.QueryString["page"];
            string controlName = string.Empty;
            // Exact, case-sensitive match: "newcomerinfomation" loads the edit form, "allnewcomer"
            // loads the list, and anything else, including a missing parameter, loads the default
            // control.
            switch (page)
            {
                case "newcomerinfomation":
                    controlName = "EditControl.ascx";
                    break;
                case "allnewcomer":
                    controlName = "AllNewComers.ascx";
                    break;
                default:
                    controlName = "defaultNewComer.ascx";
                    break;
            }
            // The control is added during Load on postbacks too, so the child is recreated and its
            // click and paging events can still be raised.
            Control control = LoadControl("~/_controltemplates/DORDATIA.Galdefen.NewComers/" + controlName);
            PanelMain.Controls.Add(control);
            
        }

    }
}
