namespace Chuletas
{
    using System;

    /// <summary>
    /// Contiene informaciones de una operación completada.
    /// </summary>
    /// <typeparam name="T">Tipo del resultado de la operación.</typeparam>
    internal class OperationCompletedEventArgs<T> : EventArgs
    {
        private readonly T _result;

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="OperationCompletedEventArgs&lt;TResult&gt;"/>.
        /// </summary>
        public OperationCompletedEventArgs(bool cancelled, Exception error, T result)
        {
            this.Cancelled = cancelled;
            this.Error = error;
            this._result = result;
        }

        /// <summary>
        /// Obtiene un valor que indica si el operativo fue cancelado prematuramente.
        /// </summary>
        public bool Cancelled
        {
            get;
            private set;
        }

        /// <summary>
        /// Obtiene el error, en caso de producirse.
        /// </summary>
        public Exception Error
        {
            get;
            private set;
        }

        /// <summary>
        /// Obtiene el resultado de la operación. Solo debe accederse cuando <see cref="OperationCompletedEventArgs&lt;T&gt;.Success"/> sea verdadero.
        /// </summary>
        public T Result
        {
            get
            {
                // Throws InvalidOperationException when cancelled or failed; check Success first.
                // In those cases the stored value is the default anyway.
                if (!this.Success)
                {
                    throw new InvalidOperationException();
                }

                return this._result;
            }
        }

        /// <summary>
        /// Obtiene un valor que indica si la operación se completó bien, sin errores ni cancelaciones prematuras.
        /// </summary>
        public bool Success
        {
            get
            {
                // Cancelled and Error can both be set at once. Either one alone makes this false.
                return !this.Cancelled && this.Error == null;
            }
        }
    }
}
