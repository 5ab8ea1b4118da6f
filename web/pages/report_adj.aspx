<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_adj" Title="Report adj" %>
