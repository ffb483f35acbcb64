/*
 * Shows a licensing-error window with a read-only details box that can be shown or hidden. The
 * window closes with OK, or with Retry through the activation button. ShowDialog fills the details
 * through FormatDetails, measures the gap below the box while the layout is still fully expanded,
 * then collapses the box before handing control to the base ShowDialog. ToggleDetails_Click then
 * alternates between CollapseDetails and ExpandDetails. The link handler opens the link text with
 * the window title and the details appended to it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using RenroDex.Licensing.Util;

namespace RenroDex.Licensing.UI
{
    /// <summary>
    /// Displays an interactive dialog box when an unexpected error occurs.
    /// </summary>
    public class LicenseErrorDialog : ExpiredFeatureDialogBase
    {
        #region Private Fields
        /// <summary>
        /// Vertical distance from the bottom of the details box to the bottom of the form's client
        /// area, measured once in ShowDialog. CollapseDetails and ExpandDetails remove or add it
        /// together with the box height.
        /// </summary>
        private int margin;
        private Label text1;
        private Container components = null;
        private TextBox details;
        private Button buttonOk;
        private Button buttonDetails;
        private Button buttonSoftwareActivation;
        private LinkLabel linkLabelABSupport;
        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the LicenseErrorDialog class.
        /// </summary>
        public LicenseErrorDialog()
        {
            //
            // Required designer variable.
            //
            components = null;

            //
            // Required method for Designer support.
            //
            InitializeComponent();
        }
        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Updates the state of the dialog box.
        /// </summary>
        /// <param name="feature">The licensed feature for which the dialog is being shown.</param>
        /// <param name="resultCode">Identifies how 'comfy' the program was before this failure.</param>
        /// <param name="stateDetails">The details of the state failures.</param>
        /// <returns>DialogResult indicating whether to continue or quit.</returns>
        public override DialogResult ShowDialog(LicensedFeature feature, int resultCode, string[] stateDetails)
        {
            // Perform text substitution on each control in the form
            PerformTextSubstitution.On(this);

            // The box is filled even while hidden, because the support link also copies its text.
            details.Text = FormatDetails(feature, resultCode, stateDetails);

            // get a vertical size that will be added when details are showing
            margin = RectangleToScreen(ClientRectangle).Bottom 
                - details.RectangleToScreen(details.ClientRectangle).Bottom;

            // force the dialog to start with details hidden
            CollapseDetails();

            // show the dialog box
            return base.ShowDialog(feature, resultCode, stateDetails);
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Assumes the box is visible and counted in Height. ShowDialog calls it once on the
        /// expanded layout, and after that only the toggle calls it, alternating with
        /// ExpandDetails.
        /// </summary>
        private void CollapseDetails()
        {
            // At designer scale the box is 111 high and starts at 127 in a 250-high client area.
            // That makes margin about 250-(127+111)=12, so the form shrinks by roughly 123.
            Height -= (details.Height + margin);
            details.Visible = false;
            buttonDetails.Text = "Show Details";
        }
        
        private void ExpandDetails()
        {
            // Adds back exactly what CollapseDetails removed, since margin does not change after
            // ShowDialog measures it.
            Height += details.Height + margin;
            details.Visible = true;
            buttonDetails.Text = "Hide Details";
        }
        #endregion Private Methods

        #region Overrides
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is assigned only null in the shown code, so the check keeps Dispose from
            // dereferencing it.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            
            base.Dispose(disposing);
        }
        #endregion Overrides

        #region Event Handlers
        private void ToggleDetails_Click(object sender, EventArgs e)
        {
            // The box's visibility is the only record of whether the form is expanded.
            if (details.Visible)
            {
                CollapseDetails();
            }
            else
            {
                ExpandDetails();
            }
        }

        private void SoftwareActivation_Click(object sender, EventArgs e)
        {
            // Retry is how this dialog reports that activation was chosen rather than OK, and
            // Close ends the modal loop.
            DialogResult = DialogResult.Retry;
            Close();
        }

        private void linkLabelABSupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // The visible link text serves as the base of the target, and app and msg are appended
            // directly after it.
            string url = ((LinkLabel)sender).Text;
                

            try
            {
                // add parameters to the URL
                string appname = this.Text;
                // Only newlines are replaced, each with %20. The rest of the details and the
                // window title go into the string as they are.
                string msg = details.Text.Replace(Environment.NewLine, "%20");
                string target = String.Format(
                    "{0}app={1}&msg={2}", url, appname, msg);
                // Process.Start hands the composed string to the shell, which opens it with the
                // handler registered for it.
                Process.Start(target);
            }
            catch
            {
                // Any failure while building or opening the target is reported with the bare link
                // text, not the composed string.
                MessageBox.Show("Could not open: " + url, this.Text, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached on both paths, because the catch absorbs the exception.
            Cursor = Cursors.Default;
        }   
        #endregion Event Handlers

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(LicenseErrorDialog));
            this.text1 = new System.Windows.Forms.Label();
            this.details = new System.Windows.Forms.TextBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonDetails = new System.Windows.Forms.Button();
            this.buttonSoftwareActivation = new System.Windows.Forms.Button();
            this.linkLabelABSupport = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // text1
            // 
            this.text1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.text1.BackColor = System.Drawing.Color.FromArgb(238, 230, 225);
            this.text1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.text1.Location = new System.Drawing.Point(11, 9);
            this.text1.Name = "text1";
            this.text1.Size = new System.Drawing.Size(533, 46);
            this.text1.TabIndex = 1;
            this.text1.Text = @"Contact the software publisher for software activation support.";
            // 
            // details
            // 
            this.details.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.details.BackColor = System.Drawing.Color.WhiteSmoke;
            this.details.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.details.Location = new System.Drawing.Point(11, 127);
            this.details.Multiline = true;
            this.details.Name = "details";
            this.details.ReadOnly = true;
            this.details.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.details.Size = new System.Drawing.Size(533, 111);
            this.details.TabIndex = 6;
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = System.Drawing.Color.FromArgb(101, 163, 208);
            this.buttonOk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(109, 145, 191);
            this.buttonOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(109, 145, 191);
            this.buttonOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(76, 104, 150);
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOk.ForeColor = System.Drawing.Color.White;
            this.buttonOk.Location = new System.Drawing.Point(471, 92);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(73, 22);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            // 
            // buttonDetails
            // 
            this.buttonDetails.BackColor = System.Drawing.Color.FromArgb(101, 163, 208);
            this.buttonDetails.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDetails.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(109, 145, 191);
            this.buttonDetails.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(109, 145, 191);
            this.buttonDetails.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(76, 104, 150);
            this.buttonDetails.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDetails.ForeColor = System.Drawing.Color.White;
            this.buttonDetails.Location = new System.Drawing.Point(12, 92);
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.Size = new System.Drawing.Size(92, 22);
            this.buttonDetails.TabIndex = 4;
            this.buttonDetails.Text = "Show Details";
            this.buttonDetails.UseVisualStyleBackColor = false;
            this.buttonDetails.Click += new System.EventHandler(this.ToggleDetails_Click);
            // 
            // buttonSoftwareActivation
            // 
            this.buttonSoftwareActivation.BackColor = System.Drawing.Color.FromArgb(101, 163, 208);
            this.buttonSoftwareActivation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSoftwareActivation.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(109, 145, 191);
            this.buttonSoftwareActivation.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(109, 145, 191);
            this.buttonSoftwareActivation.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(76, 104, 150);
            this.buttonSoftwareActivation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSoftwareActivation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSoftwareActivation.ForeColor = System.Drawing.Color.White;
            this.buttonSoftwareActivation.Location = new System.Drawing.Point(110, 92);
            this.buttonSoftwareActivation.Name = "buttonSoftwareActivation";
            this.buttonSoftwareActivation.Size = new System.Drawing.Size(149, 22);
            this.buttonSoftwareActivation.TabIndex = 5;
            this.buttonSoftwareActivation.Text = "Software Activation";
            this.buttonSoftwareActivation.UseVisualStyleBackColor = false;
            this.buttonSoftwareActivation.Click += new System.EventHandler(this.SoftwareActivation_Click);
            // 
            // linkLabelABSupport
            // 
            this.linkLabelABSupport.AutoSize = true;
            this.linkLabelABSupport.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelABSupport.Location = new System.Drawing.Point(11, 40);
            this.linkLabelABSupport.Name = "linkLabelABSupport";
            this.linkLabelABSupport.Size = new System.Drawing.Size(256, 15);
            this.linkLabelABSupport.TabIndex = 7;
            this.linkLabelABSupport.TabStop = true;
            this.linkLabelABSupport.Text = "licensing@vendor.example";
            this.linkLabelABSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelABSupport_LinkClicked);
            // 
            // LicenseErrorDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(238, 230, 225);
            this.CancelButton = this.buttonOk;
            this.ClientSize = new System.Drawing.Size(552, 250);
            this.ControlBox = false;
            this.Controls.Add(this.linkLabelABSupport);
            this.Controls.Add(this.buttonSoftwareActivation);
            this.Controls.Add(this.buttonDetails);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.details);
            this.Controls.Add(this.text1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseErrorDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Contact the Software Publisher";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
