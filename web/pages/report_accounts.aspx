<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_accounts" Title="Report accounts" %>
