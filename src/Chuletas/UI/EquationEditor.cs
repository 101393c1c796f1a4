/*
 * Draws MathML, typed in a box or copied from a picked sample, in a formula control, and saves its
 * bitmap as a PNG in the temp folder. With the workspace constructor, Accept inserts that PNG into
 * the current editor. With the document and image constructor, Accept points the image at the new
 * file and takes its size. Either way the MathML goes into the document's metadata under
 * GetMetadataKey of the saved file, and the same key is rebuilt from an image's URL to find it
 * again.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using MathMLControl;

namespace Chuletas.UI
{
    /// <summary>
    /// Equation editor: the MathML of a formula, started from one of the sample equations, with
    /// its drawing beside it. The formula goes into the document as a PNG image; the document
    /// keeps its MathML in the metadata under a key made from the image's bytes, so the image can
    /// be edited again after saving and loading (which embed the image as a data URI).
    /// </summary>
    class EquationEditor : KryptonForm
    {
        private const string MetadataPrefix = "Equation_";

        private readonly DocumentWorkspace _workspace;
        private readonly Document _document;
        /// <summary>
        /// Null with the workspace constructor; bAccept_Click tests it to choose between inserting
        /// and replacing.
        /// </summary>
        private readonly HtmlImage _image;

        /// <summary>Writes a new equation into the current document of the workspace.</summary>
        public EquationEditor(DocumentWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
            equationList.Items.AddRange(Equation.Available);
        }

        /// <summary>Edits the equation of an image of the document.</summary>
        public EquationEditor(Document document, HtmlImage image)
        {
            InitializeComponent();
            _document = document;
            _image = image;
            equationList.Items.AddRange(Equation.Available);
            // Setting the text raises mathML_TextChanged, so the stored formula is drawn and
            // Accept is enabled or disabled before the form shows.
            mathML.Text = document.GetMetaData(GetMetadataKey(image.Url));
            bAccept.Values.Text = MultiLang.ml.ml_string(910, "Aceptar");
        }

        /// <summary>Whether the image was made by this editor and the document holds its MathML.</summary>
        public static bool IsEditableEquation(Document doc, HtmlImage image)
        {
            string key = GetMetadataKey(image.Url);
            return key != null && doc.ContainsMetadata(key);
        }

        /// <summary>The metadata key of an image file or data URI, or null when it can't be read.</summary>
        internal static string GetMetadataKey(string url)
        {
            byte[] data;
            try
            {
                // A data URI is decoded from the text after its first comma. Without a comma,
                // IndexOf gives -1, the whole URI is decoded, and the FormatException that follows
                // returns null.
                if (url.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
                    data = Convert.FromBase64String(url.Substring(url.IndexOf(',') + 1));
                else if (File.Exists(url))
                    data = File.ReadAllBytes(url);
                else
                    return null;
            }
            catch (FormatException)
            {
                return null;
            }
            using (MD5 md5 = MD5.Create())
                return MetadataPrefix + BitConverter.ToString(md5.ComputeHash(data)).Replace("-", string.Empty);
        }

        private void equationList_SelectedIndexChanged(object sender, EventArgs e)
        {
            Equation equation = equationList.SelectedItem as Equation;
            if (equation != null)
                mathML.Text = equation.MathML;
        }

        private void mathML_TextChanged(object sender, EventArgs e)
        {
            formula.MathML = mathML.Text;
            // Accept stays off until the MathML yields some formula text.
            bAccept.Enabled = formula.FormulaText.Length > 0;
        }

        private void bAccept_Click(object sender, EventArgs e)
        {
            string path = TempFolder.GetEmptyPath("Equation", "png");
            Size size;
            using (Bitmap bitmap = formula.ToBitmap())
            {
                bitmap.Save(path, ImageFormat.Png);
                // The size is read before the bitmap is disposed; only the replacing branch uses
                // it.
                size = bitmap.Size;
            }

            if (_image == null)
            {
                _workspace.CurrentEditor.InsertImage(path, false);
                // The key comes from the file just written, so it matches the key later rebuilt
                // from an image holding the same bytes.
                _workspace.CurrentDocument.SetMetaData(GetMetadataKey(path), mathML.Text);
            }
            else
            {
                _image.Url = path;
                _image.Size = size;
                _document.SetMetaData(GetMetadataKey(path), mathML.Text);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EquationEditor));
            KryptonPanel backPanel = new KryptonPanel();
            KryptonLabel labelEquations = new KryptonLabel();
            KryptonLabel labelMathML = new KryptonLabel();
            KryptonButton bClose = new KryptonButton();
            this.equationList = new KryptonListBox();
            this.mathML = new KryptonTextBox();
            this.formula = new MathMLFormula();
            this.bAccept = new KryptonButton();
            backPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelEquations
            // 
            resources.ApplyResources(labelEquations, "labelEquations");
            labelEquations.Name = "labelEquations";
            labelEquations.Values.Text = resources.GetString("labelEquations.Values.Text");
            // 
            // equationList
            // 
            resources.ApplyResources(this.equationList, "equationList");
            this.equationList.Name = "equationList";
            this.equationList.SelectedIndexChanged += new EventHandler(this.equationList_SelectedIndexChanged);
            // 
            // labelMathML
            // 
            resources.ApplyResources(labelMathML, "labelMathML");
            labelMathML.Name = "labelMathML";
            labelMathML.Values.Text = resources.GetString("labelMathML.Values.Text");
            // 
            // mathML
            // 
            resources.ApplyResources(this.mathML, "mathML");
            this.mathML.Name = "mathML";
            this.mathML.TextChanged += new EventHandler(this.mathML_TextChanged);
            // 
            // formula
            // 
            resources.ApplyResources(this.formula, "formula");
            this.formula.Name = "formula";
            // 
            // bAccept
            // 
            resources.ApplyResources(this.bAccept, "bAccept");
            this.bAccept.Name = "bAccept";
            this.bAccept.Values.Text = resources.GetString("bAccept.Values.Text");
            this.bAccept.Click += new EventHandler(this.bAccept_Click);
            // 
            // bClose
            // 
            resources.ApplyResources(bClose, "bClose");
            bClose.DialogResult = DialogResult.Cancel;
            bClose.Name = "bClose";
            bClose.Values.Text = resources.GetString("bClose.Values.Text");
            bClose.Click += delegate { Close(); };
            // 
            // backPanel
            // 
            resources.ApplyResources(backPanel, "backPanel");
            backPanel.Name = "backPanel";
            backPanel.Controls.AddRange(new Control[] { labelEquations, this.equationList, labelMathML, this.mathML, this.formula, this.bAccept, bClose });
            // 
            // EquationEditor
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = bClose;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Controls.Add(backPanel);
            this.Name = "EquationEditor";
            backPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private KryptonListBox equationList;
        private KryptonTextBox mathML;
        private MathMLFormula formula;
        private KryptonButton bAccept;
    }
}
