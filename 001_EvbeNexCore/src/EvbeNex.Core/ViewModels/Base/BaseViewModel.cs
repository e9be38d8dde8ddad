using System;
using System.Reflection;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Customs.Interface;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Models;
using I18NPortable;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels.Base
{
    /// <summary>
    /// Base ViewModel for every ViewModels
    /// </summary>
    public abstract class BaseViewModel : MvxViewModel
    {
        #region variables
        private ICommand _swipeRightCommand;
        private ICommand _swipeLeftCommand;

        #endregion

        #region properties

        /// <summary>
        /// BackButton string
        /// </summary>
        public string BackButton => Strings["BackButton"];

        /// <summary>
        /// ApplyButton string
        /// </summary>
        public string ApplyButton => Strings["ApplyButton"];

        /// <summary>
        /// CancelButton string
        /// </summary>
        public string CancelButton => Strings["CancelButton"];

        /// <summary>
        /// OkButton string
        /// </summary>
        public string OkButton => Strings["OkButton"];

        /// <summary>
        /// SendButton string
        /// </summary>
        public string SendButton => Strings["Send"];

        /// <summary>
        /// None string
        /// </summary>
        public string None => Strings["None"];

        /// <summary>
        /// FinishButton string
        /// </summary>
        public string FinishButton => Strings["FinishButton"];

        /// <summary>
        /// ShareLabel
        /// </summary>
        public string ShareLabel => Strings["ShareLabel"].ToUpper();

        /// <summary>
        /// Label for the "Yes" button
        /// </summary>
        public string YesButtonLabel => Strings["YesButtonLabel"];

        /// <summary>
        /// Label for the "No" button
        /// </summary>
        public string NoButtonLabel => Strings["NoButtonLabel"];

        #endregion

        #region protected properties

        protected IAppDataLoader AppDataLoader { get; }
        protected INavigationService NavigationService { get; }
        protected IDataModel DataModel { get; }
        protected IMvxMessenger Messenger { get; }

        #endregion

        #region public properties

        /// <summary>
        /// For Localization
        /// </summary>
        public II18N Strings => I18N.Current;

        /// <summary>
        /// SwipeRightCommand
        /// </summary>
        public ICommand SwipeRightCommand => _swipeRightCommand ?? (_swipeRightCommand = new MvxCommand(ShowMenu));

        /// <summary>
        /// SwipeLeftCommand
        /// </summary>
        public ICommand SwipeLeftCommand => _swipeLeftCommand ?? (_swipeLeftCommand = new MvxCommand(HideMenu));

        #endregion

        #region constructor

        protected BaseViewModel()
        {
            AppDataLoader = Mvx.IoCProvider.Resolve<IAppDataLoader>();
            NavigationService = Mvx.IoCProvider.Resolve<INavigationService>();
            DataModel = Mvx.IoCProvider.Resolve<IDataModel>();
            Messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
        }

        #endregion

        #region override methods

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            DataModel.LanguageUpdated += OnLanguageChanged;
            OnActive();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            DataModel.LanguageUpdated -= OnLanguageChanged;
            OnDeactive();
        }

        protected abstract void UnRegisterEvent();

        #endregion

        #region public methods

        public virtual void OnActive()
        {
        }

        public virtual void OnDeactive()
        {
        }

        /// <summary>
        /// Used when the view receive swipeRight gesture event (view will show the menu)
        /// </summary>
        protected virtual void ShowMenu()
        {
        }

        /// <summary>
        /// Used when the view receive swipeLeft gesture event (view will hide the menu)
        /// </summary>
        protected virtual void HideMenu()
        {
        }

        /// <summary>
        /// When the language changed event is triggered, this method will raise the changed event for all string getters of this viewmodel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnLanguageChanged(object sender, EventArgs e)
        {
            foreach (var prop in GetType().GetRuntimeProperties())
            {
                if (prop.PropertyType == typeof(string) && prop.Name != "ToastText")
                    RaisePropertyChanged(prop.Name);
            }
        }
        
        #endregion
    }
}
