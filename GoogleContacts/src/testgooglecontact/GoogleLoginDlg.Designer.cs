namespace testgooglecontact
{
    public partial class GoogleLoginDlg : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.WebBrowser webBrowserBackground;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(testgooglecontact.GoogleLoginDlg));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.webBrowserBackground = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(824, 562);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.WebBrowserShortcutsEnabled = false;
            // 
            // webBrowserBackground
            // 
            this.webBrowserBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserBackground.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserBackground.Location = new System.Drawing.Point(0, 0);
            this.webBrowserBackground.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserBackground.Name = "webBrowserBackground";
            this.webBrowserBackground.Size = new System.Drawing.Size(824, 562);
            this.webBrowserBackground.TabIndex = 0;
            this.webBrowserBackground.WebBrowserShortcutsEnabled = false;
            // 
            // GoogleLoginDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(824, 562);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.webBrowserBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GoogleLoginDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Google Contact";
            this.ResumeLayout(false);
        }
    }
}
