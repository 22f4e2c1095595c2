using System;

namespace Dorrinex.Business.Portal.LmgImportExport
{
    /// <summary>
    /// Helper class to handle channels to LMG and ensure, they are closed afterwards.
    /// From http://www.drdobbs.com/windows/avoiding-the-three-wcf-exception-patters/222600406
    /// </summary>
    class LmgChannel<TContract> : IDisposable where TContract : class
    {
        /// <summary>
        /// Creates one WCF channel lazily for the named endpoint in the given config file and
        /// closes it on dispose.
        /// </summary>
        private readonly string _endpointName;
        private readonly string _fullPathAppConfig;
        private TimeSpan? _operationTimeout;

        private CustomClientChannelFactory<TContract> _factory;
        private TContract _channel;
        /// <summary>
        /// SOAP Channel to communicate with LMG WorkerServices.
        /// </summary>
        public TContract Channel
        {
            get
            {
                // Created on first access, so a timeout set before then is applied at creation.
                if (_channel == null)
                {
                    // -create the ChannelFactory object
                    _factory = new CustomClientChannelFactory<TContract>(_endpointName, _fullPathAppConfig);

                    // -Open a connection to the service
                    _channel = _factory.CreateChannel();

                    // -Apply operationTimeout
                    if (_operationTimeout != null)
                    {
                        ((System.ServiceModel.IClientChannel)_channel).OperationTimeout = _operationTimeout.Value;
                    }
                }
                return _channel;
            }
        }

        public LmgChannel(string endpointName, string fullPathAppConfig)
        {
            _endpointName = endpointName;
            _fullPathAppConfig = fullPathAppConfig;
        }

        public void SetOperationTimeout(TimeSpan operationTimeout)
        {
            _operationTimeout = operationTimeout;

            // A timeout set after creation is also applied to the existing channel.
            if (_channel != null)
            {
                ((System.ServiceModel.IClientChannel)_channel).OperationTimeout = _operationTimeout.Value;
            }
        }

        /// <summary>
        /// Dispose gracefully, the channel and then its factory
        /// </summary>
        public void Dispose()
        {
            // Nothing to close if Channel was never read.
            if (_channel == null) { return; }

            // Close can throw, for example on a faulted channel. Abort then tears it down, and
            // errors are only traced, so Dispose itself never throws.
            try
            {
                ((System.ServiceModel.IClientChannel)_channel).Close();
                _factory.Close();
            }
            catch (Exception ex)
            {
                Static.Trace.TraceInformation(ex.ToString());
                try
                {
                    ((System.ServiceModel.IClientChannel)_channel).Abort();
                    _factory.Abort();
                }
                catch { }
            }
        }
    }
}
