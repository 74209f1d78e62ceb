using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Captura
{
    /// <summary>Base for view models that report property changes to bindings.</summary>
    public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Stores the value and raises PropertyChanged; returns false when the value is unchanged.</summary>
        protected bool Set<T>(ref T Field, T Value, [CallerMemberName] string PropertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(Field, Value)) return false;

            Field = Value;
            RaisePropertyChanged(PropertyName);
            return true;
        }

        protected void RaisePropertyChanged(string PropertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));
        }

        /// <summary>An empty property name tells bindings that every property changed.</summary>
        protected void RaiseAllChanged() => RaisePropertyChanged("");
    }
}
