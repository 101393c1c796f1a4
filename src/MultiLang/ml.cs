namespace MultiLang
{
    /// <summary>
    /// Texts of the user interface. Every call carries its Spanish text, which is the text shown:
    /// the program holds no other translation.
    /// </summary>
    public static class ml
    {
        public static string ml_string(int id, string text)
        {
            return text;
        }
    }
}
