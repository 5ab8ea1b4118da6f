<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_logs" Title="Logs" %>
