// Stand-in for the Android device and MvvmCross's Android platform at launch: runs the app's own Setup, shows view models on the console and plays typed taps.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Input;
using EvbeNex.Core.Messages;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Droid;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Presenters;

namespace AndroidHost
{
    /// <summary>
    /// Lines read from standard input: show [path] | set &lt;Property.Path&gt; &lt;text&gt; | run &lt;Command.Path&gt; [argument or @Path] | tap &lt;view id&gt; | pick [file] | back | quit
    /// </summary>
    public static class Program
    {
        private const string Help = "commands: show [Path] | set <Path> <text> | run <Path> [argument | @Path] | tap <view id> | pick [file] | back | on <ViewModel> <command> | quit";

        private static readonly object Screen = new object();
        private static WorkTracker _tracker;
        private static MvxSubscriptionToken _toastToken;

        /// <summary>
        /// The screen: the view models shown, and what happened
        /// </summary>
        public static ConsolePresenter Presenter { get; private set; }

        public static int Main(string[] args)
        {
            Start();
            new Thread(ReportBetweenLines) { IsBackground = true }.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }

                lock (Screen)
                {
                    if (Console.IsInputRedirected)
                    {
                        Console.WriteLine("> " + line);
                    }

                    if (line == "quit")
                    {
                        break;
                    }

                    var showTop = Play(line);
                    Presenter.Report(showTop);
                }
            }

            // background work of the app (timers, requests) must not keep the device stand-in alive
            Environment.Exit(0);
            return 0;
        }

        /// <summary>
        /// Launches the app as the device does: the app's own Setup, this console as its presenter, then the app start
        /// </summary>
        public static void Start()
        {
            _tracker = new WorkTracker();
            Presenter = new ConsolePresenter(_tracker);
            _tracker.IsAppBusy = Presenter.IsIndicatorShown;
            _tracker.ReportError = e => Presenter.Note("error: " + Describe(e));
            Android.Device.Said = Presenter.Note;

            var setup = new Setup();
            _tracker.Run(() =>
            {
                setup.Initialize();
                Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(Presenter);
                _toastToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<ToastMessage>(message => Presenter.NoteToast(message.ToastText));
                setup.StartAsync().ContinueWith(task => Presenter.Note("error: " + Describe(task.Exception)), System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
            });
            Presenter.Report();
        }

        /// <summary>
        /// What happens while the host waits for a line (timers: a search after the last key, a popup closing itself) is
        /// printed once its work is over
        /// </summary>
        private static void ReportBetweenLines()
        {
            while (true)
            {
                Thread.Sleep(200);
                lock (Screen)
                {
                    if (Presenter.HasNews)
                    {
                        _tracker.WaitUntilIdle();
                        Presenter.Report();
                    }
                }
            }
        }

        /// <summary>
        /// Plays one line; true when the top view model should be printed in full
        /// </summary>
        public static bool Play(string line)
        {
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            var top = Presenter.Top;
            if (verb == "on")
            {
                // "on <ViewModel> <line>": the line played on a view model lower in the stack that stays on screen (the shell's top bar)
                var name = rest.Split(' ')[0];
                top = Presenter.Stack.LastOrDefault(x => x.GetType().Name == name);
                line = rest.Substring(name.Length).Trim();
                space = line.IndexOf(' ');
                verb = space < 0 ? line : line.Substring(0, space);
                rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            }

            if (top == null && verb != "quit")
            {
                Console.WriteLine("(no view model on the screen)");
                return false;
            }

            try
            {
                switch (verb)
                {
                    case "show":
                        if (rest.Length > 0)
                        {
                            var target = ViewModelPrinter.Resolve(top, rest);
                            if (target == null || ViewModelPrinter.IsSimple(target.GetType()))
                            {
                                Console.WriteLine($"{rest} = {(target as string ?? ViewModelPrinter.Format(target))}");
                            }
                            else
                            {
                                ViewModelPrinter.Print(target, rest);
                            }

                            return false;
                        }

                        if (top != Presenter.Top)
                        {
                            ViewModelPrinter.Print(top, ConsolePresenter.KindOf(top));
                            return false;
                        }

                        return true;

                    case "set":
                        var split = rest.IndexOf(' ');
                        var path = split < 0 ? rest : rest.Substring(0, split);
                        var text = split < 0 ? string.Empty : rest.Substring(split + 1);
                        var property = ViewModelPrinter.ResolveProperty(top, path, out var owner);
                        if (property.SetMethod == null || !property.SetMethod.IsPublic)
                        {
                            Console.WriteLine($"{path} cannot be set");
                            return false;
                        }

                        var value = ViewModelPrinter.Convert(text, property.PropertyType);
                        _tracker.Run(() => property.SetValue(owner, value));
                        return false;

                    case "run":
                        split = rest.IndexOf(' ');
                        path = split < 0 ? rest : rest.Substring(0, split);
                        var argumentText = split < 0 ? null : rest.Substring(split + 1);
                        RunCommand(top, path, argumentText);
                        return false;

                    case "tap":
                        var view = Presenter.Views.Find(top, rest);
                        if (view == null)
                        {
                            Console.WriteLine($"{rest}: no such view on {top.GetType().Name}'s screen");
                            return false;
                        }

                        _tracker.Run(() => view.PerformClick());
                        return false;

                    case "pick":
                        _tracker.Run(() =>
                        {
                            if (!Android.Device.Answer(rest))
                            {
                                Console.WriteLine("(no picker is open)");
                            }
                        });
                        return false;

                    case "back":
                        if ((ViewModelPrinter.Read(top, "BackCommand") ?? PhoneBackButtonOf(top)) is ICommand back)
                        {
                            _tracker.Run(() => back.Execute(null));
                        }
                        else
                        {
                            _tracker.Run(() => Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(top));
                        }

                        return false;

                    default:
                        Console.WriteLine(Help);
                        return false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + Describe(e));
                return false;
            }
        }

        /// <summary>
        /// The phone's back button (the shell's BackCommand) when it closes the popup: the popup is the last of the shell's back list
        /// </summary>
        private static ICommand PhoneBackButtonOf(object popup)
        {
            var shell = Presenter.Shell;
            return popup is IPopupViewModel && shell?.BackObjectList.Count > 0 && shell.BackObjectList.Peek() == popup ? shell.BackCommand : null;
        }

        private static void RunCommand(object top, string path, string argumentText)
        {
            if (!(ViewModelPrinter.Resolve(top, path) is ICommand command))
            {
                Console.WriteLine($"{path} is not a command");
                return;
            }

            object argument = argumentText;
            if (argumentText != null && argumentText.StartsWith("@"))
            {
                argument = ViewModelPrinter.Resolve(top, argumentText.Substring(1));
            }
            else if (argumentText != null)
            {
                var parameterType = command.GetType().IsGenericType ? command.GetType().GetGenericArguments().FirstOrDefault() : null;
                if (parameterType != null)
                {
                    argument = ViewModelPrinter.Convert(argumentText, parameterType);
                }
            }

            if (!command.CanExecute(argument))
            {
                Console.WriteLine($"{path} cannot execute now");
                return;
            }

            _tracker.Run(() => command.Execute(argument));
        }

        /// <summary>
        /// The exception in one line: its type and message (inner ones too) and where it was thrown in the app
        /// </summary>
        public static string Describe(Exception e)
        {
            while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null)
            {
                e = e.InnerException;
            }

            var frame = e.StackTrace?.Split('\n').Select(x => x.Trim()).FirstOrDefault(x => x.Contains("EvbeNex"));
            var inner = e.InnerException != null ? $" ({e.InnerException.GetType().Name}: {e.InnerException.Message})" : string.Empty;
            return $"{e.GetType().Name}: {e.Message}{inner}" + (frame != null ? $" [{frame}]" : string.Empty);
        }
    }
}
