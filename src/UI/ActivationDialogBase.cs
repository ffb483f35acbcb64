/*
 * Base activation dialog whose feature-taking ShowDialog ignores the feature and shows modally.
 */
using System.Windows.Forms;

namespace RenroDex.Licensing.UI
{
    public class ActivationDialogBase : Form
    {
        public virtual DialogResult ShowDialog(LicensedFeature feature)
        {
            return base.ShowDialog();
        }
    }
}
