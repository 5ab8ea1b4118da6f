<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_print_doc" Title="Print doc" %>
