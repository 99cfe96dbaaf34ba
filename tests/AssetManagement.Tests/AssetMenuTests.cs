/*
 * Tests the menu service and the editor applet against a copy of menu.config in a new temporary
 * folder for each test instance. The constructor adds two groups, puts asset type 1 into Cars and
 * opens the editor as admin with access id 0. The tests then act as the browser, posting values
 * into controls and firing handlers on the current applet. They read the results back from the
 * page or from the saved configuration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Attachments;
using Welririx.Core.Business;
using Welririx.Core.ConfigurationNew;
using Welririx.Core.ConfigurationNew.Derived.ChoicePageMenu;
using Welririx.Core.ConfigurationNew.Derived.Menu;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.AssetManagement.Tests
{
	/// <summary>
	/// Each test has its own menu.config: group Cars (access id 0) with asset type Car, group Hidden (access id 5).
	/// </summary>
	public class AssetMenuTests
	{
		private readonly AppletHost _host = new AppletHost();
		private readonly IAssetType _car = new AssetTypeComponent();
		private readonly Result _opened;

		public AssetMenuTests()
		{
			// A new GUID-named folder for each test, so one test's saves never reach another test
			// or the base copy.
			ConfigurationStore.Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "menu.config"), Path.Combine(ConfigurationStore.Folder, "menu.config"));
			AssetMenuConfigService.AddAssetTypeGroup("Cars", "", 0);
			AssetMenuConfigService.AddAssetTypeGroup("Hidden", "", 5);
			_car.AssetType = 1;
			_car.LoadByKey();
			AssetMenuConfigService.AddAssetTypeToMenuConfig(_car, "Cars", "admin");
			// Access id 0 matches Cars but not Hidden, so the opened tree shows Cars only.
			_host.User = new User("admin", 0);
			_opened = _host.Open(typeof(AssetConfigurationEditorApplet).FullName);
		}

		private T Control<T>(string id) where T : Control
		{
			return (AppletHost.AllControls(_host.Current.Page).OfType<T>().First(c => c.ID == id));
		}

		private IEnumerable<string> Rows(string gridId)
		{
			return (Control<Grid>(gridId).Data.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
		}

		/// <summary>
		/// The tree's root holds one top node, and Single throws otherwise; the groups are that
		/// node's children.
		/// </summary>
		private List<TreeNodeWeb> Groups()
		{
			return (Control<Tree>("MenuTree").RootNode.Children.Single().Children);
		}

		/// <summary>
		/// Posting a value and then firing a handler together stand for one browser postback.
		/// </summary>
		private Result Post(string id, object value, string handler)
		{
			_host.Post(id, value);
			return (_host.Fire(handler));
		}

		private Result Click(string nodeId, string handler)
		{
			return (Post("MenuTree", new TreeSelectionState { ActionNodeId = nodeId }, handler));
		}

		[Fact]
		public void GroupNameMustBeNewInAnyCaseAndNotEmpty()
		{
			Assert.False(AssetMenuConfigService.AssetTypeGroupNameValid(""));
			// Rejected because Cars exists, whatever the case.
			Assert.False(AssetMenuConfigService.AssetTypeGroupNameValid("CARS"));
			Assert.True(AssetMenuConfigService.AssetTypeGroupNameValid("Trucks"));
		}

		[Fact]
		public void AssetTypeIsAddedOnceAndOnlyToAnExistingGroup()
		{
			Assert.NotEmpty(AssetMenuConfigService.AddAssetTypeToMenuConfig(_car, "Bikes", "admin").Errors);
			Assert.Empty(AssetMenuConfigService.AddAssetTypeToMenuConfig(_car, "cars", "admin").Errors);
			SectionConfigElement section = AssetMenuConfigService.GetAssetsSection();
			// The items are Cars and Hidden only, because no group Bikes was created, and Cars
			// still holds Car once.
			Assert.Equal(2, section.Items.Count);
			Assert.Single(section.Items[0].ChoicePageMenu.Submenus);
		}

		[Fact]
		public void OpenShowsTheGroupsTheUserMayAccessAndABlankView()
		{
			Assert.Empty(_opened.Errors);
			Assert.Equal("Cars", Groups().Single().Text);
			Assert.Equal(new[] { "OnDeleteTreeNode", "OnEditTreeNode" }, Groups()[0].ContextMenu.Select(c => c.Handler));
			Assert.Empty(Control<Control>("informationContainer").Controls);
		}

		[Fact]
		public void ClickOnGroupListsItsVisibleAssetTypesAndOnRootShowsBlankView()
		{
			MenuConfig menuConfig = AssetMenuConfigService.GetEditableMenuConfig();
			// Boat is saved without setting Visible, so Visible is false, and the click is
			// expected to list Car alone.
			menuConfig.GetSectionByName("Asset Management", "Assets").Items[0].ChoicePageMenu.Submenus.Add(new SubmenuConfigElement { Name = "Boat" });
			ConfigurationStore.Save("menu", menuConfig);
			Click("Cars", "OnNodeClick");
			Assert.Equal(new[] { "Car" }, Rows("gTreeNodeChildren"));
			Click("Asset type groups", "OnNodeClick");
			Assert.Empty(Control<Control>("informationContainer").Controls);
		}

		[Fact]
		public void NewGroupIsSavedUnlessItsNameIsUsed()
		{
			_host.Fire("OnAddNewTreeNode");
			Post("ebDisplayText", "cars", "OnSaveProductFamily");
			Assert.Equal("Display Text is already used", _host.Current.Page.ValidationMessages["ebDisplayText"]);
			Post("ebDisplayText", "Trucks", "OnSaveProductFamily");
			// The rejected name created no group, so Trucks becomes the second node after Cars.
			Assert.Equal("Trucks", Groups()[1].Text);
		}

		[Fact]
		public void RenameShowsTheOldNameAndSavesANewOne()
		{
			Click("Cars", "OnEditTreeNode");
			Assert.Equal("Cars", Control<EditBox>("ebDisplayText").Text);
			Post("ebDisplayText", "Autos", "OnSaveProductFamily");
			Assert.Equal("Autos", Groups().Single().Text);
		}

		[Fact]
		public void DeleteGroup()
		{
			Click("Cars", "OnDeleteTreeNode");
			Assert.Empty(Groups());
		}

		[Fact]
		public void SelectedAssetTypesAreAddedToTheGroupAndAnUnknownOneIsAnError()
		{
			Click("Cars", "OnAddGridRow");
			Assert.Equal(new[] { "1", "2", "3" }, Rows("gAssetTypes"));
			// The popup listed the keys of the AssetType table, and selecting keys 1 and 2 adds
			// Car and Truck to Cars.
			Assert.Empty(Post("gAssetTypes", new GridState { SelectedKeys = new object[] { "1", "2" } }, "OnSelectAssetTypes").Errors);
			Assert.Equal(new[] { "Car", "Truck" }, Rows("gTreeNodeChildren"));
			// No new click is needed, because the editor is current again once the first popup has
			// closed.
			_host.Fire("OnAddGridRow");
			// Key 9 finds no asset type, so an error is returned and the group keeps Car and
			// Truck.
			Assert.NotEmpty(Post("gAssetTypes", new GridState { SelectedKeys = new object[] { "9" } }, "OnSelectAssetTypes").Errors);
			Assert.Equal(new[] { "Car", "Truck" }, Rows("gTreeNodeChildren"));
		}

		[Fact]
		public void DeletedGridRowIsRemovedFromTheGroup()
		{
			Click("Cars", "OnNodeClick");
			Post("gTreeNodeChildren", new GridState { DeletedKeys = new ArrayList { "Car" } }, "OnDeleteGridRow");
			// Firing OnNodeClick again lists the group anew, so an empty grid shows that the
			// deletion was kept.
			_host.Fire("OnNodeClick");
			Assert.Empty(Rows("gTreeNodeChildren"));
		}

		[Fact]
		public void IconCatalogueOpensAndCloses()
		{
			_host.Fire("OnIconPopup");
			Assert.Equal(typeof(CatalogPopupApplet), _host.Current.Type);
			_host.Fire("OnClose");
			// OnClose removed the catalogue from Applets and called back the editor, which is left
			// alone.
			Assert.Single(_host.Applets);
		}
	}
}
