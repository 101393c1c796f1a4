namespace Chuletas.Web
{
    /// <summary> Handles a web document </summary>
    internal class WebDocument : Document
    {
        /// <summary> Gets or sets the document summary </summary>
        public string Summary { get; set; }

        /// <summary> Gets or sets the classifier ID </summary>
        public int ID { get; set; }

        /// <summary> Gets or sets the document URL </summary>
        public string Url { get; set; }
    }
}
