<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_reports_others" Title="Reports others" %>
