using System;
using System.Drawing;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;
using System.Windows.Forms;

namespace Chuletas.UI
{
    partial class DockControl
    {
        private void OnParentChanged(object sender, EventArgs e)
        {
            KryptonPage page = this.Parent as KryptonPage;
            if (page != null)
            {
                page.Text = this.DockTitle;
                page.TextTitle = this.DockTitle;               
                page.ImageSmall = this.DockIcon == null ? null : GetThumbnail(this.DockIcon, 16, 16);
            }
        }

        private static Image GetThumbnail(System.Drawing.Image src, Int32 width, Int32 height) 
        {
            Bitmap thumbnail = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(thumbnail))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(src, 0, 0, width, height);                
            }
            return thumbnail; 
        } 

        protected readonly DocumentWorkspace _workspace;
        protected readonly KryptonPanel backPanel;
    }
}
