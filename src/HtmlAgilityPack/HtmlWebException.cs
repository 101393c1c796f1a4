namespace HtmlAgilityPack
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Carries only a message string; no inner exception is attached.
    /// </summary>
    public class HtmlWebException : Exception
    {
        public HtmlWebException(string message)
            : base(message)
        {
        }
    }
}
