<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_report_move" Title="Report move" %>
