// Stand-in for the vendor's shared start-up code: builds the MEF container and the single-content
// shell, then initializes the modules that the application's module loader accepts.
namespace MetaGeek.Shared.Infrastructure {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using MetaGeek.Shared.Infrastructure.Bootup;
    using MetaGeek.Shared.Infrastructure.Events;
    using MetaGeek.Shared.Infrastructure.Helpers;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.Modularity;
    using Microsoft.Practices.Prism.Regions;

    public class Bootstrapper {
        private readonly AggregateCatalog _catalog;

        public Bootstrapper(AggregateCatalog catalog) {
            _catalog = catalog;
        }

        public void Run() {
            _catalog.Catalogs.Add(new AssemblyCatalog(typeof(Bootstrapper).Assembly));
            var container = new CompositionContainer(_catalog);
            var eventAggregator = new EventAggregator();
            container.ComposeExportedValue<IEventAggregator>(eventAggregator);
            container.ComposeExportedValue<IRegionManager>(new RegionManager());

            var applicationInformation = container.GetExportedValue<ApplicationInformationBase>();
            if (applicationInformation.UseTabbedShell()) {
                throw new NotSupportedException("Only the single-content shell is built here.");
            }
            Window shell = CreateSingleContentShell(applicationInformation.GetTitle());
            Application.Current.MainWindow = shell;
            shell.Closing += delegate { eventAggregator.GetEvent<ApplicationShuttingDownEvent>().Publish(EventArgs.Empty); };
            Application.Current.Exit += delegate { container.Dispose(); };
            shell.Show();

            var moduleLoader = container.GetExportedValue<IModuleLoader>();
            // Every accepted module is composed before the first one starts, so no module's
            // events reach parts that are not made yet.
            List<IModule> modules = container.GetExports<IModule, IDictionary<string, object>>()
                .Where(export => moduleLoader.ShouldLoadModuleWithAttribute(GetModuleAttribute(export.Metadata)))
                .Select(export => export.Value)
                .ToList();
            foreach (IModule module in modules) {
                module.Initialize();
            }
        }

        private static MetaGeekModuleAttribute GetModuleAttribute(IDictionary<string, object> metadata) {
            return (MetaGeekModuleAttribute)Attribute.GetCustomAttribute((Type)metadata["ModuleType"], typeof(MetaGeekModuleAttribute));
        }

        private static Window CreateSingleContentShell(string title) {
            var menuRegion = new ContentControl();
            RegionManager.SetRegionName(menuRegion, "MenuContentRegion");
            DockPanel.SetDock(menuRegion, Dock.Top);
            var mainRegion = new ContentControl();
            RegionManager.SetRegionName(mainRegion, "NoTabMainContentRegion");
            var layout = new DockPanel();
            layout.Children.Add(menuRegion);
            layout.Children.Add(mainRegion);
            return new Window { Title = title, Width = 1024, Height = 720, Content = layout };
        }
    }
}

namespace MetaGeek.Shared.Infrastructure.Bootup {
    using System;
    using System.ComponentModel.Composition;
    using Microsoft.Practices.Prism.Modularity;

    /// <summary>
    /// Exports the class as an IModule; the metadata carries the module type and its Guid.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class MetaGeekModuleAttribute : ExportAttribute {
        public MetaGeekModuleAttribute(Type moduleType) : base(typeof(IModule)) {
            ModuleType = moduleType;
        }

        public Type ModuleType { get; private set; }

        public string Guid { get; set; }
    }

    public interface IModuleLoader {
        bool ShouldLoadModuleWithAttribute(MetaGeekModuleAttribute attribute);
    }
}

namespace MetaGeek.Shared.Infrastructure.Events {
    using System;
    using Microsoft.Practices.Prism.Events;

    public class ApplicationShuttingDownEvent : CompositePresentationEvent<EventArgs> {
    }
}
