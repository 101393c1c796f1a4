namespace Chuletas
{
    using System;

    /// <summary>An operation running in the background that can be cancelled.</summary>
    internal interface ICancelableOperation : IDisposable
    {
        bool IsBusy { get; }

        void Cancel();
    }

    internal delegate void DoOperationEventHandler<TArgument, TResult>(object sender, DoOperationEventArgs<TArgument, TResult> e);

    internal delegate void OperationCompletedHandler<TResult>(object sender, OperationCompletedEventArgs<TResult> e);

    internal delegate void AsyncCompletedEventHandler<T>(object sender, AsyncCompletedEventArgs<T> e);

    /// <summary>A piece of work with no arguments and no result.</summary>
    internal delegate void Func();
}
