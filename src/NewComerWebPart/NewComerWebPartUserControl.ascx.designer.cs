namespace DORDATIA.Galdefen.NewComers.NewComerWebPart
{
    public partial class NewComerWebPartUserControl
    {
        protected global::System.Web.UI.WebControls.Panel PanelMain;
    }
}
