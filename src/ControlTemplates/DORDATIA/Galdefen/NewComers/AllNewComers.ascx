<%@ Control Language="C#" AutoEventWireup="true" Inherits="DORDATIA.Galdefen.NewComers.ControlTemplates.DORDATIA.Galdefen.NewComers.AllNewComers" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<SharePoint:SPGridView ID="GridViewNewComer" runat="server" AutoGenerateColumns="false" AllowPaging="true">
    <Columns>
        <asp:BoundField DataField="FirstName" HeaderText="First name" />
        <asp:BoundField DataField="LastName" HeaderText="Last name" />
        <asp:BoundField DataField="JobTitle" HeaderText="Job title" />
        <asp:BoundField DataField="Project" HeaderText="Project" />
        <asp:BoundField DataField="ReportTo" HeaderText="Report to" />
        <asp:BoundField DataField="Skill" HeaderText="Skill" />
        <asp:BoundField DataField="Source" HeaderText="Source" />
        <asp:TemplateField HeaderText="Start date">
            <ItemTemplate>
                <%-- DateTime's own text, which the code-behind reads back with DateTime.Parse. --%>
                <asp:Label ID="_lbStartDate" runat="server" Text='<%# Eval("StartDate") %>' />
            </ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField>
            <ItemTemplate>
                <asp:HyperLink ID="_linkEdit" runat="server" Text="Edit" />
            </ItemTemplate>
        </asp:TemplateField>
    </Columns>
</SharePoint:SPGridView>
<asp:Image ID="imageshowall" runat="server" AlternateText="Newcomers" />
<asp:HyperLink ID="_linkAddNewcomer" runat="server" Text="Add a newcomer" />
