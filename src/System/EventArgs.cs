namespace System
{
    using System.ComponentModel;

    /// <summary>
    /// Represents the event data, including an Data property of T.
    /// </summary>
    /// <typeparam name="T">The type of the Data property.</typeparam>
    internal class EventArgs<T> : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventArgs&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public EventArgs(T data)
        {
            // Declared in namespace System, so any file with "using System" sees these types
            // without another import. Data is fixed at construction.
            this.Data = data;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        public T Data { get; private set; }
    }

    /// <summary>
    /// Represents the event data, including an Data property of T.
    /// </summary>
    /// <typeparam name="T">The type of the Data property.</typeparam>
    internal class CancelEventArgs<T> : CancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CancelEventArgs&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="cancel">if set to <c>true</c> [cancel].</param>
        /// <param name="data">The data.</param>
        public CancelEventArgs(bool cancel, T data)
            : base(cancel)
        {
            // The base class stores the initial Cancel value. Handlers may change Cancel, but Data
            // stays fixed.
            this.Data = data;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        public T Data { get; private set; }
    }

    /// <summary>
    /// Provides data for a ProgressChanged event.
    /// </summary>
    internal class ProgressChangedEventArgs<T> : System.EventArgs
    {
        private readonly int _progressPercentage;
        private readonly T _userState;

        /// <summary>
        /// Initializes a new instance of the ProgressChangedEventArgs&lt;T&gt; class.
        /// </summary>
        /// <param name="progress">The progress percentage (completion percentage). Valid values range from 0 to 100.</param>
        /// <param name="data">The data of the operation</param>
        public ProgressChangedEventArgs(int progress, T data)
        {
            // Stored as given; nothing enforces the 0 to 100 range.
            this._progressPercentage = progress;
            this._userState = data;
        }

        /// <summary>
        /// Gets the progress percentage.
        /// </summary>
        /// <value>The progress percentage.</value>
        public int ProgressPercentage
        {
            get { return this._progressPercentage; }
        }

        /// <summary>
        /// The data of the operation.
        /// </summary>
        public T UserState
        {
            // Returns the data passed to the constructor.
            get { return this._userState; }
        }
    }

    /// <summary>
    /// Represents the method that handles a ProgressChanged event with data of type T.
    /// </summary>
    internal delegate void ProgressChangedEventHandler<T>(object sender, ProgressChangedEventArgs<T> e);
}
