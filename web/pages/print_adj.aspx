<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_print_adj" Title="Print adj" %>
