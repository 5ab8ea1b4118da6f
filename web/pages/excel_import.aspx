<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_excel_import" Title="Excel import" %>
