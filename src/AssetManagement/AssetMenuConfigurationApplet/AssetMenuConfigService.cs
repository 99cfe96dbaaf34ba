/*
 * Keeps the asset type groups of the menu configuration. Each group is an item of the Assets
 * section under the Asset Management submenu, and a group's asset types are the submenus of its
 * ChoicePageMenu. Every method loads the configuration anew, changes it and saves all of it back,
 * so no state is kept between calls. Groups are found by their display text through
 * GetItemElementByName.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.ConfigurationNew;
using Welririx.Core.ConfigurationNew.Derived.ChoicePageMenu;
using Welririx.Core.ConfigurationNew.Derived.Menu;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Reads and changes the asset type groups of the "Assets" section in the editable "menu" configuration.
	/// </summary>
	public static class AssetMenuConfigService
	{
		private const string m_MenuConfigName = "menu";
		private const string m_SectionAssets = "Assets";
		private const string m_SubMenuAssets = "Asset Management";

		public static MenuConfig GetEditableMenuConfig()
		{
			return (ConfigurationStore.Load<MenuConfig>(m_MenuConfigName));
		}

		public static SectionConfigElement GetAssetsSection()
		{
			return (GetEditableMenuConfig().GetSectionByName(m_SubMenuAssets, m_SectionAssets));
		}

		/// <summary>
		/// A group name is valid when it is not empty and no group has it, in any case.
		/// </summary>
		public static bool AssetTypeGroupNameValid(string displayText)
		{
			// The empty check comes first, so a null or empty name is rejected without loading the
			// configuration.
			return (!String.IsNullOrEmpty(displayText) && GetAssetsSection().GetItemElementByName(displayText) == null);
		}

		public static void AddAssetTypeGroup(string displayText, string icon, int accessId)
		{
			MenuConfig menuConfig = GetEditableMenuConfig();
			// The name is not checked here, and callers check it with AssetTypeGroupNameValid. The
			// new group gets an empty ChoicePageMenu so that asset types can be added to it later.
			menuConfig.GetSectionByName(m_SubMenuAssets, m_SectionAssets).Items.Add(new ItemConfigElement { DisplayText = displayText, Icon = icon, AccessId = accessId, ChoicePageMenu = new ChoicePageMenuConfigElement() });
			ConfigurationStore.Save(m_MenuConfigName, menuConfig);
		}

		public static void EditAssetTypeGroup(string displayText, string newDisplayText, string icon, int accessId)
		{
			MenuConfig menuConfig = GetEditableMenuConfig();
			// When no group has that name, this is null and the next line throws before anything
			// is saved.
			ItemConfigElement itemConfigElement = menuConfig.GetSectionByName(m_SubMenuAssets, m_SectionAssets).GetItemElementByName(displayText);
			itemConfigElement.DisplayText = newDisplayText;
			itemConfigElement.Icon = icon;
			itemConfigElement.AccessId = accessId;
			ConfigurationStore.Save(m_MenuConfigName, menuConfig);
		}

		public static void DeleteAssetTypeGroup(string displayText)
		{
			MenuConfig menuConfig = GetEditableMenuConfig();
			SectionConfigElement sectionConfigElement = menuConfig.GetSectionByName(m_SubMenuAssets, m_SectionAssets);
			sectionConfigElement.Items.Remove(sectionConfigElement.GetItemElementByName(displayText));
			ConfigurationStore.Save(m_MenuConfigName, menuConfig);
		}

		/// <summary>
		/// Adds the asset type to the group as a visible submenu, once.
		/// </summary>
		public static Result AddAssetTypeToMenuConfig(IAssetType assetType, string displayText, string userName)
		{
			Result result = Result.Success;
			MenuConfig menuConfig = GetEditableMenuConfig();
			ItemConfigElement itemConfigElement = menuConfig.GetSectionByName(m_SubMenuAssets, m_SectionAssets).GetItemElementByName(displayText);
			// When the group is missing, or the asset type has no Name, an error is returned and
			// nothing is saved. The Name is missing, for example, when LoadByKey was not run or
			// found no row.
			if (itemConfigElement == null || assetType.Name == null)
				result += new Result("Cannot add asset type " + assetType.AssetType + " to group " + displayText);
			else if (!itemConfigElement.ChoicePageMenu.Submenus.Exists(s => s.Name == assetType.Name))
			{
				itemConfigElement.ChoicePageMenu.Submenus.Add(new SubmenuConfigElement { Name = assetType.Name, Visible = true });
				ConfigurationStore.Save(m_MenuConfigName, menuConfig);
			}
			return (result);
		}

		public static void DeleteAssetType(string displayText, string assetTypeName)
		{
			MenuConfig menuConfig = GetEditableMenuConfig();
			ItemConfigElement itemConfigElement = menuConfig.GetSectionByName(m_SubMenuAssets, m_SectionAssets).GetItemElementByName(displayText);
			// Removes every submenu with that name, or none if there is none, and saves either
			// way.
			itemConfigElement.ChoicePageMenu.Submenus.RemoveAll(s => s.Name == assetTypeName);
			ConfigurationStore.Save(m_MenuConfigName, menuConfig);
		}
	}
}
