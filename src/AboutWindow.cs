/*
 * Modal About dialog showing the program name and the running assembly's version; its one OK
 * button serves as both accept and cancel, so Enter and Escape close it.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace TrxAndroidServer
{
    public class AboutWindow : Form
    {
        public AboutWindow()
        {
            InitializeComponent();
            // The version is read at run time, so the label always matches the built assembly.
            labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.labelVersion = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.labelName.Location = new Point(12, 12);
            this.labelName.Name = "labelName";
            this.labelName.Text = "TRX Android Server";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new Point(14, 42);
            this.labelVersion.Name = "labelVersion";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(213, 70);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // AboutWindow
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(300, 105);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutWindow";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About TRX Android Server";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label labelName;
        private Label labelVersion;
        private Button btnOK;

        #endregion
    }
}
