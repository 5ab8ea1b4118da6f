<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_bills" Title="Report bills" %>
