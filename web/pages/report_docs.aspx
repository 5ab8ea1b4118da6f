<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_docs" Title="Report docs" %>
