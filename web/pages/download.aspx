<%@ Page Language="C#" Inherits="pages_download_" %>
<%-- No master page: the page answers with data only. --%>
