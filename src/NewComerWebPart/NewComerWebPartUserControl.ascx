<%@ Control Language="C#" AutoEventWireup="true" Inherits="DORDATIA.Galdefen.NewComers.NewComerWebPart.NewComerWebPartUserControl" %>
<asp:Panel ID="PanelMain" runat="server" />
