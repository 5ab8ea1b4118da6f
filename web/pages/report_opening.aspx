<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_opening" Title="Report opening" %>
