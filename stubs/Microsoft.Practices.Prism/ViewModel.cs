// Stand-in for Prism 4's NotificationObject and IModule: only the members that Winssider and the
// other stand-ins call.
namespace Microsoft.Practices.Prism.ViewModel {
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;

    public abstract class NotificationObject : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the name of the property that the expression reads.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(((MemberExpression)propertyExpression.Body).Member.Name));
            }
        }
    }
}

namespace Microsoft.Practices.Prism.Modularity {
    public interface IModule {
        void Initialize();
    }
}
