<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_daily" Title="Daily report" %>
