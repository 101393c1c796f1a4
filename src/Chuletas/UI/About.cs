/*
 * Sets up the about dialog. After the designer builds its controls, the constructor replaces the
 * title, version, site and mail texts and hides one social-network image. The click handlers open
 * fixed web addresses, or a mailto link, in the browser.
 */
using System;
using System.Windows.Forms;
using MultiLang;

namespace Chuletas.UI
{
    partial class About : BaseForm
    {
        public About()
        {
            InitializeComponent();
            #region Text
            this.Text = String.Format(ml.ml_string(890, "Acerca de {0}"), "Cydaro");
            titleLabel.Text = "Cydaro";
            labelVersion.Text = String.Format(ml.ml_string(469, "Versión {0}"), Program.VersionName);
            linkProgramUrl.Text = "http://www.cydaro.example";
            linkProgramUrl.Url = "http://www.cydaro.example";
            // SendMail builds its mailto link from this label text, so changing it changes the
            // address opened.
            linkMail.Text = "contact@cydaro.example";
            #endregion
            #region Social networks
            // The image stays wired to its click handler but cannot be clicked while hidden.
            imageTuenti.Visible = false;
            #endregion
        }

        private void SendMail(object sender, EventArgs e)
        {
            ShellUtils.OpenWebBrowser("mailto:" + ((ComponentFactory.Krypton.Toolkit.KryptonLinkLabel)sender).Text);
        }

        private void imageFacebook_Click(object sender, EventArgs e)
        {
            ShellUtils.OpenWebBrowser("http://www.facebook.com/pages/Cydaro/000000000000000");
        }

        private void imageTuenti_Click(object sender, EventArgs e)
        {
            ShellUtils.OpenWebBrowser("http://www.tuenti.com/#m=Profile&func=index&user_id=00000000");
        }

        private void imageTwitter_Click(object sender, EventArgs e)
        {
            ShellUtils.OpenWebBrowser("https://twitter.com/cydaro");
        }
    }
}
