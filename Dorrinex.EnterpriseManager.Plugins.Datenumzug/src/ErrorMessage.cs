/*
 * Holds one reported problem, with the phase it came from, its kind, a name, a message text and
 * whether work may go on. Two messages count as the same when Name and Type match, and the hash
 * code uses the same two values, so duplicates collapse in sets and Distinct.
 */
using System;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    public class ErrorMessage : IEquatable<ErrorMessage>
    {
        public enum ErrorPhase
        {
            None,
            Validate,
            Copy
        }
        public enum ErrorType
        {
            None,
            SkippedFile,
            StartService,
            StopService,
            DorrinexSoftware,
            TomainIni,
            PortalData,
            FreeSpace,
            RemoteLogin,
        }

        public ErrorPhase Phase { get; set; }
        public ErrorType Type { get; set; }
        public bool CanContinue { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }

        public ErrorMessage(ErrorPhase phase, ErrorType type, string name, string message, bool canContinue)
        {
            Phase = phase;
            Type = type;
            Name = name;
            Message = message;
            CanContinue = canContinue;
        }

        /// <summary>
        /// Phase, Message and CanContinue are ignored: two FreeSpace errors for the same Name with
        /// different texts compare equal.
        /// </summary>
        public bool Equals(ErrorMessage other)
        {
            // ErrorMessage defines no == operator, so this is a reference check and a null
            // argument gives false.
            if (other == null)
            {
                return false;
            }

            if (this.Name == other.Name && this.Type == other.Type)
            {
                return true;
            }
            else
                return false;
        }

        public override bool Equals(object obj)
        {
            // Objects of any other type become null through as and compare unequal.
            return Equals(obj as ErrorMessage);
        }

        /// <summary>
        /// Built from Name and Type, like Equals, so hash sets, dictionaries and Distinct treat equal
        /// messages alike.
        /// </summary>
        public override int GetHashCode()
        {
            // A null Name hashes like an empty one instead of throwing.
            return (Name ?? string.Empty).GetHashCode() ^ Type.GetHashCode();
        }
    }
}
