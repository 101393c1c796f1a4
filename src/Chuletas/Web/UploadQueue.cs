/*
 * Uploads documents and keeps a disk copy of each one that fails with an unexpected error, so that
 * a later SendPending can send it again. Queue maps each document to its saved file under the
 * UploadQueue directory, and every access to it is locked. A successful upload, or one that fails
 * with UploadDocumentException, deletes that file. SendPending reads the saved files back on a
 * separate thread and uploads them.
 */
using System;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Chuletas.Web
{
	internal class UploadQueue
	{
		private Dictionary<Document, string> _queue = new Dictionary<Document, string>();

		private Dictionary<Document, string> Queue
		{
			get
			{
				if (_queue == null)
					_queue = new Dictionary<Document, string>();

				return _queue;
			}
		}

		public event ProgressChangedEventHandler<Document> UploadProgressChanged;

		public event EventHandler<UploadDocumentCompletedEventArgs> UploadCompleted;


		private static string QueuePath
		{ 
			// Uses the parent of UserAppDataPath, so the directory sits beside the per-version
			// data folder.
			get { return Path.Combine(Path.GetDirectoryName(Application.UserAppDataPath), "UploadQueue"); } 
		}

		public void UploadDocument(Document doc)
		{
			var webSync = new WebSync();
			webSync.UploadProgressChanged += delegate(object sender, ProgressChangedEventArgs<Document> e)
			{
				if (UploadProgressChanged != null)
					UploadProgressChanged(sender, e);
			};
			webSync.UploadCompleted += OnUploadCompleted;
			webSync.Upload(doc);
		}

		private void OnUploadCompleted(object sender, UploadDocumentCompletedEventArgs e)
		{
			// Errors from saving or deleting the copy are swallowed, so UploadCompleted below is
			// still raised.
			lock (Queue) try
			{
				bool throwException = e.Error != null 
				                      && !(e.Error is UploadDocumentException);
				
				if (!throwException)
				{
					if (Queue.ContainsKey(e.Document))
					{
						if (File.Exists(Queue[e.Document]))
							File.Delete(Queue[e.Document]);
						Queue.Remove(e.Document);
					}
				}
				else
				{
					string path;
					if (Queue.ContainsKey(e.Document))
					{
						path = Queue[e.Document];
					}
					else
					{
						path = ShellUtils.FindEmptyPath(QueuePath, "Document", "cht");
						Queue.Add(e.Document, path);
					}
					
					if (!Directory.Exists(QueuePath))
						Directory.CreateDirectory(QueuePath);
					
					FormatCht.Save(e.Document, path);
				}
			}
			catch
			{ }
			
			
			if (UploadCompleted != null)
				UploadCompleted(sender, e);
		}

		public void SendPending()
		{
			if (Directory.Exists(QueuePath))
			{
				ThreadStart ts;
				Thread thread;
				ts = new ThreadStart(delegate()
				{
					int i = 0;
					foreach (var file in Directory.GetFiles(QueuePath))
					{
						Document doc;
						try
						{
							doc = FormatCht.Load(file);
							lock (Queue) Queue.Add(doc, file);
							UploadDocument(doc);
							
							// Stops after the eighth upload has started (i reaches 8), so one call
							// sends at most eight files.
							if (++i > 7)
								break;
						}
						catch
						{
							// A file that cannot be loaded, registered or sent is deleted and not
							// retried.
							try { File.Delete(file); }
							catch { }
						}
					}
				});
				
				thread = new Thread(ts);
				thread.Name = "UploadQueue";
				thread.Start();
			}
		}

		public static bool PendingDocuments
		{
			get 
			{
				return Directory.Exists(QueuePath)
					&& Directory.GetFiles(QueuePath).Length > 0;
			}
		}
		
		public static void Clear()
		{
			try
			{
				// Removes every saved copy together with the directory; any failure is ignored.
				if (Directory.Exists(QueuePath))
					Directory.Delete(QueuePath, true);
			}
			catch
			{ }
		}
	}
}
