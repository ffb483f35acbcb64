#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

#region Namespace Declaration

namespace RenroDex.Licensing.UI
{
    #region Class Implementation

    public partial class DefaultExpiredFeatureDialog : ExpiredFeatureDialogBase
    {
        #region Visual

        private System.Windows.Forms.Label text1;
        private System.Windows.Forms.Label text2;
        private System.Windows.Forms.Label text3;
        private System.ComponentModel.Container components;
        private System.Windows.Forms.TextBox details;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonDetails;
        private System.Windows.Forms.Button buttonSoftwareActivation;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultExpiredFeatureDialog));
            this.text1 = new System.Windows.Forms.Label();
            this.text2 = new System.Windows.Forms.Label();
            this.details = new System.Windows.Forms.TextBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonDetails = new System.Windows.Forms.Button();
            this.text3 = new System.Windows.Forms.Label();
            this.buttonSoftwareActivation = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // text1
            // 
            this.text1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(230)))), ((int)(((byte)(225)))));
            this.text1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.text1.Location = new System.Drawing.Point(11, 9);
            this.text1.Name = "text1";
            this.text1.Size = new System.Drawing.Size(533, 46);
            this.text1.TabIndex = 1;
            this.text1.Text = "■resource■";
            // 
            // text2
            // 
            this.text2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.text2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(230)))), ((int)(((byte)(225)))));
            this.text2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.text2.Location = new System.Drawing.Point(9, 103);
            this.text2.Name = "text2";
            this.text2.Size = new System.Drawing.Size(535, 46);
            this.text2.TabIndex = 2;
            this.text2.Text = "■resource■";
            // 
            // details
            // 
            this.details.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.details.BackColor = System.Drawing.Color.WhiteSmoke;
            this.details.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.details.Location = new System.Drawing.Point(11, 187);
            this.details.Multiline = true;
            this.details.Name = "details";
            this.details.ReadOnly = true;
            this.details.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.details.Size = new System.Drawing.Size(533, 118);
            this.details.TabIndex = 4;
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(163)))), ((int)(((byte)(208)))));
            this.buttonOk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.buttonOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.buttonOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(104)))), ((int)(((byte)(150)))));
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOk.ForeColor = System.Drawing.Color.White;
            this.buttonOk.Location = new System.Drawing.Point(471, 154);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(73, 22);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            // 
            // buttonDetails
            // 
            this.buttonDetails.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(163)))), ((int)(((byte)(208)))));
            this.buttonDetails.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDetails.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.buttonDetails.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.buttonDetails.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(104)))), ((int)(((byte)(150)))));
            this.buttonDetails.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDetails.ForeColor = System.Drawing.Color.White;
            this.buttonDetails.Location = new System.Drawing.Point(14, 154);
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.Size = new System.Drawing.Size(92, 22);
            this.buttonDetails.TabIndex = 3;
            this.buttonDetails.Text = "Show Details";
            this.buttonDetails.UseVisualStyleBackColor = false;
            this.buttonDetails.Click += new System.EventHandler(this.ToggleDetails_Click);
            // 
            // text3
            // 
            this.text3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.text3.Location = new System.Drawing.Point(11, 55);
            this.text3.Name = "text3";
            this.text3.Size = new System.Drawing.Size(515, 34);
            this.text3.TabIndex = 5;
            this.text3.Text = "■resource■";
            // 
            // buttonSoftwareActivation
            // 
            this.buttonSoftwareActivation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(163)))), ((int)(((byte)(208)))));
            this.buttonSoftwareActivation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSoftwareActivation.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.buttonSoftwareActivation.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.buttonSoftwareActivation.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(104)))), ((int)(((byte)(150)))));
            this.buttonSoftwareActivation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSoftwareActivation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSoftwareActivation.ForeColor = System.Drawing.Color.White;
            this.buttonSoftwareActivation.Location = new System.Drawing.Point(112, 154);
            this.buttonSoftwareActivation.Name = "buttonSoftwareActivation";
            this.buttonSoftwareActivation.Size = new System.Drawing.Size(149, 22);
            this.buttonSoftwareActivation.TabIndex = 6;
            this.buttonSoftwareActivation.Text = "Activate Software";
            this.buttonSoftwareActivation.UseVisualStyleBackColor = false;
            this.buttonSoftwareActivation.Click += new System.EventHandler(this.SoftwareActivation_Click);
            // 
            // DefaultExpiredFeatureDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(230)))), ((int)(((byte)(225)))));
            this.ClientSize = new System.Drawing.Size(552, 317);
            this.ControlBox = false;
            this.Controls.Add(this.buttonSoftwareActivation);
            this.Controls.Add(this.text3);
            this.Controls.Add(this.buttonDetails);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.details);
            this.Controls.Add(this.text2);
            this.Controls.Add(this.text1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DefaultExpiredFeatureDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ActivationDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public bool ShowActivationButton
        {
            get { return showActivationButton; }
            set { showActivationButton = value; }
        }

        #endregion
    }

    #endregion
}

#endregion
