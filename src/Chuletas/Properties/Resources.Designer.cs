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

        internal static System.Drawing.Icon TrayIcon
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("TrayIcon", resourceCulture); }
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

        internal static System.Drawing.Bitmap app_button
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("app_button", resourceCulture); }
        }

        internal static System.Drawing.Bitmap doc_background
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_background", resourceCulture); }
        }

        internal static System.Drawing.Bitmap doc_preview
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_preview", resourceCulture); }
        }

        internal static System.Drawing.Bitmap doc_properties
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_properties", resourceCulture); }
        }

        internal static System.Drawing.Bitmap doc_size
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_size", resourceCulture); }
        }

        internal static System.Drawing.Bitmap doc_style
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_style", resourceCulture); }
        }

        internal static System.Drawing.Bitmap doc_template
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("doc_template", resourceCulture); }
        }

        internal static System.Drawing.Bitmap element_remove
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("element_remove", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_copy
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_copy", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_cut
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_cut", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_find
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_find", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_find_small
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_find_small", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_html
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_html", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_paste
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_paste", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_paste_normal
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_paste_normal", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_paste_plain
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_paste_plain", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_redo
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_redo", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_replace
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_replace", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_undo
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_undo", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_clean_html
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_clean_html", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_format_cht
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_format_cht", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_format_html
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_format_html", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_format_pdf
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_format_pdf", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_format_word
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_format_word", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_load
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_load", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_new
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_new", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_new_web
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_new_web", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_page_settings
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_page_settings", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_print
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_print", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_print_preview
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_print_preview", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_print_quick
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_print_quick", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_save
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_save", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_save_as
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_save_as", resourceCulture); }
        }

        internal static System.Drawing.Bitmap file_upload
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("file_upload", resourceCulture); }
        }

        internal static System.Drawing.Bitmap help_about
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("help_about", resourceCulture); }
        }

        internal static System.Drawing.Bitmap help_help
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("help_help", resourceCulture); }
        }

        internal static System.Drawing.Bitmap help_tricks
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("help_tricks", resourceCulture); }
        }

        internal static System.Drawing.Bitmap help_update
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("help_update", resourceCulture); }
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

        internal static System.Drawing.Bitmap insert_abbreviation
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_abbreviation", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_chart
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_chart", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_datetime
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_datetime", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_formula
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_formula", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_horizontal_line
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_horizontal_line", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_hyperlink
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_hyperlink", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_image
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_image", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_keyword
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_keyword", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_quote
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_quote", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_table
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_table", resourceCulture); }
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

        internal static System.Drawing.Bitmap options_colors
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("options_colors", resourceCulture); }
        }

        internal static System.Drawing.Bitmap options_desktop_layout
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("options_desktop_layout", resourceCulture); }
        }

        internal static System.Drawing.Bitmap options_language
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("options_language", resourceCulture); }
        }

        internal static System.Drawing.Bitmap options_layout
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("options_layout", resourceCulture); }
        }

        internal static System.Drawing.Bitmap options_spacing
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("options_spacing", resourceCulture); }
        }

        internal static System.Drawing.Bitmap options_zoom
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("options_zoom", resourceCulture); }
        }

        internal static System.Drawing.Bitmap print_warning
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("print_warning", resourceCulture); }
        }

        internal static System.Drawing.Bitmap printer
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("printer", resourceCulture); }
        }

        internal static System.Drawing.Bitmap program_logo
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("program_logo", resourceCulture); }
        }

        internal static System.Drawing.Bitmap qat_hide
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("qat_hide", resourceCulture); }
        }

        internal static System.Drawing.Bitmap qat_print
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("qat_print", resourceCulture); }
        }

        internal static System.Drawing.Bitmap qat_save
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("qat_save", resourceCulture); }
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

        internal static System.Drawing.Bitmap text_align_center
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_align_center", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_align_justify
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_align_justify", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_align_left
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_align_left", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_align_right
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_align_right", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_backcolor
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_backcolor", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_bold
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_bold", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_case
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_case", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_color
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_color", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_enlarge
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_enlarge", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_erase_format
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_erase_format", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_heading_1
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_heading_1", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_heading_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_heading_2", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_heading_3
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_heading_3", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_heading_4
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_heading_4", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_indent
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_indent", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_indent_remove
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_indent_remove", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_italic
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_italic", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_list_bullets
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_list_bullets", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_list_numbers
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_list_numbers", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_shrink
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_shrink", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_subscript
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_subscript", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_superscript
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_superscript", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_title
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_title", resourceCulture); }
        }

        internal static System.Drawing.Bitmap text_underline
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("text_underline", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tool_detect_language
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tool_detect_language", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_compress
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_compress", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_settings
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_settings", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_spellcheck
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_spellcheck", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_summarizer
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_summarizer", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_summarizer_generate
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_summarizer_generate", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_synonym
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_synonym", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_translator
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_translator", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_web_search
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_web_search", resourceCulture); }
        }

        internal static System.Drawing.Bitmap tools_wolfram
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("tools_wolfram", resourceCulture); }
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
