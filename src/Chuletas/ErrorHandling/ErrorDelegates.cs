namespace Chuletas.ErrorHandling
{
    /// <summary>Returns a value of the report; called at once, so a failure stays in its own item.</summary>
    internal delegate T Get<T>();

    /// <summary>Adds the program's own context to an error before it is reported.</summary>
    internal delegate void AddContextInfoCallback(ErrorInfo info);
}
