<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_currency" Title="Currency" %>
