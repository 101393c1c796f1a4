namespace Chuletas
{
    using System;

    /// <summary>
    /// Contiene informaciones que muestran el estado de una operación asíncrona, incluyendo los datos del usuario.
    /// </summary>
    /// <typeparam name="T">Tipo de los datos del estado del usuario.</typeparam>
    internal class AsyncEventArgs<T>
    {
        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="AsyncEventArgs&lt;T&gt;"/>.
        /// </summary>
        public AsyncEventArgs() { }

        /// <summary>
        /// Obtiene un identificador único para el estado asíncrono.
        /// </summary>
        public T UserState
        {
            // Unlike the completed-event variant, every member here is settable. This class has no
            // logic of its own, so the code raising the event must read Cancel and Error back
            // afterwards.
            get;
            set;
        }

        /// <summary>
        /// Obtiene un valor que indica si se ha cancelado la operación asíncrona.
        /// </summary>
        public bool Cancel
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene el error, en caso de producirse.
        /// </summary>
        public Exception Error
        {
            get;
            set;
        }
    }
}
