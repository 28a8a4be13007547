<%@ Control Language="C#" AutoEventWireup="true" Inherits="DORDATIA.Galdefen.NewComers.ControlTemplates.DORDATIA.Galdefen.NewComers.EditControl" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<SharePoint:ScriptLink ID="ScriptLink1" runat="server" />
<SharePoint:ScriptLink ID="ScriptLink2" runat="server" />
First name
<asp:TextBox ID="_txtFirstName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidatorFirstname" runat="server" ControlToValidate="_txtFirstName" Display="Dynamic" ErrorMessage="First name is required." />
<asp:Image ID="_image" runat="server" AlternateText="Photo" />
<asp:RegularExpressionValidator ID="RegularExpressionValidatorFirstName" runat="server" ControlToValidate="_txtFirstName" ValidationExpression="[\s\S]{0,255}" Display="Dynamic" ErrorMessage="At most 255 characters." />
<br />Last name
<asp:TextBox ID="_txtLastName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidatorLastName" runat="server" ControlToValidate="_txtLastName" Display="Dynamic" ErrorMessage="Last name is required." />
<asp:RegularExpressionValidator ID="RegularExpressionValidatorLastName" runat="server" ControlToValidate="_txtLastName" ValidationExpression="[\s\S]{0,255}" Display="Dynamic" ErrorMessage="At most 255 characters." />
<br />Job title
<asp:TextBox ID="_txtJobTitle" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="_txtJobTitle" ValidationExpression="[\s\S]{0,255}" Display="Dynamic" ErrorMessage="At most 255 characters." />
<br />Report to
<asp:TextBox ID="_txtReportTo" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="_txtReportTo" ValidationExpression="[\s\S]{0,255}" Display="Dynamic" ErrorMessage="At most 255 characters." />
<br />Project
<asp:TextBox ID="_txtProject" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="_txtProject" ValidationExpression="[\s\S]{0,255}" Display="Dynamic" ErrorMessage="At most 255 characters." />
<br />Skill
<asp:TextBox ID="_txtSkill" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="_txtSkill" ValidationExpression="[\s\S]{0,255}" Display="Dynamic" ErrorMessage="At most 255 characters." />
<br />Source
<asp:TextBox ID="_txtSource" runat="server" />
<br />Photo
<asp:FileUpload ID="_imageUpload" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="_imageUpload" ValidationExpression=".*\.([jJ][pP][eE]?[gG]|[pP][nN][gG]|[gG][iI][fF]|[bB][mM][pP])" Display="Dynamic" ErrorMessage="Only .jpg, .jpeg, .png, .gif or .bmp images." />
<br />Start date
<asp:TextBox ID="_txtStartDate" runat="server" />
<asp:LinkButton ID="_btUploadPicture" runat="server" Text="Upload picture" OnClick="_btUploadPicture_Click" />
<asp:LinkButton ID="_btDeletePicture" runat="server" Text="Delete picture" CausesValidation="false" OnClick="_btDeletePicture_Click" />
<asp:CompareValidator ID="valDate" runat="server" ControlToValidate="_txtStartDate" Operator="DataTypeCheck" Type="Date" Display="Dynamic" ErrorMessage="The start date is not a date." />
<br />
<asp:LinkButton ID="_btUpdate" runat="server" Text="Update" OnClick="_btUpdate_Click1" />
<asp:LinkButton ID="_btDelete" runat="server" Text="Delete" CausesValidation="false" OnClick="_btDelete_Click1" />
<asp:LinkButton ID="_btCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="_btCancel_Click" />
