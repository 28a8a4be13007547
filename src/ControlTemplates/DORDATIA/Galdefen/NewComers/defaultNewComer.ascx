<%@ Control Language="C#" AutoEventWireup="true" Inherits="DORDATIA.Galdefen.NewComers.ControlTemplates.DORDATIA.Galdefen.NewComers.defaultNewComer" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<%-- Only the first page is shown: the code-behind fills in the rows of that page alone. --%>
<SharePoint:SPGridView ID="GridViewNewComer" runat="server" AutoGenerateColumns="false" AllowPaging="true" PagerSettings-Visible="false" ShowHeader="false">
    <Columns>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:Image ID="_imageNewComer" runat="server" AlternateText="Photo" />
                <%# HttpUtility.HtmlEncode(Eval("FirstName")) %> <%# HttpUtility.HtmlEncode(Eval("LastName")) %>, <%# HttpUtility.HtmlEncode(Eval("JobTitle")) %>
                <asp:HyperLink ID="_readmore" runat="server" Text="Read more" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</SharePoint:SPGridView>
<asp:Image ID="_imagealluser" runat="server" AlternateText="All newcomers" />
<asp:HyperLink ID="_linkNewcomer" runat="server" Text="All newcomers" />
