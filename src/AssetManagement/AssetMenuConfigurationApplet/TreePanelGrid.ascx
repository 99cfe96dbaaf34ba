<%@ Control Inherits="Welririx.AssetManagement.TreePanelGrid" %>
<wx:Grid ID="gTreeNodeChildren" runat="server" RowDeleted="OnDeleteGridRow" />
<button name="OnAddGridRow">Add asset types</button>
