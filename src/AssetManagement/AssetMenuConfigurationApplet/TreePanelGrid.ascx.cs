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
    using System.ComponentModel;

    /// <summary>
    ///		Summary description for TreePanelGrid.
    /// </summary>
    public abstract class TreePanelGrid : System.Web.UI.UserControl
    {
        /// <summary>
        /// Grid panel swapped into informationContainer by RefreshGrid when the selected item has a
        /// choice page menu. It has no code-behind logic.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Web Form Designer generated code

        /// <summary>
        /// Page_Load is attached here, before base.OnInit, so it is wired before the control's Load
        /// phase.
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
