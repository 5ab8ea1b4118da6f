<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="pages_backup_db" Title="Backup db" %>
