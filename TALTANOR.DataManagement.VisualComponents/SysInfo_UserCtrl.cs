/*
 * Shows a bordered panel of read-only label and value rows for serial number, bundle number,
 * version number and subscription status. The captions are read-only text boxes filled from
 * resources after layout. The value boxes are public so that other code can fill them in. The
 * subscription row is hidden for a fixed set of market codes when the control is built. The bundle
 * row can be toggled later through makeBundleNumVisible. All eight boxes are rebuilt as bold
 * copies of the control font on load and on every font change.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using TALTANOR.Common.Control;
using TALTANOR.DataManagement.VisualComponents.Properties;
#endregion

namespace TALTANOR.DataManagement.VisualComponents
{
    public class SysInfo_UserCtrl : UserControl
    {
        private IContainer components;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;
        public TextBox m_sysInfo_serialNum_textBox;
        public TextBox m_sysInfo_bundleNum_textBox;
        public TextBox m_sysInfo_VersionNum_textBox;
        private TextBox textBox4;
        public TextBox m_sysInfo_SubStatus_textBox;

        public SysInfo_UserCtrl()
        {
            InitializeComponent();
            // Must run after InitializeComponent so the text boxes exist; it replaces the
            // designer's placeholder captions.
            UpdateUIText();
        }

        private void UpdateUIText()
        {
            this.textBox1.Text = Resources.Text_SysInfo_SerialNumber;
            this.textBox2.Text = Resources.Text_SysInfo_BundleNumber;
            this.textBox3.Text = Resources.Text_SysInfo_VersionNumber;
            this.textBox4.Text = Resources.Text_SysInfo_SubscriptionStatus;

            // The comparison is an exact, case-sensitive match. For "US", "GB", "AU" or "NL" both
            // the subscription caption and its value are hidden, and any other market code shows
            // them.
            if (TALTANOR.Common.CommonResources.Market.Equals("US") || TALTANOR.Common.CommonResources.Market.Equals("GB") || TALTANOR.Common.CommonResources.Market.Equals("AU") || TALTANOR.Common.CommonResources.Market.Equals("NL"))
            {
                this.textBox4.Hide();
                this.m_sysInfo_SubStatus_textBox.Hide();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Overrides the designer's fixed 8.25 pt bold font with a bold copy of the control's
            // own font, so the rows scale with the parent's font.
            this.m_sysInfo_bundleNum_textBox.Font = new Font(this.Font, FontStyle.Bold);
            this.m_sysInfo_serialNum_textBox.Font = new Font(this.Font, FontStyle.Bold);
            this.m_sysInfo_VersionNum_textBox.Font = new Font(this.Font, FontStyle.Bold);
            this.m_sysInfo_SubStatus_textBox.Font = new Font(this.Font, FontStyle.Bold);
            this.textBox1.Font = new Font(this.Font, FontStyle.Bold);
            this.textBox2.Font = new Font(this.Font, FontStyle.Bold);
            this.textBox3.Font = new Font(this.Font, FontStyle.Bold);
            this.textBox4.Font = new Font(this.Font, FontStyle.Bold);

            base.OnLoad(e);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // Repeats the OnLoad list so font changes keep all eight boxes bold. A new box needs
            // adding in both places or it will keep the old font.
            this.m_sysInfo_bundleNum_textBox.Font = new Font(this.Font, FontStyle.Bold);
            this.m_sysInfo_serialNum_textBox.Font = new Font(this.Font, FontStyle.Bold);
            this.m_sysInfo_VersionNum_textBox.Font = new Font(this.Font, FontStyle.Bold);
            this.m_sysInfo_SubStatus_textBox.Font = new Font(this.Font, FontStyle.Bold);
            this.textBox1.Font = new Font(this.Font, FontStyle.Bold);
            this.textBox2.Font = new Font(this.Font, FontStyle.Bold);
            this.textBox3.Font = new Font(this.Font, FontStyle.Bold);
            this.textBox4.Font = new Font(this.Font, FontStyle.Bold);
            base.OnFontChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this check guards against disposing
            // a null field.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.textBox3 = new TextBox();
            this.m_sysInfo_serialNum_textBox = new TextBox();
            this.m_sysInfo_bundleNum_textBox = new TextBox();
            this.m_sysInfo_VersionNum_textBox = new TextBox();
            this.textBox4 = new TextBox();
            this.m_sysInfo_SubStatus_textBox = new TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new Point(13, 49);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(160, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "xSerial Number:";
            // 
            // textBox2
            // 
            this.textBox2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.textBox2.Location = new Point(13, 81);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new Size(160, 20);
            this.textBox2.TabIndex = 1;
            this.textBox2.Text = "xBundle Number:";
            // 
            // textBox3
            // 
            this.textBox3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.textBox3.Location = new Point(13, 115);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new Size(160, 20);
            this.textBox3.TabIndex = 2;
            this.textBox3.Text = "xVersion Number:";
            // 
            // m_sysInfo_serialNum_textBox
            // 
            this.m_sysInfo_serialNum_textBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_sysInfo_serialNum_textBox.Location = new Point(216, 49);
            this.m_sysInfo_serialNum_textBox.Multiline = true;
            this.m_sysInfo_serialNum_textBox.Name = "m_sysInfo_serialNum_textBox";
            this.m_sysInfo_serialNum_textBox.ReadOnly = true;
            this.m_sysInfo_serialNum_textBox.Size = new Size(280, 20);
            this.m_sysInfo_serialNum_textBox.TabIndex = 3;
            this.m_sysInfo_serialNum_textBox.TextAlign = HorizontalAlignment.Center;
            // 
            // m_sysInfo_bundleNum_textBox
            // 
            this.m_sysInfo_bundleNum_textBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_sysInfo_bundleNum_textBox.Location = new Point(216, 81);
            this.m_sysInfo_bundleNum_textBox.Name = "m_sysInfo_bundleNum_textBox";
            this.m_sysInfo_bundleNum_textBox.ReadOnly = true;
            this.m_sysInfo_bundleNum_textBox.Size = new Size(280, 20);
            this.m_sysInfo_bundleNum_textBox.TabIndex = 4;
            this.m_sysInfo_bundleNum_textBox.TextAlign = HorizontalAlignment.Center;
            // 
            // m_sysInfo_VersionNum_textBox
            // 
            this.m_sysInfo_VersionNum_textBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_sysInfo_VersionNum_textBox.Location = new Point(216, 115);
            this.m_sysInfo_VersionNum_textBox.Name = "m_sysInfo_VersionNum_textBox";
            this.m_sysInfo_VersionNum_textBox.ReadOnly = true;
            this.m_sysInfo_VersionNum_textBox.Size = new Size(280, 20);
            this.m_sysInfo_VersionNum_textBox.TabIndex = 5;
            this.m_sysInfo_VersionNum_textBox.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox4
            // 
            this.textBox4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.textBox4.Location = new Point(13, 150);
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new Size(160, 20);
            this.textBox4.TabIndex = 6;
            this.textBox4.Text = "xSubscription Status:";
            // 
            // m_sysInfo_SubStatus_textBox
            // 
            this.m_sysInfo_SubStatus_textBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_sysInfo_SubStatus_textBox.Location = new Point(216, 150);
            this.m_sysInfo_SubStatus_textBox.Name = "m_sysInfo_SubStatus_textBox";
            this.m_sysInfo_SubStatus_textBox.ReadOnly = true;
            this.m_sysInfo_SubStatus_textBox.Size = new Size(280, 20);
            this.m_sysInfo_SubStatus_textBox.TabIndex = 7;
            this.m_sysInfo_SubStatus_textBox.TextAlign = HorizontalAlignment.Center;
            // 
            // SysInfo_UserCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = SystemColors.Control;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.m_sysInfo_SubStatus_textBox);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.m_sysInfo_VersionNum_textBox);
            this.Controls.Add(this.m_sysInfo_bundleNum_textBox);
            this.Controls.Add(this.m_sysInfo_serialNum_textBox);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Name = "SysInfo_UserCtrl";
            this.Size = new Size(536, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Sets the caption and the value of the bundle row together so one never shows without the
        /// other; unlike the subscription row, this can change after construction.
        /// </summary>
        public void makeBundleNumVisible(Boolean visible)
        {
            this.textBox2.Visible = visible;
            this.m_sysInfo_bundleNum_textBox.Visible = visible;
        }
    }
}
