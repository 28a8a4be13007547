/*
 * Lists every new comer in a paged SharePoint grid and adjusts each row after binding, depending
 * on whether the current user belongs to the "HR" group. Page_Load records the request URL and
 * calls InitView, which creates the presenter, loads the full list and binds it.
 * ShowDataToGridView then walks only the rows of the current page. HR members get edit links and
 * an add link that point back at the same page with page=newcomerinfomation and a record ID, or -1
 * for a new record, while other users have those links hidden. Paging rebinds the same list and
 * repeats the row pass.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebPartPages;
using System.Collections.Generic;
using DORDATIA.Galdefen.NewComers.ModelNewComer;
using System.Web.UI.WebControls;
using System.Web.UI;
using DORDATIA.Galdefen.NewComers.ViewNewComer;
using DORDATIA.Galdefen.NewComers.PresenterNewComer;
namespace DORDATIA.Galdefen.NewComers.ControlTemplates.DORDATIA.Galdefen.NewComers
{
    /// <summary>
    /// View listing all new comers
    /// </summary>
    public partial class AllNewComers : System.Web.UI.UserControl, IView
    {
        /// <summary>
        /// Full URL of the current request; getRootPage strips its query string before links are
        /// built from it.
        /// </summary>
        private string direction = string.Empty;
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {          
            // Runs on every request, postbacks included, so the DataSource is bound before the
            // paging handler reads it back as a list.
            direction = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            InitView();//init all data for the view
        }
        /// <summary>
        /// Adds the paging event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.GridViewPageEventArgs"/> instance containing the event data.</param>
        private void oGrid_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            GridViewNewComer.PageIndex = e.NewPageIndex;
            GridViewNewComer.DataBind();
            GridViewNewComer.HeaderRow.Visible = false;
            ShowDataToGridView(e.NewPageIndex);
        }
        private void InitView()
        {
            Presenter pren = new Presenter(this);
            AttachPresenter(pren);
            // The control is recreated on each request, so the handler has to be attached again
            // every time.
            GridViewNewComer.PageIndexChanging += new GridViewPageEventHandler(oGrid_PageIndexChanging);
            GridViewNewComer.PagerTemplate = null;
            List<ModelNewComer.NewComer> ncs = pren.SelectAllNewComer();
            GridViewNewComer.DataSource = ncs;
            GridViewNewComer.DataBind();
            ShowDataToGridView(GridViewNewComer.PageIndex);

        }
        private void ShowDataToGridView(int pageIndex)
        {

            int Max, i;
            if (IsHR() == false)
            {
                // Rows holds only the current page, while the data list holds every item. So i
                // counts list positions and the row index is i minus the page offset: with
                // PageSize 10, pageIndex 2 and 4 rows, i runs 20 to 23 over rows 0 to 3.
                Max = GridViewNewComer.PageSize * pageIndex + GridViewNewComer.Rows.Count;
                for (i = GridViewNewComer.PageSize * pageIndex; i < Max; i++)
                {
                    HyperLink _linkEdit = (HyperLink)GridViewNewComer.Rows[i - GridViewNewComer.PageSize * pageIndex].FindControl("_linkEdit");
                    _linkEdit.Visible = false;
                    Label _lbStartDate = (Label)GridViewNewComer.Rows[i - GridViewNewComer.PageSize * pageIndex].FindControl("_lbStartDate");
                    // A start date that was never set stays at DateTime.MinValue and is shown as
                    // blank.
                    if (DateTime.Parse(_lbStartDate.Text) == DateTime.MinValue)
                    {
                        _lbStartDate.Text = "";
                    }
                }
                _linkAddNewcomer.Visible=false;
            }
            else
            {
                Max = GridViewNewComer.PageSize * pageIndex + GridViewNewComer.Rows.Count;

                for (i = GridViewNewComer.PageSize * pageIndex; i < Max; i++)
                {
                    HyperLink _linkEdit = (HyperLink)GridViewNewComer.Rows[i - GridViewNewComer.PageSize * pageIndex].FindControl("_linkEdit");
                    // The record ID is read from the list at absolute position i, which is the
                    // item shown in this row.
                    _linkEdit.NavigateUrl = ComonFile.getRootPage(direction) + "?page=newcomerinfomation&value=" + ((List<ModelNewComer.NewComer>)GridViewNewComer.DataSource)[i].ID.ToString();
                    Label _lbStartDate = (Label)GridViewNewComer.Rows[i - GridViewNewComer.PageSize * pageIndex].FindControl("_lbStartDate");
                    if (DateTime.Parse(_lbStartDate.Text) == DateTime.MinValue)
                    {
                        _lbStartDate.Text = "";
                    }
                }
                // -1 tells the edit view to open an empty form in insert mode.
                _linkAddNewcomer.NavigateUrl = ComonFile.getRootPage(direction) + "?page=newcomerinfomation&value=-1";
            }
        }//show data to Site Gridview. MinValue is 1/1/0001 

        public void AttachPresenter(Presenter presenter)
        {
            if (presenter == null)
                throw new ArgumentNullException("presenter may not be null");
            _presenter = presenter;
        }

        private Presenter _presenter;
        /// <summary>
        /// If the group lookup or the membership check throws, the user is treated as not HR.
        /// </summary>
        private bool IsHR()
        {
            bool res = false;
            try
            {
                SPWeb web = SPContext.Current.Web;

                res =
                    web.IsCurrentUserMemberOfGroup(
                        web.Groups["HR"].
                            ID);
            }
            catch (Exception)
            {
                return false;
            }
            return res;
        }//check current user is in "HR group"

    }//class
}//namespace
