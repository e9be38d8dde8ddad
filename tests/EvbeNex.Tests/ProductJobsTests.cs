/*
 * Drives the Product tab and business info end to end through a Phone session. Each test logs in
 * as a sales, customer or farmer account and plays a script of command, property, tap and back
 * steps. It then checks the view model on top, the toasts the phone saw, and order or share state
 * read from the MvvmCross container and the share plugin. Steps prefixed "on MasterViewModel"
 * address the shell; the rest are written against whichever screen the earlier steps left on top.
 * The last rule test calls the REST endpoints directly with the session token and checks the
 * status codes the server returns.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.ViewModels;
using EvbeNex.Core.ViewModels.CustomerPro;
using EvbeNex.Core.ViewModels.Orders.Orders;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.ViewModels.Products;
using EvbeNex.Core.ViewModels.Support;
using I18NPortable;
using MvvmCross;
using Plugin.Share;
using Xunit;

namespace EvbeNex.Tests
{
    /// <summary>
    /// Jobs B1–B12: the Product tab (catalogue, search, filter, favourites, details, adding to the order), product codes, business info
    /// </summary>
    public class ProductJobsTests
    {
        /// <summary>
        /// Builds the expected toast from the localized resource through I18N, so these assertions
        /// follow the current language. Assertions that compare a literal "toast: ..." string
        /// instead depend on that exact wording.
        /// </summary>
        private static string Toast(string key) => "toast: " + I18N.Current[key];

        /// <summary>
        /// Logged in and on the Product tab (the 4th menu item for sales staff, the 3rd for the others)
        /// </summary>
        private static Phone OnProductTab(string username, string password, int productMenu = 2)
            => new Phone().LogIn(username, password).Play($"on MasterViewModel run MenuItemViewModels[{productMenu}].ItemClickCommand");

        /// <summary>
        /// Opens the first menu item as the customer account and then the fifth pro customer entry.
        /// B11 and B12 expect that entry to be the business info list with its promotions already
        /// loaded.
        /// </summary>
        private static Phone AtBusinessInfo()
            => new Phone().LogIn("vncustomer", "Customer123").Play("on MasterViewModel run MenuItemViewModels[0].ItemClickCommand", "run ProCustomerItemViewModels[4].ItemClickCommand");

        #region jobs

        [Fact]
        public void B1_TheCatalogueHomeShowsFavouritesThenFiveProductsOfEachBrand()
        {
            // Sales staff have one more menu item, so the Product tab is at index 3 instead of the
            // default 2.
            using var phone = OnProductTab("vnsales", "Sales123", 3);
            var rows = ((ProductsMainViewModel)phone.Top).ProductMainItemViewModels;
            // The favourites row comes first and the brand rows follow in the order the catalogue
            // returns them.
            Assert.Equal(new[] { "FAVORITE PRODUCTS", "EVBENEX", "WINDMILL", "KOUDIJS" }, rows.Select(x => x.BrandName));
            // This account has 3 favourites, while every brand row checked on the next line holds
            // exactly 5 products.
            Assert.Equal(3, rows[0].ProductItemViewModels.Count);
            Assert.All(rows.Skip(1), row => Assert.Equal(5, row.ProductItemViewModels.Count));

            phone.Play("run ProductMainItemViewModels[2].ProductItemViewModels[0].ItemClickCommand");
            Assert.Equal("Windmill W100 – Heo con siêu tốc", ((ProductDetailsViewModel)phone.Top).ProductName);
        }

        [Fact]
        public void B2_KeywordSearchSuggestsTitlesIgnoringTonesPagesResultsAndKeepsTheKeyword()
        {
            using var phone = OnProductTab("vnsales", "Sales123", 3);
            var main = (ProductsMainViewModel)phone.Top;
            // The most searched keywords come preloaded with the home screen, before any search is
            // typed.
            Assert.Equal("heo con", main.MostSearchedViewModels[0].Keyword);

            // The shell's search box is focused before SearchKey is set. "nai" has no tone marks
            // yet must still match a title written with them, as the next assertions check.
            phone.Play("on MasterViewModel run FocusSearchCommand true", "on MasterViewModel set SearchKey nai");
            Assert.Equal(5, main.SearchSuggestionsViewModels.Count);
            Assert.Contains(main.SearchSuggestionsViewModels, x => x.Keyword == "EvbeNex 9064 – Nái mang thai");

            phone.Play("on MasterViewModel set SearchKey thuc an", "on MasterViewModel run TriggerSearchCommand");
            // A triggered search loads a first page of 10. Scrolling to the bottom loads the next
            // 10, giving 20.
            Assert.Equal(10, main.SearchResultViewModels.Count);
            phone.Play("run ScrollToBottomCommand");
            Assert.Equal(20, main.SearchResultViewModels.Count);
            // The keyword just searched becomes the newest history entry, at index 0.
            Assert.Equal("thuc an", main.SearchHistoryViewModels[0].Keyword);

            // Tapping a most searched keyword runs its own search and replaces the results, which
            // gives 4 matches here.
            phone.Play("run MostSearchedViewModels[0].ItemClickCommand");
            Assert.Equal(4, main.SearchResultViewModels.Count);
        }

        [Fact]
        public void B3_AdvanceSearchShowsTheFilteredProductsAsResultsTitledFiltering()
        {
            using var phone = OnProductTab("vnsales", "Sales123", 3);
            // The popup is opened, closed and opened again before the name filter is set and
            // confirmed. The filtered products then land in the main screen's search results.
            phone.Play("run AdvanceSearchCommand", "run CloseCommand", "run AdvanceSearchCommand", "set ProductNameText nái", "run OkClickCommand");

            var home = (ProductsMainViewModel)phone.Top;
            var results = home.SearchResultViewModels;
            Assert.Equal(5, results.Count);
            Assert.All(results, x => Assert.Contains("Nái", x.ProductName));
            // While filter results are shown, the shell title switches to the filtering label.
            Assert.Equal("FILTERING", MasterViewModel.Instance.Title);

            // Filtering inside a brand list and going back must leave the main screen alone.
            // Assert.Same checks that the results collection is the same instance, not just equal
            // contents.
            phone.Play("run ProductMainItemViewModels[1].AllCommand", "run FilterCommand", "set ProductNameText gà", "run OkClickCommand", "back");
            Assert.Same(results, home.SearchResultViewModels);
        }

        [Fact]
        public void B4_ABrandsProductsComeTenAtATimeAndOpenTheirDetails()
        {
            using var phone = OnProductTab("vnsales", "Sales123", 3);
            phone.Play("run ProductMainItemViewModels[1].AllCommand");
            var list = (ProductListViewModel)phone.Top;
            Assert.Equal("EVBENEX", list.BrandName);
            // A brand list shows a first page of 10 and, separately, the account's favourite
            // count.
            Assert.Equal(10, list.ProductItemViewModels.Count);
            Assert.Equal(3, list.FavouriteAmount);

            // Two scrolls end at 12 rather than 30, so loading stops at the brand's last product.
            // Index 11 below is that last entry.
            phone.Play("run ScrollToBottomCommand", "run ScrollToBottomCommand");
            Assert.Equal(12, list.ProductItemViewModels.Count);

            phone.Play("run ProductItemViewModels[11].ItemClickCommand");
            Assert.Equal("EvbeNex 7510 – Tôm thẻ chân trắng", ((ProductDetailsViewModel)phone.Top).ProductName);
        }

        [Fact]
        public void B5_TheFavouritesScreenListsTheUsersOwnFavourites()
        {
            // Customers use the default menu index 2 for the Product tab.
            using var phone = OnProductTab("vncustomer", "Customer123");
            phone.Play("run ProductMainItemViewModels[0].AllCommand");
            var favourites = (ProductFavoriteViewModel)phone.Top;
            // The favourites screen keeps the row title "FAVORITE PRODUCTS" as its BrandName. The
            // list holds only this account's two favourites, in server order.
            Assert.Equal("FAVORITE PRODUCTS", favourites.BrandName);
            Assert.Equal(new[] { "EvbeNex 9034 – Heo thịt 15–30 kg", "EvbeNex 2110 – Gà thịt khởi động" },
                favourites.ProductItemViewModels.Select(x => x.ProductName));
        }

        [Fact]
        public void B6_MarkingAndUnmarkingAFavouriteIsKeptByTheServer()
        {
            using var phone = OnProductTab("vnsales", "Sales123", 3);
            // Marks the second product of the first brand row as a favourite directly from the
            // home row.
            phone.Play("run ProductMainItemViewModels[1].ProductItemViewModels[1].FavoriteCommand");
            Assert.True(phone.Saw(Toast("AddedToFavorite")));
            // A second favourite is added from a details screen. After going back, the first
            // product of the first brand row is unmarked.
            phone.Play("run ProductMainItemViewModels[2].ProductItemViewModels[3].ItemClickCommand", "run FavouriteCommand", "back",
                "run ProductMainItemViewModels[1].ProductItemViewModels[0].FavoriteCommand");
            Assert.True(phone.Saw(Toast("RemovedFromFavorite")));
            // Favourites row count: 3 at start, plus 2 added, minus 1 removed, gives 4.
            Assert.Equal(4, ((ProductsMainViewModel)phone.Top).ProductMainItemViewModels[0].ProductItemViewModels.Count);

            phone.Play("run ProductMainItemViewModels[0].AllCommand");
            // The names are sorted ordinally before comparing, so the test does not depend on the
            // order the server returns favourites in.
            Assert.Equal(new[] { "EvbeNex 9024 – Heo con sau cai sữa", "Koudijs Premix Heo con 1%", "Windmill W100 – Heo con siêu tốc", "Windmill W160 – Nái hậu bị" },
                ((ProductFavoriteViewModel)phone.Top).ProductItemViewModels.Select(x => x.ProductName).OrderBy(x => x, StringComparer.Ordinal));
        }

        [Fact]
        public void B7_FilteringABrandByAnimalAndKindReloadsTheList()
        {
            using var phone = OnProductTab("vncustomer", "Customer123");
            // The name is cleared, one option is picked for each of two filter rows (each
            // confirmed by its own Ok), and the last Ok applies the filter to the brand list.
            phone.Play("run ProductMainItemViewModels[1].AllCommand", "run FilterCommand", "set ProductNameText ",
                "run FilterItemViewModels[1].ItemClickCommand", "run PopupToolsOptionViewModels[1].ItemClickCommand", "run OkClickCommand",
                "run FilterItemViewModels[2].ItemClickCommand", "run PopupToolsOptionViewModels[2].ItemClickCommand", "run OkClickCommand",
                "run OkClickCommand");

            var list = (ProductListViewModel)phone.Top;
            Assert.Equal(new[] { "EvbeNex 9064 – Nái mang thai", "EvbeNex 9074 – Nái nuôi con" }, list.ProductItemViewModels.Select(x => x.ProductName));
            // FilterAmount is the count the list reports after applying, which is 3 for these
            // picks.
            Assert.Equal(3, list.FilterAmount);
            // The label of the option picked is written back onto its filter row.
            Assert.Equal("Heo nái", list.FilterItemViewModels[2].FilterValue);
        }

        [Fact]
        public void B8_DetailsShowTheProductWithItsCategoriesImagesShareAndSupport()
        {
            using var phone = OnProductTab("vncustomer", "Customer123");
            phone.Play("run ProductMainItemViewModels[2].ProductItemViewModels[3].ItemClickCommand");
            var details = (ProductDetailsViewModel)phone.Top;
            // Brand and the three category levels are compared as one array, so their order
            // matters.
            Assert.Equal(new[] { "WINDMILL", "HEO", "HEO NÁI", "NÁI MANG THAI" }, new[] { details.BrandName, details.Category, details.SubCategory, details.LowerSubCategory });
            Assert.Equal(2, details.ImagesQuantity);

            phone.Play("run ShareCommand");
            // Shared.Last takes the newest share recorded by the test share implementation, the
            // one ShareCommand just sent.
            var shared = ((ShareImplementation)CrossShare.Current).Shared.Last();
            // The shared link ends with the product's id path, and the text opens with the brand
            // and product name.
            Assert.EndsWith("/Products/d0000000-0000-4000-8000-000000000016", shared.Url);
            Assert.StartsWith("Product WINDMILL Windmill W160 – Nái hậu bị: Thức ăn", shared.Text);

            // Opening the second image starts the popup at zero-based position 1.
            phone.Play("run Image2ClickCommand");
            Assert.Equal(1, ((PopupImageViewModel)phone.Top).CurrentScrollingPosition);
            // "back" first closes the image popup, so SupportCommand runs on the details screen
            // and opens a new question.
            phone.Play("back", "run SupportCommand");
            Assert.IsType<QuestionNewViewModel>(phone.Top);
        }

        [Fact]
        public void B9_AProductIsAddedToTheOrderFromItsDetailsWithItsDeliveryDates()
        {
            using var phone = OnProductTab("vncustomer", "Customer123");
            // Picks a pellet size and a package type and fills a first delivery row with 10. It
            // then adds a second row with 5 on a date 20 days ahead, so the two dates differ.
            // Equal dates are refused, as a rule test below shows.
            phone.Play("run ProductMainItemViewModels[1].ProductItemViewModels[2].ItemClickCommand", "run AddToOrderCommand",
                "run PelletSizeItemViewModels[1].ItemClickCommand", "run PackageTypeItemViewModels[1].ItemClickCommand",
                "set RequestedDeliveryDateItemViewModels[0].Quantity 10", "run RequestedDeliveryDateAddedCommand",
                "set RequestedDeliveryDateItemViewModels[1].Quantity 5",
                $"set RequestedDeliveryDateItemViewModels[1].RequestedDeliveryDateItem.RequestedDeliveryDate {DateTime.Today.AddDays(20):yyyy-MM-dd}",
                "run OkClickCommand");

            // After Ok the add popup closes and the details screen is back on top.
            Assert.IsType<ProductDetailsViewModel>(phone.Top);
            Assert.True(phone.Saw(Toast("ProductAddedToOrder")));
            // Order lines are read from the shared IDataModel, not from any screen.
            var lines = Mvx.IoCProvider.Resolve<IDataModel>().OrderModel.ItemLines;
            // Each delivery date becomes its own order line carrying its own quantity.
            Assert.Equal(new[] { 10, 5 }, lines.Select(x => x.Quantity));
            // Every line gets the same product code, chosen by the pellet and package picks.
            Assert.All(lines, x => Assert.Equal("EV9034P3-40", x.ProductCode));
            // NumberOfOrderedProduct counts products, not lines: two lines of one code give 1.
            Assert.Equal(1, MasterViewModel.Instance.NumberOfOrderedProduct);
        }

        [Fact]
        public void B10_OnTheOrderScreenAProductCodeIsFoundByPartOfItAndAdded()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123");
            // The partial code "ev90" matches 16 product codes for this customer.
            phone.Play("on MasterViewModel run OrderClickCommand", "run AddProductCommand", "set SearchCode ev90");
            var popup = (PopupOrderProductViewModel)phone.Top;
            Assert.Equal(16, popup.ProductCodeItemViewModels.Count);

            // A second delivery row is added and one row is removed again, leaving a single row
            // with quantity 20. The order therefore ends with one line.
            phone.Play("run ProductCodeItemViewModels[2].ItemClickCommand", "run RequestedDeliveryDateAddedCommand", "tap imageview_productorderitem_remove",
                "set RequestedDeliveryDateItemViewModels[0].Quantity 20", "run OkClickCommand");
            var order = (OrderViewModel)phone.Top;
            Assert.Equal("EV9024P4-25", order.OrderItemLineViewModels.Single().OrderItemLineModel.ProductCode);
            Assert.True(phone.Saw(Toast("ProductAddedToOrder")));
        }

        [Fact]
        public void B11_BusinessInfoListsTheNewestFirstPagesAndOpensAPromotion()
        {
            using var phone = AtBusinessInfo();
            var list = (BusinessInfoNotificationsViewModel)phone.Top;
            // The business info list loads a first page of 10, newest first.
            Assert.Equal(10, list.PromotionItemViewModels.Count);
            Assert.Equal("Thông báo lịch nghỉ Tết Nguyên đán 2027", list.PromotionItemViewModels[0].ItemTitle);
            // The unread count kept in IDataModel starts at 11 for this account.
            Assert.Equal(11, Mvx.IoCProvider.Resolve<IDataModel>().ProNotificationAmount);
            phone.Play("run ScrollToBottomCommand");
            // One scroll brings in the remaining 3, for 13 in total.
            Assert.Equal(13, list.PromotionItemViewModels.Count);

            phone.Play("run PromotionItemViewModels[0].ItemClickCommand");
            Assert.Equal("Thông báo lịch nghỉ Tết Nguyên đán 2027", ((PromotionDetailViewModel)phone.Top).Title);
            phone.Play("back");
            // Opening a promotion marks it read, so after going back the same item shows IsRead
            // and the unread count drops from 11 to 10.
            Assert.True(list.PromotionItemViewModels[0].IsRead);
            Assert.Equal(10, Mvx.IoCProvider.Resolve<IDataModel>().ProNotificationAmount);
        }

        [Fact]
        public void B12_ADiscountDebtFileOpensAfterItsTermsAreAcceptedAndItsReceiptIsConfirmed()
        {
            using var phone = AtBusinessInfo();
            // The second item needs its terms accepted first, so tapping it shows the terms popup
            // rather than the detail.
            phone.Play("run PromotionItemViewModels[1].ItemClickCommand");
            Assert.Equal("ĐIỀU KHOẢN VÀ ĐIỀU KIỆN CHIẾT KHẤU CÔNG NỢ", ((PopupDiscountDebtTermsAndConditionsViewModel)phone.Top).Title);

            // Accepting the terms opens the detail, which has 2 attached files.
            phone.Play("run OkClickCommand");
            var detail = (PromotionDetailViewModel)phone.Top;
            Assert.Equal(2, detail.AttachFileItemViewModels.Count);
            // The first open downloads the file from CurrentFileUrl and then shows the confirm
            // prompt.
            phone.Play("run AttachFileItemViewModels[0].OpenFileCommand");
            Assert.NotEmpty(phone.Download(MasterViewModel.Instance.CurrentFileUrl));
            Assert.True(detail.IsConfirmShown);
            // A second open of the same file hands its path to the device instead of downloading
            // again.
            phone.Play("run AttachFileItemViewModels[0].OpenFileCommand");
            Assert.True(phone.Saw("[device] opens https://cms.portal.example/" + detail.AttachFileItemViewModels[0].Path));
            // After confirming receipt, the test goes back and reopens the item. The confirm
            // prompt is now hidden, so the confirmation was kept.
            phone.Play("run ConfirmReceivedFileCommand", "back", "run PromotionItemViewModels[1].ItemClickCommand");
            Assert.True(phone.Saw(Toast("ConfirmReceivedFileSuccess")));
            Assert.False(((PromotionDetailViewModel)phone.Top).IsConfirmShown);
        }

        #endregion

        #region rules

        [Fact]
        public void GuestsMustLogInAndOnlyProCustomersOrderOrAskSupport()
        {
            using (var phone = new Phone())
            {
                // A guest reaches the Product tab at index 2 and tries to favourite a product.
                // Only the log in toast may appear; no favourite is added.
                phone.Play("run GuestLoginByUsernameCommand", "on MasterViewModel run MenuItemViewModels[2].ItemClickCommand",
                    "run ProductMainItemViewModels[0].ProductItemViewModels[0].FavoriteCommand");
                Assert.True(phone.Saw(Toast("LoginRequired")));
                Assert.False(phone.Saw(Toast("AddedToFavorite")));
            }

            // A farmer may browse details but is refused ordering, and the details screen stays on
            // top.
            using (var phone = OnProductTab("vnfarmer", "Farmer123"))
            {
                phone.Play("run ProductMainItemViewModels[0].ProductItemViewModels[0].ItemClickCommand", "run AddToOrderCommand");
                Assert.True(phone.Saw("toast: Only Pro customers can order"));
                Assert.IsType<ProductDetailsViewModel>(phone.Top);
            }

            // A sales account is refused when it asks support from a product's details.
            using (var phone = OnProductTab("vnsales", "Sales123", 3))
            {
                phone.Play("run ProductMainItemViewModels[1].ProductItemViewModels[0].ItemClickCommand", "run SupportCommand");
                Assert.True(phone.Saw(Toast("SendSupportAsSupporterError")));
            }
        }

        [Fact]
        public void AddingRefusesAMissingPelletProductOrQuantityAndRepeatedDates()
        {
            using var phone = OnProductTab("vncustomer", "Customer123");
            // Ok with nothing chosen is refused for the missing pellet. Each later toast appears
            // only once the previous choice has been made.
            phone.Play("run ProductMainItemViewModels[1].ProductItemViewModels[2].ItemClickCommand", "run AddToOrderCommand", "run OkClickCommand");
            Assert.True(phone.Saw(Toast("PelletRequired")));

            phone.Play("run PelletSizeItemViewModels[0].ItemClickCommand", "run OkClickCommand");
            Assert.True(phone.Saw("toast: Please choose the bag type"));
            phone.Play("run PackageTypeItemViewModels[0].ItemClickCommand", "run OkClickCommand");
            Assert.True(phone.Saw(Toast("EmptyBagsWeightSuggestion")));
            // Two rows with quantity 4 and the same default date trigger the duplicate date check.
            // The add popup stays open.
            phone.Play("set RequestedDeliveryDateItemViewModels[0].Quantity 4", "run RequestedDeliveryDateAddedCommand",
                "set RequestedDeliveryDateItemViewModels[1].Quantity 4", "run OkClickCommand");
            Assert.True(phone.Saw(Toast("RDDDuplicateValidate")));
            Assert.IsType<PopupAddProductFromDetailViewModel>(phone.Top);

            // Two backs close the popup and the details screen. On the order screen an unknown
            // code hides the code list, and Ok refuses the empty product.
            phone.Play("back", "back", "on MasterViewModel run OrderClickCommand", "run AddProductCommand", "set SearchCode zz9", "run OkClickCommand");
            Assert.False(((PopupOrderProductViewModel)phone.Top).IsProductCodesShown);
            Assert.True(phone.Saw(Toast("EmptyOrderedProduct")));
        }

        [Fact]
        public void AFilterWithoutMatchesGivesAnEmptyList()
        {
            using var phone = OnProductTab("vncustomer", "Customer123");
            // The name "xyz" combined with the favourites checkbox gives no matches, and the main
            // screen's results end up empty.
            phone.Play("run AdvanceSearchCommand", "set ProductNameText xyz", "run FavoriteCheckboxCommand", "run OkClickCommand");
            Assert.Empty(((ProductsMainViewModel)phone.Top).SearchResultViewModels);
        }

        [Fact]
        public void TheServerRefusesWrongRequestsAndBusinessInfoToOthersThanProCustomers()
        {
            // Each account logs in through the app first, so its token comes from a real session.
            foreach (var (username, password) in new[] { ("vnfarmer", "Farmer123"), ("vncustomer", "Customer123") })
            {
                using var phone = new Phone().LogIn(username, password);
                // The API base address is read from the EVBENEX_API_URL environment variable.
                var http = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("EVBENEX_API_URL")) };
                // Sends the token the app stored in IDataModel after log in as the AccessToken
                // header.
                http.DefaultRequestHeaders.Add("AccessToken", Mvx.IoCProvider.Resolve<IDataModel>().Token);
                // Blocks on .Result and keeps only the status code of each response.
                HttpStatusCode Get(string url) => http.GetAsync(url).Result.StatusCode;
                HttpStatusCode Post(string url) => http.PostAsync(url, null).Result.StatusCode;

                if (username == "vnfarmer")
                {
                    // For the farmer: an empty keyword and a negative "from" are bad requests.
                    // Unknown brand or product ids are not found, a one-letter code search is a
                    // bad request, and the promotion list is forbidden.
                    Assert.Equal(HttpStatusCode.BadRequest, Get("api/product/search?keyword=&page=0"));
                    Assert.Equal(HttpStatusCode.BadRequest, Get("api/product/getproducstbyrange?brandid=b0000000-0000-4000-8000-000000000001&from=-1&count=10"));
                    Assert.Equal(HttpStatusCode.NotFound, Get("api/product/getproducstbyrange?brandid=" + Guid.NewGuid() + "&from=0&count=10"));
                    Assert.Equal(HttpStatusCode.NotFound, Post("api/product/addtofavorite?productid=" + Guid.NewGuid()));
                    Assert.Equal(HttpStatusCode.BadRequest, Get("api/productcode/searchproductcodes?code=e&customercodeid=c0000000-0000-4000-8000-000000000001"));
                    Assert.Equal(HttpStatusCode.Forbidden, Get("api/promotion/getbyrange?from=0&count=10"));
                    // continue skips the customer checks for the farmer.
                    continue;
                }

                const string file = "e1000000-0000-4000-8000-000000000010";
                // For the customer, this file request is forbidden, and the confirm and status
                // update calls for the same file are bad requests. An unknown promotion id is not
                // found.
                Assert.Equal(HttpStatusCode.Forbidden, Get("api/promotion/getcustomerfilebyid?id=" + file));
                Assert.Equal(HttpStatusCode.BadRequest, Post("api/promotion/confirmreveicefile?customerfileid=" + file));
                Assert.Equal(HttpStatusCode.BadRequest, Post($"api/promotion/updatecustomerfilestatus?customerfileid={file}&termid=e3000000-0000-4000-8000-000000000001"));
                Assert.Equal(HttpStatusCode.NotFound, Get("api/promotion/getbyid?id=e1000000-0000-4000-8000-000000000012"));
            }
        }

        #endregion
    }
}
