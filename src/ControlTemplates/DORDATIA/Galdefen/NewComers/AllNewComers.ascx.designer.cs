namespace DORDATIA.Galdefen.NewComers.ControlTemplates.DORDATIA.Galdefen.NewComers
{
    public partial class AllNewComers
    {
        protected global::Microsoft.SharePoint.WebControls.SPGridView GridViewNewComer;
        protected global::System.Web.UI.WebControls.Image imageshowall;
        protected global::System.Web.UI.WebControls.HyperLink _linkAddNewcomer;
    }
}
