/*
 * Provides shared search behaviour for detail screens. While active, it listens on the MvvmCross
 * messenger for keyword, trigger, back, clear and menu-click messages, and sets the shared
 * MasterViewModel toolbar flags. Keyword messages decide which helper panels are visible and ask
 * the subclass for suggestions. Trigger messages go to the subclass's SearchItems, while back,
 * menu-click, scroll and advance-search actions are left to virtual hooks. Keyword, trigger and
 * clear messages are ignored while MasterViewModel's BackObjectList holds any entry. OnActive
 * creates the five subscriptions that OnDeactive later releases, so the two calls must come in
 * pairs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using MvvmCross.Plugin.Messenger;

namespace EvbeNex.Core.ViewModels
{
/// <summary>
/// Base the common reusable logic for searching in the app.
/// </summary>
public abstract class SearchViewModel : DetailViewModel
{
    #region Dependencies
    /// <summary>
    /// Used only by UpdateAllowOrder to fetch the allow-order flag.
    /// </summary>
    private readonly IAccountService _accountService;
    #endregion

    #region Private Fields
    private bool _isSearchHelperShown;
    private bool _isSearchSuggestionShown;
    private bool _isShowAdvanceSearch;
    private bool _isSearchResultsShown;
    private List<SearchHistoryItemViewModel> _searchHistoryViewModels;
    private List<SearchHistoryItemViewModel> _searchHistoryNoDataViewModels;
    private List<SearchHistoryItemViewModel> _searchSuggestionsViewModels;
    private List<SearchHistoryItemViewModel> _mostSearchedViewModels;
    #endregion

    #region Commands
    private ICommand _scrollToBottomCommand;
    private ICommand _advanceSearchCommand;
    #endregion

    #region Tokens
    private MvxSubscriptionToken _searchMessageToken;
    private MvxSubscriptionToken _triggerSearchMessageToken;
    private MvxSubscriptionToken _backMessageToken;
    private MvxSubscriptionToken _clearSearchMessageToken;
    private MvxSubscriptionToken _menuItemClickMessageToken;
    #endregion

    #region Protected Fields

    /// <summary>
    /// Holds the last SearchMessage received while no child detail view was stacked. It is assigned
    /// before the focus check, so subclasses can read the latest keyword even after the helper is
    /// hidden.
    /// </summary>
    protected SearchMessage SearchMessage;

    #endregion

    #region Properties
    /// <summary>
    /// Each label is looked up in Strings under the property's own name, e.g. AdvanceSearch reads
    /// Strings["AdvanceSearch"], and every read repeats the lookup.
    /// </summary>
    public string AdvanceSearch => Strings[nameof(AdvanceSearch)];
    public string SearchHistory => Strings[nameof(SearchHistory)];
    public string NoData => Strings[nameof(NoData)];
    public string MostSearched => Strings[nameof(MostSearched)];
    public string Suggestion => Strings[nameof(Suggestion)];
    public string SearchResult => Strings[nameof(SearchResult)];

    /// <summary>
    /// Unlike the SetProperty-backed lists below, these flag setters raise PropertyChanged on every
    /// assignment, even when the value is unchanged.
    /// </summary>
    public bool IsSearchHelperShown
    {
        get => _isSearchHelperShown;
        set
        {
            _isSearchHelperShown = value;
            RaisePropertyChanged(nameof(IsSearchHelperShown));
        }
    }

    public bool IsSearchSuggestionShown
    {
        get => _isSearchSuggestionShown;
        set
        {
            _isSearchSuggestionShown = value;
            RaisePropertyChanged(nameof(IsSearchSuggestionShown));
        }
    }
    public bool IsShowAdvanceSearch
    {
        get => _isShowAdvanceSearch;
        set
        {
            _isShowAdvanceSearch = value;
            RaisePropertyChanged(() => IsShowAdvanceSearch);
        }
    }
    public bool IsSearchResultsShown
    {
        get => _isSearchResultsShown;
        set
        {
            _isSearchResultsShown = value;
            RaisePropertyChanged(nameof(IsSearchResultsShown));
        }
    }

    /// <summary>
    /// SetProperty notifies only when a different list instance is assigned; adding items to the
    /// current list does not update bindings.
    /// </summary>
    public List<SearchHistoryItemViewModel> SearchHistoryViewModels { get => _searchHistoryViewModels; set => SetProperty(ref _searchHistoryViewModels, value); }
    /// <summary>
    /// Each read builds a new one-item list whose entry is created from the literal "NoData", so
    /// there is nothing to set and no instance is shared between reads.
    /// </summary>
    public List<SearchHistoryItemViewModel> SearchHistoryNoDataViewModels
    {
        get
        {
            var item = new SearchHistoryItemViewModel("NoData");
            return new List<SearchHistoryItemViewModel>() { item };
        }
    }

    public List<SearchHistoryItemViewModel> SearchSuggestionsViewModels
    {
        get => _searchSuggestionsViewModels;
        set => SetProperty(ref _searchSuggestionsViewModels, value);
    }

    public List<SearchHistoryItemViewModel> MostSearchedViewModels
    {
        get => _mostSearchedViewModels;
        set => SetProperty(ref _mostSearchedViewModels, value);
    }
    #endregion

    #region Commands
    /// <summary>
    /// Created on first access and cached, so bindings always see the same command instance; it
    /// forwards to the virtual LoadMoreResults.
    /// </summary>
    public ICommand ScrollToBottomCommand =>
        _scrollToBottomCommand ?? (_scrollToBottomCommand = new MvxLockedButtonCommand(LoadMoreResults));

    public ICommand AdvanceSearchCommand =>
           _advanceSearchCommand ?? (_advanceSearchCommand = new MvxLockedButtonCommand(ShowAdvanceSearch));
    #endregion

    #region Constructor
    public SearchViewModel(IAccountService accountService)
    {
        _accountService = accountService;
    }
    #endregion

    #region Lifecycle
    public override void OnActive()
    {
        base.OnActive();

        // The tokens are kept in fields because MvvmCross messenger subscriptions are weak by
        // default and stay alive only while their token is referenced; OnDeactive unsubscribes
        // each one.
        _searchMessageToken = Messenger.Subscribe<SearchMessage>(OnSearchKeywordReceived);
        _triggerSearchMessageToken = Messenger.Subscribe<TriggerSearchMessage>(TriggerSearch);
        _backMessageToken = Messenger.Subscribe<BackMessage>(OnBackMessage);
        _clearSearchMessageToken = Messenger.Subscribe<ClearSearchMessage>(ClearSearch);
        _menuItemClickMessageToken = Messenger.Subscribe<MenuItemClickMessage>(ShowMainView);

        // The search box is shown only when no child detail view is stacked in BackObjectList.
        MasterViewModel.Instance.IsSearchShown = !MasterViewModel.Instance.BackObjectList.Any();
        MasterViewModel.Instance.SearchBoxIconType = SearchBoxIconType.Search;
        MasterViewModel.Instance.SearchInputType = InputType.Default;

        // Icons belonging to other screens are hidden and the bottom menu is shown, whatever the
        // previous screen had set.
        MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
        MasterViewModel.Instance.IsAddVisitIconShown = false;
        MasterViewModel.Instance.IsAddCustomerIconShown = false;

        MasterViewModel.Instance.IsBottomMenuShown = true;
        MasterViewModel.Instance.IsCartIconShown = false;
        MasterViewModel.Instance.IsNumberOfOrderedProductShown = false;

        // Copies the order model's product-code count into the shared toolbar state, while the
        // badge itself stays hidden.
        MasterViewModel.Instance.NumberOfOrderedProduct = DataModel.OrderModel.NumberOfProductCode;

        // The cancel button and the allow-order refresh apply only when this view is on top. For
        // example, with an empty SearchKey the cancel button hides and the allow-order flag is
        // fetched again.
        if (!MasterViewModel.Instance.BackObjectList.Any())
        {
            MasterViewModel.Instance.IsCancelSearchShown = !string.IsNullOrEmpty(MasterViewModel.Instance.SearchKey);

            if (string.IsNullOrEmpty(MasterViewModel.Instance.SearchKey))
            {
                UpdateAllowOrder();
            }
        }
    }

    private void UpdateAllowOrder()
    {
        // Runs on the thread pool without being awaited. The returned flag is written to both the
        // user's AllowOrder and the truck icon visibility, so the two end up equal.
        Task.Run(async () => MasterViewModel.Instance.IsTruckIconSearchAreaShown = DataModel.CurrentUser.AllowOrder =
       await _accountService.GetAllowOrder());
    }

    /// <summary>
    /// Overridable hook for menu item clicks, empty here. Unlike the keyword handlers, it is called
    /// even while child detail views are stacked.
    /// </summary>
    protected virtual void ShowMainView(MenuItemClickMessage obj)
    {

    }

    public override void OnDeactive()
    {
        base.OnDeactive();

        // Releases the five tokens created in OnActive, one per message type.
        Messenger.Unsubscribe<SearchMessage>(_searchMessageToken);
        Messenger.Unsubscribe<TriggerSearchMessage>(_triggerSearchMessageToken);
        Messenger.Unsubscribe<BackMessage>(_backMessageToken);
        Messenger.Unsubscribe<ClearSearchMessage>(_clearSearchMessageToken);
        Messenger.Unsubscribe<MenuItemClickMessage>(_menuItemClickMessageToken);
    }
    #endregion

    #region Private/Protected Methods

    /// <summary>
    /// Responsible to update search suggestions and results by search message.
    /// </summary>
    /// <param name="message"></param>
    protected virtual void OnSearchKeywordReceived(SearchMessage message)
    {
        // Ignored while a child detail view is stacked, so SearchMessage keeps its previous value.
        if (IsAnyChildDetailViewsShown()) return;

        SearchMessage = message;

        //Show search helper if focused
        if (message.IsFocused)
        {
            IsSearchHelperShown = true;

            //Check if need to show Search History/Most Searched by no keyword typed. Otherwise show Suggestions if keyword typed!
            if (string.IsNullOrWhiteSpace(message.Keyword))
            {
                // When focused with a blank or whitespace keyword, both results and suggestions
                // are hidden and only the helper stays visible.
                IsSearchResultsShown = IsSearchSuggestionShown = false;
            }
            else if (!IsSearchResultsShown)
            {
                // Suggestions are requested only while results are not on screen. For example,
                // typing "ab" after a search has run leaves IsSearchResultsShown true and calls
                // nothing.
                GetSuggestions(message.Keyword);
            }
        }
        else
        {
            //Hide
            IsSearchHelperShown = false;
        }
    }

    /// <summary>
    /// Responsible to get suggestions via keyword from searchbox.
    /// </summary>
    /// <param name="keyword"></param>
    protected abstract void GetSuggestions(string keyword);

    /// <summary>
    /// Responsible to find all items.
    /// </summary>
    /// <param name="keyword"></param>
    /// <returns></returns>
    protected abstract Task FindItems(string keyword);

    /// <summary>
    /// Responsible to control when back event is triggered.
    /// </summary>
    /// <param name="message"></param>
    protected virtual void OnBackMessage(BackMessage message)
    {
    }

    /// <summary>
    /// Load more search result items when user scrolls to bottom.
    /// </summary>
    protected virtual void LoadMoreResults()
    {

    }

    /// <summary>
    /// Clear search.
    /// </summary>
    /// <param name="obj"></param>
    private void ClearSearch(ClearSearchMessage obj)
    {
        // Like the keyword handler, clearing is skipped while a child view is stacked. Otherwise
        // only the helper is hidden, and the results and suggestion flags keep their values.
        if (IsAnyChildDetailViewsShown()) return;

        IsSearchHelperShown = false;
    }

    /// <summary>
    /// Show a list of advance searching conditions.
    /// </summary>
    protected virtual void ShowAdvanceSearch()
    {

    }

    /// <summary>
    /// Search items via keyword from searchbox.
    /// </summary>
    /// <param name="message"></param>
    private void TriggerSearch(TriggerSearchMessage message)
    {
        if (IsAnyChildDetailViewsShown()) return;

        // Passes the whole message to the subclass; the keyword is not checked here before
        // delegating.
        SearchItems(message);
    }

    /// <summary>
    /// Searching items by keyword via search box.
    /// </summary>
    /// <param name="message"></param>
    protected abstract void SearchItems(TriggerSearchMessage message);

    /// <summary>
    /// True only when MasterViewModel exists and BackObjectList has any entry, so a null Instance
    /// counts as no child view.
    /// </summary>
    private bool IsAnyChildDetailViewsShown() => MasterViewModel.Instance != null
                                                 && MasterViewModel.Instance.BackObjectList.Any();
    #endregion
}
}
