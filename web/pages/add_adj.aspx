<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_add_adj" Title="Adjustment" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server"><script src="../scripts/line.js" data-bill="0"></script></asp:Content>
