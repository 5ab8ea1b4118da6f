<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_inv" Title="Report inv" %>
