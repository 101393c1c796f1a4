/*
 * Collects an exception and a fatal flag, and turns them into an HTML error report. GenerateReport
 * builds the report in sections: the error with its Data entries, the runtime context, the open
 * windows, and the current process. The error, window and process sections each have their own
 * try/catch, so a failure there adds a short notice and the later sections are still written. Most
 * values go through WriteItem as delegates, so each value is computed inside WriteItem's own
 * exception handler.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Chuletas.ErrorHandling
{
	class ErrorInfo
	{
		public ErrorInfo(Exception exception, bool fatalError)
		{
			this.Exception = exception;
			this.Fatal = fatalError;
		}

		public Exception Exception { get; private set; }
		public bool Fatal { get; private set; }

		public string GenerateReport()
		{
			StringBuilder info = new StringBuilder(5000);

			// Información del error
			try
			{
				info.AppendFormat(@"Error en <b>{0}</b>, versión <b>{1}</b>
<br/>Fecha: {2}<br/>
<h2>Información del error</h2>
<p>Error fatal: <b>{3}</b></p>
<b><pre>{4}</pre></b>",
					Application.ProductName,
					Application.ProductVersion,
					DateTime.Now,
					Fatal ? "<span style='color:red'>SI</span>" : "No",
					this.Exception);

				// Each Data entry becomes one list item, with the value's ToString called inside
				// WriteItem.
				if (this.Exception.Data != null && Exception.Data.Count > 0)
				{
					info.AppendLine("<h4>Datos del error</h4><ul>");
					foreach (DictionaryEntry entry in this.Exception.Data)
						info.Append(WriteItem(entry.Key.ToString(), () => entry.Value.ToString()));

					info.AppendLine("</ul>");
				}
			}
			catch { info.Append("<p>Información de error no disponible</p>"); }


			// Información de contexto
			info.Append("<h3>Información de contexto</h3><ul>");

			info.Append(WriteItem("Versión del sistema operativo", () => Environment.OSVersion));
			info.Append(WriteItem("Versión de .Net Framework", () => Environment.Version));
			info.Append(WriteItem("Ruta del ejecutable", () => Application.ExecutablePath));
			info.Append(WriteItem("Fecha creación/mod. ejecutable", ()
				=> File.GetCreationTime(Application.ExecutablePath)
				+ " - " + File.GetLastWriteTime(Application.ExecutablePath)));

			info.Append(WriteItem("Usuario", () => Environment.UserName + " en " + Environment.MachineName));
			info.Append(WriteItem("Información regional", () => Thread.CurrentThread.CurrentCulture));
			info.Append(WriteItem("Idioma de la aplicación", () => Thread.CurrentThread.CurrentUICulture));
			info.Append(WriteItem("Idioma de entrada", () => Application.CurrentInputLanguage.LayoutName 
				+ " - " + Application.CurrentInputLanguage.Culture));

			info.Append(WriteItem("Dominio", () => AppDomain.CurrentDomain));

			info.Append("</ul>");

			// Ventanas abiertas
			try
			{
				info.Append("<h3>Ventanas abiertas</h3><p><ul>");

				foreach (Form form in Application.OpenForms)
					info.Append(WriteItem(form.Name, () => string.Format("Título: {0}\r\nEstado: {1}\r\nVisible: {2}", 
						form.Text, form.WindowState, form.Visible)));
						
				info.Append("</ul>");
			}
			catch { info.Append("<p>Información de ventanas abiertas no disponible</p>"); }

			// Información del proceso actual
			try
			{
				var current = Process.GetCurrentProcess();
				var threads = string.Empty;

				// Builds one text line per thread, so the "Subprocesos" item has line breaks and
				// WriteItem puts it in a pre block.
				foreach (ProcessThread pT in current.Threads)
					threads += string.Format("- ID: {0} , Prioridad: {1} , Estado: {2}\r\n", pT.Id, pT.PriorityLevel, pT.ThreadState);

				info.Append("<h3>Información del proceso</h3><ul>");
				info.Append(WriteItem("Nombre", () => current.ProcessName));
				info.Append(WriteItem("Tiempo de ejecución", () => DateTime.Now - current.StartTime));
				// WorkingSet is in bytes, and integer division truncates: 52,428,800 bytes / 1024
				// / 1024 gives 50 MB.
				info.Append(WriteItem("Memoria asignada", () => (Environment.WorkingSet / 1024 / 1024) + " MB"));
				info.Append(WriteItem("Responde", () => current.Responding));
				info.Append(WriteItem("Subprocesos", () => threads));
				info.Append("</ul>");

				// Any failure while reading the standard error stream is ignored, so the sections
				// already built are still returned.
				try
				{
					var errorOutput = current.StandardError.ReadToEnd();

					if (!string.IsNullOrEmpty(errorOutput))
						info.AppendFormat("<h3>Salida de errores</h3><pre>{0}</pre>", errorOutput);
				}
				catch { }
			}
			catch
			{
				info.Append("<p>Información de proceso no disponible</p>");
			}

			return info.ToString();
		}

		/// <summary>
		/// Runs the value delegate, escapes the text for HTML and wraps it in a list item. If the
		/// delegate or its result's ToString throws, for example when the value is null, it returns
		/// a "No disponible" item with the exception text.
		/// </summary>
		static string WriteItem(string name, Get<object> value)
		{
			try
			{
				// The ampersand must be replaced first. Otherwise the entities from the later
				// replacements would be escaped again, and "<" would end as "&amp;lt;".
				var str = value().ToString()
					.Replace("&", "&amp;")
					.Replace("<", "&lt;")
					.Replace(">", "&gt;");

				// Text with line breaks goes into a pre block so the breaks show in the HTML.
				if (str.Contains("\n"))
					return string.Format("<li><b>{0}</b>: <pre>{1}</pre></li>", name, str);

				return string.Format("<li><b>{0}</b>: {1}</li>", name, str);
			}
			catch (Exception ex)
			{
				return "<li><b>" + name + "</b>: <i>No disponible</i> (" + ex + ")</li>";
			}
		}
	}
}
