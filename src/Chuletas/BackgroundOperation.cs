namespace Chuletas
{
    using System;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Implementa un todo operativo que se ejecuta en segundo plano.
    /// </summary>
    /// <typeparam name="TArgument">Tipo del parámetro que recibe la operación.</typeparam>
    /// <typeparam name="TResult">Tipo del resultado de la operación.</typeparam>
    internal class BackgroundOperation<TArgument, TResult> : Component, ICancelableOperation, IDisposable
    {
        /// <summary>
        /// Replaced on every Run. Cancel flags the old instance before dropping it, so code still
        /// holding it sees CancellationPending.
        /// </summary>
        private DoOperationEventArgs<TArgument, TResult> _currentOperation;
        private int _delay;
        private Timer _timer;
        private BackgroundWorker _worker;

        /// <summary>
        /// Obtiene o establece el retraso. Si es cero significa que no se retrasa.
        /// </summary>
        public int Delay
        {
            get
            {
                return this._delay;
            }

            set
            {
                // Milliseconds, as used for Timer.Interval. Zero disposes an existing timer, so
                // later runs start immediately; a start still waiting on it starts now.
                this._delay = value;

                if (this._timer != null)
                {
                    if (value == 0)
                    {
                        bool pending = this._timer.Enabled;
                        this._timer.Dispose();
                        this._timer = null;
                        if (pending)
                            this.DoOperation(this, EventArgs.Empty);
                    }
                    else
                    {
                        this._timer.Interval = this._delay;
                    }
                }
            }
        }

        /// <summary>
        /// Obtiene o establece un valor adicional asociado a este operativo.
        /// </summary>
        [Browsable(false)]
        public object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// Obtiene un valor que indica si este operativo está ocupado realizando alguna tarea.
        /// </summary>
        [Browsable(false)]
        public bool IsBusy
        {
            get
            {
                // Busy both while the worker runs and while a delayed start is still waiting on
                // the timer.
                if (this._worker != null && this._worker.IsBusy)
                {
                    return true;
                }

                if (this._timer != null && this._timer.Enabled)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Cancela cualquier operación pendiente.
        /// </summary>
        public void Cancel()
        {
            if (this._timer != null)
            {
                // Stopped first so a pending delayed start cannot fire after cancellation.
                this._timer.Enabled = false;
            }

            if (this._currentOperation != null)
            {
                this._currentOperation.CancellationPending = true;
                this._currentOperation = null;
            }

            if (this._worker != null && this._worker.IsBusy)
            {
                // CancelAsync only raises a request flag. The worker thread keeps running until
                // its DoWork handler returns.
                this._worker.CancelAsync();
            }
        }

        /// <summary>
        /// Se produce cuando el operativo necesita realizar sus tareas en segundo plano.
        /// </summary>
        public event DoOperationEventHandler<TArgument, TResult> DoWork;

        /// <summary>
        /// Se produce cuando el operativo completa su trabajo en segundo plano.
        /// </summary>
        public event OperationCompletedHandler<TResult> OperationCompleted;

        /// <summary>
        /// Se produce en el mismo thread en el que se invocó <see cref="BackgroundOperation&lt;TArgument, TResult&gt;.Run"/>, antes de <see cref="BackgroundOperation&lt;TArgument, TResult&gt;.DoWork"/>.
        /// </summary>
        public event DoOperationEventHandler<TArgument, TResult> BeforeDoWork;

        /// <summary>
        /// Ejecuta la operación en segundo plano. Dada una operativa ya en curso, la cancela y ejecuta una nueva.
        /// </summary>
        /// <param name="argument">Argumento de la operación asíncrona.</param>
        /// <param name="applyDelay">Indica si se debe aplicar el retraso de la operación. Solo aplica si se asigna un valor distinto de cero a <see cref="BackgroundOperation&lt;TArgument, TResult&gt;.Delay"/>.</param>
        public void Run(TArgument argument = default(TArgument), bool applyDelay = true)
        {
            // Every Run cancels the previous one. A waiting delayed start is restarted with the
            // new argument: with Delay 500 and calls at 0 and 300 ms, work starts once, at about
            // 800 ms, with the second argument.
            this.Cancel();

            this._currentOperation = new DoOperationEventArgs<TArgument, TResult>(this, argument);

            if (this._delay > 0 && applyDelay)
            {
                if (this._timer == null)
                {
                    // Created lazily and reused. A Windows Forms timer ticks on the thread that
                    // created it, so the delayed path needs a thread with a message loop.
                    this._timer = new Timer { Interval = this._delay };
                    this._timer.Tick += this.DoOperation;
                }

                this._timer.Enabled = true;
            }
            else
            {
                this.DoOperation(this, EventArgs.Empty);
            }
        }

        private void DoOperation(object sender, EventArgs e)
        {
            if (this._timer != null)
            {
                // Makes the timer one-shot per Run.
                this._timer.Enabled = false;
            }

            if (this.BeforeDoWork != null)
            {
                // Runs synchronously on the calling thread, before any worker exists.
                this.BeforeDoWork(this, this._currentOperation);
            }

            // A new worker per start. An older one is not awaited, and its completion arrives
            // flagged as cancelled.
            // The operation of this start is captured now, so a later Run or Cancel can't hand
            // this worker another operation or none.
            DoOperationEventArgs<TArgument, TResult> operation = this._currentOperation;
            this._worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            this._worker.DoWork += (sender1, e1) =>
                {
                    if (!operation.CancellationPending && this.DoWork != null)
                    {
                        this.DoWork(this, operation);
                    }

                    e1.Result = operation.Result;
                    // Copies the flag so completion reports a cancellation even if the DoWork
                    // handler never checked it.
                    e1.Cancel = operation.CancellationPending;
                };

            this._worker.RunWorkerCompleted += (sender1, e1) =>
            {
                BackgroundWorker worker = (BackgroundWorker)sender1;

                OperationCompletedEventArgs<TResult> ev;
                // RunWorkerCompletedEventArgs.Result throws when Error is set or Cancelled is
                // true, so Result is only read on the success branch.
                if (worker.CancellationPending || e1.Cancelled || e1.Error != null)
                {
                    ev = new OperationCompletedEventArgs<TResult>(worker.CancellationPending || e1.Cancelled, e1.Error, default(TResult));
                }
                else
                {
                    ev = new OperationCompletedEventArgs<TResult>(false, null, (TResult)e1.Result);
                }

                if (this.OperationCompleted != null)
                {
                    this.OperationCompleted(this, ev);
                }

                // Each worker disposes itself after reporting.
                worker.Dispose();
            };

            this._worker.RunWorkerAsync();
        }

        /// <summary>
        /// Libera los recursos utilizados por el componente.
        /// </summary>
        /// <param name="disposing">Especifica si se está invocando manualmente o a través del finalizador.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (this._timer != null) 
                this._timer.Dispose();

            if (this._worker != null) 
                this._worker.Dispose();
        }


        /// <summary>
        /// Quita todas las suscripciones a los eventos <see cref="BeforeDoWork"/>, <see cref="DoWork"/> y <see cref="OperationCompleted"/>.
        /// </summary>
        public void ClearSubscriptions()
        {
            // Inside the declaring class, assigning null to a field-like event drops every handler
            // at once.
            this.DoWork = null;
            this.OperationCompleted = null;
            this.BeforeDoWork = null;
        }
    }

    /// <summary>
    /// Implementa un todo operativo que se ejecuta en segundo plano.
    /// </summary>
    /// <typeparam name="TResult">Tipo del resultado de la operación.</typeparam>
    internal class BackgroundOperation<TResult> : BackgroundOperation<object, TResult>
    {
    }

    /// <summary>
    /// Implementa un todo operativo que se ejecuta en segundo plano.
    /// </summary>
    internal class BackgroundOperation : BackgroundOperation<object, object>
    {
    }
}
