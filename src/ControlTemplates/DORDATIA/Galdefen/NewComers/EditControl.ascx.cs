/*
 * Shows one new comer record and lets members of the "HR" group insert, update or delete it and
 * change its picture. The record ID comes from the "value" query string, where -1 means a new
 * record. On the first load the form is put in read-only, edit or insert mode from that ID and the
 * user's group membership. Each request rebuilds the presenter and re-reads the ID, so the click
 * handlers, which run after Page_Load, can use both. Saving, deleting and cancelling redirect to
 * the same page with page=allnewcomer, while the picture handlers stay on the form.
 */
using System;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using DORDATIA.Galdefen.NewComers.ViewNewComer;
using DORDATIA.Galdefen.NewComers.ModelNewComer;
using DORDATIA.Galdefen.NewComers.PresenterNewComer;

namespace DORDATIA.Galdefen.NewComers.ControlTemplates.DORDATIA.Galdefen.NewComers
{ /// <summary>
    /// edit control
    /// </summary>
    public partial class EditControl : System.Web.UI.UserControl, IView
    {
        /// <summary>
        /// Return URL to the list view, built by GetCurrentAbsoluteUrl.
        /// </summary>
        private string direction = string.Empty;
        /// <summary>
        /// -1 stands for a record not yet stored; Page_Load replaces it from the query string on
        /// every request.
        /// </summary>
        private int _idNewComer = -1;
        private Presenter _presenter; 
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            direction = GetCurrentAbsoluteUrl();
            InitView();
            _idNewComer = Convert.ToInt32(Request.QueryString["value"].ToString());
            NewComer nc;
            // Modes are set only on the first request. On postback the controls keep the
            // visibility, text and read-only state they were rendered with.
            if (!IsPostBack)
            {
                if (IsHR() == false)
                {
                    // Users outside the group see the record without edit controls; with -1 they
                    // get an empty read-only form.
                    SetReadOnlyMode();
                    if(_idNewComer!=-1)
                    {
                        nc = _presenter.SelectNewComerByID(_idNewComer);
                        ShowNewComer(nc);
                    }
                }
                else
                {
                    if (_idNewComer != -1)
                    {
                        SetEditMode();
                        nc = _presenter.SelectNewComerByID(_idNewComer);
                        ShowNewComer(nc);
                        
                    }
                    else
                    {
                        SetInsertMode();
                    }
               }
            }
        }//check user have right to modify new comer
        /// <summary>
        /// init the presenter
        /// </summary>
        private void InitView()
        {
            Presenter pren = new Presenter(this);
            AttachPresenter(pren);
        }

        public void AttachPresenter(Presenter presenter)
        {
            if (presenter == null)
                throw new ArgumentNullException("presenter may not be null");
            _presenter = presenter;
        }

        /// <summary>
        /// Get direction to home page
        /// </summary>
        /// <returns></returns>
        private string GetCurrentAbsoluteUrl()
        {
            string currentUrl = System.Web.HttpContext.Current.Request.Url.AbsoluteUri;
            int index = currentUrl.IndexOf("?");
            // Drops the whole query string and asks for the list, so
            // "page.aspx?page=newcomerinfomation&value=5" becomes "page.aspx?page=allnewcomer".
            return currentUrl.Substring(0, index) + "?page=allnewcomer";      
        }

        /// <summary>
        /// Copies every form field into a new record, including whatever the upload control holds,
        /// and returns the presenter's result.
        /// </summary>
        protected int InsertNewComer()
        {

            NewComer newcomer = new NewComer();
            newcomer.FirstName = _txtFirstName.Text;
            newcomer.JobTitle = _txtJobTitle.Text;
            newcomer.LastName = _txtLastName.Text;
            newcomer.PictureUrl = _imageUpload.FileName;
            newcomer.PictureContent = _imageUpload.FileBytes;
            newcomer.Project = _txtProject.Text;
            newcomer.ReportTo = _txtReportTo.Text;
            newcomer.Skill = _txtSkill.Text;
            newcomer.Source = _txtSource.Text;
            // A blank start date leaves StartDate at DateTime.MinValue, which ShowNewComer and the
            // list view treat as no date. Otherwise the text is parsed with the current culture,
            // the same culture ToShortDateString uses for display.
            if (_txtStartDate.Text != string.Empty) newcomer.StartDate = Convert.ToDateTime(_txtStartDate.Text);
            return _presenter.InsertNewComer(newcomer);           

        }

        /// <summary>
        /// Builds a record that carries the current ID and the form values, and returns the
        /// presenter's result.
        /// </summary>
        protected int UpdateNewComer()
        {
            NewComer newcomer = new NewComer();
            newcomer.ID = _idNewComer;
            newcomer.FirstName = _txtFirstName.Text;
            newcomer.JobTitle = _txtJobTitle.Text;
            newcomer.LastName = _txtLastName.Text;
            // Without a new file the picture fields are left null, so a plain save sends no
            // picture.
            if (_imageUpload.HasFile)
            {
                newcomer.PictureUrl = _imageUpload.FileName;
                newcomer.PictureContent = _imageUpload.FileBytes;
            }
            newcomer.Project = _txtProject.Text;
            newcomer.ReportTo = _txtReportTo.Text;
            newcomer.Skill = _txtSkill.Text;
            newcomer.Source = _txtSource.Text;
            if (_txtStartDate.Text != string.Empty) newcomer.StartDate = Convert.ToDateTime(_txtStartDate.Text);
            return _presenter.UpdateNewComer(newcomer);
        }

        /// <summary>
        /// Same group check as the list view: any exception from the lookup or the check counts as
        /// not a member.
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
        }
        /// <summary>
        /// Hides every action except Cancel and locks all text boxes; DereadOnlyMode is its exact
        /// reverse.
        /// </summary>
        private void SetReadOnlyMode()
        {
            _btUpdate.Visible = false;
            _btDelete.Visible = false;
            _imageUpload.Visible = false;
            _btDeletePicture.Visible = false;
            _btUploadPicture.Visible = false;
            _txtFirstName.ReadOnly = true;
            _txtJobTitle.ReadOnly = true;
            _txtLastName.ReadOnly = true;
            _txtProject.ReadOnly = true;
            _txtReportTo.ReadOnly = true;
            _txtSkill.ReadOnly = true;
            _txtSource.ReadOnly = true;
            _txtStartDate.ReadOnly = true;
        }
        private void DereadOnlyMode()
        {
            _btUpdate.Visible = true;
            _btDelete.Visible = true;
            _imageUpload.Visible = true;
            _btDeletePicture.Visible = true;
            _btUploadPicture.Visible = true;
            _txtFirstName.ReadOnly = false;
            _txtJobTitle.ReadOnly = false;
            _txtLastName.ReadOnly = false;
            _txtProject.ReadOnly = false;
            _txtReportTo.ReadOnly = false;
            _txtSkill.ReadOnly = false;
            _txtSource.ReadOnly = false;
            _txtStartDate.ReadOnly = false;

        }
        /// <summary>
        /// A null record leaves the form as it is, and a start date of DateTime.MinValue leaves the
        /// date box untouched.
        /// </summary>
        private void ShowNewComer(NewComer nc)
        {
            if (nc != null)
            {
                _txtFirstName.Text = nc.FirstName;
                _txtJobTitle.Text = nc.JobTitle;
                _txtLastName.Text = nc.LastName;
                _txtProject.Text = nc.Project;
                _txtReportTo.Text = nc.ReportTo;
                _txtSkill.Text = nc.Skill;
                _txtSource.Text = nc.Source;
                _image.ImageUrl = nc.PictureUrl;
                if (nc.StartDate != DateTime.MinValue) _txtStartDate.Text = nc.StartDate.ToShortDateString();
            }
        }//Show new comer detail
        /// <summary>
        /// Unlocks the form, clears it and relabels the save button. It then hides the delete and
        /// picture actions, because no stored record exists yet for them to act on.
        /// </summary>
        private void SetInsertMode()
        {
            DereadOnlyMode();
            _txtFirstName.Text = string.Empty;
            _txtJobTitle.Text = string.Empty;
            _txtLastName.Text = string.Empty;
            _txtProject.Text = string.Empty;
            _txtReportTo.Text = string.Empty;
            _txtSkill.Text = string.Empty;
            _txtSource.Text = string.Empty;
            _txtStartDate.Text = string.Empty;
            _btUpdate.Text = "Insert";
            _btDelete.Visible = false;
            _btDeletePicture.Visible = false;
            _btUploadPicture.Visible = false;
        }
        /// <summary>
        /// Undoes the insert-mode label and visibility changes. SetEditMode runs it after
        /// DereadOnlyMode, so the picture and delete buttons end up visible.
        /// </summary>
        private void DeinsertMode()
        {
            _btUpdate.Text = "Update";
            _btDelete.Visible = true;
            _btDeletePicture.Visible = true;
            _btUploadPicture.Visible = true;  
        } 
        private void SetEditMode()
        {
            DereadOnlyMode();
            DeinsertMode();
        }

        
        #region event
        protected void _btUpdate_Click1(object sender, EventArgs e)
        {
            // Checked again on the server because hiding the buttons alone does not stop a posted
            // event; invalid input, such as a start date that is not a date, shows the validators'
            // messages instead of being saved.
            if (!IsHR() || !Page.IsValid)
            {
                return;
            }
            // The ID re-read in Page_Load decides between insert and update.
            if (_idNewComer == -1)
            {
                InsertNewComer();
            }
            else
            {
                UpdateNewComer();
            }
            Response.Redirect(direction);
        }

        /// <summary>
        /// Leaves without saving; no group check is needed because nothing is changed.
        /// </summary>
        protected void _btCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect(direction);
        }

        protected void _btDelete_Click1(object sender, EventArgs e)
        {
            if (!IsHR())
            {
                return;
            }
            // With -1 there is no stored record, so the click does nothing and the form stays.
            if (_idNewComer != -1)
            {
                _presenter.DeleteNewComer(_idNewComer);
                Response.Redirect(direction);
            }
        }
        protected void _btUploadPicture_Click(object sender, EventArgs e)
        {
            if (!IsHR())
            {
                return;
            }
            if (_imageUpload.HasFile)
            {
                // The value returned by UpdatePictureNewComer is used as the ID to reload, and the
                // reloaded record is shown on the same form without a redirect.
                NewComer nc = _presenter.SelectNewComerByID(_presenter.UpdatePictureNewComer(_idNewComer, _imageUpload.FileName, _imageUpload.FileBytes));
                ShowNewComer(nc);
            }
        }

        protected void _btDeletePicture_Click(object sender, EventArgs e)
        {
            if (!IsHR())
            {
                return;
            }
            // Only a stored record has a picture to remove.
            if (_idNewComer != -1)
            {
                _presenter.DeletePictureNewComer(_idNewComer);
            }//if(_idNewComer!=-1)
        }//delete picture of new comer
        #endregion

    }
}
