<%@ Page Inherits="Welririx.UI.Web.Controls.Page" %>
<%-- Stand-in for the Welririx icon catalogue: an empty page. --%>
