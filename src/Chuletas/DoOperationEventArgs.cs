namespace Chuletas
{
    using System;

    /// <summary>
    /// Contiene informaciones acerca de una operación asíncrona.
    /// </summary>
    /// <typeparam name="TArgument">Tipo del parámetro recibido por la operación.</typeparam>
    /// <typeparam name="TResult">Tipo del resultado de la operación.</typeparam>
    internal class DoOperationEventArgs<TArgument, TResult> : EventArgs
    {
        /// <summary>
        /// Volatile because Cancel sets it on the calling thread while the DoWork handler polls it
        /// on the worker thread.
        /// </summary>
        private volatile bool _cancelationPending;

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="DoOperationEventArgs&lt;TArgument, TResult&gt;"/>.
        /// </summary>
        public DoOperationEventArgs(BackgroundOperation<TArgument, TResult> operation, TArgument argument)
        {
            this.Operation = operation;
            this.Argument = argument;
        }

        /// <summary>
        /// Obtiene un valor que indica si se ha cancelado la operación.
        /// </summary>
        public bool CancellationPending
        {
            get
            {
                return this._cancelationPending;
            }

            // Only code in this assembly can raise the flag. Handlers are expected to call Cancel
            // instead.
            internal set
            {
                this._cancelationPending = value;
            }
        }

        /// <summary>
        /// Obtiene la operación asíncrona que se está realizando.
        /// </summary>
        public BackgroundOperation<TArgument, TResult> Operation
        {
            get;
            private set;
        }

        /// <summary>
        /// Obtiene el argumento de la operación asíncrona.
        /// </summary>
        public TArgument Argument
        {
            get;
            private set;
        }

        /// <summary>
        /// Establece o retorna el resultado de la operación.
        /// </summary>
        public TResult Result
        {
            // Set by the DoWork handler. It is copied to the worker result only after the handler
            // returns.
            get;
            set;
        }

        /// <summary>
        /// Cancela la operación.
        /// </summary>
        public void Cancel()
        {
            // Cancels the whole operation, which flags this instance only if it is still the
            // current one.
            this.Operation.Cancel();
        }
    }
}
