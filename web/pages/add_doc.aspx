<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_add_doc" Title="Add doc" %>
