/*
 * Shows a small window with a wait cursor and one centred label while a computer ID is generated.
 * InitializeComponent builds the label, styles the window and hooks the Load handler. When the
 * form has an owner, that handler places the form over the centre of the owner.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using RenroDex.Licensing.Util;

namespace RenroDex.Licensing.UI
{
    /// <summary>
    /// Displays a non-interactive dialog box with a watch cursor as user feedback when a 
    /// relatively-long operation is occurring.
    /// </summary>
    [ComVisible(false)]
    public class GeneratingComputerIDDialog : Form
    {
        #region Private Fields
        private Label label;
        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the GeneratingComputerIDDialog class.
        /// </summary>
        public GeneratingComputerIDDialog()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Event Handlers
        private void ProgressDialog_Load(object sender, EventArgs e)
        {
            // CenterParent is the designer setting, and it applies only when an owner exists. For
            // instance, an owner at (100,100) sized 500x300 with a 265x70 dialog gives (100+117,
            // 100+115), since integer division turns 235/2 into 117.
            if (StartPosition == FormStartPosition.CenterParent && Owner != null)
            {
                // With Manual, the form keeps the Location set next instead of applying its own
                // start positioning.
                StartPosition = FormStartPosition.Manual;
                Location = new Point(
                    Owner.Location.X + (Owner.Width - Width) / 2,
                    Owner.Location.Y + (Owner.Height - Height) / 2);
            }
        }
        #endregion Event Handlers

        #region Private Methods
        private void InitializeComponent()
        {
            this.label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.label.Location = new System.Drawing.Point(12, 9);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(231, 16);
            this.label.TabIndex = 0;
            this.label.Text = "Generating computer ID...";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GeneratingComputerIDDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(238, 230, 225);
            this.ClientSize = new System.Drawing.Size(259, 40);
            this.ControlBox = false;
            this.Controls.Add(this.label);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GeneratingComputerIDDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RenroDex Licensing";
            this.Load += new System.EventHandler(this.ProgressDialog_Load);
            this.ResumeLayout(false);
        }
        #endregion Private Methods
    }
}
