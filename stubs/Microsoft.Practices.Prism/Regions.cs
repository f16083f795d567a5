// Stand-in for Prism 4's regions: a ContentControl named in XAML with RegionManager.RegionName is a
// region of the application's one region manager and shows its active view.
namespace Microsoft.Practices.Prism.Regions {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public interface IRegionManager {
        /// <summary>
        /// The indexer throws KeyNotFoundException for a name that no view has declared.
        /// </summary>
        IReadOnlyDictionary<string, IRegion> Regions { get; }
    }

    public interface IRegion {
        ReadOnlyCollection<object> Views { get; }
        void Add(object view);
        void Remove(object view);
        void Activate(object view);
        void Deactivate(object view);
    }

    public class RegionManager : IRegionManager {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionNameChanged));

        // The application has one region manager, and XAML registers its regions before any code
        // can hand the manager to the view.
        private static readonly Dictionary<string, IRegion> ApplicationRegions = new Dictionary<string, IRegion>();

        public IReadOnlyDictionary<string, IRegion> Regions {
            get { return ApplicationRegions; }
        }

        public static string GetRegionName(DependencyObject element) {
            return (string)element.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject element, string value) {
            element.SetValue(RegionNameProperty, value);
        }

        private static void OnRegionNameChanged(DependencyObject element, DependencyPropertyChangedEventArgs e) {
            ApplicationRegions[(string)e.NewValue] = new ContentControlRegion((ContentControl)element);
        }

        /// <summary>
        /// Shows one view at a time: the one last activated, or the first added while none is.
        /// </summary>
        private class ContentControlRegion : IRegion {
            private readonly ContentControl _host;
            private readonly List<object> _views = new List<object>();

            public ContentControlRegion(ContentControl host) {
                _host = host;
                Views = _views.AsReadOnly();
            }

            public ReadOnlyCollection<object> Views { get; private set; }

            public void Add(object view) {
                _views.Add(view);
                if (_host.Content == null) {
                    _host.Content = view;
                }
            }

            public void Remove(object view) {
                _views.Remove(view);
                if (_host.Content == view) {
                    _host.Content = _views.FirstOrDefault();
                }
            }

            public void Activate(object view) {
                _host.Content = view;
            }

            public void Deactivate(object view) {
                if (_host.Content == view) {
                    _host.Content = null;
                }
            }
        }
    }
}
