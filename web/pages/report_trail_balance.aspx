<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_trail_balance" Title="Report trail balance" %>
