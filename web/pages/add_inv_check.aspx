<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_add_inv_check" Title="Add inv check" %>
