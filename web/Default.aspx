<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="_Default" Title="Home" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <p><asp:Label ID="app_ver" runat="server" /> &middot; <asp:Label ID="app_support" runat="server" /></p>
    <p><asp:LinkButton ID="update_link" runat="server" Visible="false" OnClick="update_link_Click" /></p>
    <p><asp:Label ID="last_backup" runat="server" Text="Last backup: " /><asp:Label ID="last_backup_date" runat="server" /></p>
    <h2>Theme</h2>
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList2" runat="server" AutoPostBack="true" OnValueChanged="ASPxRadioButtonList2_ValueChanged">
        <Items>
            <dx:ListEditItem Text="Default" Value="Default" />
            <dx:ListEditItem Text="Aqua" Value="Aqua" />
            <dx:ListEditItem Text="Moderno" Value="Moderno" />
            <dx:ListEditItem Text="Office2010Blue" Value="Office2010Blue" />
            <dx:ListEditItem Text="Material" Value="Material" />
        </Items>
    </dx:ASPxRadioButtonList>
</asp:Content>
