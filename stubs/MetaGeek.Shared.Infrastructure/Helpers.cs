// Stand-in for the vendor's shared helpers: only the members that Winssider calls.
namespace MetaGeek.Shared.Infrastructure.Helpers {
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using Microsoft.Practices.Prism.Regions;

    /// <summary>
    /// Version, title and copyright come from the assembly of the application's subclass.
    /// </summary>
    public abstract class ApplicationInformationBase {
        public Version GetVersion() {
            return GetType().Assembly.GetName().Version;
        }

        public string GetTitle() {
            return GetType().Assembly.GetCustomAttribute<AssemblyTitleAttribute>().Title;
        }

        public string GetCopyright() {
            return GetType().Assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright;
        }

        public abstract Icon GetUpdateWindowIcon();

        public abstract bool UseTabbedShell();

        public abstract Image GetUpdateAppImage();
    }

    public static class LocalizedValueResolver {
        /// <summary>
        /// The application's string resource of that key, or null where there is none.
        /// </summary>
        public static string Localize(string key) {
            return Application.Current.TryFindResource(key) as string;
        }
    }

    public static class ViewManager {
        /// <summary>
        /// Adds the view to the region unless it is there already, and shows it when asked to.
        /// </summary>
        public static void SetUpView(IRegionManager regionManager, string regionName, object view, bool activate) {
            IRegion region = regionManager.Regions[regionName];
            if (!region.Views.Contains(view)) {
                region.Add(view);
            }
            if (activate) {
                region.Activate(view);
            }
        }
    }

    public static class BitmapHelpers {
        /// <summary>
        /// Renders the visual at the given size; an empty size gives a one-pixel bitmap.
        /// </summary>
        public static BitmapSource ToBitmapSource(Visual visual, System.Windows.Size size) {
            var bitmap = new RenderTargetBitmap(
                Math.Max(1, (int)size.Width), Math.Max(1, (int)size.Height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            return bitmap;
        }

        /// <summary>
        /// Fades the element from opaque to transparent, then gives its opacity back and calls
        /// completed.
        /// </summary>
        public static void FadeAnimate(UIElement element, TimeSpan duration, Action completed) {
            var fade = new DoubleAnimation(1, 0, duration);
            fade.Completed += delegate {
                element.BeginAnimation(UIElement.OpacityProperty, null);
                completed();
            };
            element.BeginAnimation(UIElement.OpacityProperty, fade);
        }
    }
}

namespace MetaGeek.Shared.Infrastructure.Services {
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Stand-in for the vendor's crash-report server: the report goes to Trace.
    /// </summary>
    public class QaService {
        public void LogException(Exception exception, string companyName, string applicationName) {
            Trace.WriteLine(string.Format("Crash report for {0} {1}: {2}", companyName, applicationName, exception));
        }
    }
}
