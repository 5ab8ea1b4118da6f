<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_contact_us" Title="Contact us" %>
