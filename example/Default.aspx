<%@ Page Language="C#" %>
<%@ Register TagPrefix="NewComers" Namespace="DORDATIA.Galdefen.NewComers.NewComerWebPart" Assembly="DORDATIA.Galdefen.NewComers" %>
<%-- The example site's page, doing SharePoint's part: it hosts one NewComerWebPart in a zone. --%>
<script runat="server">
    // Mono cannot render a WebPart itself, so the zone renders the part's child controls.
    protected void Page_Init(object sender, EventArgs e)
    {
        Zone.SetRenderMethodDelegate(delegate(HtmlTextWriter writer, Control zone)
        {
            foreach (Control child in ((Control)Part).Controls)
                child.RenderControl(writer);
        });
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Newcomers</title>
</head>
<body>
    <form id="Form" runat="server">
        <asp:PlaceHolder ID="Zone" runat="server">
            <NewComers:NewComerWebPart ID="Part" runat="server" />
        </asp:PlaceHolder>
    </form>
</body>
</html>
