/*
 * A modal child applet that shows the AssetType table in the grid gAssetTypes. InitView opens the
 * page as a small modal window, InitialLoad fills the grid, and OnSelectAssetTypes closes the
 * window and passes the grid's posted value to the parent's callback.
 */
using Welririx.Core;
using Welririx.Core.Business.Database;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Lists the asset types and returns the selected ones to the caller.
	/// </summary>
	public class AssetTypePopupApplet : ChildVisualApplet
	{
		protected override string PageUrl
		{
			get
			{
				return PagePath + "/AssetTypePopup.aspx";
			}
		}

		public override Result InitView()
		{
			Result result = Result.Success;
			result += OpenModalWindow(PageUrl, AppletDialogSize.Small, LoadLocalString("AssetTypePopup"));
			return (result);
		}

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			Grid grid = FindControl("gAssetTypes") as Grid;
			result += grid.AddData(DataStore.GetTable("AssetType"), false);
			return (result);
		}

		public Result OnSelectAssetTypes()
		{
			Result result = Result.Success;
			// The control is found by an ID that contains gAssetTypes, and with nothing posted the
			// value passed on is null.
			result += CloseModalView(GetControlValueContaining("gAssetTypes"));
			return (result);
		}
	}
}
