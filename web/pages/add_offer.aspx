<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_add_offer" Title="Offer" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server"><script src="../scripts/line.js" data-bill="1"></script></asp:Content>
