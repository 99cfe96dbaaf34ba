/*
 * Empty user control that the editor swaps into the informationContainer panel on first load and
 * whenever the selected tree node has no item with a choice page menu; it binds nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Utility;
using IAssetFinTransactions = Welririx.Core.Business.IAssetFinTransactions;
using Welririx.Core.AccessControl;
using Welririx.Core.Attachments;
using Welririx.Core.Images;
using Welririx.Core.Business.Database;
using Welririx.Core.ConfigurationNew.Derived.Menu;
using Welririx.Core.ConfigurationNew.Derived;

namespace Welririx.AssetManagement
{
    using System;

    /// <summary>
    ///		Summary description for BlankPageControl.
    /// </summary>
    public class BlankPageControl : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }

    }
}
