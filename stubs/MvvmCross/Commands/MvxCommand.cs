// Stand-in for MvvmCross (core): ICommand implementations over delegates.
using System;
using System.Globalization;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();

        void Execute();

        bool CanExecute();
    }

    public abstract class MvxCommandBase
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Calls the handlers at once on the calling thread and holds them by strong references,
        /// whereas MvvmCross's command base keeps weak subscriptions by default and can send the
        /// raise to the main thread.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => CanExecute();

        public bool CanExecute() => _canExecute == null || _canExecute();

        public void Execute(object parameter) => Execute();

        public void Execute()
        {
            if (CanExecute())
            {
                _execute();
            }
        }
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(ToParameter(parameter));

        public bool CanExecute() => CanExecute(null);

        public void Execute(object parameter)
        {
            var typedParameter = ToParameter(parameter);
            if (_canExecute == null || _canExecute(typedParameter))
            {
                _execute(typedParameter);
            }
        }

        public void Execute() => Execute(null);

        /// <summary>
        /// Turns the bound value into T: null gives default(T), text is parsed for enums and numbers
        /// </summary>
        private static T ToParameter(object parameter)
        {
            if (parameter == null)
            {
                return default(T);
            }

            if (parameter is T typed)
            {
                return typed;
            }

            // MvvmCross's MvxCommand<T> casts the parameter rather than parsing it, so bound text
            // for a numeric or enum T converts here but fails there.
            var targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (targetType.IsEnum)
            {
                return (T)(parameter is string text ? Enum.Parse(targetType, text, true) : Enum.ToObject(targetType, parameter));
            }

            return (T)Convert.ChangeType(parameter, targetType, CultureInfo.InvariantCulture);
        }
    }
}
