using System;


namespace System.Windows.Forms
{
	/// <summary>
	/// Representa una clase que proporciona soporte para invocaciones en el mismo hilo sobre controles y elementos relacionados.
	/// </summary>
	public class ControlInvokeSupport
	{
		/// <summary>
		/// Representa un método que se usa para llamar y proporcionar a un control al método <see cref="SafeControlInvoke{TControl}(TControl, ControlInvokeSupport.SafeControlInvokeHandler{TControl})"/>.
		/// </summary>
		public delegate void SafeControlInvokeHandler<TControl>(TControl control)
			where TControl : Control;

		/// <summary>
		/// Invoca de forma segura al delegado que se pasa como parámetro <paramref name="action"/> 
		/// en el subproceso (thread) que creó el control pasado como parámetro <paramref name="control"/>.
		/// </summary>
		/// <param name="action">
		/// Delegado <see cref="ControlInvokeSupport.SafeControlInvokeHandler{Control}"/> a invocar en el contexto del subproceso para el control.
		/// </param>
		public static void SafeControlInvoke<TControl>(TControl control, SafeControlInvokeHandler<TControl> action)
			where TControl : Control
		{
			// A null control runs the action on the calling thread.
			if (control != null && control.InvokeRequired)
			{
				// BeginInvoke followed by EndInvoke blocks until the UI thread has run the action
				// and rethrows its exception here.
				IAsyncResult r = control.BeginInvoke(action, control);
				// Calling this from the UI thread never reaches this path, since InvokeRequired is
				// then false.
				control.EndInvoke(r);
			}
			else
			{
				action(control);
			}
		}

		/// <summary>
		/// Representa un método que se usa para llamar y proporcionar a un control al método <see cref="SafeControlInvoke{TReturn, TControl}(TControl, ControlInvokeSupport.SafeControlInvokeHandler{TReturn, TControl})"/>.
		/// </summary>
		public delegate TReturn SafeControlInvokeHandler<TReturn, TControl>(TControl control)
			where TControl : Control;

		/// <summary>
		/// Invoca de forma segura al delegado que se pasa como parámetro <paramref name="action"/> 
		/// en el subproceso (thread) que creó el control pasado como parámetro <paramref name="control"/>.
		/// </summary>
		/// <param name="action">
		/// Delegado <see cref="ControlInvokeSupport.SafeControlInvokeHandler{TReturn, Control}"/> a invocar en el contexto del subproceso para el control.
		/// </param>
		/// <returns>
		/// Resultado del procesamiento del delegado pasado como parámetro <paramref name="action"/>. 
		/// Dependerá de la naturaleza del delegado.
		/// </returns>
		public static TReturn SafeControlInvoke<TReturn, TControl>(TControl control, SafeControlInvokeHandler<TReturn, TControl> action)
			where TControl : Control
		{
			if (control != null && control.InvokeRequired)
			{
				IAsyncResult r = control.BeginInvoke(action, control);
				// The boxed result from the UI thread is cast back to TReturn.
				return (TReturn)control.EndInvoke(r);
			}
			return action(control);
		}

		/// <summary>
		/// Representa un método que se usa para llamar y proporcionar a un control al método <see cref="SafeControlInvoke{TReturn, TControl, TArg}(TControl, TArg, ControlInvokeSupport.SafeControlInvokeHandler{TReturn, TControl, TArg})"/>.
		/// </summary>
		public delegate TReturn SafeControlInvokeHandler<TReturn, TControl, TArg>(TControl control, TArg args)
			where TControl : Control;

		/// <summary>
		/// Invoca de forma segura al delegado que se pasa como parámetro <paramref name="action"/> 
		/// en el subproceso (thread) que creó el control pasado como parámetro <paramref name="control"/>.
		/// </summary>
		/// <param name="action">
		/// Delegado <see cref="ControlInvokeSupport.SafeControlInvokeHandler{TReturn, Control, TArg}"/> a invocar en el contexto del subproceso para el control.
		/// </param>
		/// <returns>
		/// Resultado del procesamiento del delegado pasado como parámetro <paramref name="action"/>. 
		/// Dependerá de la naturaleza del delegado.
		/// </returns>
		public static TReturn SafeControlInvoke<TReturn, TControl, TArg>(TControl control, TArg args, SafeControlInvokeHandler<TReturn, TControl, TArg> action)
			where TControl : Control
		{
			if (control != null && control.InvokeRequired)
			{
				// Control and argument go as the delegate's two parameters in that order.
				IAsyncResult r = control.BeginInvoke(action, control, args);
				return (TReturn)control.EndInvoke(r);
			}
			return action(control, args);
		}


		public ControlInvokeSupport(Control c)
		{
			// The reference control may be null; each call then runs on the calling thread.
			Control = c;
		}

		/// <summary>
		/// Control de referencia para los métodos de invocación de la clase.
		/// </summary>
		public Control Control { get; set; }

		/// <summary>
		/// Invoca de forma segura al delegado que se pasa como parámetro <paramref name="action"/> 
		/// en el subproceso (thread) que creó el control <see cref="Control"/> de referencia (thread unsafe).
		/// </summary>
		/// <param name="action">
		/// Delegado <see cref="ControlInvokeSupport.SafeControlInvokeHandler{Control}"/> a invocar en el contexto del subproceso para el control.
		/// </param>
		public void SafeInvoke(SafeControlInvokeHandler<Control> action)
		{
			SafeControlInvoke(Control, action);
		}

		/// <summary>
		/// Invoca de forma segura al delegado que se pasa como parámetro <paramref name="action"/> 
		/// en el subproceso (thread) que creó el control <see cref="Control"/> de referencia (thread unsafe).
		/// </summary>
		/// <param name="action">
		/// Delegado <see cref="ControlInvokeSupport.SafeControlInvokeHandler{TReturn, Control}"/> a invocar en el contexto del subproceso para el control.
		/// </param>
		/// <returns>
		/// Resultado del procesamiento del delegado pasado como parámetro <paramref name="action"/>. 
		/// Dependerá de la naturaleza del delegado.
		/// </returns>
		public TReturn SafeInvoke<TReturn>(SafeControlInvokeHandler<TReturn, Control> action)
		{
			return SafeControlInvoke(Control, action);
		}

		/// <summary>
		/// Invoca de forma segura al delegado que se pasa como parámetro <paramref name="action"/> 
		/// en el subproceso (thread) que creó el control <see cref="Control"/> de referencia (thread unsafe).
		/// </summary>
		/// <param name="action">
		/// Delegado <see cref="ControlInvokeSupport.SafeControlInvokeHandler{TReturn, Control, TArg}"/> a invocar en el contexto del subproceso para el control.
		/// </param>
		/// <returns>
		/// Resultado del procesamiento del delegado pasado como parámetro <paramref name="action"/>. 
		/// Dependerá de la naturaleza del delegado.
		/// </returns>
		public TReturn SafeInvoke<TReturn, TArg>(TArg arg, SafeControlInvokeHandler<TReturn, Control, TArg> action)
		{
			return SafeControlInvoke(Control, arg, action);
		}
	}
}
