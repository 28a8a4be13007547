// Stand-in for SharePoint: the controls the views' markup uses, and the namespaces that the web
// part's files only name in a using directive.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.SharePoint.WebControls
{
    /// <summary>
    /// SharePoint's grid; here the plain GridView.
    /// </summary>
    public class SPGridView : GridView
    {
    }

    /// <summary>
    /// Loads SharePoint's scripts; there are none here, so it renders nothing.
    /// </summary>
    public class ScriptLink : Control
    {
    }
}

namespace Microsoft.SharePoint.Utilities
{
    public static class SPUtility
    {
    }
}

namespace Microsoft.SharePoint.WebPartPages
{
    public class WebPartPage : Page
    {
    }
}
