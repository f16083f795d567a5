// Stand-in for the vendor's Wi-Fi adapter access (a device): the adapters and networks come from a
// text file of simulated scan results in the program's folder, one network a line:
// adapter,SSID,BSSID,channel,RSSI
namespace MetaGeek.Wifi {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Linq;
    using System.Windows.Threading;
    using MetaGeek.Shared.Infrastructure.Bootup;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.Modularity;

    [MetaGeekModule(typeof(WifiModuleDefinition), Guid = "8E1B7C2D-4F3A-4B6E-A0D9-5C7E2F1A3B84")]
    public class WifiModuleDefinition : IModule {
        /// <summary>
        /// The application starts the scan through WifiDataEmitter once its views are up.
        /// </summary>
        public void Initialize() {
        }
    }

    /// <summary>
    /// Adapters are equal when they name the same adapter.
    /// </summary>
    public class NetworkAdapterInfo {
        public NetworkAdapterInfo(string adapterName) {
            ItsAdapterName = adapterName;
        }

        public string ItsAdapterName { get; private set; }

        public override bool Equals(object obj) {
            var other = obj as NetworkAdapterInfo;
            return other != null && other.ItsAdapterName == ItsAdapterName;
        }

        public override int GetHashCode() {
            return ItsAdapterName.GetHashCode();
        }
    }

    public class NetworkAdapterListInfo {
        public NetworkAdapterListInfo(IList<NetworkAdapterInfo> networkAdapters) {
            ItsNetworkAdapters = new ReadOnlyCollection<NetworkAdapterInfo>(networkAdapters);
        }

        public ReadOnlyCollection<NetworkAdapterInfo> ItsNetworkAdapters { get; private set; }
    }

    /// <summary>
    /// One network that an adapter sees.
    /// </summary>
    public class ScanResultInfo {
        public string ItsAdapterName { get; set; }
        public string ItsSsid { get; set; }
        public string ItsBssid { get; set; }
        public int ItsChannel { get; set; }
        public int ItsRssi { get; set; }
    }

    public class NetworkAdapterListUpdatedEvent : CompositePresentationEvent<NetworkAdapterListInfo> {
    }

    public class NetworkAdapterSelectedEvent : CompositePresentationEvent<NetworkAdapterInfo> {
    }

    /// <summary>
    /// The selected adapter's scan results.
    /// </summary>
    public class ScanResultsUpdatedEvent : CompositePresentationEvent<ReadOnlyCollection<ScanResultInfo>> {
    }

    [Export]
    public class NetworkAdaptersProvider {
        private readonly IEventAggregator _eventAggregator;
        private NetworkAdapterInfo _selectedNetworkAdapterInfo;

        [ImportingConstructor]
        public NetworkAdaptersProvider(IEventAggregator eventAggregator) {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Selecting another adapter publishes NetworkAdapterSelectedEvent.
        /// </summary>
        public NetworkAdapterInfo ItsSelectedNetworkAdapterInfo {
            get { return _selectedNetworkAdapterInfo; }
            set {
                if (Equals(value, _selectedNetworkAdapterInfo)) {
                    return;
                }
                _selectedNetworkAdapterInfo = value;
                _eventAggregator.GetEvent<NetworkAdapterSelectedEvent>().Publish(value);
            }
        }
    }

    [Export]
    public class WifiDataEmitter {
        public const string ScanResultsFileName = "SimulatedScan.txt";

        private readonly IEventAggregator _eventAggregator;
        private readonly NetworkAdaptersProvider _networkAdaptersProvider;

        [ImportingConstructor]
        public WifiDataEmitter(IEventAggregator eventAggregator, NetworkAdaptersProvider networkAdaptersProvider) {
            _eventAggregator = eventAggregator;
            _networkAdaptersProvider = networkAdaptersProvider;
        }

        /// <summary>
        /// Selects the first adapter where none of the listed ones is selected, then publishes the
        /// adapter list; a missing file means no adapters.
        /// </summary>
        public void StartAdapterScan() {
            List<NetworkAdapterInfo> adapters = ReadScanResults()
                .Select(result => result.ItsAdapterName)
                .Distinct()
                .Select(name => new NetworkAdapterInfo(name))
                .ToList();
            if (adapters.Count > 0 && !adapters.Contains(_networkAdaptersProvider.ItsSelectedNetworkAdapterInfo)) {
                _networkAdaptersProvider.ItsSelectedNetworkAdapterInfo = adapters[0];
            }
            _eventAggregator.GetEvent<NetworkAdapterListUpdatedEvent>().Publish(new NetworkAdapterListInfo(adapters));
        }

        /// <summary>
        /// A scan takes a while: the adapter's results are handed on once the UI thread is idle,
        /// after the adapter list that started it.
        /// </summary>
        public void RescanWithNetworkAdapter(NetworkAdapterInfo networkAdapterInfo) {
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => {
                List<ScanResultInfo> results = ReadScanResults()
                    .Where(result => result.ItsAdapterName == networkAdapterInfo.ItsAdapterName)
                    .ToList();
                _eventAggregator.GetEvent<ScanResultsUpdatedEvent>().Publish(results.AsReadOnly());
            }));
        }

        private static IEnumerable<ScanResultInfo> ReadScanResults() {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ScanResultsFileName);
            if (!File.Exists(path)) {
                return Enumerable.Empty<ScanResultInfo>();
            }
            return File.ReadAllLines(path)
                .Where(line => !string.IsNullOrWhiteSpace(line))
                .Select(line => line.Split(','))
                .Select(fields => new ScanResultInfo {
                    ItsAdapterName = fields[0].Trim(),
                    ItsSsid = fields[1].Trim(),
                    ItsBssid = fields[2].Trim(),
                    ItsChannel = int.Parse(fields[3]),
                    ItsRssi = int.Parse(fields[4])
                })
                .ToList();
        }
    }
}
