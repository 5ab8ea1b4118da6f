<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_print_daily" Title="Print daily" %>
