/*
 * Collects a quality result per document section and answers whether the document passed and
 * whether its errors can be ignored. Results are looked up and replaced by section through the
 * indexer; the array's length never changes.
 */
namespace Chuletas
{
    class DocumentQualityReport
    {
        public DocumentQualityReport(DocumentSectionQualityReport[] sectionsReport)
        {
            Sections = sectionsReport;
        }

        public DocumentSectionQualityReport[] Sections { get; private set; }

        /// <summary>
        /// True only when every section has ErrorType.None; an empty array gives true.
        /// </summary>
        public bool Success
        {
            get
            {
                foreach (DocumentSectionQualityReport section in Sections)
                {
                    if (section.ErrorType != ErrorType.None)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The text section may be ignored unless its error is Empty, and every other section must
        /// succeed; the loop stops at the first section that fails this. With no sections the
        /// result is false. Example: Text with a non-Empty error and all others None gives true.
        /// </summary>
        public bool CanIgnoreErrors
        {
            get
            {
                bool canIgnore = false;
                foreach (DocumentSectionQualityReport section in Sections)
                {
                    if (section.Section == DocumentSection.Text)
                    {
                        canIgnore = (section.ErrorType != ErrorType.Empty);
                    }
                    else
                    {
                        canIgnore = section.Success;
                    }
                    if (!canIgnore)
                        break;
                }
                return canIgnore;
            }
        }

        /// <summary>
        /// Get returns the first section that matches, or null. Set replaces every match and does
        /// nothing when none matches, so it can't add a section.
        /// </summary>
        public DocumentSectionQualityReport this[DocumentSection section]
        {
            get
            {
                for (int i = 0; i < Sections.Length; i++)
                {
                    if (Sections[i].Section == section)
                        return Sections[i];
                }
                return null;
            }
            set
            {
                for (int i = 0; i < Sections.Length; i++)
                {
                    if (Sections[i].Section == section)
                        Sections[i] = value;
                }
            }
        }
    }

    class DocumentSectionQualityReport
    {
        internal DocumentSectionQualityReport(DocumentSection section, ErrorType errorType, string errorMessage = null)
        {
            Section = section;
            ErrorType = errorType;
            ErrorMessage = errorMessage;
        }

        public DocumentSection Section { get; private set; }
        public ErrorType ErrorType { get; private set; }
        public string ErrorMessage { get; private set; }

        public bool Success { get { return ErrorType == ErrorType.None; } }
    }
}
