<%@ Page Inherits="Welririx.AssetManagement.AssetConfigurationEditor" %>
<wx:Tree ID="MenuTree" runat="server" NodeClick="OnNodeClick" />
<button name="OnAddNewTreeNode">New group</button>
<button name="OnIconPopup">Icons</button>
<asp:PlaceHolder ID="informationContainer" runat="server" />
