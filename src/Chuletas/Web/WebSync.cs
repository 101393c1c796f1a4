/*
 * Connects documents to the online library. Search fetches an XML directory listing for a query
 * and turns each item into a WebDocument, Download fetches one document's native content by ID and
 * parses it, and Upload posts a document on a background thread and reads the server's XML status
 * reply. All three share one WebClient field that RecreateClient replaces at the start of each
 * operation, so starting a new operation cancels one still in progress. Completion handlers catch
 * parsing failures and report them, together with any result, through the completion events.
 * Uploads are serialised across instances by a static flag.
 */
using System;
using System.Net;
using System.Text;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Web;

using System.Html;
using Chuletas.UI;

namespace Chuletas.Web
{
    /// <summary> Synchronizes the local file with online data </summary>
    internal class WebSync : IDisposable
    {
        public const string Website = "http://www.cheatsheets.example";
        public const string RegisterUser = "http://www.cheatsheets.example/registro/";
        public const string CheatsTricksUrl = "http://www.cheatsheets.example/trucos/";

        #region Cydaro program URLs --
        public const string ProgramTuenti = "http://www.tuenti.com/#m=Profile&func=index&user_id=00000000";
        public const string ProgramMail = "app@program.example";

        public const string UpdateManifest = "http://www.program.example/version_app.xml";
        public const string ProgramUrl = "http://www.program.example";
        public const string UserGuideUrl = "http://www.program.example/help-guide/";
        public const string OnlineEditor = "http://www.program.example/cheat-sheet-editor/";
        public const string ProgramFacebook = "http://www.facebook.com/pages/Program/000000000000000";
        public const string ProgramTwitter = "https://twitter.com/program_app";
        #endregion

        /// <summary>
        /// In both search formats {0} is filled with the URL-encoded text passed to Search.
        /// </summary>
        public const string SearchUrl = "http://www.library.example/global-search.php?s={0}";
        public const string XmlSearchUrl = "http://www.library.example/directorio.php?buscar={0}&formato=xml";
        /// <summary>
        /// {0} takes the WebDocument ID and {1} Program.Version; Download fills both.
        /// </summary>
        public const string DocumentDownloadUrl = "http://www.library.example/descargar.php?id={0}&formato=cht&versionChuletas={1}&nozip=true";
        public const string DocumentUploadUrl = "http://www.cheatsheets.example/insertarChuletas.php";
        public const string QualityTest = "http://www.cheatsheets.example/quality_test.xml";


        /// <summary>
        /// Serves whichever operation is running; RecreateClient replaces it and EndWebOperation
        /// disposes and clears it.
        /// </summary>
        WebClient _webClient = null;

        #region Searches -------------------------------

        public event System.ComponentModel.ProgressChangedEventHandler SearchProgressChanged;
        public event AsyncCompletedEventHandler<WebDocument[]> SearchCompleted;

        /// <summary>
        /// Searches the website for documents
        /// </summary>
        /// <remarks>Uses the directory xml file of the document library</remarks>
        /// <param name="text"></param>
        public void Search(string text)
        {
            // A fresh client carries none of the handlers attached for an earlier operation, so
            // only this search's handlers fire.
            RecreateClient();
            this._webClient.DownloadProgressChanged += (object sender, DownloadProgressChangedEventArgs e) =>
            {
                if (this.SearchProgressChanged != null)
                    this.SearchProgressChanged(this, new System.ComponentModel.ProgressChangedEventArgs(e.ProgressPercentage, e.UserState));
            };
            this._webClient.DownloadStringCompleted += SearchCompletedHandler;
            // The query is URL-encoded before being placed in the address, so spaces or '&' in the
            // text cannot break the query string.
            this._webClient.DownloadStringAsync(new Uri(String.Format(XmlSearchUrl, HttpUtility.UrlEncode(text))));
        }
        private void SearchCompletedHandler(object sender, DownloadStringCompletedEventArgs e)
        {
            // Stays null unless parsing succeeds; on a transport error or cancellation the event
            // carries e.Error and a null result.
            WebDocument[] result = null;
            Exception error = e.Error;
            // This if guards the whole try/catch below, so e.Result is only read when the download
            // succeeded.
            if (e.Error == null && !e.Cancelled)
            try
            {
                System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
                // A null resolver stops the parser from fetching external entities or DTDs named
                // in the reply.
                xml.XmlResolver = null;
                xml.LoadXml(e.Result);

                // Every item element anywhere in the reply becomes one result. Each needs id,
                // title, url and description children; a missing child or a non-numeric id throws,
                // and the whole search is reported as failed.
                XmlNodeList itemNodes = xml.SelectNodes("//item");
                System.Collections.Generic.List<WebDocument> docsResult = new System.Collections.Generic.List<WebDocument>(itemNodes.Count);
                if (itemNodes.Count > 0)
                {
                    foreach (XmlNode n in itemNodes)
                        docsResult.Add(new WebDocument()
                        {
                            ID = int.Parse(n["id"].InnerText),
                            Title = HtmlAgilityPack.HtmlEntity.DeEntitize(n["title"].InnerText),
                            Url = n["url"].InnerText,
                            Summary = n["description"].InnerText,
                        });
                }
                // Zero matches give an empty array rather than null, so callers can tell an empty
                // search from a failed one.
                result = docsResult.ToArray();
            }
            catch (Exception thrown) { error = thrown; }
            if (this.SearchCompleted != null)
                this.SearchCompleted(this, new AsyncCompletedEventArgs<WebDocument[]>(error, e.Cancelled, result));
        }
        #endregion

        #region Downloads ------------------------------

        public event ProgressChangedEventHandler<WebDocument> DownloadProgressChanged;
        public event AsyncCompletedEventHandler<Document> DownloadCompleted;

        public void Download(WebDocument document)
        {
            RecreateClient();
            this._webClient.DownloadProgressChanged += (object sender, DownloadProgressChangedEventArgs e) =>
            {
                if (this.DownloadProgressChanged != null)
                    this.DownloadProgressChanged(this, new ProgressChangedEventArgs<WebDocument>(e.ProgressPercentage, (e.UserState as WebDocument)));
            };
            this._webClient.DownloadStringCompleted += DownloadCompletedHandler;

            // The WebDocument is passed as user state so progress events can hand it back through
            // e.UserState.
            this._webClient.DownloadStringAsync(new Uri(String.Format(DocumentDownloadUrl, document.ID, Program.Version)), document);
        }

        private void DownloadCompletedHandler(object sender, DownloadStringCompletedEventArgs e)
        {
            Document result = null;
            Exception ex = e.Error;
            if ((e.Error == null) && !e.Cancelled)
            {
                try
                {
                    // Parsing errors are caught and reported through DownloadCompleted instead of
                    // escaping the handler.
                    result = FormatCht.LoadContent(e.Result);
                    // The tag-stripped text as downloaded is kept as OriginalText; GetUploadData
                    // later compares against it to reject re-uploading an almost unchanged copy.
                    result.SetMetaData("OriginalText", HtmlUtilities.RemoveTags(result.Text));
                }
                catch (Exception thrown)
                {
                    ex = thrown;
                }
            }

            if (DownloadCompleted != null)
                DownloadCompleted(this, new AsyncCompletedEventArgs<Document>(ex, e.Cancelled, result));
        }
        #endregion

        #region Uploads --------------------------------

        public event ProgressChangedEventHandler<Document> UploadProgressChanged;
        public event EventHandler<UploadDocumentCompletedEventArgs> UploadCompleted;

        /// <summary>
        /// Static, so it guards uploads across every WebSync instance: 0 means free, 1 means an
        /// upload holds it.
        /// </summary>
        private static int _uploading = 0;

        public void Upload(Document doc)
        {
            // Each upload runs on its own thread named after the title, so Upload returns at once
            // and progress and UploadCompleted are raised on that thread, not the caller's.
            System.Threading.Thread uploadThread = new System.Threading.Thread(UploadDocumentWorker)
            {
                Name = "Uploader: " + doc.Title
            };
            uploadThread.Start(doc);
        }

        private void UploadDocumentWorker(object argument)
        {
            try
            {
                Document doc = (Document)argument;

                // Atomically takes the flag when it is 0, otherwise polls every 100 ms; a second
                // upload waits until the first one's finally resets it.
                while (Interlocked.CompareExchange(ref _uploading, 1, 0) != 0) { Thread.Sleep(100); }
                var uploadData = GetUploadData(doc);

                // The shared client is replaced from this worker thread, so a search or download
                // running on the same instance at that moment is cancelled.
                RecreateClient();
                System.Net.UploadValuesCompletedEventArgs uploadOperation = null;
                // The async upload completes on another callback; this event lets the worker block
                // until the completion handler has stored its result.
                var uploadEnded = new System.Threading.ManualResetEvent(false);

                _webClient.UploadProgressChanged += (object sender, UploadProgressChangedEventArgs e) =>
                {
                    // Maps the transfer's 0–100 onto 20–90, after the 5, 10 and 20 steps reported
                    // by GetUploadData; e.g. 50% gives 20 + round(35) = 55.
                    this.OnUploadProgressChanged(20 + (int)Math.Round(e.ProgressPercentage * 0.7f), doc);
                };
                this._webClient.UploadValuesCompleted += (object sender, UploadValuesCompletedEventArgs e) =>
                {
                    uploadOperation = e;
                    uploadEnded.Set();
                };
                this._webClient.UploadValuesAsync(new Uri(DocumentUploadUrl), "POST", uploadData, doc);

                uploadEnded.WaitOne(); //Wait until upload operation ends
                uploadEnded.Close();
                // Rethrown so the catch below reports transport errors through UploadCompleted
                // like any other failure.
                if (uploadOperation.Error != null) { throw uploadOperation.Error; }

                // The reply bytes are decoded with the client's UTF-8 encoding before parsing.
                string resultStr = this._webClient.Encoding.GetString(uploadOperation.Result);
                XmlDocument result = new XmlDocument();
                result.XmlResolver = null;
                // A reply that is not XML is reported as an UploadDocumentException with
                // ErrorType.None.
                try { result.LoadXml(resultStr); }
                catch (XmlException) { throw new UploadDocumentException(ErrorType.None, null, null); }

                // After uploading to server, the document is no more close to the same that was created (server compresses data)
                // and some tags information are lost. So, all this changes should be captured and stored as metadata for better quality estimation

                this.OnUploadProgressChanged(100, doc);
                // status must exist and be an integer or the resulting exception is reported as
                // the failure; metadata and url may be absent and are then null.
                int status = int.Parse(result.SelectSingleNode("//status").InnerText);
                string metadata = result.SelectSingleNode("//metadata")?.InnerText;
                string resultUrl = result.SelectSingleNode("//url")?.InnerText;
                // On success or an updated document, the current text becomes the new
                // OriginalText, so a later upload of nearly the same text is rejected as a
                // duplicate.
                if (status == 0 || status == (int)ErrorType.DocumentUpdated)
                    doc.SetMetaData("OriginalText", HtmlUtilities.RemoveTags(doc.Text));

                if (status != 0)
                {
                    // Codes not defined in ErrorType become UnknowError; the exception carries the
                    // server's metadata and url.
                    ErrorType type = System.Enum.IsDefined(typeof(ErrorType), status) ? (ErrorType)status : ErrorType.UnknowError;
                    throw new UploadDocumentException(type, metadata, resultUrl);
                }
                else
                    if (this.UploadCompleted != null) { UploadCompleted(this, new UploadDocumentCompletedEventArgs(null, doc) { DocumentUrl = resultUrl }); }
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown by GetUploadData, reaches UploadCompleted with
                // the original document; the finally then frees the upload flag and disposes the
                // client whether or not the upload succeeded.
                if (this.UploadCompleted != null) { UploadCompleted(this, new UploadDocumentCompletedEventArgs(ex, ((Document)argument))); }
            }
            finally { Interlocked.Exchange(ref _uploading, 0); EndWebOperation(); }
        }


        private NameValueCollection GetUploadData(Document doc)
        {
            // Text joins both parts; this string is checked and sent unless replaced below.
            string content = doc.Text;

            OnUploadProgressChanged(5, doc);
            // If compression metadata exists and the current plain text is still more than 85%
            // similar to the text recorded after compression, the HTML recorded before compression
            // is sent instead.
            if (doc.ContainsMetadata("HtmlBeforeCompression"))
            {
                if (Levenshtein.GetSimilarity(doc.GetMetaData("TextAfterCompression"), HtmlUtilities.RemoveTags(content)) > .85f)
                    content = doc.GetMetaData("HtmlBeforeCompression");
            }

            // Checks the content actually to be sent: more than 90% similarity to the OriginalText
            // recorded at download or last upload counts as a duplicate, and no request is made.
            if (doc.ContainsMetadata("OriginalText"))
                if (Levenshtein.GetSimilarity(HtmlUtilities.RemoveTags(content), doc.GetMetaData("OriginalText")) > .90f)
                    throw new UploadDocumentException(ErrorType.DuplicatedDocument, null, null);
            OnUploadProgressChanged(10, doc);
            // The exception names the first missing field in the order subject, course, language,
            // using the server's field names.
            if (doc.Subject == null || doc.Course == null || doc.Language == null)
                throw new UploadDocumentException(ErrorType.EmptyField, doc.Subject == null ? "materia" : doc.Course == null ? "curso" : "idioma");

            // Computed from the final content, after the substitution above.
            float quality = QualityFactor.Calculate(doc, content);

            // Images in the content are encoded inline as Base64; the quality uses the invariant
            // culture so the decimal separator is always a dot, e.g. 0.75 rather than 0,75.
            var postData = new NameValueCollection()
            {
                { "titulo", doc.Title },
                { "texto", HtmlImages.EncodeBase64Images(content, true) },
                { "materia", doc.Subject.Value.ToString() },
                { "curso", doc.Course.Value.ToString() },
                { "idioma", doc.Language.Value },
                { "versionChuletas", Program.Version },
                { "calidad", quality.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) }
            };
            // Tags are sent trimmed, and only when non-empty.
            if (!String.IsNullOrEmpty(doc.Tags)) { postData.Add("tags", doc.Tags.Trim()); }

            // Login fields are added only when LoginData reports credentials available; otherwise
            // the post goes without them.
            if (LoginData.CredentialsAvailable())
            {
                postData.Add("mail", LoginData.WebUser);
                postData.Add("pass", LoginData.WebPassword);
            }

            OnUploadProgressChanged(20, doc);

            return postData;
        }

        private void OnUploadProgressChanged(int progress, Document doc)
        {
            // Raised on the uploading thread; handlers that touch the UI have to marshal the call
            // themselves.
            if (this.UploadProgressChanged != null)
                this.UploadProgressChanged(this, new ProgressChangedEventArgs<Document>(progress, doc));
        }

        #endregion

        #region Disposal -------------------------------

        /// <summary> Performs tasks associated with freeing, releasing or resetting unmanaged resources </summary>
        public void Dispose()
        {
            // Disposes and clears the shared client; a later operation builds a new one through
            // RecreateClient.
            EndWebOperation();
        }
        private void RecreateClient()
        {
            // A busy client is cancelled before disposal, ending the earlier operation.
            if (_webClient != null)
            {
                if (_webClient.IsBusy)
                    _webClient.CancelAsync();
                _webClient.Dispose();
            }
            _webClient = new WebClient() { Encoding = Encoding.UTF8 };
            // Every request from this client carries this fixed User-Agent header.
            _webClient.Headers.Add(HttpRequestHeader.UserAgent, "Cydaro 6");
        }
        private void EndWebOperation()
        {
            // Disposal exceptions are swallowed so neither Dispose nor the upload worker's finally
            // can throw from here.
            try { if (_webClient != null) { _webClient.Dispose(); _webClient = null; } }
            catch { }
        }

        /// <summary> Stop current asynchronous operation </summary>
        public void CancelAsync() { if (_webClient != null) { if (_webClient.IsBusy) { _webClient.CancelAsync(); } } }

        #endregion
    }
}
