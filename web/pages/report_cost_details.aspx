<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_cost_details" Title="Report cost details" %>
