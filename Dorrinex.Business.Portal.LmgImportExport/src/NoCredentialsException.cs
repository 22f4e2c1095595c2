/*
 * Signals that LMG returned no credentials, so BackupCredentials wrote no archive.
 */
using System;

namespace Dorrinex.Business.Portal.LmgImportExport
{
    public class NoCredentialsException : Exception
    {
        public NoCredentialsException() : this(null) { }

        public NoCredentialsException(string message) : base(message) { }
    }
}
