<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_items_details" Title="Item movements" %>
<%@ Register Src="~/userControls/items_balance_details.ascx" TagPrefix="uc" TagName="items_balance_details" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server"><uc:items_balance_details ID="details" runat="server" /></asp:Content>
