<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_total_accounts" Title="Report total account" %>
