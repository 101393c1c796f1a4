/*
 * Shows a document's properties in editable fields, with that section's error text under each
 * field and a summary line on top. The constructor fills the lists and copies in the document's
 * values. OnLoad analyzes the whole document only when no report was handed in, then draws it.
 * Field_Changed analyzes again just the section behind the changed control and redraws every label
 * from the report. Nothing reaches the document until Accept copies all five fields back; Cancel
 * closes through its DialogResult without writing.
 */
using System;
using System.Windows.Forms;
using Chuletas.Web;
using ComponentFactory.Krypton.Toolkit;
using MultiLang;

namespace Chuletas.UI
{
    /// <summary>
    /// Document properties (title, subject, course, language, keywords) beside the quality report
    /// of each section. Each edit re-checks its section, in strict mode with every test of the
    /// quality analyzer, and replaces that section in the report, so a caller holding the report
    /// sees the fixes. Accept writes the values into the document. In dialog mode the window asks
    /// whether to go on despite the errors: Accept reads "Continuar" and Cancel gives up.
    /// </summary>
    class DocumentInfo : KryptonForm
    {
        private readonly Document _document;
        private readonly QualityAnalyzer _analyzer = new QualityAnalyzer();
        /// <summary>
        /// Indexed by DocumentSection. Field_Changed assigns into this same object, so a report set
        /// through Report is changed in place, not copied.
        /// </summary>
        private DocumentQualityReport _report;
        /// <summary>
        /// Set while the constructor copies the document into the controls, whose change events
        /// already reach Field_Changed; it returns at once during that time.
        /// </summary>
        private bool _loading;

        public DocumentInfo(Document document)
        {
            InitializeComponent();
            _document = document;

            _loading = true;
            docSubject.Items.AddRange(WebSubject.Available);
            docCourse.Items.AddRange(WebCourse.Available);
            docLanguage.Items.AddRange(WebLanguage.Available);
            docTitle.Text = document.Title;
            docSubject.SelectedItem = document.Subject;
            docCourse.SelectedItem = document.Course;
            docLanguage.SelectedItem = document.Language;
            docTags.Text = document.Tags;
            _loading = false;
        }

        /// <summary>Whether the title and the text go through every test of the analyzer.</summary>
        public bool StrictMode { get; set; }

        /// <summary>The report shown; without one the dialog analyzes the document when it opens.</summary>
        public DocumentQualityReport Report
        {
            get { return _report; }
            set { _report = value; }
        }

        /// <summary>The window asks whether to go on despite the report's errors.</summary>
        public bool DialogMode { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // A report handed in through Report is kept as it is and the document is not analyzed
            // again. StrictMode must be set before the form loads to affect this first analysis.
            if (_report == null)
                _report = _analyzer.AnalyzeDocument(_document, StrictMode);
            // Only the caption changes; Accept still writes the fields back as in any mode.
            if (DialogMode)
                bAccept.Values.Text = ml.ml_string(892, "Continuar");
            ShowReport();
        }

        private void Field_Changed(object sender, EventArgs e)
        {
            // Changes made before a report exists, or while the constructor fills the fields, are
            // dropped.
            if (_loading || _report == null)
                return;

            // Only the title and the three lists are checked again. The tags have no handler, and
            // the Text section keeps its entry from the report. The lists pass their selected
            // object itself, not its text.
            if (sender == docTitle)
                _report[DocumentSection.Title] = _analyzer.AnalyzeSection(_document, DocumentSection.Title, docTitle.Text, StrictMode);
            else if (sender == docSubject)
                _report[DocumentSection.Subject] = _analyzer.AnalyzeSection(_document, DocumentSection.Subject, docSubject.SelectedItem, StrictMode);
            else if (sender == docCourse)
                _report[DocumentSection.Course] = _analyzer.AnalyzeSection(_document, DocumentSection.Course, docCourse.SelectedItem, StrictMode);
            else if (sender == docLanguage)
                _report[DocumentSection.Language] = _analyzer.AnalyzeSection(_document, DocumentSection.Language, docLanguage.SelectedItem, StrictMode);
            // Every label is redrawn, not just the changed one, so the summary reads Success and
            // CanIgnoreErrors after the replacement.
            ShowReport();
        }

        private void ShowReport()
        {
            errorTitle.Text = GetErrorText(DocumentSection.Title);
            errorSubject.Text = GetErrorText(DocumentSection.Subject);
            errorCourse.Text = GetErrorText(DocumentSection.Course);
            errorLanguage.Text = GetErrorText(DocumentSection.Language);
            errorText.Text = GetErrorText(DocumentSection.Text);

            // Success is tested first; the third text appears only when there are errors and
            // CanIgnoreErrors is false.
            if (_report.Success)
                labelReport.Text = ml.ml_string(893, "El documento ha pasado el control de calidad.");
            else if (_report.CanIgnoreErrors)
                labelReport.Text = ml.ml_string(894, "El documento tiene errores. Corrígelos o continúa sin corregirlos.");
            else
                labelReport.Text = ml.ml_string(895, "El documento tiene errores que hay que corregir antes de continuar.");
        }

        private string GetErrorText(DocumentSection section)
        {
            DocumentSectionQualityReport report = _report[section];
            // A missing section or one that passed gives an empty string, which clears that error
            // label.
            return report == null || report.Success ? string.Empty : GetErrorMessage(report);
        }

        internal static string GetErrorMessage(DocumentSectionQualityReport report)
        {
            // A null ErrorMessage becomes an empty detail, and surrounding spaces are cut before
            // it goes into the messages.
            string detail = (report.ErrorMessage ?? string.Empty).Trim();
            switch (report.ErrorType)
            {
                // Empty, TooShort, BadSet and Number give fixed texts; the other listed types add
                // the detail after a colon.
                case ErrorType.Empty:
                    return ml.ml_string(896, "Falta este dato.");
                case ErrorType.TooShort:
                    return ml.ml_string(897, "Es demasiado corto.");
                case ErrorType.BadSet:
                    return ml.ml_string(898, "Tiene caracteres no válidos.");
                case ErrorType.BadDescription:
                    return string.Format(ml.ml_string(899, "No describe el contenido: {0}"), detail);
                case ErrorType.Number:
                    return ml.ml_string(900, "No puede ser un número.");
                case ErrorType.Typo:
                    return string.Format(ml.ml_string(901, "Tiene faltas de ortografía: {0}"), detail);
                case ErrorType.Insult:
                    return string.Format(ml.ml_string(902, "Tiene palabras ofensivas: {0}"), detail);
                case ErrorType.BlackList:
                    return string.Format(ml.ml_string(903, "Tiene palabras no permitidas: {0}"), detail);
                case ErrorType.RepeatedLetters:
                    return string.Format(ml.ml_string(904, "Repite letras: {0}"), detail);
                case ErrorType.TooManyConsonants:
                    return string.Format(ml.ml_string(905, "Demasiadas consonantes seguidas: {0}"), detail);
                default:
                    // Example: an unlisted type T with an empty detail formats as "Error: T " and
                    // Trim drops the trailing space.
                    return string.Format(ml.ml_string(906, "Error: {0} {1}"), report.ErrorType, detail).Trim();
            }
        }

        private void bAccept_Click(object sender, EventArgs e)
        {
            // The as casts yield null when nothing is selected or the item is of another type, and
            // that null is written to the document.
            _document.Title = docTitle.Text;
            _document.Subject = docSubject.SelectedItem as WebSubject;
            _document.Course = docCourse.SelectedItem as WebCourse;
            _document.Language = docLanguage.SelectedItem as WebLanguage;
            _document.Tags = docTags.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentInfo));
            KryptonPanel backPanel = new KryptonPanel();
            KryptonLabel labelTitle = new KryptonLabel();
            KryptonLabel labelSubject = new KryptonLabel();
            KryptonLabel labelCourse = new KryptonLabel();
            KryptonLabel labelLanguage = new KryptonLabel();
            KryptonLabel labelTags = new KryptonLabel();
            KryptonLabel labelText = new KryptonLabel();
            KryptonButton bCancel = new KryptonButton();
            this.docTitle = new KryptonTextBox();
            this.docSubject = new KryptonComboBox();
            this.docCourse = new KryptonComboBox();
            this.docLanguage = new KryptonComboBox();
            this.docTags = new KryptonTextBox();
            this.errorTitle = new KryptonWrapLabel();
            this.errorSubject = new KryptonWrapLabel();
            this.errorCourse = new KryptonWrapLabel();
            this.errorLanguage = new KryptonWrapLabel();
            this.errorText = new KryptonWrapLabel();
            this.labelReport = new KryptonWrapLabel();
            this.bAccept = new KryptonButton();
            backPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labels
            // 
            resources.ApplyResources(labelTitle, "labelTitle");
            labelTitle.Name = "labelTitle";
            labelTitle.Values.Text = resources.GetString("labelTitle.Values.Text");
            resources.ApplyResources(labelSubject, "labelSubject");
            labelSubject.Name = "labelSubject";
            labelSubject.Values.Text = resources.GetString("labelSubject.Values.Text");
            resources.ApplyResources(labelCourse, "labelCourse");
            labelCourse.Name = "labelCourse";
            labelCourse.Values.Text = resources.GetString("labelCourse.Values.Text");
            resources.ApplyResources(labelLanguage, "labelLanguage");
            labelLanguage.Name = "labelLanguage";
            labelLanguage.Values.Text = resources.GetString("labelLanguage.Values.Text");
            resources.ApplyResources(labelTags, "labelTags");
            labelTags.Name = "labelTags";
            labelTags.Values.Text = resources.GetString("labelTags.Values.Text");
            resources.ApplyResources(labelText, "labelText");
            labelText.Name = "labelText";
            labelText.Values.Text = resources.GetString("labelText.Values.Text");
            // 
            // fields
            // 
            resources.ApplyResources(this.docTitle, "docTitle");
            this.docTitle.Name = "docTitle";
            this.docTitle.TextChanged += new EventHandler(this.Field_Changed);
            resources.ApplyResources(this.docSubject, "docSubject");
            this.docSubject.DropDownStyle = ComboBoxStyle.DropDownList;
            this.docSubject.Name = "docSubject";
            this.docSubject.SelectedIndexChanged += new EventHandler(this.Field_Changed);
            resources.ApplyResources(this.docCourse, "docCourse");
            this.docCourse.DropDownStyle = ComboBoxStyle.DropDownList;
            this.docCourse.Name = "docCourse";
            this.docCourse.SelectedIndexChanged += new EventHandler(this.Field_Changed);
            resources.ApplyResources(this.docLanguage, "docLanguage");
            this.docLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.docLanguage.Name = "docLanguage";
            this.docLanguage.SelectedIndexChanged += new EventHandler(this.Field_Changed);
            resources.ApplyResources(this.docTags, "docTags");
            this.docTags.Name = "docTags";
            // 
            // error labels
            // 
            foreach (KryptonWrapLabel label in new[] { this.errorTitle, this.errorSubject, this.errorCourse, this.errorLanguage, this.errorText })
                label.ForeColor = System.Drawing.Color.Firebrick;
            resources.ApplyResources(this.errorTitle, "errorTitle");
            this.errorTitle.Name = "errorTitle";
            resources.ApplyResources(this.errorSubject, "errorSubject");
            this.errorSubject.Name = "errorSubject";
            resources.ApplyResources(this.errorCourse, "errorCourse");
            this.errorCourse.Name = "errorCourse";
            resources.ApplyResources(this.errorLanguage, "errorLanguage");
            this.errorLanguage.Name = "errorLanguage";
            resources.ApplyResources(this.errorText, "errorText");
            this.errorText.Name = "errorText";
            this.labelReport.LabelStyle = LabelStyle.BoldPanel;
            resources.ApplyResources(this.labelReport, "labelReport");
            this.labelReport.Name = "labelReport";
            // 
            // buttons
            // 
            resources.ApplyResources(this.bAccept, "bAccept");
            this.bAccept.Name = "bAccept";
            this.bAccept.Values.Text = resources.GetString("bAccept.Values.Text");
            this.bAccept.Click += new EventHandler(this.bAccept_Click);
            resources.ApplyResources(bCancel, "bCancel");
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Name = "bCancel";
            bCancel.Values.Text = resources.GetString("bCancel.Values.Text");
            // 
            // backPanel
            // 
            resources.ApplyResources(backPanel, "backPanel");
            backPanel.Name = "backPanel";
            backPanel.Controls.AddRange(new Control[] {
                labelReport, labelTitle, this.docTitle, this.errorTitle, labelSubject, this.docSubject, this.errorSubject,
                labelCourse, this.docCourse, this.errorCourse, labelLanguage, this.docLanguage, this.errorLanguage,
                labelTags, this.docTags, labelText, this.errorText, this.bAccept, bCancel });
            // 
            // DocumentInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.bAccept;
            this.CancelButton = bCancel;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Controls.Add(backPanel);
            this.Name = "DocumentInfo";
            backPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private KryptonTextBox docTitle;
        private KryptonComboBox docSubject;
        private KryptonComboBox docCourse;
        private KryptonComboBox docLanguage;
        private KryptonTextBox docTags;
        private KryptonWrapLabel errorTitle;
        private KryptonWrapLabel errorSubject;
        private KryptonWrapLabel errorCourse;
        private KryptonWrapLabel errorLanguage;
        private KryptonWrapLabel errorText;
        private KryptonWrapLabel labelReport;
        private KryptonButton bAccept;
    }
}
