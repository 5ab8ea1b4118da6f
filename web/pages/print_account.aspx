<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_print_account" Title="Print account" %>
