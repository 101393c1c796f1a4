/*
 * Dialog that sends the typed query to the computation service, lists every pod of the XML answer,
 * and inserts the primary pod's text into the current editor. bQuery_Click runs one asynchronous
 * download at a time and tags it with its own WebClient. QueryCompleted drops any answer whose tag
 * is no longer _client and hands the rest to ShowAnswer. ShowAnswer parses the XML, fills
 * answerText and stores the result that bInsert_Click inserts. Closing the form cancels a request
 * that is still running.
 */
using System;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using ComponentFactory.Krypton.Toolkit;
using MultiLang;

namespace Chuletas.UI
{
    /// <summary>
    /// Sends a query to the computation service, shows its answer and inserts the result into the
    /// document.
    /// Request: GET http://api.wolframalpha.com/v2/query?input=QUERY&amp;appid=ID&amp;format=plaintext
    /// (QUERY URL-encoded in UTF-8). Answer: XML
    /// &lt;queryresult success="true|false" error="true|false"&gt; holding
    /// &lt;pod title="…" [primary="true"]&gt;&lt;subpod&gt;&lt;plaintext&gt;text&lt;/plaintext&gt;&lt;/subpod&gt;&lt;/pod&gt;
    /// elements, and with error="true" an &lt;error&gt;&lt;msg&gt;text&lt;/msg&gt;&lt;/error&gt;. The primary pod is the result.
    /// </summary>
    class WolframAlpha : KryptonForm
    {
        /// <summary>
        /// {0} takes the URL-encoded query and {1} takes AppId.
        /// </summary>
        internal const string QueryUrl = "http://api.wolframalpha.com/v2/query?input={0}&appid={1}&format=plaintext";
        private const string AppId = "CHULETAS";

        private readonly DocumentWorkspace _workspace;
        /// <summary>
        /// The request in flight, or null when none is running; it also serves as the token that
        /// marks the current request.
        /// </summary>
        private WebClient _client;
        /// <summary>
        /// Text of the first primary pod; null until an answer supplies one.
        /// </summary>
        private string _result;

        public WolframAlpha(DocumentWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
        }

        private void bQuery_Click(object sender, EventArgs e)
        {
            if (queryText.Text.Trim().Length == 0)
                return;

            // A request still running is cancelled, so its late answer cannot overwrite this one.
            if (_client != null)
                _client.CancelAsync();
            _client = new WebClient { Encoding = Encoding.UTF8 };
            _client.DownloadStringCompleted += QueryCompleted;
            _result = null;
            bInsert.Enabled = false;
            answerText.Text = string.Empty;
            labelStatus.Text = ml.ml_string(907, "Consultando...");
            // The query is trimmed and UTF-8 encoded; for example, "x + 1" becomes "x+%2b+1".
            // Passing _client as the user state lets QueryCompleted recognise answers to older
            // requests.
            _client.DownloadStringAsync(new Uri(string.Format(QueryUrl, HttpUtility.UrlEncode(queryText.Text.Trim(), Encoding.UTF8), AppId)), _client);
        }

        private void QueryCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            // Answers that were cancelled, superseded by a newer query, or arrive after the form
            // is disposed are ignored, so they never touch dead controls or a newer query's state.
            if (e.Cancelled || e.UserState != _client || IsDisposed)
                return;
            _client = null;

            if (e.Error != null)
            {
                labelStatus.Text = string.Format(ml.ml_string(908, "No se pudo hacer la consulta: {0}"), e.Error.Message);
                return;
            }

            try
            {
                ShowAnswer(e.Result);
            }
            catch (XmlException ex)
            {
                labelStatus.Text = string.Format(ml.ml_string(908, "No se pudo hacer la consulta: {0}"), ex.Message);
            }
        }

        private void ShowAnswer(string xml)
        {
            // With no resolver set, the parser fetches no external DTDs or entities.
            XmlDocument answer = new XmlDocument { XmlResolver = null };
            answer.LoadXml(xml);
            XmlElement root = answer.DocumentElement;

            // error is checked before success, so the service's own message is shown when it sends
            // one.
            if (root.GetAttribute("error") == "true")
            {
                XmlNode message = root.SelectSingleNode("error/msg");
                labelStatus.Text = string.Format(ml.ml_string(908, "No se pudo hacer la consulta: {0}"), message != null ? message.InnerText : string.Empty);
                return;
            }
            if (root.GetAttribute("success") != "true")
            {
                labelStatus.Text = ml.ml_string(909, "No hay respuesta para esta consulta.");
                return;
            }

            StringBuilder text = new StringBuilder();
            foreach (XmlElement pod in root.SelectNodes("pod"))
            {
                text.AppendLine(pod.GetAttribute("title") + ":");
                foreach (XmlNode plain in pod.SelectNodes("subpod/plaintext"))
                    text.AppendLine("    " + plain.InnerText);
                // _result was cleared when the query started, so only the first primary pod sets
                // it, using its first plaintext.
                if (pod.GetAttribute("primary") == "true" && _result == null)
                {
                    XmlNode plain = pod.SelectSingleNode("subpod/plaintext");
                    _result = plain != null ? plain.InnerText : null;
                }
            }
            answerText.Text = text.ToString();
            labelStatus.Text = string.Empty;
            // Insert stays disabled when no primary pod carried text.
            bInsert.Enabled = !string.IsNullOrEmpty(_result);
        }

        private void bInsert_Click(object sender, EventArgs e)
        {
            _workspace.CurrentEditor.InsertText(_result, false);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Cancelling makes QueryCompleted return early without touching the closed form.
            if (_client != null)
                _client.CancelAsync();
            base.OnFormClosed(e);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WolframAlpha));
            KryptonPanel backPanel = new KryptonPanel();
            KryptonLabel labelQuery = new KryptonLabel();
            KryptonLabel labelAnswer = new KryptonLabel();
            this.queryText = new KryptonTextBox();
            this.bQuery = new KryptonButton();
            this.answerText = new KryptonTextBox();
            this.labelStatus = new KryptonWrapLabel();
            this.bInsert = new KryptonButton();
            backPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelQuery
            // 
            resources.ApplyResources(labelQuery, "labelQuery");
            labelQuery.Name = "labelQuery";
            labelQuery.Values.Text = resources.GetString("labelQuery.Values.Text");
            // 
            // queryText
            // 
            resources.ApplyResources(this.queryText, "queryText");
            this.queryText.Name = "queryText";
            // 
            // bQuery
            // 
            resources.ApplyResources(this.bQuery, "bQuery");
            this.bQuery.Name = "bQuery";
            this.bQuery.Values.Text = resources.GetString("bQuery.Values.Text");
            this.bQuery.Click += new EventHandler(this.bQuery_Click);
            // 
            // labelAnswer
            // 
            resources.ApplyResources(labelAnswer, "labelAnswer");
            labelAnswer.Name = "labelAnswer";
            labelAnswer.Values.Text = resources.GetString("labelAnswer.Values.Text");
            // 
            // answerText
            // 
            resources.ApplyResources(this.answerText, "answerText");
            this.answerText.Name = "answerText";
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // bInsert
            // 
            resources.ApplyResources(this.bInsert, "bInsert");
            this.bInsert.Name = "bInsert";
            this.bInsert.Values.Text = resources.GetString("bInsert.Values.Text");
            this.bInsert.Click += new EventHandler(this.bInsert_Click);
            // 
            // backPanel
            // 
            resources.ApplyResources(backPanel, "backPanel");
            backPanel.Name = "backPanel";
            backPanel.Controls.AddRange(new Control[] { labelQuery, this.queryText, this.bQuery, labelAnswer, this.answerText, this.labelStatus, this.bInsert });
            // 
            // WolframAlpha
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.bQuery;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Controls.Add(backPanel);
            this.Name = "WolframAlpha";
            backPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private KryptonTextBox queryText;
        private KryptonButton bQuery;
        private KryptonTextBox answerText;
        private KryptonWrapLabel labelStatus;
        private KryptonButton bInsert;
    }
}
