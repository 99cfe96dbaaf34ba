using System;
using Welririx.Core;
using Welririx.Core.Utility;
using Welririx.UI.Web.Controls;
using Welririx.Core.Business.Database;
using Welririx.Core.SearchHandling;
using Welririx.Core.SearchHandling.SearchCriterias;
using MPower = Welririx.Core.SearchHandling.SearchCriterias.MPower;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.AssetManagement.Images;
using Welririx.Core.ConfigurationNew.Derived.Menu;
using Welririx.Core.ConfigurationNew;
using Welririx.Core.Attachments;

namespace Welririx.AssetManagement
{
    using System;

    /// <summary>
    /// Summary description for CreateNewAssetProductFamilyPopup.
    /// </summary>
    public class CreateNewAssetProductFamilyPopup : Welririx.UI.Web.Controls.Page
    {
        /// <summary>
        /// View page for CreateNewAssetProductFamilyPopupApplet, which opens it as a modal window.
        /// All save and validation logic lives in that applet.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Web Form Designer generated code

        /// <summary>
        /// Page_Load is attached here, before base.OnInit, so it is wired before the Load phase.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
