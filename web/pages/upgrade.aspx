<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_upgrade" Title="Upgrade" %>
