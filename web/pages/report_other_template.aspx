<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_other_template" Title="Report other template" %>
