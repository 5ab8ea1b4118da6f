<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_offer" Title="Report offer" %>
