namespace Chuletas
{
    /// <summary>What a DocumentGenerator writes the sheet for.</summary>
    internal enum GenerationMode
    {
        Preview,
        Print,
        StyledHtml
    }

    /// <summary>The formats a Document can be saved in.</summary>
    internal enum DocumentFormat
    {
        Cht,
        Word,
        Pdf,
        Html,
        StyledHtml
    }

    /// <summary>How many SMS dictionary levels a TextCompressor applies.</summary>
    internal enum CompressionLevel
    {
        None,
        Low,
        Normal,
        High
    }

    /// <summary>The case changes TextCase makes on the text of an HTML.</summary>
    internal enum CaseTransformation
    {
        AllUpper,
        AllLower,
        AlternateUpperLower
    }

    /// <summary>The parts of a document the quality analysis checks.</summary>
    internal enum DocumentSection
    {
        Title,
        Text,
        Course,
        Subject,
        Language
    }

    /// <summary>The test groups of the quality test file (the group/@name values).</summary>
    internal enum TestType
    {
        BadSet,
        BadTitleWords,
        BadTitles,
        Numbers,
        Insults,
        BlackList,
        RepeatedLetters
    }

    /// <summary>
    /// What is wrong with a document: the quality analysis results and the upload status codes
    /// the server answers (0 = no error).
    /// </summary>
    internal enum ErrorType
    {
        None = 0,
        Empty,
        TooShort,
        BadSet,
        BadDescription,
        Number,
        Typo,
        Insult,
        BlackList,
        RepeatedLetters,
        TooManyConsonants,
        UnknowError,
        EmptyField,
        TooShortText,
        DocumentUpdated,
        DuplicatedDocument
    }
}
