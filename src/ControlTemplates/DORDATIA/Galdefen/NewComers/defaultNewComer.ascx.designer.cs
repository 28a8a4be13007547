namespace DORDATIA.Galdefen.NewComers.ControlTemplates.DORDATIA.Galdefen.NewComers
{
    public partial class defaultNewComer
    {
        protected global::Microsoft.SharePoint.WebControls.SPGridView GridViewNewComer;

        protected global::System.Web.UI.WebControls.Image _imagealluser;

        protected global::System.Web.UI.WebControls.HyperLink _linkNewcomer;
    }
}
