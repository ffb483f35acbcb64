/*
 * Supplies the expired-feature dialog used by License.Validate. The base form's three-argument
 * ShowDialog is the hook that Validate calls, and FormatDetails builds the diagnostic text from
 * the product, key, feature, result code and provider state. The default dialog fills that text,
 * measures the gap below it, starts collapsed and reports Retry when its activation button is
 * clicked. Validate treats Retry as a request to open the activation dialog.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using RenroDex.Licensing.Util;
#endregion

#region Namespace Declaration

namespace RenroDex.Licensing.UI
{
	public class ExpiredFeatureDialogBase : System.Windows.Forms.Form
	{
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public new DialogResult ShowDialog()
        {
            // Hides Form.ShowDialog and routes through the virtual overload, so subclasses still
            // run their setup; with no feature, FormatDetails leaves out the feature lines.
            return ShowDialog(null, 0, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual DialogResult ShowDialog(LicensedFeature feature, int resultCode, string[] stateDetails)
        {
            return base.ShowDialog();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected static string FormatDetails(LicensedFeature feature, int resultCode, string[] stateDetails)
        {
            // Builds the text line by line: product and version, key, then feature, version and
            // result code when a feature is given, then the licence path for certificate
            // providers, then the state details.
            string s = string.Empty;
            s += Renrodex.Licensing.Properties.Resources.ProductField + Get.ProductName + Renrodex.Licensing.Properties.Resources.VersionField + Get.ProductVersion + Environment.NewLine;
            s += Renrodex.Licensing.Properties.Resources.KeyField + License.Key + Environment.NewLine;
            if (feature != null)
            {
                s += Renrodex.Licensing.Properties.Resources.ModuleField + ConvertTo.String(feature.Name);
                s += Renrodex.Licensing.Properties.Resources.VersionField + ConvertTo.String(feature.Version) + Environment.NewLine;
                s += Renrodex.Licensing.Properties.Resources.ErrorField + resultCode + Environment.NewLine;
            }
            if (License.Provider is RenroDex.Licensing.Providers.Certificate.CertificateProvider)
            {
                s += Renrodex.Licensing.Properties.Resources.FileField + RenroDex.Licensing.Providers.Certificate.CertificateProvider.LicensePath + Environment.NewLine;
            }
            if (stateDetails != null)
            {
                // The details are joined without a trailing newline, and an empty array adds
                // nothing.
                s += string.Join(Environment.NewLine, stateDetails);
            }
            return s;
        }
	}

	public partial class DefaultExpiredFeatureDialog : ExpiredFeatureDialogBase
	{
        private int margin;

        /// <summary>
        /// Defaults to false, so the activation button stays hidden unless ShowActivationButton is
        /// set.
        /// </summary>
        bool showActivationButton;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DefaultExpiredFeatureDialog()
		{
            // The designer code never assigns components, so Dispose's null check skips it.
            components = null;
            InitializeComponent();
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override DialogResult ShowDialog(LicensedFeature feature, int resultCode, string[] stateDetails)
		{
            PerformTextSubstitution.On(this);
            details.Text = FormatDetails(feature, resultCode, stateDetails);
            // Measured in screen coordinates while the details box is still visible, so it must
            // come before CollapseDetails. With the designer layout, the client bottom is 317 and
            // the box bottom is 187+118=305, which gives a margin of 12.
            margin = RectangleToScreen(ClientRectangle).Bottom - details.RectangleToScreen(details.ClientRectangle).Bottom;
            CollapseDetails();
            buttonSoftwareActivation.Visible = ShowActivationButton;
            return base.ShowDialog(feature, resultCode, stateDetails);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CollapseDetails()
        {
            // Collapsing and expanding use the same amount, 118+12=130 in the designer layout, so
            // toggling returns the form to its earlier height.
            Height -= details.Height + margin;
            details.Visible = false;
            buttonDetails.Text = Renrodex.Licensing.Properties.Resources.ShowDetails;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExpandDetails()
        {
            Height += details.Height + margin;
            details.Visible = true;
            buttonDetails.Text = Renrodex.Licensing.Properties.Resources.HideDetails;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SoftwareActivation_Click(object sender, EventArgs e)
        {
            // Retry is the result that makes Validate open the activation dialog; any other result
            // ends validation.
            DialogResult = DialogResult.Retry;
            Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ToggleDetails_Click(object sender, EventArgs e)
        {
            if (details.Visible)
            {
                CollapseDetails();
            }
            else
            {
                ExpandDetails();
            }
        }
	}
}

#endregion
