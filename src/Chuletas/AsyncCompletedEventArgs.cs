namespace Chuletas
{
    using System;

    using CompEventArgs = System.ComponentModel.AsyncCompletedEventArgs;

    /// <summary>
    /// Contiene informaciones de una operación asíncrona completada, incluyendo los datos del usuario.
    /// </summary>
    /// <typeparam name="T">Tipo de los datos del estado del usuario.</typeparam>
    internal class AsyncCompletedEventArgs<T> : CompEventArgs
    {
        /// <summary>
        /// Typed copy of the state. The base class receives the same object, so reads through the
        /// base type get it as object.
        /// </summary>
        private readonly T _userState;

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="AsyncCompletedEventArgs{T}"/>.
        /// </summary>
        internal AsyncCompletedEventArgs(Exception error, bool cancelled, T userState)
            : base(error, cancelled, userState)
        {
            this._userState = userState;
        }

        /// <summary>
        /// Obtiene un identificador único para el estado asíncrono.
        /// </summary>
        public new T UserState
        {
            get
            {
                return this._userState;
            }
        }
    }
}
