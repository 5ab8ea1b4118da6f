<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_print_inv" Title="Print inv" %>
