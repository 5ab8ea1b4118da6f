<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_costs" Title="Report costs" %>
