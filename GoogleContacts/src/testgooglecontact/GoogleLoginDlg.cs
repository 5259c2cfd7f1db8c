/*
 * Shows a modal sign-in page in a dialog, with a local "Logging on..." page on top until the first
 * page finishes loading. The caller sets the start address with setUrl before calling ShowDialog.
 * Each completed page's title is stored and checked: a success title with a code longer than 20
 * characters closes the dialog with OK, while a denial title, an empty code or an exception closes
 * it with No. Any other title leaves the dialog open.
 */
namespace testgooglecontact
{
    using System;
    using System.Windows.Forms;

    public partial class GoogleLoginDlg : System.Windows.Forms.Form
    {
        private string _startUrl;
        private string _pagetitle;
        
        public GoogleLoginDlg()
        {
            InitializeComponent();
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.Callback_WebBrowserDocumentCompleted);
            this.webBrowser1.Hide();
            this.webBrowserBackground.Show();
            // webBrowser1 stays hidden until its first page completes, so only this local
            // placeholder page is visible.
            this.webBrowserBackground.DocumentText = GetDefaultHtmlData("Logging on...");
        }

        public void setUrl(string url)
        {
            _startUrl = url;
        }

        // Show the dialog
        public new DialogResult ShowDialog()
        {
            // Navigation has to start before base.ShowDialog, because that call blocks until the
            // dialog closes; _startUrl must already be set.
            this.webBrowser1.Navigate(_startUrl);
            return base.ShowDialog();
        }

        // Get the page title.
        public string getTitle()
        {
            return _pagetitle;
        }

        // Set the default HTML data
        protected virtual string GetDefaultHtmlData(string progressStr)
        {
            string siteStyle = @"<style>body{font: 20pt/150% 'Segoe UI', 'Tahoma', 'Verdana', 'Sans-Serif';}div{font: 20pt/150% 'Segoe UI', 'Tahoma', 'Verdana', 'Sans-Serif';position: absolute;width:500px;height:50px;text-align:center;left:50%;top:50%;margin-left:-250px;margin-top:-100px;}</style>";
            string htmlHead = "<head><title>Default Web</title>" + siteStyle + "</head>";

            string currentPath = System.AppDomain.CurrentDomain.BaseDirectory;

            // The image path is built from the application's base directory.
            string htmlImg = "<img src='" + currentPath + "IMAGE/iCloud_gif.gif'/><br>";
            string htmlText = "<span>" + progressStr + "</span>";
            return "<html>" + htmlHead + "<body><div class=\"_centerText\">" + htmlImg + htmlText + "</div></body></html>";
        }

        // Get the code from the page title.
        public String GetCode()
        {
            string title = _pagetitle;
            // Keeps everything after the first '=': "Success code=abc" gives "abc". With no '=',
            // IndexOf returns -1, so the whole title is returned.
            title = title.Substring(title.IndexOf("=") + 1);
            Console.WriteLine("[WebBrowser Title: ]" + "code received (" + title.Length + " chars)");
            return title;
        }

        // Callback function for WebBrowser's "DocumentCompleted" event handler.
        private void Callback_WebBrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.webBrowser1.Show();
            this.webBrowserBackground.Hide();

            bool flag = true;
            // Every completed document overwrites the stored title, so getTitle and GetCode see
            // the latest page.
            _pagetitle = this.webBrowser1.Document.Title;

            if (_pagetitle.Contains("Denied error="))
            {
                flag = false;
            }
            else
            {
                try
                {
                    if (!string.IsNullOrEmpty(_pagetitle) && _pagetitle.Contains("Success code="))
                    {
                        string strResult = GetCode();
                        // A nonempty code of 20 characters or fewer sets neither result, so the
                        // dialog stays open.
                        if (strResult.Length > 20)
                        {
                            this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                        else if (string.IsNullOrEmpty(strResult))
                        {
                            flag = false;
                        }
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine("[Google Contacts Error]" + exception.Message);
                    flag = false;
                }
            }
            // Setting DialogResult on a modal form closes it, and ShowDialog returns that value.
            if (!flag)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.No;
            }
        }
    }
}
