<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_under" Title="Under" %>
