<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_items" Title="Items" %>
