<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_add_daily" Title="Add daily" %>
