// Stand-in for the Android device (stubs/AndroidHost): part of the console host that starts the app and plays taps.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvbeNex.Core.ViewModels;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace AndroidHost
{
    /// <summary>
    /// The screen: a stack of the view models shown (pages and popups) with their view life cycle. What happens
    /// (shown, closed, toasts, errors, changed properties) is collected and printed by Report once the work of a line is over.
    /// </summary>
    public class ConsolePresenter : IMvxViewPresenter
    {
        private readonly object _lock = new object();
        private readonly WorkTracker _tracker;
        private readonly List<IMvxViewModel> _stack = new List<IMvxViewModel>();
        private readonly List<string> _events = new List<string>();
        private readonly List<IMvxViewModel> _shownSinceReport = new List<IMvxViewModel>();
        private readonly List<string> _changedOfTop = new List<string>();
        private readonly List<string> _changedOfShell = new List<string>();
        private readonly List<string> _toastsSinceReport = new List<string>();

        /// <summary>
        /// Every event since the start (shown, closed, toasts, errors), for a script or a test to read
        /// </summary>
        public List<string> History { get; } = new List<string>();

        public ConsolePresenter(WorkTracker tracker)
        {
            _tracker = tracker;
        }

        /// <summary>
        /// The app's views of the view models shown
        /// </summary>
        public AppViews Views { get; } = new AppViews();

        public IMvxViewModel Top
        {
            get
            {
                lock (_lock)
                {
                    return _stack.LastOrDefault();
                }
            }
        }

        /// <summary>
        /// The app's shell, whose bars and menus stay on screen under the pages shown over it
        /// </summary>
        public MasterViewModel Shell => Stack.OfType<MasterViewModel>().LastOrDefault();

        public IReadOnlyList<IMvxViewModel> Stack
        {
            get
            {
                lock (_lock)
                {
                    return _stack.ToList();
                }
            }
        }

        #region IMvxViewPresenter

        public Task<bool> Show(MvxViewModelRequest request)
        {
            var viewModel = (request as MvxViewModelInstanceRequest)?.ViewModelInstance;
            if (viewModel == null)
            {
                Note($"error: cannot show {request.ViewModelType.Name} without its instance");
                return Task.FromResult(false);
            }

            IMvxViewModel covered;
            lock (_lock)
            {
                covered = IsPopup(viewModel) ? null : _stack.LastOrDefault();
                _stack.Add(viewModel);
                _shownSinceReport.Add(viewModel);
                _events.Add($"[shown] {viewModel.GetType().Name} ({KindOf(viewModel)})");
                History.Add($"[shown] {viewModel.GetType().Name} ({KindOf(viewModel)})");
            }

            _tracker.MarkActivity();
            if (covered != null)
            {
                Call(covered, nameof(IMvxViewModel.ViewDisappearing), covered.ViewDisappearing);
                Call(covered, nameof(IMvxViewModel.ViewDisappeared), covered.ViewDisappeared);
            }

            if (viewModel is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged += OnPropertyChanged;
            }

            Call(viewModel, nameof(IMvxViewModel.ViewCreated), viewModel.ViewCreated);
            var viewError = Views.Create(viewModel);
            if (viewError != null)
            {
                Note(viewError);
            }

            Call(viewModel, nameof(IMvxViewModel.ViewAppearing), viewModel.ViewAppearing);
            Call(viewModel, nameof(IMvxViewModel.ViewAppeared), viewModel.ViewAppeared);
            return Task.FromResult(true);
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            // an activity's fragments go with it: the pages shown over it up to the next activity
            if (Views.IsActivity(viewModel))
            {
                foreach (var inside in Stack.SkipWhile(x => x != viewModel).Skip(1).TakeWhile(x => !Views.IsActivity(x)).Reverse())
                {
                    Close(inside);
                }
            }

            IMvxViewModel uncovered = null;
            lock (_lock)
            {
                var index = _stack.IndexOf(viewModel);
                if (index < 0)
                {
                    return Task.FromResult(false);
                }

                _stack.RemoveAt(index);
                _events.Add($"[closed] {viewModel.GetType().Name}");
                History.Add($"[closed] {viewModel.GetType().Name}");
                if (index == _stack.Count && !IsPopup(viewModel))
                {
                    uncovered = _stack.LastOrDefault();
                }
            }

            _tracker.MarkActivity();
            Call(viewModel, nameof(IMvxViewModel.ViewDisappearing), viewModel.ViewDisappearing);
            Call(viewModel, nameof(IMvxViewModel.ViewDisappeared), viewModel.ViewDisappeared);
            Call(viewModel, nameof(IMvxViewModel.ViewDestroy), () => viewModel.ViewDestroy(true));
            var viewError = Views.Destroy(viewModel);
            if (viewError != null)
            {
                Note(viewError);
            }

            if (viewModel is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged -= OnPropertyChanged;
            }

            if (uncovered != null)
            {
                Call(uncovered, nameof(IMvxViewModel.ViewAppearing), uncovered.ViewAppearing);
                Call(uncovered, nameof(IMvxViewModel.ViewAppeared), uncovered.ViewAppeared);
            }

            return Task.FromResult(true);
        }

        #endregion

        #region what happened

        public void Note(string text)
        {
            lock (_lock)
            {
                _events.Add(text);
                History.Add(text);
            }
        }

        /// <summary>
        /// A toast published as a message; the same text set on a view model's ToastText right after is not printed twice
        /// </summary>
        public void NoteToast(string text)
        {
            lock (_lock)
            {
                _toastsSinceReport.Add(text);
                _events.Add($"toast: {text}");
                History.Add($"toast: {text}");
            }
        }

        /// <summary>
        /// True when something happened since the last report
        /// </summary>
        public bool HasNews
        {
            get
            {
                lock (_lock)
                {
                    return _events.Count > 0 || _changedOfTop.Count > 0 || _changedOfShell.Count > 0;
                }
            }
        }

        /// <summary>
        /// True while a view model on the screen shows its busy indicator
        /// </summary>
        public bool IsIndicatorShown()
        {
            return Stack.Any(x => ViewModelPrinter.ReadBool(x, "IsIndicatorShown"));
        }

        /// <summary>
        /// Prints what happened since the last report: the events, then each view model shown that is still open
        /// (or, when none was, the properties of the top one that changed), then those that changed on the shell under the
        /// top (its bars and menus stay on screen under every tab)
        /// </summary>
        public void Report(bool showTop = false)
        {
            List<string> events;
            List<IMvxViewModel> shown;
            List<string> changed;
            List<string> changedOfShell;
            IMvxViewModel top;
            IMvxViewModel shell;
            lock (_lock)
            {
                events = _events.ToList();
                shown = _shownSinceReport.Where(x => _stack.Contains(x)).Distinct().ToList();
                changed = _changedOfTop.Distinct().ToList();
                changedOfShell = _changedOfShell.Distinct().ToList();
                top = _stack.LastOrDefault();
                shell = Shell;
                _events.Clear();
                _shownSinceReport.Clear();
                _changedOfTop.Clear();
                _changedOfShell.Clear();
                _toastsSinceReport.Clear();
            }

            events.ForEach(Console.WriteLine);
            if (showTop && top != null && !shown.Contains(top))
            {
                shown.Add(top);
            }

            foreach (var viewModel in shown)
            {
                ViewModelPrinter.Print(viewModel, KindOf(viewModel));
            }

            if (shown.Count == 0 && top != null && changed.Count > 0)
            {
                ViewModelPrinter.PrintProperties(top, changed);
            }

            if (shell != null && changedOfShell.Count > 0 && !shown.Contains(shell))
            {
                ViewModelPrinter.PrintProperties(shell, changedOfShell, $"{shell.GetType().Name}:");
            }

            if (showTop || events.Any(x => x.StartsWith("[shown]") || x.StartsWith("[closed]")))
            {
                Console.WriteLine("stack: " + string.Join(" > ", Stack.Select(x => x.GetType().Name)));
            }
            else if (events.Count == 0 && changed.Count == 0 && changedOfShell.Count == 0)
            {
                Console.WriteLine("(nothing changed)");
            }
        }

        #endregion

        #region private methods

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ToastText")
            {
                var text = ViewModelPrinter.Read(sender, "ToastText") as string;
                lock (_lock)
                {
                    if (!string.IsNullOrEmpty(text) && !_toastsSinceReport.Remove(text))
                    {
                        _events.Add($"toast: {text}");
                History.Add($"toast: {text}");
                    }
                }

                return;
            }

            lock (_lock)
            {
                if (sender == _stack.LastOrDefault() && e.PropertyName != null)
                {
                    _changedOfTop.Add(e.PropertyName);
                }
                else if (sender is MasterViewModel && e.PropertyName != null)
                {
                    _changedOfShell.Add(e.PropertyName);
                }
            }
        }

        private void Call(IMvxViewModel viewModel, string name, Action lifeCycleMethod)
        {
            try
            {
                lifeCycleMethod();
            }
            catch (Exception e)
            {
                Note($"error in {viewModel.GetType().Name}.{name}: {Program.Describe(e)}");
            }
        }

        private static bool IsPopup(IMvxViewModel viewModel)
        {
            for (var type = viewModel.GetType(); type != null; type = type.BaseType)
            {
                if (type.Name.Contains("Popup"))
                {
                    return true;
                }
            }

            return viewModel.GetType().GetInterfaces().Any(x => x.Name == "IPopupViewModel");
        }

        internal static string KindOf(IMvxViewModel viewModel) => IsPopup(viewModel) ? "popup" : "page";

        #endregion
    }
}
