/*
 * Fills a SharePoint grid with every new comer on each page load and sets each visible row's
 * read-more link and photo from the matching record. Page_Load saves the request URL. InitView
 * creates a Presenter, attaches it, asks it for the records, binds them, and then builds links
 * from that URL through ComonFile.getRootPage.
 */
using DORDATIA.Galdefen.NewComers.ModelNewComer;
using DORDATIA.Galdefen.NewComers.PresenterNewComer;
using DORDATIA.Galdefen.NewComers.ViewNewComer;
using Microsoft.SharePoint.WebControls;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DORDATIA.Galdefen.NewComers.ControlTemplates.DORDATIA.Galdefen.NewComers
{
    public partial class defaultNewComer : UserControl, IView
    {
        Presenter _presenter;
        string direction = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Saved before InitView, which builds every link from it.
            direction = HttpContext.Current.Request.Url.AbsoluteUri;
            InitView();
        }
        #region init
        private void InitView()
        {
            Presenter presenter = new Presenter(this);
            this.AttachPresenter(presenter);
            List<NewComer> items = presenter.SelectAllNewComer();
            GridViewNewComer.DataSource = items;
            // When there are no records the model returns null, which binds no rows, so the loop
            // below never runs.
            GridViewNewComer.DataBind();
            int count;
            // Caps the row count at PageSize, so only rows actually rendered are touched. Row i
            // gets items[i], the record at the same position in the bound list.
            if (GridViewNewComer.Rows.Count > GridViewNewComer.PageSize)
                count = GridViewNewComer.PageSize;
            else
                count = GridViewNewComer.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                HyperLink hyperReadmore = (HyperLink)(GridViewNewComer.Rows[i]).FindControl("_readmore");
                // The detail link passes the record's list item ID as the value parameter.
                hyperReadmore.NavigateUrl = ComonFile.getRootPage(direction) + "?page=newcomerinfomation&value=" + items[i].ID.ToString();
                Image image = (Image)(GridViewNewComer.Rows[i]).FindControl("_imageNewComer");
                image.ImageUrl = items[i].PictureUrl;
            }
            _linkNewcomer.NavigateUrl = ComonFile.getRootPage(direction) + "?page=allnewcomer";
        }
        #endregion
        #region IView Members
        public void AttachPresenter(Presenter presenter)
        {
            if (presenter == null)
                throw new System.ArgumentNullException("presenter may not be null");
            _presenter = presenter;
        }
        #endregion
    }
}
