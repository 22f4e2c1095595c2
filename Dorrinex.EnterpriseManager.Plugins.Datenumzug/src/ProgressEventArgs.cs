/*
 * Carries one progress report: which bar it targets (main or detail), the phase from Init through
 * Update to Done or Error, the current and maximum counts, an info text and the item being
 * processed. The constructor simply copies its six arguments into the matching properties.
 */
using System;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    public class ProgressEventArgs
    {
        public enum ProgressBarType
        {
            None,
            MainBar,
            DetailBar
        }

        public enum ProgressType
        {
            None,
            Init,
            Update,
            Error,
            Done
        }

        public ProgressBarType BarType { get; set; }
        public ProgressType Type { get; set; }
        public ulong CurrentCount { get; set; }
        public ulong MaxCount { get; set; }
        public string InfoText { get; set; }
        public string CurrentItem { get; set; }

        public ProgressEventArgs(ProgressBarType barType, ProgressType type, ulong count, ulong max, string info, string currentItem)
        {
            BarType = barType;
            Type = type;
            CurrentCount = count;
            MaxCount = max;
            InfoText = info;
            CurrentItem = currentItem;
        }
    }
}
