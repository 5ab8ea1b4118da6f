<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_excel_import_account" Title="Import accounts" %>
<%@ Register Src="~/userControls/excel_import_account.ascx" TagPrefix="uc" TagName="excel_import_account" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server"><uc:excel_import_account ID="import" runat="server" /></asp:Content>
