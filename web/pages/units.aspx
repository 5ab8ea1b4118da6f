<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_units" Title="Units" %>
