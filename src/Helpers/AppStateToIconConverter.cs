/*
 * Maps an AppStateType value to a relative image path for a WPF binding. Three states each get a
 * PNG under ../Resources/Images, and every other state yields an empty string, so no icon is
 * shown.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using MetaGeek.Inssider.Infrastructure.Events;

namespace Winssider.Helpers
{
    [ValueConversion(typeof (AppStateType), typeof (string))]
    public class AppStateToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing fails with an exception if the bound value is null or is not an
            // AppStateType.
            var state = (AppStateType) value;
            // This empty default is what every state not listed in the switch returns.
            string iconPath = string.Empty;

            switch (state)
            {
                    case AppStateType.NoNetworkAdaptersFound:
                    iconPath = string.Format("../Resources/Images/{0}.png", "no_adapters");
                    break;
                case AppStateType.Scanning:
                    iconPath = string.Format("../Resources/Images/{0}.png", "hourglass");
                    break;
                case AppStateType.AdvancedFilter:
                    iconPath = string.Format("../Resources/Images/{0}.png", "filter");
                    break;
            }
            return iconPath;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
