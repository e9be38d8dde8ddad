// Stand-in for MvvmCross (core): INotifyPropertyChanged base of models and view models.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Base;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        private static readonly IMvxMainThreadAsyncDispatcher InlineDispatcher = new MvxMainThreadAsyncDispatcher();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The registered main-thread dispatcher, or one that runs inline
        /// </summary>
        protected IMvxMainThreadAsyncDispatcher AsyncDispatcher
            => Mvx.IoCProvider.TryResolve<IMvxMainThreadAsyncDispatcher>(out var dispatcher) ? dispatcher : InlineDispatcher;

        public Task RaisePropertyChanged(string whichProperty)
        {
            // This stub raises the event inline on the calling thread. By default, MvvmCross first
            // hands it to the main-thread dispatcher.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(whichProperty));
            return Task.CompletedTask;
        }

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            if (!(body is MemberExpression member))
            {
                throw new ArgumentException("The expression must name a property, like () => Name", nameof(property));
            }

            return RaisePropertyChanged(member.Member.Name);
        }

        /// <summary>
        /// Tells listeners that every property may have changed (empty property name)
        /// </summary>
        public Task RaiseAllPropertiesChanged()
            => RaisePropertyChanged(string.Empty);

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
