/*
 * Handles WPF startup by building one MEF aggregate catalog from seven assemblies, each located
 * through a type it contains, and handing it to a Bootstrapper that is then run.
 */
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Windows;
using MetaGeek.AccessPointModel;
using MetaGeek.Inssider.Infrastructure;
using MetaGeek.RawNetworkDataGenerator;
using MetaGeek.Shared.Infrastructure;
using MetaGeek.Shared.LicenseModule.Services;
using MetaGeek.Wifi;
using NetworksPresenter;

namespace Winssider
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App
	{
		protected override void OnStartup(StartupEventArgs e)
		{
			// Calling the base first raises the Application Startup event before composition
			// begins.
			base.OnStartup(e);

			var catalog = new AggregateCatalog();
			// An AssemblyCatalog exposes every MEF part in the assembly that holds the given type,
			// so each type here serves only to locate its assembly.
			catalog.Catalogs.Add(new AssemblyCatalog(typeof(LeanalyticsLogger).Assembly));
			catalog.Catalogs.Add(new AssemblyCatalog(typeof(AccessPointModelModuleDefinition).Assembly));
			catalog.Catalogs.Add(new AssemblyCatalog(typeof(GuiLicenseService).Assembly)); 
			catalog.Catalogs.Add(new AssemblyCatalog(typeof(RawNetworkGeneratorModuleDefinition).Assembly));
			catalog.Catalogs.Add(new AssemblyCatalog(typeof(WifiModuleDefinition).Assembly));
			catalog.Catalogs.Add(new AssemblyCatalog(typeof(NetworksPresenterModuleDefinition).Assembly));
			catalog.Catalogs.Add(new AssemblyCatalog(typeof(WinssiderModuleDefinition).Assembly));

			var bootstrapper = new Bootstrapper(catalog);
			bootstrapper.Run();
		}
	}
}
