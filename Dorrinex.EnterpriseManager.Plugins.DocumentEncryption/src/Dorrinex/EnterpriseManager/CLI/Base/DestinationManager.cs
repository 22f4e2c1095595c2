/*
 * Reads an installation target directory from the registry. For a Destination member it looks up
 * the value named like the member, first under the Wow6432Node key and then under the native key,
 * and throws if neither holds text.
 */
using System;
using Microsoft.Win32;

namespace Dorrinex.EnterpriseManager.CLI.Base
{
  /// <summary>
  /// Zielverzeichnisse der DORRINEX-Installation aus dem Registry-Schlüssel
  /// SOFTWARE\DORRINEX\setup\Destinations (zuerst die 32-Bit-Ansicht), Wertname = Name des Ziels.
  /// </summary>
  public class DestinationManager : IDisposable
  {
    public enum Destination
    {
      Portal
    }

    public string GetValue(Destination destination)
    {
      foreach (string key in new[] { @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\DORRINEX\setup\Destinations", @"HKEY_LOCAL_MACHINE\SOFTWARE\DORRINEX\setup\Destinations" })
      {
        // Registry.GetValue returns null when the key is missing and the "" default when the value
        // is missing. Both cases, and an empty value, fall through to the next key.
        object value = Registry.GetValue(key, destination.ToString(), "");
        if (value != null && !String.IsNullOrEmpty(value.ToString()))
        {
          return value.ToString();
        }
      }

      throw new Exception(destination + "-Pfad konnte aus Registry nicht gelesen werden!");
    }

    public void Dispose()
    {
    }
  }
}
