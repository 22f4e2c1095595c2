/*
 * Builds a WCF channel factory from a named client endpoint in any configuration file. It finds
 * the endpoint, creates and configures its binding, sets the address through InitializeEndpoint,
 * and then adds the configured endpoint behaviors.
 */
using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

namespace Dorrinex.Business.Portal.LmgImportExport
{
    /// <summary>
    /// ChannelFactory, die ihren Endpunkt (Adresse, Binding, Binding-Konfiguration, Verhalten) aus der
    /// angegebenen Konfigurationsdatei liest statt aus der .exe.config der laufenden Anwendung.
    /// </summary>
    class CustomClientChannelFactory<TContract> : ChannelFactory<TContract>
    {
        public CustomClientChannelFactory(string endpointName, string fullPathAppConfig) : base(typeof(TContract))
        {
            var map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = fullPathAppConfig;
            var config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            var sm = ServiceModelSectionGroup.GetSectionGroup(config);

            // First throws InvalidOperationException if no client endpoint has this name.
            var endpoint = sm.Client.Endpoints.Cast<ChannelEndpointElement>().First(ep => ep.Name == endpointName);

            // Binding anlegen und die benannte Binding-Konfiguration darauf anwenden
            var bindingCollection = sm.Bindings[endpoint.Binding];
            // The binding collection's type is instantiated through its parameterless constructor,
            // so it starts with default settings.
            var binding = (Binding)Activator.CreateInstance(bindingCollection.BindingType);
            var bindingConfiguration = bindingCollection.ConfiguredBindings.FirstOrDefault(b => b.Name == endpoint.BindingConfiguration);
            // If the endpoint names no binding configuration, or one that does not exist, the
            // binding keeps its defaults.
            if (bindingConfiguration != null)
            {
                bindingConfiguration.ApplyConfiguration(binding);
            }

            // This step must come before the behaviors, because InitializeEndpoint creates the
            // Endpoint that they are added to.
            InitializeEndpoint(binding, new EndpointAddress(endpoint.Address));

            // Endpunktverhalten (CreateBehavior ist nicht öffentlich)
            if (!string.IsNullOrEmpty(endpoint.BehaviorConfiguration))
            {
                // The method is looked up once and invoked on each element of the named behavior
                // set; each result is cast to IEndpointBehavior.
                var createBehavior = typeof(BehaviorExtensionElement).GetMethod("CreateBehavior", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                foreach (BehaviorExtensionElement element in sm.Behaviors.EndpointBehaviors[endpoint.BehaviorConfiguration])
                {
                    Endpoint.Behaviors.Add((IEndpointBehavior)createBehavior.Invoke(element, null));
                }
            }
        }
    }
}
