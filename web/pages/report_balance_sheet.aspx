<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_balance_sheet" Title="Report balance sheet" %>
