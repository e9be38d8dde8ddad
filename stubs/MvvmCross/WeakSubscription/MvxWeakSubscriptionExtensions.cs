// Stand-in for MvvmCross (core): property-changed subscriptions that do not keep the subscriber alive.
using System;
using System.ComponentModel;
using System.Reflection;

namespace MvvmCross.WeakSubscription
{
    public static class MvxWeakSubscriptionExtensions
    {
        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe(this INotifyPropertyChanged source,
            EventHandler<PropertyChangedEventArgs> eventHandler)
            => new MvxNotifyPropertyChangedEventSubscription(source, eventHandler);
    }

    /// <summary>
    /// Holds the handler's target weakly; the subscription ends when it is disposed or the target is gone
    /// </summary>
    public sealed class MvxNotifyPropertyChangedEventSubscription : IDisposable
    {
        /// <summary>
        /// This stub holds the source strongly, unlike MvvmCross, which keeps only a weak reference
        /// to the event source.
        /// </summary>
        private readonly INotifyPropertyChanged _source;
        private readonly WeakReference _target;
        private readonly MethodInfo _method;
        private readonly bool _isStatic;

        public MvxNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler)
        {
            _source = source;
            _target = new WeakReference(eventHandler.Target);
            _method = eventHandler.Method;
            _isStatic = eventHandler.Target == null;
            _source.PropertyChanged += OnPropertyChanged;
        }

        public void Dispose()
        {
            _source.PropertyChanged -= OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var target = _target.Target;
            if (!_isStatic && target == null)
            {
                Dispose();
                return;
            }

            _method.Invoke(target, new[] { sender, e });
        }
    }
}
