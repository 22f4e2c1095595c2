using Microsoft.Win32.SafeHandles;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Permissions;
using System.Security.AccessControl;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug {
	/// <summary>
	/// The returned action decides how the copy proceeds after each progress report.
	/// </summary>
	public delegate CopyFileCallbackAction CopyFileCallback(FileInfo source, FileInfo destination, object state, long totalFileSize, long totalBytesTransferred);

	public enum CopyFileCallbackAction {
		Continue,
		Cancel,
		Stop,
		Quiet
	}

	[Flags]
	public enum CopyFileOptions {
		None = 0x00000000,
		FailIfDestinationExists = 0x00000001,
		Restartable = 0x00000002,
		AllowDecryptedDestination = 0x00000008,
		CopyFileNoBuffering = 0x00001000,
		/// <summary>
		/// All is the union of every named flag (0x1000 | 0x1 | 0x2 | 0x8 = 0x100B); extend it when
		/// adding a flag.
		/// </summary>
		All = CopyFileNoBuffering | FailIfDestinationExists | Restartable | AllowDecryptedDestination
	}

	/// <summary>
	/// Kopiert eine Datei blockweise und meldet den Fortschritt nach jedem Block an den Callback,
	/// dessen Rückgabe über das Weiterkopieren entscheidet (Continue, Cancel, Stop, Quiet).
	/// </summary>
	public static class CustomFileMover {
		private const int BufferSize = 1024 * 1024;

		/// <summary>
		/// Cancel bricht ab und löscht die Zieldatei, Stop bricht ab und lässt sie stehen (mit Restartable
		/// setzt der nächste Aufruf dort fort), Quiet kopiert ohne weitere Meldungen zu Ende. Ein Abbruch wirft
		/// OperationCanceledException, ein Fehler beim Kopieren IOException.
		/// </summary>
		public static void CopyFile(FileInfo source, FileInfo destination, CopyFileOptions options, CopyFileCallback callback, object state) {
			bool restart = (options & CopyFileOptions.Restartable) != 0;
			FileMode mode = (options & CopyFileOptions.FailIfDestinationExists) != 0 ? FileMode.CreateNew : (restart ? FileMode.OpenOrCreate : FileMode.Create);
			FileOptions fileOptions = (options & CopyFileOptions.CopyFileNoBuffering) != 0 ? FileOptions.WriteThrough : FileOptions.None;
			CopyFileCallbackAction action = CopyFileCallbackAction.Continue;

			using (FileStream src = new FileStream(source.FullName, FileMode.Open, FileAccess.Read, FileShare.Read, BufferSize))
			using (FileStream dst = new FileStream(destination.FullName, mode, FileAccess.Write, FileShare.None, BufferSize, fileOptions)) {
				long total = src.Length;
				long done = restart && dst.Length <= total ? dst.Length : 0;
				src.Position = done;
				dst.Position = done;
				dst.SetLength(done);

				byte[] buffer = new byte[BufferSize];
				do {
					if (callback != null && action != CopyFileCallbackAction.Quiet) {
						action = callback(source, destination, state, total, done);
						if (action == CopyFileCallbackAction.Cancel || action == CopyFileCallbackAction.Stop) {
							break;
						}
					}

					int read = src.Read(buffer, 0, buffer.Length);
					if (read <= 0) {
						break;
					}
					dst.Write(buffer, 0, read);
					done += read;
				} while (true);
			}

			if (action == CopyFileCallbackAction.Cancel || action == CopyFileCallbackAction.Stop) {
				if (action == CopyFileCallbackAction.Cancel) {
					destination.Delete();
				}
				throw new OperationCanceledException($"Kopieren von {source.FullName} abgebrochen.");
			}

			// AllowDecryptedDestination hat ohne verschlüsselndes Dateisystem nichts zu tun.
			destination.Refresh();
			destination.LastWriteTimeUtc = source.LastWriteTimeUtc;
			destination.Attributes = source.Attributes;
		}
	}

}
