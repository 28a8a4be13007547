namespace DORDATIA.Galdefen.NewComers.ControlTemplates.DORDATIA.Galdefen.NewComers
{
    public partial class EditControl
    {
        protected global::Microsoft.SharePoint.WebControls.ScriptLink ScriptLink1;
        protected global::Microsoft.SharePoint.WebControls.ScriptLink ScriptLink2;
        protected global::System.Web.UI.WebControls.TextBox _txtFirstName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorFirstname;
        protected global::System.Web.UI.WebControls.Image _image;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorFirstName;
        protected global::System.Web.UI.WebControls.TextBox _txtLastName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorLastName;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorLastName;
        protected global::System.Web.UI.WebControls.TextBox _txtJobTitle;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.TextBox _txtReportTo;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected global::System.Web.UI.WebControls.TextBox _txtProject;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
        protected global::System.Web.UI.WebControls.TextBox _txtSkill;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
        protected global::System.Web.UI.WebControls.TextBox _txtSource;
        protected global::System.Web.UI.WebControls.FileUpload _imageUpload;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
        protected global::System.Web.UI.WebControls.TextBox _txtStartDate;
        protected global::System.Web.UI.WebControls.LinkButton _btUploadPicture;
        protected global::System.Web.UI.WebControls.LinkButton _btDeletePicture;
        protected global::System.Web.UI.WebControls.CompareValidator valDate;
        protected global::System.Web.UI.WebControls.LinkButton _btUpdate;
        protected global::System.Web.UI.WebControls.LinkButton _btDelete;
        protected global::System.Web.UI.WebControls.LinkButton _btCancel;
    }
}
