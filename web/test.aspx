<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="_Test" Title="Test" %>
