/*
 * Web part that loads the user control at a fixed template path and adds it as its only child. The
 * attribute hides it from the designer toolbox.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace DORDATIA.Galdefen.NewComers.NewComerWebPart
{
    [ToolboxItemAttribute(false)]
    public class NewComerWebPart : WebPart
    {
        #region Common
        private const string _ascxPath = @"~/_CONTROLTEMPLATES/DORDATIA.Galdefen.NewComers/NewComer/NewComerWebPartUserControl.ascx";
        #endregion

        protected override void CreateChildControls()
        {
            Control control = Page.LoadControl(_ascxPath);
            Controls.Add(control);
        }
    }
}
