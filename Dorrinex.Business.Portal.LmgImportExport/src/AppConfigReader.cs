/*
 * Loads a .NET configuration file, either the one at the given path or the running application's
 * own, and indexes its WCF client endpoints by contract name. All reading happens in the
 * constructor, so GetEndpointname and GetEndpoints later only consult the in-memory dictionary. A
 * file that defines two client endpoints for the same contract fails construction.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel.Configuration;

namespace Dorrinex.Business.Portal.LmgImportExport
{
    class AppConfigReader
    {
        readonly System.Configuration.Configuration AppConfig;
        /// <summary>
        /// Keyed by each endpoint's Contract attribute; the constructor guarantees at most one
        /// entry per contract.
        /// </summary>
        readonly Dictionary<string, ChannelEndpointElement> _ENDPOINTS = new Dictionary<string, ChannelEndpointElement>();
        public readonly string ConfigFileFullPath = string.Empty;

        /// <summary>
        /// Constructor of a AppConfigReader
        /// </summary>
        /// <param name="exeOrAppConfigFullPath">if not specified, app.config of the current application will be read</param>
        public AppConfigReader(string exeOrAppConfigFullPath = null)
        {
            // Null or empty falls back to the running executable's config file path, which is then
            // opened through the same mapped route as an explicit path.
            if (string.IsNullOrEmpty(exeOrAppConfigFullPath))
            {
                // use app.config of current application
                exeOrAppConfigFullPath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            }

            var map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = exeOrAppConfigFullPath;

            // Read an external config file instead of current .exe.config file
            AppConfig = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            // Taken from the loaded configuration rather than the argument, so error messages
            // report the file actually opened.
            ConfigFileFullPath = AppConfig.FilePath;

            // Read endpoints
            ServiceModelSectionGroup sm = ServiceModelSectionGroup.GetSectionGroup(AppConfig);
            // A file without a system.serviceModel group leaves the dictionary empty, and every
            // later lookup misses.
            if (sm != null)
            {
                foreach (ChannelEndpointElement ep in sm.Client.Endpoints)
                {
                    if (_ENDPOINTS.ContainsKey(ep.Contract))
                    {
                        // Contract already in list?
                        throw new ApplicationException(string.Format("AppConfig '{0}' contains multiple definitions for endpoint contract '{1}'", ConfigFileFullPath, ep.Contract));
                    }

                    // Add to list
                    _ENDPOINTS[ep.Contract] = ep;
                }
            }
        }


        #region endpoints
        public IEnumerable<ChannelEndpointElement> GetEndpoints()
        {
            foreach(var endpoint in _ENDPOINTS.Values)
            {
                yield return endpoint;
            }
        }

        public string GetEndpointname(System.Type contractType, bool throwExceptionIfNotExist = true)
        {
            // A type without a FullName, such as a generic type parameter, looks up the empty
            // string. Example: typeof(Ns.IFoo) looks up "Ns.IFoo" and returns that endpoint's name
            // attribute.
            var contract = contractType.FullName ?? string.Empty;
            if (!_ENDPOINTS.ContainsKey(contract))
            {
                if (throwExceptionIfNotExist)
                {
                    throw new ApplicationException(string.Format("No endpoint found for contract '{0}' in AppConfig file '{1}'.", contract, ConfigFileFullPath));
                }
                return null;
            }
            else
            {
                return _ENDPOINTS[contract].Name;
            }
        }
        #endregion
    }
}
