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
		All = 0x00001000 | 0x00000001 | 0x00000002 | 0x00000008
	}

}
