<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_print_bill" Title="Print bill" %>
