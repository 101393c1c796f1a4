namespace Chuletas.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The program's resources (Resources.resx), one property each.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Chuletas.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Common
        {
            get { return ResourceManager.GetString("Common", resourceCulture); }
        }

        internal static string Equation_ConductorResistance
        {
            get { return ResourceManager.GetString("Equation_ConductorResistance", resourceCulture); }
        }

        internal static string Equation_CoulombLaw
        {
            get { return ResourceManager.GetString("Equation_CoulombLaw", resourceCulture); }
        }

        internal static string Equation_ElectricField
        {
            get { return ResourceManager.GetString("Equation_ElectricField", resourceCulture); }
        }

        internal static string Equation_EquivalentsPiRadians
        {
            get { return ResourceManager.GetString("Equation_EquivalentsPiRadians", resourceCulture); }
        }

        internal static string Equation_FlowDensity
        {
            get { return ResourceManager.GetString("Equation_FlowDensity", resourceCulture); }
        }

        internal static string Equation_FourierTransform
        {
            get { return ResourceManager.GetString("Equation_FourierTransform", resourceCulture); }
        }

        internal static string Equation_JouleLaw
        {
            get { return ResourceManager.GetString("Equation_JouleLaw", resourceCulture); }
        }

        internal static string Equation_ParabolicMovementPosition
        {
            get { return ResourceManager.GetString("Equation_ParabolicMovementPosition", resourceCulture); }
        }

        internal static string Equation_Power
        {
            get { return ResourceManager.GetString("Equation_Power", resourceCulture); }
        }

        internal static string Equation_Relativity
        {
            get { return ResourceManager.GetString("Equation_Relativity", resourceCulture); }
        }

        internal static string Equation_RotationMatrix
        {
            get { return ResourceManager.GetString("Equation_RotationMatrix", resourceCulture); }
        }

        internal static string Google
        {
            get { return ResourceManager.GetString("Google", resourceCulture); }
        }

        internal static string Mystique
        {
            get { return ResourceManager.GetString("Mystique", resourceCulture); }
        }

        internal static string Office2003
        {
            get { return ResourceManager.GetString("Office2003", resourceCulture); }
        }

        internal static string Office2007
        {
            get { return ResourceManager.GetString("Office2007", resourceCulture); }
        }

        internal static string quality_test
        {
            get { return ResourceManager.GetString("quality_test", resourceCulture); }
        }

        internal static string WelcomeDocument
        {
            get { return ResourceManager.GetString("WelcomeDocument", resourceCulture); }
        }

        internal static string Wikipedia
        {
            get { return ResourceManager.GetString("Wikipedia", resourceCulture); }
        }

        internal static string Xuletas
        {
            get { return ResourceManager.GetString("Xuletas", resourceCulture); }
        }

        internal static System.Drawing.Bitmap about_facebook
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("about_facebook", resourceCulture); }
        }

        internal static System.Drawing.Bitmap about_tuenti
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("about_tuenti", resourceCulture); }
        }

        internal static System.Drawing.Bitmap about_twitter
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("about_twitter", resourceCulture); }
        }

        internal static System.Drawing.Bitmap doc_template
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_template", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_chart
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_chart", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_table
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_table", resourceCulture); }
        }

        internal static System.Drawing.Bitmap print_warning
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("print_warning", resourceCulture); }
        }

        internal static System.Drawing.Bitmap program_logo
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("program_logo", resourceCulture); }
        }

        internal static System.Drawing.Bitmap search_search
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("search_search", resourceCulture); }
        }

        internal static System.Drawing.Bitmap settings_reset
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("settings_reset", resourceCulture); }
        }

        internal static System.Drawing.Bitmap size_height
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("size_height", resourceCulture); }
        }

        internal static System.Drawing.Bitmap size_width
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("size_width", resourceCulture); }
        }

        internal static System.Drawing.Bitmap synonym_next
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("synonym_next", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_color
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_color", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_compress
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_compress", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_settings
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_settings", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_summarizer
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_summarizer", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_summarizer_generate
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_summarizer_generate", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_translator
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_translator", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_web_search
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_web_search", resourceCulture); }
        }

        internal static System.Drawing.Bitmap translator_exchange
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("translator_exchange", resourceCulture); }
        }

        internal static System.Drawing.Bitmap web_wait
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("web_wait", resourceCulture); }
        }
    }
}
