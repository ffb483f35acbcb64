/*
 * Runs a Windows Forms license activation dialog that takes the user through entering a key,
 * generating a computer ID, copying it, opening a registration link and installing the license.
 * The constructor builds the controls, loads the stored key and either generates the computer ID
 * at once or disables every step after the first. Each edit of the key box is checked with
 * License.IsValidKey; a valid key is stored in License.Key and enables step 2. GenerateComputerID
 * reads License.ComputerID and builds the registration link from the key and ID. UpdateUIState is
 * the one place that enables controls, recolours buttons and sets or clears the error icon.
 */
using RenroDex.Licensing.Resources;
using RenroDex.Licensing.Util;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace RenroDex.Licensing.UI
{
    /// <summary>
    /// A dialog box to obtain license information from the user and install the license on the user's computer
    /// </summary>
    [ComVisible(false)]
    public class DefaultActivationDialog : ActivationDialogBase
    {
        #region Local Variables
        /// <summary>
        /// Read-only box for the generated ID; it is emptied on every key edit, on an invalid key
        /// and when generation fails.
        /// </summary>
        private TextBox computerID;
        private Label header;
        private LinkLabel registrationLink;
        private Label instructionsHeader;
        private Label step1label;
        private Label step3label;
        private Label text9;
        private Label step4label;
        private Label step5label;
        private Label step4body;
        private LinkLabel supportLink;
        private Button installLicense;
        /// <summary>
        /// Its DialogResult is Cancel, so clicking it closes the dialog with Cancel; only a
        /// successful install sets OK.
        /// </summary>
        private Button buttonOk;
        private Button copyIDToClipboard;
        private Label step6label;
        private TextBox licenseKey;
        /// <summary>
        /// Shows the error icon beside licenseKey; only UpdateUIState sets or clears it.
        /// </summary>
        private ErrorProvider errorLabel;
        private IContainer components;
        private Button generateComputerID;
        private Label step2label;
        private Label step2body;

        /// <summary>
        /// Disabled colours are fixed; the enabled pair is copied from buttonOk in the constructor,
        /// so every action button shares buttonOk's look when enabled.
        /// </summary>
        private readonly Color _buttonBackColorDisabled;
        private readonly Color _buttonBackColorEnabled;
        private readonly Color _buttonBorderColorDisabled;
        private readonly Color _buttonBorderColorEnabled;
        #endregion

        #region Methods
        /// <summary>
        /// Initialize the Component on this Control
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DefaultActivationDialog));
       
            this.components = new System.ComponentModel.Container();
            
            this.header = new System.Windows.Forms.Label();
            this.computerID = new System.Windows.Forms.TextBox();
            this.registrationLink = new System.Windows.Forms.LinkLabel();
            this.text9 = new System.Windows.Forms.Label();
            this.instructionsHeader = new System.Windows.Forms.Label();
            this.step1label = new System.Windows.Forms.Label();
            this.step3label = new System.Windows.Forms.Label();
            this.step4label = new System.Windows.Forms.Label();
            this.step5label = new System.Windows.Forms.Label();
            this.step4body = new System.Windows.Forms.Label();
            this.supportLink = new System.Windows.Forms.LinkLabel();
            this.installLicense = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.copyIDToClipboard = new System.Windows.Forms.Button();
            this.step6label = new System.Windows.Forms.Label();
            this.licenseKey = new System.Windows.Forms.TextBox();
            this.errorLabel = new System.Windows.Forms.ErrorProvider(this.components);
            this.step2body = new System.Windows.Forms.Label();
            this.step2label = new System.Windows.Forms.Label();
            this.generateComputerID = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errorLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // header
            // 
            this.header.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.header.Location = new System.Drawing.Point(19, 22);
            this.header.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(6784);
            this.header.Size = new System.Drawing.Size(543, 82);
            this.header.TabIndex = 0;
            this.header.Text = resources.GetString(CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(6800));
            this.header.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // computerID
            // 
            this.computerID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.computerID.BackColor = System.Drawing.Color.WhiteSmoke;
            this.computerID.Font = new System.Drawing.Font(CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(6826), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.computerID.Location = new System.Drawing.Point(44, 373);
            this.computerID.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(6840);
            this.computerID.ReadOnly = true;
            this.computerID.Size = new System.Drawing.Size(503, 25);
            this.computerID.TabIndex = 8;
            // 
            // registrationLink
            // 
            this.registrationLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.registrationLink.Location = new System.Drawing.Point(41, 483);
            this.registrationLink.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(6864);
            this.registrationLink.Size = new System.Drawing.Size(506, 21);
            this.registrationLink.TabIndex = 11;
            this.registrationLink.TabStop = true;
            this.registrationLink.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(6900);
            this.registrationLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.registrationLink.LinkClicked += (LinkClicked);
            // 
            // text9
            // 
            this.text9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.text9.Font = new System.Drawing.Font(CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7008), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.text9.Location = new System.Drawing.Point(19, 679);
            this.text9.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7022);
            this.text9.Size = new System.Drawing.Size(179, 20);
            this.text9.TabIndex = 16;
            this.text9.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7036);
            this.text9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // instructionsHeader
            // 
            this.instructionsHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.instructionsHeader.Font = new System.Drawing.Font(CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7084), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.instructionsHeader.Location = new System.Drawing.Point(19, 129);
            this.instructionsHeader.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7098);
            this.instructionsHeader.Size = new System.Drawing.Size(543, 20);
            this.instructionsHeader.TabIndex = 1;
            this.instructionsHeader.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7138);
            this.instructionsHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // step1label
            // 
            this.step1label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.step1label.Location = new System.Drawing.Point(19, 153);
            this.step1label.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7254);
            this.step1label.Size = new System.Drawing.Size(555, 21);
            this.step1label.TabIndex = 2;
            this.step1label.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7278);
            this.step1label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // step3label
            // 
            this.step3label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.step3label.Location = new System.Drawing.Point(19, 346);
            this.step3label.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7452);
            this.step3label.Size = new System.Drawing.Size(543, 20);
            this.step3label.TabIndex = 7;
            this.step3label.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7476);
            this.step3label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // step4label
            // 
            this.step4label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.step4label.Location = new System.Drawing.Point(19, 459);
            this.step4label.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7556);
            this.step4label.Size = new System.Drawing.Size(555, 21);
            this.step4label.TabIndex = 10;
            this.step4label.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7580);
            this.step4label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // step5label
            // 
            this.step5label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.step5label.Location = new System.Drawing.Point(19, 550);
            this.step5label.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7700);
            this.step5label.Size = new System.Drawing.Size(543, 21);
            this.step5label.TabIndex = 13;
            this.step5label.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7724);
            this.step5label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // step4body
            // 
            this.step4body.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.step4body.Location = new System.Drawing.Point(41, 508);
            this.step4body.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7860);
            this.step4body.Size = new System.Drawing.Size(520, 20);
            this.step4body.TabIndex = 12;
            this.step4body.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(7882);
            this.step4body.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // supportLink
            // 
            this.supportLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.supportLink.Location = new System.Drawing.Point(159, 679);
            this.supportLink.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8048);
            this.supportLink.Size = new System.Drawing.Size(254, 20);
            this.supportLink.TabIndex = 17;
            this.supportLink.TabStop = true;
            this.supportLink.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8074);
            this.supportLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.supportLink.LinkClicked += (LinkClicked);
            // 
            // installLicense
            // 
            this.installLicense.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(163)))), ((int)(((byte)(208)))));
            this.installLicense.Cursor = System.Windows.Forms.Cursors.Hand;
            this.installLicense.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.installLicense.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.installLicense.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(104)))), ((int)(((byte)(150)))));
            this.installLicense.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.installLicense.Font = new System.Drawing.Font(CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8130), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.installLicense.ForeColor = System.Drawing.Color.White;
            this.installLicense.Location = new System.Drawing.Point(44, 617);
            this.installLicense.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8144);
            this.installLicense.Size = new System.Drawing.Size(181, 30);
            this.installLicense.TabIndex = 15;
            this.installLicense.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8176);
            this.installLicense.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.installLicense.UseVisualStyleBackColor = false;
            this.installLicense.Click += (InstallLicense_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(163)))), ((int)(((byte)(208)))));
            this.buttonOk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.buttonOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.buttonOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(104)))), ((int)(((byte)(150)))));
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Font = new System.Drawing.Font(CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8226), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOk.ForeColor = System.Drawing.Color.White;
            this.buttonOk.Location = new System.Drawing.Point(490, 725);
            this.buttonOk.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8240);
            this.buttonOk.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonOk.Size = new System.Drawing.Size(70, 30);
            this.buttonOk.TabIndex = 18;
            this.buttonOk.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8260);
            this.buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonOk.UseVisualStyleBackColor = false;
            // 
            // copyIDToClipboard
            // 
            this.copyIDToClipboard.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(163)))), ((int)(((byte)(208)))));
            this.copyIDToClipboard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.copyIDToClipboard.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.copyIDToClipboard.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.copyIDToClipboard.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(104)))), ((int)(((byte)(150)))));
            this.copyIDToClipboard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.copyIDToClipboard.Font = new System.Drawing.Font(CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8268), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.copyIDToClipboard.ForeColor = System.Drawing.Color.White;
            this.copyIDToClipboard.Location = new System.Drawing.Point(44, 408);
            this.copyIDToClipboard.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8282);
            this.copyIDToClipboard.Size = new System.Drawing.Size(181, 29);
            this.copyIDToClipboard.TabIndex = 9;
            this.copyIDToClipboard.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8320);
            this.copyIDToClipboard.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.copyIDToClipboard.UseVisualStyleBackColor = false;
            this.copyIDToClipboard.Click += (CopyIDToClipboard_Click);
            // 
            // step6label
            // 
            this.step6label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.step6label.Location = new System.Drawing.Point(19, 593);
            this.step6label.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8364);
            this.step6label.Size = new System.Drawing.Size(528, 20);
            this.step6label.TabIndex = 14;
            this.step6label.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8388);
            this.step6label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // licenseKey
            // 
            this.licenseKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.licenseKey.BackColor = System.Drawing.Color.WhiteSmoke;
            this.licenseKey.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.licenseKey.Font = new System.Drawing.Font(CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8504), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.licenseKey.Location = new System.Drawing.Point(44, 180);
            this.licenseKey.MaxLength = 80;
            this.licenseKey.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8518);
            this.licenseKey.Size = new System.Drawing.Size(503, 25);
            this.licenseKey.TabIndex = 3;
            this.licenseKey.WordWrap = false;
            this.licenseKey.TextChanged += new System.EventHandler(this.licenseKey_TextChanged);
            // 
            // errorLabel
            // 
            this.errorLabel.BlinkRate = 500;
            this.errorLabel.ContainerControl = this;
            // 
            // step2body
            // 
            this.step2body.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.step2body.Location = new System.Drawing.Point(36, 285);
            this.step2body.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8542);
            this.step2body.Size = new System.Drawing.Size(519, 42);
            this.step2body.TabIndex = 6;
            this.step2body.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8564);
            this.step2body.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // step2label
            // 
            this.step2label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.step2label.Location = new System.Drawing.Point(14, 222);
            this.step2label.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8818);
            this.step2label.Size = new System.Drawing.Size(544, 21);
            this.step2label.TabIndex = 4;
            this.step2label.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8842);
            this.step2label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // generateComputerID
            // 
            this.generateComputerID.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(163)))), ((int)(((byte)(208)))));
            this.generateComputerID.Cursor = System.Windows.Forms.Cursors.Hand;
            this.generateComputerID.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.generateComputerID.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.generateComputerID.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(104)))), ((int)(((byte)(150)))));
            this.generateComputerID.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.generateComputerID.Font = new System.Drawing.Font(CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8916), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.generateComputerID.ForeColor = System.Drawing.Color.White;
            this.generateComputerID.Location = new System.Drawing.Point(44, 247);
            this.generateComputerID.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8930);
            this.generateComputerID.Size = new System.Drawing.Size(181, 29);
            this.generateComputerID.TabIndex = 5;
            this.generateComputerID.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(8970);
            this.generateComputerID.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.generateComputerID.UseVisualStyleBackColor = false;
            this.generateComputerID.Click += (generateComputerID_Click);
            // 
            // ActivateLicense
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 18);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(230)))), ((int)(((byte)(225)))));
            this.ClientSize = new System.Drawing.Size(588, 763);
            this.ControlBox = false;
            this.Controls.Add(this.licenseKey);
            this.Controls.Add(this.step6label);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.generateComputerID);
            this.Controls.Add(this.copyIDToClipboard);
            this.Controls.Add(this.installLicense);
            this.Controls.Add(this.supportLink);
            this.Controls.Add(this.step4body);
            this.Controls.Add(this.step5label);
            this.Controls.Add(this.step4label);
            this.Controls.Add(this.step2label);
            this.Controls.Add(this.step3label);
            this.Controls.Add(this.step1label);
            this.Controls.Add(this.instructionsHeader);
            this.Controls.Add(this.registrationLink);
            this.Controls.Add(this.computerID);
            this.Controls.Add(this.step2body);
            this.Controls.Add(this.header);
            this.Controls.Add(this.text9);
            this.Font = new System.Drawing.Font(CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(9014), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(9028))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(9052);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(9102);
            ((System.ComponentModel.ISupportInitialize)(this.errorLabel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Initialize the DefaultActivationDialog object
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DefaultActivationDialog()
        {
            sfUewudEDLAUf4FcJb.PLK895t5HgchDsN3oJ.x();
            InitializeComponent();
            _buttonBackColorDisabled = Color.LightGray;
            // Must follow InitializeComponent, because buttonOk's colours only exist after the
            // designer code has run.
            _buttonBackColorEnabled = buttonOk.BackColor;
            _buttonBorderColorDisabled = Color.Gray;
            _buttonBorderColorEnabled = buttonOk.FlatAppearance.BorderColor;

            PerformTextSubstitution.On(this);

            // Each link spans the whole label and carries the label text as LinkData, which
            // LinkClicked passes to the process it starts.
            registrationLink.Links.Add(0, registrationLink.Text.Length, registrationLink.Text);
            supportLink.Links.Add(0, supportLink.Text.Length, supportLink.Text);

            // The TextChanged handler is already wired at this point, so a stored key that differs
            // from the box's text also runs licenseKey_TextChanged.
            licenseKey.Text = License.Key;
            // With a valid stored key the ID is generated straight away, without the progress
            // dialog; otherwise everything after step 1 is disabled.
            if (License.IsValidKey(licenseKey.Text))
            {
                GenerateComputerID();
            }
            else
            {
                UpdateUIState(false);
            }
        }
        /// <summary>
        /// Dispose of the Component on this Control
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Only the managed path disposes components, which owns errorLabel because the
            // ErrorProvider was created with it.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Event handler to respond to the mouse clicking on a link
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // The link's LinkData is passed as the argument to the started process; for
                // registrationLink that is the URL built in GenerateComputerID.
                Process.Start(CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(9168),
                    e.Link.LinkData.ToString());
            }
            catch
            {
                // Any failure to start the process is caught, and the message shows the link data
                // so the user can still see the target.
                string s = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(9196) + e.Link.LinkData.ToString();
                    MessageBox.Show(s, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor = Cursors.Default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ThreadStartClipboardSetDataObject(object value)
        {
            Clipboard.SetText((string)value, TextDataFormat.Text);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void STAClipboardSetText(string value)
        {
            // The worker thread is set to STA before Start, and Join blocks the UI thread until
            // the text is on the clipboard.
            Thread t = new Thread(ThreadStartClipboardSetDataObject);
            t.SetApartmentState(ApartmentState.STA);
            t.Start(value);
            t.Join();
        }

        /// <summary>
        /// Event handler to respond to the Copy Computer ID to Clipboard button click
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CopyIDToClipboard_Click(object sender, EventArgs e)
        {
            // The clipboard has to be accessed from an STA thread.
            STAClipboardSetText(computerID.Text);
        }

        /// <summary>
        /// Event handler to respond to the Install License button click
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InstallLicense_Click(object sender, EventArgs e)
        {
            try
            {
                // True closes the dialog with OK; false leaves it open and shows no message.
                if (License.Install(null))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                // The exception's message is appended to the InstallErrorMessage resource text.
                MessageBox.Show(
                    RenroDex.Licensing.Resources.Text.InstallErrorMessage + CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(9322) + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Update the UI State based on whether or not the license key is valid
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateUIState(bool validLicenseKey)
        {
            // Passes no computer ID and no error text, so step 3 onwards stays disabled and any
            // error icon is cleared.
            UpdateUIState(validLicenseKey, false, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateUIState(bool validLicenseKey, bool validComputerID, string errorText)
        {
            // Step 2 depends only on the key, and steps 3 to 6 need both flags. With a valid key
            // and no ID yet, for example, Generate is enabled while Copy and Install are not.
            step2label.Enabled = generateComputerID.Enabled = validLicenseKey;
            // Each flat button's colours are set from the captured pairs to match its Enabled
            // state.
            generateComputerID.BackColor = generateComputerID.Enabled
                                               ? _buttonBackColorEnabled
                                               : _buttonBackColorDisabled;
            generateComputerID.FlatAppearance.BorderColor = generateComputerID.Enabled
                                               ? _buttonBorderColorEnabled
                                               : _buttonBorderColorDisabled;
            step2body.Enabled = validLicenseKey;
            step3label.Enabled = computerID.Enabled = copyIDToClipboard.Enabled = validLicenseKey && validComputerID;
            copyIDToClipboard.BackColor = copyIDToClipboard.Enabled
                                              ? _buttonBackColorEnabled
                                              : _buttonBackColorDisabled;
            copyIDToClipboard.FlatAppearance.BorderColor = copyIDToClipboard.Enabled
                                              ? _buttonBorderColorEnabled
                                              : _buttonBorderColorDisabled;
            step4label.Enabled = registrationLink.Enabled = step4body.Enabled =
                                 step5label.Enabled = step6label.Enabled =
                                 installLicense.Enabled = validLicenseKey && validComputerID;
            installLicense.BackColor = installLicense.Enabled ? _buttonBackColorEnabled : _buttonBackColorDisabled;
            installLicense.FlatAppearance.BorderColor = installLicense.Enabled
                                                            ? _buttonBorderColorEnabled
                                                            : _buttonBorderColorDisabled;

            // An invalid key empties the ID box, so no stale ID stays on screen.
            if (!validLicenseKey)
            {
                computerID.Text = string.Empty;
            }

            // Null or empty text clears every error on the provider; other text shows the icon
            // beside licenseKey, padded by 5 pixels.
            if (!string.IsNullOrEmpty(errorText))
            {
                errorLabel.SetError(licenseKey, errorText);
                errorLabel.SetIconPadding(licenseKey, 5);
            }
            else
            {
                errorLabel.Clear();
            }
        }

        /// <summary>
        /// Event handler to respond to the Generate button click
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void generateComputerID_Click(object sender, EventArgs e)
        {
            // Update the current dialog so that it doesn't appear blank when we pop up the "generating computer ID" dialog
            this.Update();
            // The progress dialog is modeless and owned by this form. Update forces it to paint
            // before GenerateComputerID blocks the UI thread.
            GeneratingComputerIDDialog genDialog = new GeneratingComputerIDDialog();
            genDialog.Show(this);
            genDialog.Update();
            GenerateComputerID();
            // GenerateComputerID catches its own exceptions, so the progress dialog is closed
            // whether or not generation worked.
            genDialog.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GenerateComputerID()
        {
            Cursor = Cursors.WaitCursor;
            string errorText = null;
            // Links are cleared first so that each branch below leaves exactly one link on the
            // label.
            registrationLink.Links.Clear();
            bool validLicenseKey = true;
            bool validComputerID = true;
            try
            {
                computerID.Text = License.ComputerID;
                // The URL is the label text followed by a string from the lookup, the URI-escaped
                // key, a second lookup string and the escaped computer ID.
                string url =
                    registrationLink.Text + CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(9334) + Uri.EscapeUriString(licenseKey.Text) +
                    CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(9348) + Uri.EscapeUriString(computerID.Text);
                registrationLink.Links.Add(0, registrationLink.Text.Length, url);
            }
            catch (Exception ex)
            {
                // A failure clears both flags, which also disables Generate, so the user must edit
                // the key to try again.
                validLicenseKey = false;
                validComputerID = false;
                errorText = CmD6QmcsgiPn76lhP6.LSH1IvEDia2sKbWgPr.ySdEOnZ47(9360) + ex.Message;
                computerID.Text = string.Empty;
                // On failure the link falls back to the bare label text, as set in the
                // constructor.
                registrationLink.Links.Add(0, registrationLink.Text.Length, registrationLink.Text);
            }
            UpdateUIState(validLicenseKey, validComputerID, errorText);
            Cursor = Cursors.Default;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void licenseKey_TextChanged(object sender, EventArgs e)
        {
            if (License.IsValidKey(licenseKey.Text))
            {
                // License.Key is only replaced by a valid key, so partly typed text never
                // overwrites the stored key.
                License.Key = licenseKey.Text;
                // Enables step 2 only; the ID flag is false, so Copy and Install stay disabled
                // until Generate runs, and any error icon is cleared.
                UpdateUIState(true);
            }
            else
            {
                UpdateUIState(false);
            }
            // Any edit empties the ID box, because the ID and link were produced for the earlier
            // key.
            computerID.Text = string.Empty;
        }
        #endregion
    }
}
