#pragma warning disable 1591

namespace EvbeNex.Droid {
	
	
	public partial class Resource {
		
		public class Integer {
			
			public const int abc_config_activityDefaultDur = 2131296256;
			
			public const int abc_config_activityShortDur = 2131296257;
			
			public const int app_bar_elevation_anim_duration = 2131296258;
			
			public const int bottom_sheet_slide_duration = 2131296259;
			
			public const int cancel_button_image_alpha = 2131296260;
			
			public const int config_tooltipAnimTime = 2131296261;
			
			public const int design_snackbar_text_max_lines = 2131296262;
			
			public const int design_tab_indicator_anim_duration_ms = 2131296263;
			
			public const int google_play_services_version = 2131296264;
			
			public const int hide_password_duration = 2131296265;
			
			public const int mtrl_btn_anim_delay_ms = 2131296266;
			
			public const int mtrl_btn_anim_duration_ms = 2131296267;
			
			public const int mtrl_chip_anim_duration = 2131296268;
			
			public const int mtrl_tab_indicator_anim_duration_ms = 2131296269;
			
			public const int show_password_duration = 2131296270;
			
			public const int status_bar_notification_info_maxnum = 2131296271;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Interpolator {
			
			public const int mtrl_fast_out_linear_in = 2131361792;
			
			public const int mtrl_fast_out_slow_in = 2131361793;
			
			public const int mtrl_linear = 2131361794;
			
			public const int mtrl_linear_out_slow_in = 2131361795;
			
			static Interpolator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
		}
		
		public partial class Layout {
			
			public const int abc_action_bar_title_item = 2131427328;
			
			public const int abc_action_bar_up_container = 2131427329;
			
			public const int abc_action_menu_item_layout = 2131427330;
			
			public const int abc_action_menu_layout = 2131427331;
			
			public const int abc_action_mode_bar = 2131427332;
			
			public const int abc_action_mode_close_item_material = 2131427333;
			
			public const int abc_activity_chooser_view = 2131427334;
			
			public const int abc_activity_chooser_view_list_item = 2131427335;
			
			public const int abc_alert_dialog_button_bar_material = 2131427336;
			
			public const int abc_alert_dialog_material = 2131427337;
			
			public const int abc_alert_dialog_title_material = 2131427338;
			
			public const int abc_cascading_menu_item_layout = 2131427339;
			
			public const int abc_dialog_title_material = 2131427340;
			
			public const int abc_expanded_menu_layout = 2131427341;
			
			public const int abc_list_menu_item_checkbox = 2131427342;
			
			public const int abc_list_menu_item_icon = 2131427343;
			
			public const int abc_list_menu_item_layout = 2131427344;
			
			public const int abc_list_menu_item_radio = 2131427345;
			
			public const int abc_popup_menu_header_item_layout = 2131427346;
			
			public const int abc_popup_menu_item_layout = 2131427347;
			
			public const int abc_screen_content_include = 2131427348;
			
			public const int abc_screen_simple = 2131427349;
			
			public const int abc_screen_simple_overlay_action_mode = 2131427350;
			
			public const int abc_screen_toolbar = 2131427351;
			
			public const int abc_search_dropdown_item_icons_2line = 2131427352;
			
			public const int abc_search_view = 2131427353;
			
			public const int abc_select_dialog_material = 2131427354;
			
			public const int abc_tooltip = 2131427355;
			
			public const int AboutView = 2131427356;
			
			public const int AccountReceivableItemView = 2131427357;
			
			public const int AccountReceivableNotificationsView = 2131427358;
			
			public const int AddressItemView = 2131427359;
			
			public const int AttachFileItemView = 2131427360;
			
			public const int AttachmentItemView = 2131427361;
			
			public const int BasePasswordView = 2131427362;
			
			public const int BasePopupOkCancelView = 2131427363;
			
			public const int BasePopupView = 2131427364;
			
			public const int BottomBarView = 2131427365;
			
			public const int BottomMenuItemView = 2131427366;
			
			public const int browser_actions_context_menu_page = 2131427367;
			
			public const int browser_actions_context_menu_row = 2131427368;
			
			public const int BusinessInfoNotificationsView = 2131427369;
			
			public const int CamAccountInfoView = 2131427370;
			
			public const int CamEditAccountInfoView = 2131427371;
			
			public const int CategoryLeftMenuItemView = 2131427372;
			
			public const int Chart = 2131427373;
			
			public const int CompleteOrderView = 2131427374;
			
			public const int CreateMyCustomerView = 2131427375;
			
			public const int CreateVisitView = 2131427376;
			
			public const int CurrentAccountReceivableItemView = 2131427377;
			
			public const int CustomerCodeDiscountDetailsItemView = 2131427378;
			
			public const int CustomerCodeDiscountItemView = 2131427379;
			
			public const int CustomerCodeSalesVolumeItemView = 2131427380;
			
			public const int CustomerInfoSalesVolumeItemView = 2131427381;
			
			public const int CustomerPreviewView = 2131427382;
			
			public const int CustomerProRequestView = 2131427383;
			
			public const int design_bottom_navigation_item = 2131427384;
			
			public const int design_bottom_sheet_dialog = 2131427385;
			
			public const int design_layout_snackbar = 2131427386;
			
			public const int design_layout_snackbar_include = 2131427387;
			
			public const int design_layout_tab_icon = 2131427388;
			
			public const int design_layout_tab_text = 2131427389;
			
			public const int design_menu_item_action_area = 2131427390;
			
			public const int design_navigation_item = 2131427391;
			
			public const int design_navigation_item_header = 2131427392;
			
			public const int design_navigation_item_separator = 2131427393;
			
			public const int design_navigation_item_subheader = 2131427394;
			
			public const int design_navigation_menu = 2131427395;
			
			public const int design_navigation_menu_item = 2131427396;
			
			public const int design_text_input_password_icon = 2131427397;
			
			public const int EditOrderView = 2131427398;
			
			public const int EInvoiceItemView = 2131427399;
			
			public const int EInvoiceNotificationsView = 2131427400;
			
			public const int exo_playback_control_view = 2131427401;
			
			public const int exo_simple_player_view = 2131427402;
			
			public const int FarmDealerDetailView = 2131427403;
			
			public const int FarmDealerItemView = 2131427404;
			
			public const int FarmItemView = 2131427405;
			
			public const int ForgotPasswordView = 2131427406;
			
			public const int GreenCircleWithImageSelectItem = 2131427407;
			
			public const int InputFieldWithTitle = 2131427408;
			
			public const int InputRowView = 2131427409;
			
			public const int LoginView = 2131427410;
			
			public const int MasterView = 2131427411;
			
			public const int mtrl_layout_snackbar = 2131427412;
			
			public const int mtrl_layout_snackbar_include = 2131427413;
			
			public const int MyCustomerDetailView = 2131427414;
			
			public const int MyCustomerFilterView = 2131427415;
			
			public const int MyCustomerItemView = 2131427416;
			
			public const int MyCustomerListView = 2131427417;
			
			public const int MyReceivedReportFilterView = 2131427418;
			
			public const int MyReceivedReportListView = 2131427419;
			
			public const int MyReportFilterView = 2131427420;
			
			public const int MyReportListView = 2131427421;
			
			public const int NewsDetailsView = 2131427422;
			
			public const int NewsListItemView = 2131427423;
			
			public const int NewsListView = 2131427424;
			
			public const int NewsMainItemCell = 2131427425;
			
			public const int NewsMainItemView = 2131427426;
			
			public const int NewsMainView = 2131427427;
			
			public const int NewsWarningMainItemCell = 2131427428;
			
			public const int NonWorkingDayContent = 2131427429;
			
			public const int NotificationHeaderItemView = 2131427445;
			
			public const int NotificationListItemView = 2131427446;
			
			public const int notification_action = 2131427430;
			
			public const int notification_action_tombstone = 2131427431;
			
			public const int notification_media_action = 2131427432;
			
			public const int notification_media_cancel_action = 2131427433;
			
			public const int notification_template_big_media = 2131427434;
			
			public const int notification_template_big_media_custom = 2131427435;
			
			public const int notification_template_big_media_narrow = 2131427436;
			
			public const int notification_template_big_media_narrow_custom = 2131427437;
			
			public const int notification_template_custom_big = 2131427438;
			
			public const int notification_template_icon_group = 2131427439;
			
			public const int notification_template_lines_media = 2131427440;
			
			public const int notification_template_media = 2131427441;
			
			public const int notification_template_media_custom = 2131427442;
			
			public const int notification_template_part_chronometer = 2131427443;
			
			public const int notification_template_part_time = 2131427444;
			
			public const int NumberInputView = 2131427447;
			
			public const int OrderDetailView = 2131427448;
			
			public const int OrderFilterView = 2131427449;
			
			public const int OrderHistoryItemView = 2131427450;
			
			public const int OrderItemLineForOrderItemView = 2131427451;
			
			public const int OrderItemLineForTableItemView = 2131427452;
			
			public const int OrderItemLineTable = 2131427453;
			
			public const int OrderListItemView = 2131427454;
			
			public const int OrderListView = 2131427455;
			
			public const int OrderNoteItemView = 2131427456;
			
			public const int OrderStepView = 2131427457;
			
			public const int OrderSubDetailsItemView = 2131427458;
			
			public const int OrderUpdatesNotificationItemView = 2131427459;
			
			public const int OrderView = 2131427460;
			
			public const int PackageTypeItemView = 2131427461;
			
			public const int PelletSizeItemView = 2131427462;
			
			public const int PhoneRegistrationView = 2131427463;
			
			public const int PhoneVerificationView = 2131427464;
			
			public const int PopupAccountReceivableDetailsView = 2131427465;
			
			public const int PopupAddProductFromDetailView = 2131427466;
			
			public const int PopupAnswerUser = 2131427467;
			
			public const int PopupChangePassword = 2131427468;
			
			public const int PopupChooseLocation = 2131427469;
			
			public const int PopupCustomerCodeDiscountDetailsView = 2131427470;
			
			public const int PopupDiscountDebtTermsAndConditionsView = 2131427471;
			
			public const int PopupError = 2131427472;
			
			public const int PopupFilterOption = 2131427473;
			
			public const int PopupFilterOrderItemView = 2131427474;
			
			public const int PopupFilterProductItemView = 2131427475;
			
			public const int PopupFilterTutorial = 2131427476;
			
			public const int PopupImage = 2131427477;
			
			public const int PopupInvalidOrderView = 2131427478;
			
			public const int PopupLogout = 2131427479;
			
			public const int PopupNoteView = 2131427480;
			
			public const int PopupOrderHistoryView = 2131427481;
			
			public const int PopupOrderProductView = 2131427482;
			
			public const int PopupPhoneNotExistsView = 2131427483;
			
			public const int PopupPickDate = 2131427484;
			
			public const int PopupPickQuestion = 2131427485;
			
			public const int PopupProductCodeWithNoPriceView = 2131427486;
			
			public const int PopupRateApp = 2131427487;
			
			public const int PopupSelectCustomerView = 2131427488;
			
			public const int PopupSelectDeliveryAddress = 2131427489;
			
			public const int PopupSelectOptionItem = 2131427490;
			
			public const int PopupSelectRegion = 2131427491;
			
			public const int PopupSingleChoiceItemView = 2131427492;
			
			public const int PopupSingleChoiceView = 2131427493;
			
			public const int PopupSuccess = 2131427494;
			
			public const int PopupTermOfUse = 2131427495;
			
			public const int PopupToolOption = 2131427496;
			
			public const int PopupUnsupportedCustomerCodeView = 2131427497;
			
			public const int PopupUpdatingProductCodePriceView = 2131427498;
			
			public const int PopupUpgradeAppView = 2131427499;
			
			public const int PopupVisitReportHistoryView = 2131427500;
			
			public const int PopupWifiError = 2131427501;
			
			public const int PopupYesNoQuestionView = 2131427502;
			
			public const int ProCustomerView = 2131427503;
			
			public const int ProductCategorySalesVolumeItemView = 2131427504;
			
			public const int ProductCodeItemView = 2131427505;
			
			public const int ProductCodeSalesVolumeItemView = 2131427506;
			
			public const int ProductDetailsView = 2131427507;
			
			public const int ProductFilterView = 2131427508;
			
			public const int ProductListItemView = 2131427509;
			
			public const int ProductListView = 2131427510;
			
			public const int ProductOrderView = 2131427511;
			
			public const int ProductsMainItemCellView = 2131427512;
			
			public const int ProductsMainItemView = 2131427513;
			
			public const int ProductsMainView = 2131427514;
			
			public const int PromotionDetailView = 2131427515;
			
			public const int PromotionItemView = 2131427516;
			
			public const int QuestionDetailsAnswerResult = 2131427517;
			
			public const int QuestionDetailsSenderInfoLayout = 2131427518;
			
			public const int QuestionDetailsView = 2131427519;
			
			public const int QuestionFilterView = 2131427520;
			
			public const int QuestionItemView = 2131427521;
			
			public const int QuestionNewView = 2131427522;
			
			public const int QuestionsSupporterView = 2131427523;
			
			public const int QuestionsUserView = 2131427524;
			
			public const int ReportResponseView = 2131427525;
			
			public const int RequestAccountDeletionContent = 2131427526;
			
			public const int RequestedDeliveryDateItemView = 2131427527;
			
			public const int SalesOrderIdItemView = 2131427528;
			
			public const int SalesOrderView = 2131427529;
			
			public const int SalesStaffOrderFilterView = 2131427530;
			
			public const int SalesStaffOrderItemView = 2131427531;
			
			public const int SalesStaffOrderListView = 2131427532;
			
			public const int SalesVolumeBaseView = 2131427533;
			
			public const int SalesVolumeFilterBaseView = 2131427534;
			
			public const int SalesVolumeFilterForCustomerView = 2131427535;
			
			public const int SalesVolumeFilterForSalesView = 2131427536;
			
			public const int SalesVolumeForCustomerView = 2131427537;
			
			public const int SalesVolumeForSalesView = 2131427538;
			
			public const int SalesVolumeItemView = 2131427539;
			
			public const int ScannerOverlay = 2131427540;
			
			public const int SearchHistory = 2131427541;
			
			public const int SearchHistoryItemView = 2131427542;
			
			public const int SelectCustomerItemView = 2131427546;
			
			public const int SelectRowView = 2131427547;
			
			public const int select_dialog_item_material = 2131427543;
			
			public const int select_dialog_multichoice_material = 2131427544;
			
			public const int select_dialog_singlechoice_material = 2131427545;
			
			public const int SettingView = 2131427548;
			
			public const int SplashView = 2131427549;
			
			public const int SupportMainItemCell = 2131427551;
			
			public const int SupportMainItemView = 2131427552;
			
			public const int SupportMainView = 2131427553;
			
			public const int support_simple_spinner_dropdown_item = 2131427550;
			
			public const int TestViewControlView = 2131427554;
			
			public const int ToolsResultView = 2131427555;
			
			public const int ToolsView = 2131427556;
			
			public const int TutorialDetailsView = 2131427557;
			
			public const int TutorialFilterView = 2131427558;
			
			public const int TutorialListItemView = 2131427559;
			
			public const int TutorialListView = 2131427560;
			
			public const int TutorialTagListView = 2131427561;
			
			public const int UpdatePasswordView = 2131427562;
			
			public const int UpdateReportView = 2131427563;
			
			public const int UsernameRegistrationView = 2131427564;
			
			public const int UtilityView = 2131427565;
			
			public const int VerificationCodeView = 2131427566;
			
			public const int VideoDetailView = 2131427567;
			
			public const int VideoFullScreenView = 2131427568;
			
			public const int VideoListItemView = 2131427569;
			
			public const int VideoListView = 2131427570;
			
			public const int VietAccountInfoView = 2131427571;
			
			public const int VietEditAccountInfoView = 2131427572;
			
			public const int VisitDetailView = 2131427573;
			
			public const int VisitFilterView = 2131427574;
			
			public const int VisitItemNoRoundView = 2131427575;
			
			public const int VisitItemRoundView = 2131427576;
			
			public const int VisitListItemCell = 2131427577;
			
			public const int VisitListView = 2131427578;
			
			public const int VisitMainItemCell = 2131427579;
			
			public const int VisitMainView = 2131427580;
			
			public const int VisitReportHistoryItemView = 2131427581;
			
			public const int zxingscanneractivitylayout = 2131427582;
			
			public const int zxingscannerfragmentlayout = 2131427583;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			public const int abc_action_bar_home_description = 2131492864;
			
			public const int abc_action_bar_up_description = 2131492865;
			
			public const int abc_action_menu_overflow_description = 2131492866;
			
			public const int abc_action_mode_done = 2131492867;
			
			public const int abc_activitychooserview_choose_application = 2131492869;
			
			public const int abc_activity_chooser_view_see_all = 2131492868;
			
			public const int abc_capital_off = 2131492870;
			
			public const int abc_capital_on = 2131492871;
			
			public const int abc_font_family_body_1_material = 2131492872;
			
			public const int abc_font_family_body_2_material = 2131492873;
			
			public const int abc_font_family_button_material = 2131492874;
			
			public const int abc_font_family_caption_material = 2131492875;
			
			public const int abc_font_family_display_1_material = 2131492876;
			
			public const int abc_font_family_display_2_material = 2131492877;
			
			public const int abc_font_family_display_3_material = 2131492878;
			
			public const int abc_font_family_display_4_material = 2131492879;
			
			public const int abc_font_family_headline_material = 2131492880;
			
			public const int abc_font_family_menu_material = 2131492881;
			
			public const int abc_font_family_subhead_material = 2131492882;
			
			public const int abc_font_family_title_material = 2131492883;
			
			public const int abc_menu_alt_shortcut_label = 2131492884;
			
			public const int abc_menu_ctrl_shortcut_label = 2131492885;
			
			public const int abc_menu_delete_shortcut_label = 2131492886;
			
			public const int abc_menu_enter_shortcut_label = 2131492887;
			
			public const int abc_menu_function_shortcut_label = 2131492888;
			
			public const int abc_menu_meta_shortcut_label = 2131492889;
			
			public const int abc_menu_shift_shortcut_label = 2131492890;
			
			public const int abc_menu_space_shortcut_label = 2131492891;
			
			public const int abc_menu_sym_shortcut_label = 2131492892;
			
			public const int abc_prepend_shortcut_label = 2131492893;
			
			public const int abc_search_hint = 2131492894;
			
			public const int abc_searchview_description_clear = 2131492895;
			
			public const int abc_searchview_description_query = 2131492896;
			
			public const int abc_searchview_description_search = 2131492897;
			
			public const int abc_searchview_description_submit = 2131492898;
			
			public const int abc_searchview_description_voice = 2131492899;
			
			public const int abc_shareactionprovider_share_with = 2131492900;
			
			public const int abc_shareactionprovider_share_with_application = 2131492901;
			
			public const int abc_toolbar_collapse_description = 2131492902;
			
			public const int appbar_scrolling_view_behavior = 2131492904;
			
			public const int app_name = 2131492903;
			
			public const int bottom_sheet_behavior = 2131492905;
			
			public const int character_counter_content_description = 2131492906;
			
			public const int character_counter_pattern = 2131492907;
			
			public const int common_google_play_services_enable_button = 2131492908;
			
			public const int common_google_play_services_enable_text = 2131492909;
			
			public const int common_google_play_services_enable_title = 2131492910;
			
			public const int common_google_play_services_install_button = 2131492911;
			
			public const int common_google_play_services_install_text = 2131492912;
			
			public const int common_google_play_services_install_title = 2131492913;
			
			public const int common_google_play_services_notification_ticker = 2131492914;
			
			public const int common_google_play_services_unknown_issue = 2131492915;
			
			public const int common_google_play_services_unsupported_text = 2131492916;
			
			public const int common_google_play_services_update_button = 2131492917;
			
			public const int common_google_play_services_update_text = 2131492918;
			
			public const int common_google_play_services_update_title = 2131492919;
			
			public const int common_google_play_services_updating_text = 2131492920;
			
			public const int common_google_play_services_wear_update_text = 2131492921;
			
			public const int common_open_on_phone = 2131492922;
			
			public const int common_signin_button_text = 2131492923;
			
			public const int common_signin_button_text_long = 2131492924;
			
			public const int default_web_client_id = 2131492925;
			
			public const int exo_controls_fastforward_description = 2131492926;
			
			public const int exo_controls_next_description = 2131492927;
			
			public const int exo_controls_pause_description = 2131492928;
			
			public const int exo_controls_play_description = 2131492929;
			
			public const int exo_controls_previous_description = 2131492930;
			
			public const int exo_controls_repeat_all_description = 2131492931;
			
			public const int exo_controls_repeat_off_description = 2131492932;
			
			public const int exo_controls_repeat_one_description = 2131492933;
			
			public const int exo_controls_rewind_description = 2131492934;
			
			public const int exo_controls_shuffle_description = 2131492935;
			
			public const int exo_controls_stop_description = 2131492936;
			
			public const int fab_scroll_shrink_grow_autohide_behavior = 2131492937;
			
			public const int fab_transformation_scrim_behavior = 2131492938;
			
			public const int fab_transformation_sheet_behavior = 2131492939;
			
			public const int fcm_fallback_notification_channel_label = 2131492940;
			
			public const int firebase_database_url = 2131492941;
			
			public const int gcm_defaultSenderId = 2131492942;
			
			public const int gcm_fallback_notification_channel_label = 2131492943;
			
			public const int google_api_key = 2131492944;
			
			public const int google_app_id = 2131492945;
			
			public const int google_crash_reporting_api_key = 2131492946;
			
			public const int google_storage_bucket = 2131492947;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131492948;
			
			public const int mtrl_chip_close_icon_content_description = 2131492949;
			
			public const int password_toggle_content_description = 2131492950;
			
			public const int path_password_eye = 2131492951;
			
			public const int path_password_eye_mask_strike_through = 2131492952;
			
			public const int path_password_eye_mask_visible = 2131492953;
			
			public const int path_password_strike_through = 2131492954;
			
			public const int s1 = 2131492955;
			
			public const int s2 = 2131492956;
			
			public const int s3 = 2131492957;
			
			public const int s4 = 2131492958;
			
			public const int s5 = 2131492959;
			
			public const int s6 = 2131492960;
			
			public const int search_menu_title = 2131492961;
			
			public const int server_client_id = 2131492962;
			
			public const int status_bar_notification_info_overflow = 2131492963;
			
			public const int view_scroll_translation_autohide_behavior = 2131492964;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
