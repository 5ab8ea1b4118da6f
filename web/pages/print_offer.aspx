<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_print_offer" Title="Print offer" %>
