<%@ Page Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:Grid ID="gAssetTypes" runat="server" />
<button name="OnSelectAssetTypes">Select</button>
