using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Chuletas.UI
{
    /// <summary>
    /// The mail and password of the user's account on the sharing site: the boxes the Settings and
    /// Welcome dialogs show, and the stored values the uploads send.
    /// </summary>
    internal class LoginData : UserControl
    {
        private readonly TextBox _mail;
        private readonly TextBox _password;

        public LoginData()
        {
            Size = new Size(295, 56);
            _mail = new TextBox { Location = new Point(110, 3), Width = 180, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Text = WebUser };
            _password = new TextBox { Location = new Point(110, 30), Width = 180, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, UseSystemPasswordChar = true, Text = WebPassword };
            var resources = new ComponentResourceManager(typeof(LoginData));
            Controls.Add(new Label { Text = resources.GetString("labelMail.Text"), Location = new Point(0, 6), AutoSize = true });
            Controls.Add(new Label { Text = resources.GetString("labelPassword.Text"), Location = new Point(0, 33), AutoSize = true });
            Controls.Add(_mail);
            Controls.Add(_password);
        }

        /// <summary>The stored mail ("" when none).</summary>
        public static string WebUser
        {
            get { return Properties.Settings.Default.WebUser ?? string.Empty; }
        }

        /// <summary>The stored password ("" when none).</summary>
        public static string WebPassword
        {
            get { return Properties.Settings.Default.WebPassword ?? string.Empty; }
        }

        /// <summary>Whether a mail and a password are stored.</summary>
        public static bool CredentialsAvailable()
        {
            return WebUser.Trim().Length > 0 && WebPassword.Length > 0;
        }

        /// <summary>Stores the boxes' mail and password in the settings.</summary>
        public void SaveCredentials()
        {
            Properties.Settings.Default.WebUser = _mail.Text.Trim();
            Properties.Settings.Default.WebPassword = _password.Text;
            Properties.Settings.Default.Save();
        }
    }
}
