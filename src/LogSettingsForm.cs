/*
 * Modal dialog for editing the log base name, folder, date suffix and call log limit. The caller
 * sets the properties before ShowDialog and reads them back after an OK result; the properties
 * read and write the controls directly, so nothing is copied until then.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TrxAndroidServer
{
    public class LogSettingsForm : Form
    {
        public LogSettingsForm()
        {
            InitializeComponent();
        }

        public string BaseName
        {
            get { return BaseNameBox.Text; }
            set { BaseNameBox.Text = value; }
        }

        public string LogFolder
        {
            get { return FolderBox.Text; }
            set { FolderBox.Text = value; }
        }

        public bool AppendDate
        {
            get { return AppendDateChkBox.Checked; }
            set { AppendDateChkBox.Checked = value; }
        }

        public int LogLimit
        {
            get { return (int)LogLimitBox.Value; }
            // The control allows 0 to int.MaxValue, so the cast always fits; setting a negative
            // value throws ArgumentOutOfRangeException.
            set { LogLimitBox.Value = value; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                // Browsing starts at the folder already typed in, and the box changes only when
                // the user picks OK.
                dlg.SelectedPath = FolderBox.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    FolderBox.Text = dlg.SelectedPath;
                }
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.BaseNameBox = new TextBox();
            this.label2 = new Label();
            this.FolderBox = new TextBox();
            this.btnBrowse = new Button();
            this.AppendDateChkBox = new CheckBox();
            this.label3 = new Label();
            this.LogLimitBox = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.LogLimitBox)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Base Name";
            // 
            // BaseNameBox
            // 
            this.BaseNameBox.Location = new Point(100, 12);
            this.BaseNameBox.Name = "BaseNameBox";
            this.BaseNameBox.Size = new Size(200, 20);
            this.BaseNameBox.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Text = "Folder";
            // 
            // FolderBox
            // 
            this.FolderBox.Location = new Point(100, 38);
            this.FolderBox.Name = "FolderBox";
            this.FolderBox.Size = new Size(200, 20);
            this.FolderBox.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new Point(306, 36);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(30, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // AppendDateChkBox
            // 
            this.AppendDateChkBox.AutoSize = true;
            this.AppendDateChkBox.Location = new Point(100, 64);
            this.AppendDateChkBox.Name = "AppendDateChkBox";
            this.AppendDateChkBox.TabIndex = 3;
            this.AppendDateChkBox.Text = "Append Date";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 93);
            this.label3.Name = "label3";
            this.label3.Text = "Call Log Limit";
            // 
            // LogLimitBox
            // 
            this.LogLimitBox.Location = new Point(100, 90);
            this.LogLimitBox.Maximum = int.MaxValue;
            this.LogLimitBox.Name = "LogLimitBox";
            this.LogLimitBox.Size = new Size(100, 20);
            this.LogLimitBox.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(180, 124);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(261, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // LogSettingsForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(348, 159);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BaseNameBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.FolderBox);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.AppendDateChkBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.LogLimitBox);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogSettingsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Config Logging";
            ((System.ComponentModel.ISupportInitialize)(this.LogLimitBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label1;
        private TextBox BaseNameBox;
        private Label label2;
        private TextBox FolderBox;
        private Button btnBrowse;
        private CheckBox AppendDateChkBox;
        private Label label3;
        private NumericUpDown LogLimitBox;
        private Button btnOK;
        private Button btnCancel;

        #endregion
    }
}
