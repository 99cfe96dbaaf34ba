<%@ Page Inherits="Welririx.AssetManagement.CreateNewAssetProductFamilyPopup" %>
<wx:EditBox ID="ebDisplayText" runat="server" />
<button name="OnSaveProductFamily">Save</button>
