/*
 * Drives a two-pane editor for the asset menu configuration. A tree lists the items of the
 * "Assets" section under the "Asset Management" submenu that the current user may access, and a
 * grid shows the visible submenus of the selected item. Tree and grid are rebuilt from
 * AssetMenuConfigService.GetEditableMenuConfig on each event, so the service holds the menu data
 * and this applet keeps none of its own. Tree context commands and grid events delete or edit
 * entries through the service. Adding or renaming a group and picking asset types run in child
 * popup applets, whose return handlers refresh the tree or the grid.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Business.Database;
using Welririx.Core.SearchHandling;
using Welririx.Core.SearchHandling.SearchCriterias;
using MPower = Welririx.Core.SearchHandling.SearchCriterias.MPower;
using Welririx.Core.Utility;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.AssetManagement.Images;
using Welririx.Core.ConfigurationNew.Derived.Menu;
using Welririx.Core.ConfigurationNew.Derived.ChoicePageMenu;
using Welririx.Core.AccessControl;
using Welririx.Core.ConfigurationNew;
using Welririx.Core.Attachments;

namespace Welririx.AssetManagement
{
	public class AssetConfigurationEditorApplet : ChildVisualApplet
	{
		/// <summary>
		/// Section and submenu names passed to every GetSectionByName call, submenu first and
		/// section second.
		/// </summary>
		private const string m_SectionAssets = "Assets";
		private const string m_SubMenuAssets = "Asset Management";

		protected override string PageUrl
		{
			get
			{
				return PagePath + "/AssetConfigurationEditor.aspx";
			}
		}

		public override Result InitView()
		{
			Result result = Result.Success;
			result += SetViewPage(PageUrl);
			return result;
		}

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			// The tree and the blank right-hand panel are set up only when the current view page
			// name contains NewView.aspx; any other view page leaves the result untouched.
			if (Page.ViewPage.Contains("NewView.aspx"))
			{
				result += LoadTree();

				result += SwapView("informationContainer", PagePath + "/BlankPageControl.ascx");

				// The grid is looked up after the swap and is titled only if FindControl finds it.
				Grid grid = FindControl("gTreeNodeChildren") as Grid;
				if (grid != null)
					grid.Title = GridName;
			}
			return result;
		}

		protected string MenuConfigName
		{
			get { return ("menu"); }
		}

		/// <summary>
		/// Checks if the current user has access to the specified MenuAccId
		/// </summary>
		/// <param name="accId">AccesscontrolId</param>
		/// <returns></returns>
		public bool MenuAccessCheck(int accId)
		{
			return (CurrentUser.HasAccess(accId));
		}

		protected string TreeName
		{
			get { return (LoadLocalString("TreeName")); }
		}

		protected string GridName
		{
			get { return (LoadLocalString("GridName")); }
		}

		/// <summary>
		/// Builds the tree on first load by adding a root node, named with the localized tree name,
		/// straight under the control's root; RefreshTree builds the same children but replaces the
		/// node through a page command instead.
		/// </summary>
		public Result LoadTree()
		{
			Result result = Result.Success;

			Tree tree = FindControl("MenuTree") as Tree;
			TreeNodeWeb rootNode = null;
			TreeNodeWeb treeNode = null;

			//Root
			rootNode = new TreeNodeWeb(TreeName, TreeName);
			rootNode.MightHaveChildren = true;   //Always have children

			MenuConfig menuConfig = AssetMenuConfigService.GetEditableMenuConfig();
			tree.RootNode.Children.Add(rootNode);

			
			if (tree != null)
			{
				SectionConfigElement sectionConfigElement = menuConfig.GetSectionByName(m_SubMenuAssets, m_SectionAssets);
				string deleteText = LoadLocalString("DeleteItem");
				string editText = LoadLocalString("EditItem");

				// An item becomes a leaf only if it has a choice page menu and the user holds its
				// access id. Its display text is passed for both constructor arguments, and later
				// handlers look items up by the selected node id as if it were that text.
				foreach (ItemConfigElement itemConfigElement in sectionConfigElement.Items)
				{
					if (itemConfigElement.ChoicePageMenu != null)
					{
						if (CurrentUser.HasAccess(itemConfigElement.AccessId))
						{
							treeNode = new TreeNodeWeb(itemConfigElement.DisplayText, itemConfigElement.DisplayText);
							treeNode.MightHaveChildren = false;   //No children from the outset

							// The Delete and Edit context entries name their handlers
							// OnDeleteTreeNode and OnEditTreeNode by string, so those method names
							// must stay in step.
							MenuCommand commandOption = new MenuCommand(deleteText, "OnDeleteTreeNode");
							treeNode.ContextMenu.Add(commandOption);

							commandOption = new MenuCommand(editText, "OnEditTreeNode");
							treeNode.ContextMenu.Add(commandOption);

							rootNode.Children.Add(treeNode);
						}
					}
				}
			}
			return (result);
		}

		/// <summary>
		/// Rebuilds an expanded root and its children from the current config and queues a
		/// CmdTreeReplaceNode for MenuTree keyed by TreeName, rather than changing the control
		/// directly.
		/// </summary>
		public Result RefreshTree()
		{
			Result result = Result.Success;

            TreeNodeWeb treeNode = null;
            TreeNodeWeb newRootNode = null;
			
            //menu
			MenuConfig menuConfig = AssetMenuConfigService.GetEditableMenuConfig();

            newRootNode = new TreeNodeWeb(TreeName, TreeName);
            newRootNode.MightHaveChildren = true; //Always have children
            newRootNode.IsInitiallyExpanded = true;
            
            string deleteText = LoadLocalString("DeleteItem");
			string editText = LoadLocalString("EditItem");

            SectionConfigElement sectionConfigElement = menuConfig.GetSectionByName(m_SubMenuAssets, m_SectionAssets);
            foreach (ItemConfigElement itemConfigElement in sectionConfigElement.Items)
            {
				if (itemConfigElement.ChoicePageMenu != null)
				{
					if (CurrentUser.HasAccess(itemConfigElement.AccessId))
					{
						treeNode = new TreeNodeWeb(itemConfigElement.DisplayText, itemConfigElement.DisplayText);
						treeNode.MightHaveChildren = false; //No children from the outset

						MenuCommand commandOption = new MenuCommand(deleteText, "OnDeleteTreeNode");
						treeNode.ContextMenu.Add(commandOption);

						commandOption = new MenuCommand(editText, "OnEditTreeNode");
						treeNode.ContextMenu.Add(commandOption);

						newRootNode.Children.Add(treeNode);
					}
				}
            }
            Page.AddCommand(new CmdTreeReplaceNode("MenuTree", TreeName, newRootNode));
            return (result);
		}

		/// <summary>
		/// Returns the ActionNodeId of the tree's selection state, or an empty string when the
		/// control value is not a TreeSelectionState.
		/// </summary>
		public string GetCurrentTreeNode()
		{
			string currentNode = "";
			TreeSelectionState tss = GetControlValueContaining("MenuTree") as TreeSelectionState;
			if (tss != null)
				currentNode = tss.ActionNodeId;

			return (currentNode);
		}

		public Result OnNodeClick()
		{
			Result result = Result.Success;

			string nodeName = GetCurrentTreeNode();
			MenuConfig menuConfig = AssetMenuConfigService.GetEditableMenuConfig();
			SectionConfigElement sectionConfigElement = menuConfig.GetSectionByName(m_SubMenuAssets,  m_SectionAssets);
			// GetItemElementByName may return null for the root node or an unknown name, and
			// RefreshGrid then shows the blank panel.
			if (sectionConfigElement != null)
			{
				result += RefreshGrid(sectionConfigElement.GetItemElementByName(nodeName));
			}

			return (result);
		}

		public Result OnAddGridRow()
		{
			Result result = Result.Success;
			result += CallChildApplet("Welririx.AssetManagement.AssetTypePopupApplet", new EventDelegate(OnReturnFromAssetTypePopup));
			return (result);
		}

		public Result OnReturnFromAssetTypePopup(object[] parameters)
		{
			Result result = Result.Success;
			// Expects the popup to return a GridState as its first parameter; no parameters or any
			// other first value makes this a no-op.
			if (parameters != null && parameters.Length > 0 && parameters[0] is GridState)
			{
				GridState gridState = (GridState) parameters[0];
				string nodeName = GetCurrentTreeNode();
				// Each selected key is cast to an int asset type id, loaded, and added under the
				// selected node. Results accumulate, so a failure on one key does not stop the
				// loop.
				foreach (object assetTypeObj in gridState.SelectedKeys)
				{
					IAssetType assetType = NewComponent<IAssetType>();
					assetType.AssetType = Converter.CastToInt(assetTypeObj);
					result += assetType.LoadByKey();
					result += AssetMenuConfigService.AddAssetTypeToMenuConfig(assetType, nodeName, CurrentUser.UserName);
				}
				// Reruns the node-click logic so that the grid shows the newly added types.
				result += OnNodeClick();
			}
			return (result);
		}

		public Result OnIconPopup()
		{
			Result result = Result.Success;

			// The catalog popup is opened with an empty AttachmentInfo and a null link collection.
			AttachmentInfo attachmentInfo = new AttachmentInfo();
			IAttachmentLinkCollection colAttLink = null;

			result += CallChildApplet(
				"Welririx.Core.Attachments.CatalogPopupApplet",
				new EventDelegate(OnReturnFromIconPopup),
				attachmentInfo,
				colAttLink);

			return (result);
		}

		public Result OnReturnFromIconPopup(object[] parameters)
		{
			Result result = Result.Success;

			return (result);
		}

		/// <summary>
		/// Deletes node
		/// </summary>
		/// <returns></returns>
		public Result OnDeleteTreeNode()
		{
			Result result = Result.Success;
			// The selected node id is the group display text that the service deletes before the
			// tree is rebuilt.
			string parentNodeName = GetCurrentTreeNode();

			AssetMenuConfigService.DeleteAssetTypeGroup(parentNodeName);

			result += RefreshTree();
   			return (result);
		}

		public Result OnEditTreeNode()
		{
			Result result = Result.Success;
			string parentNodeName = GetCurrentTreeNode();

			// An empty id means no node was acted on, so no popup opens.
			if (parentNodeName.Length > 0)
			{
				// Passes the node name as the popup's argument, where OnAddNewTreeNode passes
				// null.
				result += CallChildApplet("Welririx.AssetManagement.CreateNewAssetProductFamilyPopupApplet", new EventDelegate(OnReturnFromAddNewProductFamily), parentNodeName);
			}

			return (result);
		}

		public Result OnAddNewTreeNode()
		{
			Result result = Result.Success;
			result += CallChildApplet("Welririx.AssetManagement.CreateNewAssetProductFamilyPopupApplet", new EventDelegate(OnReturnFromAddNewProductFamily), null);
			return (result);
		}

		public Result OnReturnFromAddNewProductFamily(object[] parameters)
		{
			Result result = Result.Success;
			// A null or empty parameter array leaves the tree as it is.
			if (parameters != null && parameters.Length > 0)
			{
				result += RefreshTree();
			}
			return (result);
		}

        public Result OnDeleteGridRow()
        {
            Result result = Result.Success;
            string nodeName = GetCurrentTreeNode();
            string nameOfDeletedRow = "";

            // This is a direct cast, so a control value that is not a GridState throws here rather
            // than giving null.
            GridState gridState = (GridState)GetControlValueContaining("gTreeNodeChildren");
            if (gridState != null)
            {
                if (gridState.DeletedKeys != null)
                {
                    if (gridState.DeletedKeys.Count > 0)
                    {
                        // Only the first deleted key is read, and it is used as the asset type
                        // name to remove from the selected node's group.
                        nameOfDeletedRow = gridState.DeletedKeys[0].ToString();
                        AssetMenuConfigService.DeleteAssetType(nodeName, nameOfDeletedRow);
                    }
                }
            }
            return (result);
        }

		/// <summary>
		/// Fills a one-column table with the names of the item's visible submenus. For example,
		/// submenus A (visible) and B (hidden) give the single row "A". With no item or no choice
		/// page menu, the blank panel is shown instead, and the grid, if FindControl still finds
		/// it, gets the empty table.
		/// </summary>
		public Result RefreshGrid(ItemConfigElement itemConfig)
		{
			Result result = Result.Success;

			DataTable dt = new DataTable();
			dt.Columns.Add("gcName", typeof(string));

			if (itemConfig != null && itemConfig.ChoicePageMenu != null)
			{
				foreach (SubmenuConfigElement submenuElement in itemConfig.ChoicePageMenu.Submenus)
				{
					if (submenuElement.Visible)
						dt.Rows.Add(new object[] { submenuElement.Name });
				}
				result += SwapView("informationContainer", PagePath + "/TreePanelGrid.ascx");
			}
			else
			{
				result += SwapView("informationContainer", PagePath + "/BlankPageControl.ascx");
			}
			Grid grid = FindControl("gTreeNodeChildren") as Grid;
			if (grid != null)
				result += grid.AddData(dt, false);
			return (result);
		}

	}
}
