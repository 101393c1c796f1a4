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

        internal static System.Drawing.Bitmap doc_preview
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_preview", resourceCulture); }
        }

        internal static System.Drawing.Bitmap element_remove
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("element_remove", resourceCulture); }
        }

        internal static System.Drawing.Bitmap navigation_image
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("navigation_image", resourceCulture); }
        }

        internal static System.Drawing.Bitmap navigation_quote
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("navigation_quote", resourceCulture); }
        }

        internal static System.Drawing.Bitmap navigation_table
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("navigation_table", resourceCulture); }
        }

        internal static System.Drawing.Bitmap navigation_title_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("navigation_title_1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap navigation_title_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("navigation_title_2", resourceCulture); }
        }

        internal static System.Drawing.Bitmap navigation_title_3
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("navigation_title_3", resourceCulture); }
        }

        internal static System.Drawing.Bitmap navigation_title_4
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("navigation_title_4", resourceCulture); }
        }

        internal static System.Drawing.Bitmap navigation_title_5
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("navigation_title_5", resourceCulture); }
        }

        internal static System.Drawing.Bitmap navigation_title_6
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("navigation_title_6", resourceCulture); }
        }

        internal static System.Drawing.Bitmap size_height
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("size_height", resourceCulture); }
        }

        internal static System.Drawing.Bitmap size_width
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("size_width", resourceCulture); }
        }

        internal static System.Drawing.Bitmap table_automatic_size
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_automatic_size", resourceCulture); }
        }

        internal static System.Drawing.Bitmap table_border_color
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_border_color", resourceCulture); }
        }

        internal static System.Drawing.Bitmap table_delete
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_delete", resourceCulture); }
        }

        internal static System.Drawing.Bitmap table_delete_column
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_delete_column", resourceCulture); }
        }

        internal static System.Drawing.Bitmap table_delete_row
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_delete_row", resourceCulture); }
        }

        internal static System.Drawing.Bitmap table_delete_table
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_delete_table", resourceCulture); }
        }

        internal static System.Drawing.Bitmap table_delete_table_nocontent
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_delete_table_nocontent", resourceCulture); }
        }

        internal static System.Drawing.Bitmap table_insert_column_left
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_insert_column_left", resourceCulture); }
        }

        internal static System.Drawing.Bitmap table_insert_column_right
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_insert_column_right", resourceCulture); }
        }

        internal static System.Drawing.Bitmap table_insert_row_begin
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_insert_row_begin", resourceCulture); }
        }

        internal static System.Drawing.Bitmap table_insert_row_end
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("table_insert_row_end", resourceCulture); }
        }

        internal static System.Drawing.Bitmap doc_properties
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_properties", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_automatic_size
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_automatic_size", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_delete
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_delete", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_open
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_open", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_position
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_position", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_position_inline
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_position_inline", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_position_left
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_position_left", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_position_right
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_position_right", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_replace
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_replace", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_restore
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_restore", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_rotate
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_rotate", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_rotate_90left
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_rotate_90left", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_rotate_90right
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_rotate_90right", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_rotate_horizontal_flip
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_rotate_horizontal_flip", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_rotate_vertical_flip
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_rotate_vertical_flip", resourceCulture); }
        }

        internal static System.Drawing.Bitmap image_save
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("image_save", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_formula
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_formula", resourceCulture); }
        }
    }
}
