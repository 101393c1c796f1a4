/*
 * Keeps the most-recent-files list in the application settings and builds the ribbon's
 * recent-document entries from it. Add puts a path at the front of the list. Load turns each
 * stored path, in list order, into a clickable entry.
 */
using System.Collections.Specialized;
using System;
using ComponentFactory.Krypton.Ribbon;
using System.Windows.Forms;
using Chuletas.Properties;
using System.IO;

namespace Chuletas.UI
{
    static class RecentDocuments
    {
        /// <summary>
        /// Adds a recent document
        /// </summary>
        /// <param name="path">path</param>
        public static void Add(string path)
        {
            if (Properties.Settings.Default.RecentDocuments == null)
            {
                Properties.Settings.Default.RecentDocuments = new StringCollection();
            }

            // A path that is already listed is moved to the front instead of being added twice;
            // the match is exact string equality.
            if (Properties.Settings.Default.RecentDocuments.Contains(path))
            {
                Properties.Settings.Default.RecentDocuments.Remove(path);
            }
            Properties.Settings.Default.RecentDocuments.Insert(0, path);

            // Caps the list at 15 entries. Adding a new path to a full list makes 16 entries, and
            // RemoveAt(15) drops the oldest one.
            while (Properties.Settings.Default.RecentDocuments.Count > 15)
            {
                Properties.Settings.Default.RecentDocuments.RemoveAt(15);
            }
        }

        /// <summary>
        /// Loads list from saved config
        /// </summary>
        /// <param name="appButton">KryptonAppMenu widget</param>
        /// <param name="loadRecentDocumentHandler">Handler</param>
        public static void Load(RibbonAppButton appButton, LoadRecentDocumentHandler loadRecentDocumentHandler)
        {
            appButton.AppButtonRecentDocs.Clear();
            if (Properties.Settings.Default.RecentDocuments != null)
            {
                foreach (string filePath in Properties.Settings.Default.RecentDocuments)
                {
                    
                    var recentDoc = new KryptonRibbonRecentDoc()
                                         {
                                             Text = Path.GetFileName(filePath),
                                             Tag = filePath
                                         };
                    // The entry shows only the file name. The click handler reads the full path
                    // back from the entry's Tag and passes it to the caller's handler.
                    recentDoc.Click +=
                        (sender, e) =>
                            loadRecentDocumentHandler.Invoke((sender as KryptonRibbonRecentDoc).Tag as string);
                    appButton.AppButtonRecentDocs.Add(recentDoc);           
                }
            }
        }
    }
}
