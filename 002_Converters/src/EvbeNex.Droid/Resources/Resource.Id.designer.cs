#pragma warning disable 1591

namespace EvbeNex.Droid {
	
	
	/// <summary>
	/// Class containing all Xamarin resource references
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		public partial class Id {
			
			public const int aboutEvbeNexAppText = 2131230775;
			
			public const int aboutLayout = 2131230776;
			
			public const int accountInfoLayout = 2131230777;
			
			public const int action0 = 2131230778;

			public const int actions = 2131230797;
			
			public const int actionView = 2131230779;
			
			public const int action_bar = 2131230780;
			
			public const int action_bar_activity_content = 2131230781;
			
			public const int action_bar_container = 2131230782;
			
			public const int action_bar_root = 2131230783;
			
			public const int action_bar_spinner = 2131230784;
			
			public const int action_bar_subtitle = 2131230785;
			
			public const int action_bar_title = 2131230786;
			
			public const int action_container = 2131230787;
			
			public const int action_context_bar = 2131230788;
			
			public const int action_divider = 2131230789;
			
			public const int action_image = 2131230790;
			
			public const int action_menu_divider = 2131230791;
			
			public const int action_menu_presenter = 2131230792;
			
			public const int action_mode_bar = 2131230793;
			
			public const int action_mode_bar_stub = 2131230794;
			
			public const int action_mode_close_button = 2131230795;
			
			public const int action_text = 2131230796;
			
			public const int activity_chooser_view_content = 2131230798;
			
			public const int add = 2131230799;
			
			public const int addAttach = 2131230800;
			
			public const int addDeliveryLabel = 2131230801;
			
			public const int addProductIcon = 2131230802;
			
			public const int addReqDateIcon = 2131230803;
			
			public const int AddressText = 2131230721;
			
			public const int AddressValue = 2131230722;
			
			public const int adjust_height = 2131230804;
			
			public const int adjust_width = 2131230805;
			
			public const int advanceSearch = 2131230806;
			
			public const int alertTitle = 2131230807;
			
			public const int all = 2131230808;
			
			public const int ALT = 2131230720;
			
			public const int always = 2131230809;
			
			public const int AnswerContent = 2131230723;
			
			public const int answerContentText = 2131230810;
			
			public const int answerResult = 2131230811;
			
			public const int answerResultLayout = 2131230812;
			
			public const int appInfoImage = 2131230813;
			
			public const int appInfoText = 2131230814;
			
			public const int approved = 2131230815;
			
			public const int approvedCheckBox = 2131230816;
			
			public const int arrangTime = 2131230817;
			
			public const int arrow = 2131230818;
			
			public const int arrowIcon = 2131230819;
			
			public const int ArrowIcon = 2131230724;
			
			public const int arrowImage = 2131230820;
			
			public const int arrowImage2 = 2131230821;
			
			public const int async = 2131230822;
			
			public const int attach1 = 2131230823;
			
			public const int attach2 = 2131230824;
			
			public const int attach3 = 2131230825;
			
			public const int attachFileId = 2131230826;
			
			public const int attachLayout = 2131230827;
			
			public const int attachmentIcon = 2131230828;
			
			public const int auto = 2131230829;
			
			public const int backButton = 2131230830;
			
			public const int backgroundId = 2131230832;
			
			public const int backImage = 2131230831;
			
			public const int banner = 2131230833;
			
			public const int barrier = 2131230834;
			
			public const int baseLine = 2131230835;
			
			public const int baseLineLayout = 2131230836;
			
			public const int beginning = 2131230837;
			
			public const int blocking = 2131230838;
			
			public const int bold = 2131230839;
			
			public const int bottom = 2131230840;
			
			public const int bottomActionView = 2131230841;
			
			public const int bottomBar = 2131230842;

			public const int bottombar = 2131230855;
			
			public const int bottomButtons = 2131230843;
			
			public const int bottomDivider = 2131230844;
			
			public const int bottomIcon = 2131230845;
			
			public const int bottomLayout = 2131230846;
			
			public const int bottomLeft = 2131230847;
			
			public const int bottomMenuHotline = 2131230848;
			
			public const int bottomMenuInfo = 2131230849;
			
			public const int bottomMenuRating = 2131230850;
			
			public const int bottomMenuTermOfuse = 2131230851;
			
			public const int bottomRight = 2131230852;
			
			public const int bottomSeparateLine = 2131230853;
			
			public const int bottomText = 2131230854;
			
			public const int brandInput = 2131230856;
			
			public const int breadCrumbBar = 2131230857;
			
			public const int browser_actions_header_text = 2131230858;
			
			public const int browser_actions_menu_items = 2131230861;
			
			public const int browser_actions_menu_item_icon = 2131230859;
			
			public const int browser_actions_menu_item_text = 2131230860;
			
			public const int browser_actions_menu_view = 2131230862;
			
			public const int btnSend = 2131230863;
			
			public const int buttonPanel = 2131230864;
			
			public const int calendarDivider = 2131230865;
			
			public const int calendarView = 2131230866;
			
			public const int camLoginAsGuestButton = 2131230867;
			
			public const int camLoginButton = 2131230868;
			
			public const int camLoginFieldsLayout = 2131230869;
			
			public const int camNoAccount = 2131230870;
			
			public const int camRegisterButton = 2131230871;
			
			public const int camSelectBtn = 2131230872;
			
			public const int cancelButton = 2131230873;
			
			public const int cancel_action = 2131230874;
			
			public const int categoryIcon = 2131230875;
			
			public const int center = 2131230876;

			public const int center_horizontal = 2131230877;
			
			public const int center_vertical = 2131230878;
			
			public const int chains = 2131230879;
			
			public const int ChangeInfoCommand = 2131230726;
			
			public const int checkbox = 2131230881;
			
			public const int checkIcon = 2131230880;
			
			public const int childContainer = 2131230882;
			
			public const int chronometer = 2131230883;
			
			public const int clip_horizontal = 2131230884;
			
			public const int clip_vertical = 2131230885;
			
			public const int closeIcon = 2131230886;
			
			public const int clvProUserNewsList = 2131230887;
			
			public const int collapseActionView = 2131230888;
			
			public const int completeStep = 2131230889;
			
			public const int confirmButtombar = 2131230890;
			
			public const int confirmcode = 2131230892;
			
			public const int confirmcodeInput = 2131230893;
			
			public const int ConfirmCodeValid = 2131230727;
			
			public const int confirmPasswordLabel = 2131230891;
			
			public const int ContactButton = 2131230728;
			
			public const int contactImage = 2131230894;
			
			public const int contactInformationText = 2131230896;
			
			public const int contactInformationTextValue = 2131230897;
			
			public const int contactInfoTextLayout = 2131230895;
			
			public const int ContactName = 2131230729;
			
			public const int ContactNameTitle = 2131230730;
			
			public const int ContacttoEvbeNex = 2131230731;
			
			public const int contactView = 2131230898;
			
			public const int container = 2131230899;
			
			public const int Content = 2131230732;
			
			public const int content = 2131230900;
			
			public const int ContentEdit = 2131230733;
			
			public const int contentFrame = 2131230901;
			
			public const int contentLayout = 2131230902;
			
			public const int contentPanel = 2131230903;
			
			public const int contentTitle = 2131230904;
			
			public const int content_stub = 2131230905;
			
			public const int controlsBar = 2131230906;
			
			public const int coordinator = 2131230907;
			
			public const int copyOrderLayout = 2131230908;
			
			public const int countBar = 2131230909;
			
			public const int countId = 2131230910;
			
			public const int createBar = 2131230911;
			
			public const int createdDate = 2131230912;
			
			public const int creditBalanceText = 2131230913;
			
			public const int creditBalanceUpdateTimeText = 2131230914;
			
			public const int creditBalanceValue = 2131230915;
			
			public const int CTRL = 2131230725;
			
			public const int ctvCombinedText1 = 2131230916;
			
			public const int ctvCombinedText2 = 2131230917;
			
			public const int ctvDateTime = 2131230918;
			
			public const int ctvDetailDateTime = 2131230919;
			
			public const int ctvDetailTitle = 2131230920;
			
			public const int ctvItemTitle = 2131230921;
			
			public const int ctvNoPromotion = 2131230922;
			
			public const int ctvProductDetail = 2131230923;
			
			public const int ctvProductName = 2131230924;
			
			public const int ctvTool = 2131230925;
			
			public const int currentCusCount = 2131230926;
			
			public const int custom = 2131230927;
			
			public const int customerbar = 2131230942;
			
			public const int CustomerCode = 2131230734;
			
			public const int customerCodeArrowImage = 2131230929;
			
			public const int customerCodeLayout = 2131230930;
			
			public const int customerCodeSalesVolumeLayout = 2131230931;
			
			public const int customerCodeSalesVolumes = 2131230932;
			
			public const int customerCodeSelectRow = 2131230933;
			
			public const int customerCodeTitle = 2131230934;
			
			public const int customerInfoArrowImage = 2131230935;
			
			public const int customerInfoSalesVolumeLayout = 2131230936;
			
			public const int customerInfoSalesVolumes = 2131230937;
			
			public const int customerInfoTitle = 2131230938;
			
			public const int customerName = 2131230939;
			
			public const int CustomerName = 2131230735;
			
			public const int customerProContainer = 2131230940;
			
			public const int customerProRequest = 2131230941;
			
			public const int CustomerTypeText = 2131230736;
			
			public const int CustomerTypeVal = 2131230737;
			
			public const int customPanel = 2131230928;
			
			public const int dark = 2131230943;
			
			public const int decor_content_parent = 2131230945;
			
			public const int default_activity_button = 2131230946;
			
			public const int deHuesLogoContain = 2131230944;
			
			public const int DeleteVisist = 2131230738;
			
			public const int deliveryAddressEditText = 2131230947;
			
			public const int deliveryAddressSelectRow = 2131230948;
			
			public const int deliveryDateTitle = 2131230949;
			
			public const int design_bottom_sheet = 2131230950;
			
			public const int design_menu_item_action_area = 2131230951;
			
			public const int design_menu_item_action_area_stub = 2131230952;
			
			public const int design_menu_item_text = 2131230953;
			
			public const int design_navigation_view = 2131230954;
			
			public const int detailContainer = 2131230955;
			
			public const int detailsOrderItemTable = 2131230956;
			
			public const int dimensions = 2131230957;
			
			public const int direct = 2131230958;
			
			public const int disableHome = 2131230959;
			
			public const int discountMonthText = 2131230960;
			
			public const int divider = 2131230961;
			
			public const int divider1 = 2131230962;
			
			public const int divider2 = 2131230963;
			
			public const int dividerId = 2131230964;
			
			public const int dividerId2 = 2131230965;
			
			public const int downloadIcon = 2131230966;
			
			public const int editDeleteUpdate = 2131230968;
			
			public const int editOrderLayout = 2131230969;
			
			public const int EditReport = 2131230739;
			
			public const int EditVisit = 2131230740;
			
			public const int edit_query = 2131230970;
			
			public const int eInvoiceList = 2131230967;
			
			public const int email = 2131230971;
			
			public const int emailLabel = 2131230972;
			
			public const int emptyCartIcon = 2131230973;
			
			public const int enButtonMenu = 2131230974;
			
			public const int end = 2131230975;
			
			public const int end_padder = 2131230976;
			
			public const int enterAlways = 2131230977;
			
			public const int enterAlwaysCollapsed = 2131230978;
			
			public const int erpOrderGridView = 2131230979;
			
			public const int erpStatusIcon = 2131230980;
			
			public const int EstimateDate = 2131230741;
			
			public const int exitUntilCollapsed = 2131230981;
			
			public const int exo_artwork = 2131230982;
			
			public const int exo_content_frame = 2131230983;
			
			public const int exo_controller = 2131230984;
			
			public const int exo_controller_placeholder = 2131230985;
			
			public const int exo_duration = 2131230986;
			
			public const int exo_ffwd = 2131230987;
			
			public const int exo_next = 2131230988;
			
			public const int exo_overlay = 2131230989;
			
			public const int exo_pause = 2131230990;
			
			public const int exo_play = 2131230991;
			
			public const int exo_position = 2131230992;
			
			public const int exo_prev = 2131230993;
			
			public const int exo_progress = 2131230994;
			
			public const int exo_repeat_toggle = 2131230995;
			
			public const int exo_rew = 2131230996;
			
			public const int exo_shuffle = 2131230997;
			
			public const int exo_shutter = 2131230998;
			
			public const int exo_subtitles = 2131230999;
			
			public const int expanded_menu = 2131231001;
			
			public const int expand_activities_button = 2131231000;
			
			public const int FactoryHotline = 2131230743;
			
			public const int factorySelectRow = 2131231002;
			
			public const int favorite = 2131231003;
			
			public const int favoriteText = 2131231004;
			
			public const int favorite_layout = 2131231005;
			
			public const int fbButton = 2131231006;
			
			public const int fileName = 2131231007;
			
			public const int fill = 2131231008;
			
			public const int filled = 2131231011;
			
			public const int fill_horizontal = 2131231009;
			
			public const int fill_vertical = 2131231010;
			
			public const int filter = 2131231012;
			
			public const int filterAmount = 2131231013;
			
			public const int filterId = 2131231014;
			
			public const int filterLayout = 2131231015;
			
			public const int filterList = 2131231016;
			
			public const int filterTitle = 2131231017;
			
			public const int fit = 2131231018;

			public const int @fixed = 2131231019;
			
			public const int fixed_height = 2131231020;
			
			public const int fixed_width = 2131231021;
			
			public const int foodUsedLabel = 2131231022;
			
			public const int forever = 2131231023;
			
			public const int forgotPasswordLayout = 2131231024;
			
			public const int forgotPasswordRow = 2131231025;
			
			public const int fullName = 2131231026;

			public const int fullWidthPopupContainer = 2131231027;
			
			public const int fullWidthPopupLayout = 2131231028;
			
			public const int FUNCTION = 2131230742;
			
			public const int ghost_view = 2131231029;
			
			public const int givThumbNailImage = 2131231030;
			
			public const int gone = 2131231031;
			
			public const int groupButton = 2131231032;
			
			public const int group_divider = 2131231033;
			
			public const int headerBar = 2131231034;
			
			public const int hintLabel = 2131231035;
			
			public const int History = 2131230744;
			
			public const int historyLayout = 2131231036;
			
			public const int home = 2131231037;
			
			public const int homeAsUp = 2131231038;
			
			public const int hotlineImage = 2131231039;
			
			public const int hotlineText = 2131231040;
			
			public const int icon = 2131231041;
			
			public const int iconCalendar = 2131231042;
			
			public const int iconClear = 2131231043;
			
			public const int iconDownload = 2131231044;
			
			public const int iconOrderItem = 2131231045;
			
			public const int iconTruck = 2131231046;
			
			public const int iconTruck2 = 2131231047;
			
			public const int icon_group = 2131231048;
			
			public const int icon_only = 2131231049;

			public const int ifRoom = 2131231050;
			
			public const int image = 2131231051;
			
			public const int indicator = 2131231052;
			
			public const int indicator1 = 2131231053;
			
			public const int indicator2 = 2131231054;
			
			public const int indicator3 = 2131231055;
			
			public const int indicatorLayout = 2131231056;
			
			public const int info = 2131231057;
			
			public const int informText = 2131231058;
			
			public const int informText2 = 2131231059;
			
			public const int informText3 = 2131231060;
			
			public const int informText4 = 2131231061;
			
			public const int inputPhoneNumber = 2131231062;
			
			public const int inputView = 2131231063;
			
			public const int invisible = 2131231064;
			
			public const int invoiceNumber = 2131231065;
			
			public const int italic = 2131231066;
			
			public const int itemLayout = 2131231067;
			
			public const int itemList = 2131231068;
			
			public const int item_touch_helper_previous_elevation = 2131231069;
			
			public const int ivArrow = 2131231070;
			
			public const int ivAttachment = 2131231071;
			
			public const int ivBackground = 2131231072;
			
			public const int ivClose = 2131231073;
			
			public const int ivDownload = 2131231074;
			
			public const int ivTool = 2131231075;
			
			public const int labeled = 2131231076;
			
			public const int largeLabel = 2131231077;
			
			public const int layout = 2131231078;
			
			public const int left = 2131231079;
			
			public const int leftIcon = 2131231080;
			
			public const int leftLabel = 2131231081;
			
			public const int light = 2131231082;
			
			public const int line1 = 2131231083;
			
			public const int line3 = 2131231084;
			
			public const int linearLayout = 2131231086;
			
			public const int lineChart = 2131231085;
			
			public const int listId = 2131231087;
			
			public const int listMode = 2131231088;
			
			public const int listProduct = 2131231089;
			
			public const int list_item = 2131231090;
			
			public const int loginLayout = 2131231091;
			
			public const int logoContent = 2131231092;
			
			public const int logoImage = 2131231093;
			
			public const int logoSioux = 2131231094;
			
			public const int logoThreeStar = 2131231095;
			
			public const int logout = 2131231096;
			
			public const int mainLayout = 2131231097;
			
			public const int mainSettingLayout = 2131231098;
			
			public const int mainTopLayout = 2131231099;
			
			public const int manageOrders = 2131231100;
			
			public const int manageOrdersImage = 2131231101;
			
			public const int manageOrdersText = 2131231102;
			
			public const int masked = 2131231103;
			
			public const int media_actions = 2131231104;
			
			public const int medium = 2131231105;
			
			public const int menuLayout = 2131231106;
			
			public const int menuView = 2131231107;
			
			public const int message = 2131231108;
			
			public const int META = 2131230745;
			
			public const int middle = 2131231109;
			
			public const int millimeterLayout = 2131231110;
			
			public const int mini = 2131231111;
			
			public const int minus = 2131231112;
			
			public const int monthTitle = 2131231113;
			
			public const int mostSearched = 2131231114;
			
			public const int mostSearchedLabel = 2131231115;
			
			public const int mtrl_child_content_container = 2131231116;
			
			public const int mtrl_internal_children_alpha_tag = 2131231117;
			
			public const int multiply = 2131231118;
			
			public const int MvvmCrossTagId = 2131230746;
			
			public const int MvxBindingTagUnique = 2131230747;
			
			public const int myOrder = 2131231119;
			
			public const int MyOrderImage = 2131230748;
			
			public const int MyOrderText = 2131230749;
			
			public const int NameCode = 2131230750;
			
			public const int navigation_header_container = 2131231120;
			
			public const int never = 2131231121;
			
			public const int newPasswordLabel = 2131231122;
			
			public const int newsGridView = 2131231123;
			
			public const int newsImage = 2131231124;
			
			public const int newsList = 2131231125;
			
			public const int noAttachTextView = 2131231126;
			
			public const int nodataIcon = 2131231128;
			
			public const int noPromotionTextLayout = 2131231127;
			
			public const int none = 2131231129;
			
			public const int normal = 2131231130;
			
			public const int notag = 2131231131;
			
			public const int notication_layout = 2131231132;
			
			public const int noticeVesion = 2131231133;
			
			public const int notificationIcon = 2131231134;
			
			public const int notification_background = 2131231135;
			
			public const int notification_main_column = 2131231136;
			
			public const int notification_main_column_container = 2131231137;
			
			public const int NoteHistory = 2131230752;
			
			public const int notifyRateApp = 2131231138;
			
			public const int NotiIcon = 2131230753;
			
			public const int NotReceivedConfirmCode = 2131230751;
			
			public const int numberValue = 2131231139;
			
			public const int okButton = 2131231140;
			
			public const int one = 2131231141;
			
			public const int optionList = 2131231142;
			
			public const int order = 2131231143;
			
			public const int orderImage = 2131231144;
			
			public const int orderInfo = 2131231145;
			
			public const int orderingQuantityTitle = 2131231151;
			
			public const int orderItemLineListView = 2131231146;
			
			public const int OrderName = 2131230754;
			
			public const int orderQuantityLabel = 2131231147;
			
			public const int orderSeparateLine = 2131231148;
			
			public const int orderStep = 2131231149;
			
			public const int orderTotalWeight = 2131231150;
			
			public const int outline = 2131231152;
			
			public const int overlay = 2131231153;
			
			public const int packageLayout = 2131231154;
			
			public const int packageType = 2131231155;
			
			public const int packageTypeGrid = 2131231156;
			
			public const int packed = 2131231157;
			
			public const int parallax = 2131231158;
			
			public const int parent = 2131231159;
			
			public const int parentLayout = 2131231160;
			
			public const int parentPanel = 2131231161;
			
			public const int parent_matrix = 2131231162;
			
			public const int partialWidthPopupContainer = 2131231163;
			
			public const int partialWidthPopupLayout = 2131231164;
			
			public const int password = 2131231165;
			
			public const int passwordInput = 2131231166;
			
			public const int passwordInputField = 2131231167;
			
			public const int passwordLabel = 2131231168;
			
			public const int Paticipant = 2131230755;
			
			public const int pelletSize = 2131231169;
			
			public const int pelletSizeGrid = 2131231170;
			
			public const int percent = 2131231171;
			
			public const int phone = 2131231172;
			
			public const int phone1 = 2131231173;
			
			public const int phone1Image = 2131231174;
			
			public const int phone2 = 2131231175;
			
			public const int phone2Image = 2131231176;
			
			public const int phoneEditText = 2131231177;
			
			public const int phoneInputField = 2131231178;
			
			public const int PhoneNumber = 2131230756;
			
			public const int phoneNumberInformation = 2131231179;
			
			public const int phoneRegistrationLayout = 2131231180;
			
			public const int PhoneText = 2131230757;
			
			public const int PhoneValue = 2131230758;
			
			public const int phoneVerificationLayout = 2131231181;
			
			public const int pin = 2131231182;
			
			public const int playerView = 2131231183;
			
			public const int plus = 2131231184;
			
			public const int popupContent = 2131231185;
			
			public const int popupTitle = 2131231186;
			
			public const int potentialCusCount = 2131231187;
			
			public const int priceNote = 2131231188;
			
			public const int proImage = 2131231189;
			
			public const int proText = 2131231190;
			
			public const int proUnreadText = 2131231191;
			
			public const int processButton = 2131231192;
			
			public const int productCategorySalesVolumes = 2131231193;
			
			public const int productCode = 2131231194;
			
			public const int productCodeSalesVolumes = 2131231195;
			
			public const int productGridView = 2131231196;
			
			public const int productImage = 2131231197;
			
			public const int productImage1 = 2131231198;
			
			public const int productImage2 = 2131231199;
			
			public const int productImage3 = 2131231200;
			
			public const int productImageLayout1 = 2131231201;
			
			public const int productImageLayout2 = 2131231202;
			
			public const int productImageLayout3 = 2131231203;
			
			public const int productList = 2131231204;
			
			public const int productNameEditText = 2131231205;
			
			public const int productOrderView = 2131231206;
			
			public const int productSeparateLine = 2131231207;
			
			public const int productView = 2131231208;
			
			public const int profile = 2131231209;
			
			public const int progressBar = 2131231210;
			
			public const int progress_circular = 2131231211;
			
			public const int progress_horizontal = 2131231212;
			
			public const int qrCode = 2131231213;
			
			public const int qrCodeImage = 2131231214;
			
			public const int quantityInput = 2131231215;
			
			public const int quantityTotalText = 2131231216;
			
			public const int quantityTotalValue = 2131231217;
			
			public const int quantityUnit = 2131231218;
			
			public const int quarterTitle = 2131231219;
			
			public const int question = 2131231220;
			
			public const int questionCreditBalance = 2131231221;
			
			public const int questionDiscountDetails = 2131231222;
			
			public const int radio = 2131231223;
			
			public const int radioButton = 2131231224;
			
			public const int rate1 = 2131231225;
			
			public const int rate2 = 2131231226;
			
			public const int rate3 = 2131231227;
			
			public const int rate4 = 2131231228;
			
			public const int rate5 = 2131231229;
			
			public const int rateLayout1 = 2131231230;
			
			public const int rateLayout2 = 2131231231;
			
			public const int rateLayout3 = 2131231232;
			
			public const int rateLayout4 = 2131231233;
			
			public const int rateLayout5 = 2131231234;
			
			public const int ratingImage = 2131231235;
			
			public const int ratingText = 2131231236;
			
			public const int rddInput = 2131231237;
			
			public const int ReasonOfVisit = 2131230759;
			
			public const int received = 2131231238;
			
			public const int receivedReportGridView = 2131231239;
			
			public const int refresLayout = 2131231241;
			
			public const int refreshableNoAccRecLayout = 2131231242;
			
			public const int refreshableNoEInvoiceLayout = 2131231243;
			
			public const int refreshableNoPromotionLayout = 2131231244;
			
			public const int refreshablePromotionListLayout = 2131231245;
			
			public const int recyclerViewOrder = 2131231240;
			
			public const int regular = 2131231246;
			
			public const int rejected = 2131231247;
			
			public const int rejectedCheckBox = 2131231248;
			
			public const int releaseDayText = 2131231249;
			
			public const int releaseDayValue = 2131231250;
			
			public const int removeAttach1 = 2131231251;
			
			public const int removeAttach2 = 2131231252;
			
			public const int removeAttach3 = 2131231253;
			
			public const int removeIcon = 2131231254;
			
			public const int reportGridView = 2131231255;
			
			public const int requestedDeliveryDate = 2131231258;
			
			public const int requestedDeliveryDateListView = 2131231259;
			
			public const int requestNewCode = 2131231256;
			
			public const int requestNewCodeWithTimer = 2131231257;
			
			public const int Resent = 2131230760;
			
			public const int responseTitle = 2131231260;
			
			public const int right = 2131231261;
			
			public const int rightLabel = 2131231262;
			
			public const int right_icon = 2131231263;
			
			public const int right_side = 2131231264;
			
			public const int SaleMan = 2131230763;
			
			public const int salesOrder = 2131231265;
			
			public const int salesVolume = 2131231266;
			
			public const int salesVolumeDetails = 2131231267;
			
			public const int salesVolumeDetailsLayout = 2131231268;
			
			public const int salesVolumeDetailsSrollView = 2131231269;
			
			public const int save_image_matrix = 2131231270;
			
			public const int save_non_transition_alpha = 2131231271;
			
			public const int save_scale_type = 2131231272;
			
			public const int screen = 2131231273;
			
			public const int scroll = 2131231274;
			
			public const int scrollable = 2131231279;
			
			public const int scrollIndicatorDown = 2131231275;
			
			public const int scrollIndicatorUp = 2131231276;
			
			public const int scrollProductOrderView = 2131231277;
			
			public const int scrollView = 2131231278;
			
			public const int scrollview = 2131231280;
			
			public const int searchBox = 2131231281;
			
			public const int searchHistory = 2131231282;
			
			public const int searchHistoryLabel = 2131231283;
			
			public const int searchImage = 2131231284;
			
			public const int searchInput = 2131231285;
			
			public const int searchResults = 2131231286;
			
			public const int search_badge = 2131231287;
			
			public const int search_bar = 2131231288;
			
			public const int search_button = 2131231289;
			
			public const int search_close_btn = 2131231290;
			
			public const int search_edit_frame = 2131231291;
			
			public const int search_go_btn = 2131231292;
			
			public const int search_mag_icon = 2131231293;
			
			public const int search_plate = 2131231294;
			
			public const int search_src_text = 2131231295;
			
			public const int search_voice_btn = 2131231296;
			
			public const int secondtitlebar = 2131231297;
			
			public const int secondtitlebardivider = 2131231298;
			
			public const int selectCircle = 2131231299;
			
			public const int selected = 2131231302;
			
			public const int selectImage = 2131231300;
			
			public const int select_dialog_listview = 2131231301;
			
			public const int sendButton = 2131231303;
			
			public const int senderInfoLayout = 2131231305;
			
			public const int sendSms = 2131231304;
			
			public const int separateLine = 2131231306;
			
			public const int seperator = 2131231307;
			
			public const int shareButton = 2131231308;
			
			public const int shareIcon = 2131231309;
			
			public const int shareImage = 2131231310;
			
			public const int shareLayout = 2131231311;
			
			public const int SHIFT = 2131230761;
			
			public const int shortcut = 2131231312;
			
			public const int showCustom = 2131231313;
			
			public const int showHome = 2131231314;
			
			public const int showTitle = 2131231315;
			
			public const int siouxIntroduction = 2131231316;
			
			public const int smallLabel = 2131231317;
			
			public const int SmsText2 = 2131230764;
			
			public const int snackbar_action = 2131231318;
			
			public const int snackbar_text = 2131231319;
			
			public const int snap = 2131231320;
			
			public const int snapMargins = 2131231321;
			
			public const int spacer = 2131231322;
			
			public const int split_action_bar = 2131231323;
			
			public const int spread = 2131231324;
			
			public const int spread_inside = 2131231325;
			
			public const int src_atop = 2131231326;
			
			public const int src_in = 2131231327;
			
			public const int src_over = 2131231328;
			
			public const int standard = 2131231329;
			
			public const int start = 2131231330;
			
			public const int status = 2131231331;
			
			public const int statusId = 2131231332;
			
			public const int statusLayout = 2131231333;
			
			public const int statusNew = 2131231334;
			
			public const int statusValue = 2131231335;
			
			public const int status_bar_latest_event_content = 2131231336;
			
			public const int stepView = 2131231337;
			
			public const int stockInputView = 2131231338;
			
			public const int stockTitle = 2131231339;
			
			public const int stretch = 2131231340;
			
			public const int submenuarrow = 2131231341;
			
			public const int submit_area = 2131231342;
			
			public const int summaryView = 2131231343;
			
			public const int summaryWeight = 2131231344;
			
			public const int supportGridView = 2131231345;
			
			public const int supportMainList = 2131231346;
			
			public const int surface_view = 2131231347;
			
			public const int SYM = 2131230762;
			
			public const int tabMode = 2131231348;
			
			public const int tag1 = 2131231349;
			
			public const int tag2 = 2131231350;
			
			public const int tag3 = 2131231351;
			
			public const int tag4 = 2131231352;
			
			public const int tag5 = 2131231353;
			
			public const int tagTitle = 2131231354;
			
			public const int tag_transition_group = 2131231355;
			
			public const int tag_unhandled_key_event_manager = 2131231356;
			
			public const int tag_unhandled_key_listeners = 2131231357;
			
			public const int TakingArea = 2131230765;
			
			public const int termOfUserContent = 2131231358;
			
			public const int text = 2131231359;
			
			public const int text2 = 2131231360;
			
			public const int textinput_counter = 2131231366;
			
			public const int textinput_error = 2131231367;
			
			public const int textinput_helper_text = 2131231368;
			
			public const int textSpacerNoButtons = 2131231361;
			
			public const int textSpacerNoTitle = 2131231362;
			
			public const int textStart = 2131231363;
			
			public const int texture_view = 2131231369;
			
			public const int textVewId = 2131231364;
			
			public const int text_input_password_toggle = 2131231365;
			
			public const int thin = 2131231370;
			
			public const int thumbnailImageLayout = 2131231371;
			
			public const int time = 2131231372;
			
			public const int title = 2131231373;
			
			public const int titleBar = 2131231374;

			public const int titleDividerNoCustom = 2131231375;
			
			public const int titleFilter = 2131231376;
			
			public const int titleLabel = 2131231377;
			
			public const int titleLayout = 2131231378;
			
			public const int TitleNoteSection = 2131230766;
			
			public const int titleText = 2131231379;
			
			public const int title_template = 2131231380;
			
			public const int toast = 2131231381;
			
			public const int toastLabel = 2131231382;
			
			public const int top = 2131231383;
			
			public const int topBar = 2131231384;
			
			public const int topLayout = 2131231385;
			
			public const int topLeft = 2131231386;
			
			public const int topPanel = 2131231387;
			
			public const int topRight = 2131231388;
			
			public const int topText = 2131231389;
			
			public const int TotalFinalPriceTitle = 2131230767;
			
			public const int totalLable = 2131231390;
			
			public const int TotalOriginalPriceTitle = 2131230768;
			
			public const int totalOriginalPriceTitle = 2131231391;
			
			public const int TotalOriginalPriceValue = 2131230769;
			
			public const int totalPrice = 2131231392;
			
			public const int TotalProvisionalPriceTitle = 2131230770;
			
			public const int TotalProvisionalPriceValue = 2131230771;
			
			public const int totalWeight = 2131231393;
			
			public const int touch_outside = 2131231394;
			
			public const int transition_current_scene = 2131231395;
			
			public const int transition_layout_save = 2131231396;
			
			public const int transition_position = 2131231397;
			
			public const int transition_scene_layoutid_cache = 2131231398;
			
			public const int transition_transform = 2131231399;
			
			public const int truckSearchArea = 2131231400;
			
			public const int tvUpdatedTime = 2131231401;
			
			public const int type = 2131231402;
			
			public const int TypeOfVisit = 2131230772;
			
			public const int uniform = 2131231404;
			
			public const int unit = 2131231405;
			
			public const int unlabeled = 2131231406;
			
			public const int unReadOrderIcon = 2131231403;
			
			public const int up = 2131231407;
			
			public const int updateDate = 2131231408;
			
			public const int updatedTime = 2131231411;
			
			public const int updateNewVersion = 2131231409;
			
			public const int UpdateReport = 2131230773;
			
			public const int updateTimeText = 2131231410;
			
			public const int useLogo = 2131231412;
			
			public const int usernameEditText = 2131231413;
			
			public const int usernameInput = 2131231414;
			
			public const int usernameInputField = 2131231415;
			
			public const int usernameLabel = 2131231416;
			
			public const int ValidSecond = 2131230774;
			
			public const int verificationCodeLabel = 2131231417;
			
			public const int versionText = 2131231418;
			
			public const int video = 2131231419;
			
			public const int videoImage = 2131231420;
			
			public const int videoList = 2131231421;
			
			public const int videoText = 2131231422;
			
			public const int vietLoginAsGuestButton = 2131231423;
			
			public const int vietLoginButton = 2131231424;
			
			public const int vietLoginFieldsLayout = 2131231425;
			
			public const int vietNoAccount = 2131231426;
			
			public const int vietRegisterButton = 2131231427;
			
			public const int vietSelectBtn = 2131231428;
			
			public const int viewNowLayout = 2131231429;
			
			public const int view_offset_helper = 2131231430;
			
			public const int visible = 2131231431;
			
			public const int visitGridView = 2131231432;
			
			public const int visitItemRoundViewId = 2131231433;
			
			public const int vnButtonMenu = 2131231434;
			
			public const int warningGridView = 2131231435;
			
			public const int warningImage = 2131231436;
			
			public const int webView = 2131231437;
			
			public const int webview = 2131231438;
			
			public const int wide = 2131231439;
			
			public const int withText = 2131231440;
			
			public const int wrap = 2131231441;
			
			public const int wrap_content = 2131231442;
			
			public const int wvDetailContent = 2131231443;
			
			public const int yearTitle = 2131231444;
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
	}
}
#pragma warning restore 1591
