<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_account_tree2" Title="Accounts" %>
<%@ Register Src="~/userControls/account_tree2.ascx" TagPrefix="uc" TagName="account_tree" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server"><uc:account_tree ID="tree" runat="server" /></asp:Content>
