<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_customer_details" Title="Report customer details" %>
