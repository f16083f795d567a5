/*
 * Declares one parameterless Handle operation, with no result, for implementers to run.
 */
using Winssider.ViewModels;

namespace Winssider.Services.Menu
{
	internal interface IMenuItemHandler
	{
		void Handle();
	}
}
