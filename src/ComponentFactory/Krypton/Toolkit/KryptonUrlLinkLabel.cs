using System;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Link label that opens its Url in the browser when clicked. LinkClicked is raised in every
    /// case, also when there is no Url.
    /// </summary>
    public class KryptonUrlLinkLabel : KryptonLinkLabel
    {
        public string Url { get; set; }

        public bool ShowIcon { get; set; }

        protected override void OnLinkClicked(EventArgs e)
        {
            if (!string.IsNullOrEmpty(Url))
            {
                Chuletas.ShellUtils.OpenWebBrowser(Url);
            }
            base.OnLinkClicked(e);
        }
    }
}
