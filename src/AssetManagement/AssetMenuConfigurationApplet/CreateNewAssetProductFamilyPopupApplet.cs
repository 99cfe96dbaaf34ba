/*
 * Runs the modal popup that creates an asset type group or renames one, saving the name through
 * AssetMenuConfigService. The parameterless InitView means create, and InitView with a display
 * text means edit. The save, retrieve and clean-up overrides keep the edit flag and the original
 * text in applet state across requests. OnSaveProductFamily checks the entered name, then renames
 * or adds, and closes the window with the entered text.
 */
using System;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Business.Database;
using Welririx.Core.SearchHandling;
using Welririx.Core.SearchHandling.SearchCriterias;
using MPower = Welririx.Core.SearchHandling.SearchCriterias.MPower;
using Welririx.Core.Utility;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core.ConfigurationNew;
using Welririx.Core.ConfigurationNew.Derived.Menu;


namespace Welririx.AssetManagement
{
	public class CreateNewAssetProductFamilyPopupApplet : ChildVisualApplet
	{
		protected override string PageUrl
		{
			get
			{
				return PagePath + "/CreateNewAssetProductFamilyPopup.aspx";
			}
		}

		/// <summary>
		/// Set only by InitView(string); together with a non-empty _displayText it selects the
		/// rename path in OnSaveProductFamily.
		/// </summary>
		private bool _editAssetMenuItem;
		private string _displayText = "";

		protected override void SaveStateSettings()
		{
			SaveStateValue("EditAssetMenuItem", _editAssetMenuItem);
			SaveStateValue("DisplayText", _displayText);
			base.SaveStateSettings();
		}

		protected override Result RetrieveStateSettings()
		{
			_editAssetMenuItem = (bool)GetStateValue("EditAssetMenuItem");
			_displayText = (string)GetStateValue("DisplayText");
			return base.RetrieveStateSettings();
		}

		protected override void CleanUpStateSettings()
		{
			ClearStateValue("EditAssetMenuItem");
			ClearStateValue("DisplayText");
			base.CleanUpStateSettings();
		}

		public override Result InitView()
		{
			Result result = Result.Success;

			string popupTitle = LoadLocalString("CreateAssetProductFamilyPopup");
			result += OpenModalWindow(PageUrl, AppletDialogSize.Small, popupTitle);

			return result;

		}

		public Result InitView(string displayText)
		{
			Result result = Result.Success;

			string popupTitle = LoadLocalString("EditAssetProductFamilyPopup");
			result += OpenModalWindow(PageUrl, 400, 206, popupTitle);
			_editAssetMenuItem = true;
			_displayText = displayText;

			return result;
		}

		/// <summary>
		/// InitialLoad.
		/// </summary>
		/// <returns>Result</returns>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			result += base.InitialLoad();

			EditBox ebDisplayText = (EditBox)FindControl("ebDisplayText");

			// Prefills the edit box with the original name, which is empty in create mode.
			if (ebDisplayText != null)
				ebDisplayText.Text = _displayText;

			if (_displayText.Length > 0)
			{
				SectionConfigElement sectionConfigElement = AssetMenuConfigService.GetAssetsSection();
				ItemConfigElement itemConfigElement = sectionConfigElement.GetItemElementByName(_displayText);
			}

			return result;
		}		

		public Result OnSaveProductFamily()
		{
			Result result = Result.Success;
			string displayText = GetControlValueContaining("ebDisplayText") as string;
			bool addAssetMenuItem = true;

			if (!AssetMenuConfigService.AssetTypeGroupNameValid(displayText))
			{
				result += SetValidationMessage("ebDisplayText", "Display Text is already used");
				addAssetMenuItem = false;
			}
			// A rename runs when the new name passes the check or matches the old one ignoring
			// case. For example, editing "Pumps" to "PUMPS" gives equal uppercase strings, so the
			// rename goes ahead even though the validation message was already set.
			if (_editAssetMenuItem == true && _displayText.Length > 0)
			{
				if (addAssetMenuItem || displayText.ToUpper().Equals(_displayText.ToUpper()))
				{
				    AssetMenuConfigService.EditAssetTypeGroup(_displayText, displayText, "", 0);
                    
                    // Returning here keeps the add branch below from also running.
                    result += CloseModalView(true, displayText);
				    return (result);
				}
			}
            
			// This is reached in create mode, or in edit mode when the name failed the check and
			// differs from the old one; in the latter case addAssetMenuItem is false and nothing
			// is saved.
			if (addAssetMenuItem)
			{
			    AssetMenuConfigService.AddAssetTypeGroup(displayText, "", 0);

                result += CloseModalView(true, displayText);
			}

			return result;
		}
	}
}
