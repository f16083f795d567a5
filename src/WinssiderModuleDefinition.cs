/*
 * Prism module entry point. Initialize starts licensing, sets up the views, forwards adapter
 * selections to the Wi-Fi data emitter and begins the adapter scan, in that order.
 * AnalyticsTracker and DiagnosticsLogger are never called here. Importing them makes MEF construct
 * them, and their constructors attach their handlers.
 */
using System;
using System.ComponentModel.Composition;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;

using MetaGeek.Shared.Infrastructure.Bootup;
using MetaGeek.RawNetworkDataGenerator;
using MetaGeek.Wifi;

using Winssider.Services;
using Winssider.Services.Menu;

namespace Winssider {
    [MetaGeekModule(typeof(WinssiderModuleDefinition), Guid = "9CCAC9DD-758A-4207-BD8D-710629BE2A43")]
    public class WinssiderModuleDefinition : IModule {

        [Import]
        private IEventAggregator _eventAggregator;

        [Import]
        private WifiDataEmitter _wifiDataEmitter;

        [Import]
        private WinssiderUIComposer _winssiderUiComposer;

        [Import]
        private MenuBootstrapper _menuBootstrapper;

        [Import]
        private AnalyticsTracker _analyticsTracker;

        [Import]
        private DiagnosticsLogger _diagnosticsLogger;

        [Import]
        private WinssiderLicenseService _winssiderLicenseService;

        public void Initialize() {
            _winssiderLicenseService.Start();
            _winssiderUiComposer.SetUpViews();
            // Subscribed before the scan starts, so any selection published once scanning runs
            // reaches OnNetworkAdapterSelected.
            _eventAggregator.GetEvent<NetworkAdapterSelectedEvent>().Subscribe(OnNetworkAdapterSelected);
            _wifiDataEmitter.StartAdapterScan();
        }

        /// <summary>
        /// Each selected adapter triggers a rescan with that adapter.
        /// </summary>
        private void OnNetworkAdapterSelected(NetworkAdapterInfo adapterInfo) {
            _wifiDataEmitter.RescanWithNetworkAdapter(adapterInfo);
        }
    }
}
