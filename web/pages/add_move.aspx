<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_add_move" Title="Move" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server"><script src="../scripts/line.js" data-bill="0"></script></asp:Content>
