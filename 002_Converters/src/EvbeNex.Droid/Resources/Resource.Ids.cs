// The resource ids the Android part uses that neither Resource.designer.cs holds (third part of Resource; numbered clear of the others).
namespace EvbeNex.Droid
{
    public partial class Resource
    {
        /// <summary>
        /// Animation resource ids. This group and the other non-partial groups here can't be
        /// declared again under Resource, since C# allows a second declaration of a nested class
        /// only when every declaration of it is partial.
        /// </summary>
        public class Animation
        {
            /// <summary>
            /// Like every constant here, the value is copied into each caller at compile time, so a
            /// change reaches other assemblies only once they are rebuilt. It must also equal the
            /// id the packaged resource carries, because Android finds a resource by this number
            /// alone.
            /// </summary>
            public const int fade_in = 2130771968;

            public const int fade_out = 2130771969;
        }

        /// <summary>
        /// Color resource ids: code turns one into an actual color through the resources, since the
        /// number is an id and not a packed color value.
        /// </summary>
        public class Color
        {
            /// <summary>
            /// The color ids run one apart from 2130968576 up to 2130968599, one value per name.
            /// </summary>
            public const int active_calendar = 2130968576;

            public const int alt_row = 2130968577;

            public const int black = 2130968578;

            public const int blue = 2130968579;

            public const int c_blue = 2130968580;

            public const int c_gray = 2130968581;

            public const int cytatix = 2130968582;

            public const int dark_gray = 2130968583;

            public const int darker_gray = 2130968584;

            public const int gray = 2130968585;

            public const int gray_for_status = 2130968586;

            public const int green = 2130968587;

            public const int light_blue = 2130968588;

            public const int light_gray = 2130968589;

            public const int lighter_blue = 2130968590;

            /// <summary>
            /// Though listed between lighter_blue and lighter_gray, koudijs takes 2130968599, the
            /// value after xml_select_grey, so the order of declaration does not follow the ids.
            /// </summary>
            public const int koudijs = 2130968599;

            public const int lighter_gray = 2130968591;

            public const int main_blue = 2130968592;

            public const int main_blue_menu = 2130968593;

            public const int orange = 2130968594;

            public const int red = 2130968595;

            public const int white = 2130968596;

            public const int windmill = 2130968597;

            public const int xml_select_grey = 2130968598;
        }

        /// <summary>
        /// Dimension resource ids; like colors, they must be resolved through the resources, in
        /// this case into sizes.
        /// </summary>
        public class Dimension
        {
            /// <summary>
            /// The dimension ids run one apart from 2131034112 up to single_layout_margin at
            /// 2131034124.
            /// </summary>
            public const int DielementListHeaderHight = 2131034112;

            /// <summary>
            /// The 40dp is part of the name only: the constant holds an id, and the size itself
            /// comes from the resource.
            /// </summary>
            public const int button_size_medium_40dp = 2131034113;

            public const int double_layout_margin = 2131034114;

            public const int erp_code_item_height = 2131034115;

            public const int logo_img_height = 2131034116;

            public const int logo_img_width = 2131034117;

            public const int news_main_img_width = 2131034118;

            public const int news_warning_item_width = 2131034119;

            public const int order_item_height = 2131034120;

            public const int padding10 = 2131034121;

            public const int product_main_img_width = 2131034122;

            public const int req_date_item_height = 2131034123;

            public const int single_layout_margin = 2131034124;

            /// <summary>
            /// einvoice_item_height stands outside that run, at 2131099753; like every id here, it
            /// must not share a value with another constant of Resource.
            /// </summary>
            public const int einvoice_item_height = 2131099753;
        }

        /// <summary>
        /// Drawable resource ids, one apart in the order listed, from ic_arrived at 2131099648 to
        /// xml_pellet_right_select at 2131099692.
        /// </summary>
        public class Drawable
        {
            public const int ic_arrived = 2131099648;

            public const int ic_check = 2131099649;

            public const int ic_confirm = 2131099650;

            public const int ic_contract = 2131099651;

            public const int ic_cross = 2131099652;

            public const int ic_delivered = 2131099653;

            public const int ic_delivering = 2131099654;

            public const int ic_departed = 2131099655;

            public const int ic_evbenex_logo = 2131099656;

            public const int ic_important_small = 2131099657;

            public const int ic_imported = 2131099658;

            public const int ic_importing = 2131099659;

            public const int ic_in_delivery_small = 2131099660;

            public const int ic_in_progress_warning_small = 2131099661;

            public const int ic_notification_news = 2131099662;

            public const int ic_notification_order = 2131099663;

            public const int ic_notification_support = 2131099664;

            public const int ic_pending = 2131099665;

            public const int ic_receive = 2131099666;

            public const int ic_success = 2131099667;

            public const int ic_support_request = 2131099668;

            /// <summary>
            /// A drawable id has a different value from any Color id with a similar name, so
            /// Color.light_gray can't stand in for l_gray.
            /// </summary>
            public const int l_gray = 2131099669;

            public const int v3_circle_and_empty_1 = 2131099670;

            public const int v3_circle_and_empty_2 = 2131099671;

            public const int xml_bg_button_blue = 2131099672;

            public const int xml_bg_button_high_light_bright = 2131099673;

            public const int xml_bg_highlight_corner_blue_small = 2131099674;

            public const int xml_bg_highlight_corner_grey_small = 2131099675;

            public const int xml_bg_invoice_after_paid = 2131099676;

            public const int xml_bg_invoice_new_issue = 2131099677;

            public const int xml_bg_menu_untouch = 2131099678;

            public const int xml_bg_round_gray = 2131099679;

            public const int xml_bg_round_green = 2131099680;

            public const int xml_bg_round_red = 2131099681;

            public const int xml_bg_round_yellow = 2131099682;

            public const int xml_bg_underline_overview_button = 2131099683;

            public const int xml_bg_underline_overview_button_after_paid = 2131099684;

            public const int xml_icon_arrow_double_down = 2131099685;

            public const int xml_icon_arrow_single_down = 2131099686;

            public const int xml_icon_calendar = 2131099687;

            public const int xml_icon_share = 2131099688;

            /// <summary>
            /// The pellet drawables come as four ids, left and right, each in a select and a
            /// deselect form.
            /// </summary>
            public const int xml_pellet_left_deselect = 2131099689;

            public const int xml_pellet_left_select = 2131099690;

            public const int xml_pellet_right_deselect = 2131099691;

            public const int xml_pellet_right_select = 2131099692;
        }

        public partial class Id
        {
            /// <summary>
            /// The Id group is partial, so other declarations of Resource.Id may add view ids, but
            /// a name declared twice fails the build as a duplicate member. attached1 to attached3
            /// take 2131231501 to 2131231503, which opens the lower-case run.
            /// </summary>
            public const int attached1 = 2131231501;

            public const int attached2 = 2131231502;

            public const int attached3 = 2131231503;

            public const int calendar_view = 2131231504;

            public const int camLeftBtn = 2131231505;

            public const int camLogoLayout = 2131231506;

            public const int confirmCode = 2131231507;

            public const int data_lst_support = 2131231508;

            public const int description = 2131231509;

            public const int detail_tutorial_tag_group = 2131231510;

            public const int done_text_view = 2131231511;

            public const int gridview = 2131231512;

            /// <summary>
            /// ImageScrollView and the other names starting with a capital letter hold the lowest
            /// view ids, 2131231488 to 2131231500, though they are listed among the rest.
            /// </summary>
            public const int ImageScrollView = 2131231488;

            public const int imageview_productorderitem_add = 2131231513;

            public const int imageview_productorderitem_productimage = 2131231514;

            public const int imageview_productorderitem_remove = 2131231515;

            public const int Indicator1 = 2131231489;

            public const int Indicator2 = 2131231490;

            public const int Indicator3 = 2131231491;

            /// <summary>
            /// ContentInputView finds the edit box of an InputFieldWithTitle by this id, so it must
            /// be the id of an EditText inside that control's layout. If no view there has it, the
            /// constructor fails when it subscribes to TextChanged.
            /// </summary>
            public const int inputfieldwithtitle_content = 2131231592;

            /// <summary>
            /// Plays the same part for InputRow, within the InputRowView layout.
            /// </summary>
            public const int inputrow_content = 2131231593;

            public const int item_layout = 2131231516;

            public const int IvDownload = 2131231492;

            public const int lin_lay_customer_code = 2131231517;

            public const int linearlayout_orderitemlineitem_titlelayout = 2131231518;

            /// <summary>
            /// This id names a view in a layout and has no link in value to the LineChart class;
            /// FindViewById with it returns whichever view carries the id.
            /// </summary>
            public const int LineChart = 2131231493;

            public const int listview_orderitemlinetable_itemlist = 2131231519;

            public const int listview_productorderitem_reqdeliverydateitems = 2131231520;

            public const int lstEvbeNexNews = 2131231521;

            public const int lv_customer_code_sales_volume = 2131231522;

            public const int lv_product_category = 2131231523;

            public const int lv_product_code = 2131231524;

            public const int noAttachText = 2131231525;

            /// <summary>
            /// NumberInputView.Init finds its number EditText by this id and subscribes to its text
            /// changes at once.
            /// </summary>
            public const int numberinputview_number = 2131231594;

            /// <summary>
            /// This is a different id from numberinputview_number and numberinputview_sum, which
            /// are the only two that NumberInputView looks up.
            /// </summary>
            public const int numberinputview_productorderitem_sumweight = 2131231526;

            /// <summary>
            /// NumberInputView.Init finds the sum TextView by this id.
            /// </summary>
            public const int numberinputview_sum = 2131231595;

            public const int OkButton = 2131231494;

            public const int openedCamLogoLayout = 2131231527;

            public const int option_list = 2131231528;

            public const int phoneNumber = 2131231529;

            public const int popup_text_webView = 2131231530;

            public const int popup_title = 2131231531;

            public const int product_frame_scr_view = 2131231532;

            public const int product_header_recycler_view = 2131231533;

            public const int product_order_view = 2131231534;

            public const int product_recycler_view = 2131231535;

            public const int ProductImage1 = 2131231495;

            public const int ProductImage2 = 2131231496;

            public const int ProductImage3 = 2131231497;

            public const int ProductImageFrame1 = 2131231498;

            public const int ProductImageFrame2 = 2131231499;

            public const int ProductImageFrame3 = 2131231500;

            /// <summary>
            /// rating1 to rating5 are consecutive, 2131231536 to 2131231540.
            /// </summary>
            public const int rating1 = 2131231536;

            public const int rating2 = 2131231537;

            public const int rating3 = 2131231538;

            public const int rating4 = 2131231539;

            public const int rating5 = 2131231540;

            /// <summary>
            /// remove_image1 to remove_image3 follow at 2131231541 to 2131231543.
            /// </summary>
            public const int remove_image1 = 2131231541;

            public const int remove_image2 = 2131231542;

            public const int remove_image3 = 2131231543;

            public const int requesteddeliverydateitem_weight = 2131231544;

            public const int rightBtnSubscribeCamView = 2131231545;

            public const int rightBtnSubscribeVietView = 2131231546;

            public const int rlFullPopupContainer = 2131231547;

            public const int rlFullScreenIndicator = 2131231548;

            public const int rlOverlayFullPopup = 2131231549;

            public const int rlOverlayPartialPopup = 2131231550;

            public const int rlPartialPopupContainer = 2131231551;

            /// <summary>
            /// selectrow_content and the four input and number ids above take 2131231592 to
            /// 2131231596, the values after wvContent.
            /// </summary>
            public const int selectrow_content = 2131231596;

            public const int sendText = 2131231552;

            public const int shareIconLayout = 2131231553;

            public const int subscribeAndBuyBtn = 2131231554;

            public const int subscribeAndBuyBtnCamView = 2131231555;

            public const int subscribeLeftBtn = 2131231556;

            public const int tableTutorialImages = 2131231557;

            public const int textview_productorderitem_deliverydatetitle = 2131231558;

            public const int textview_productorderitem_orderingquantitytitle = 2131231559;

            public const int textview_productorderitem_productcode = 2131231560;

            public const int textview_productorderitem_stocktitle = 2131231561;

            public const int textview_requesteddeliverydateitem_reqdeliverydate = 2131231562;

            public const int title_text = 2131231563;

            public const int tutorial_detail_content_web_view = 2131231564;

            /// <summary>
            /// tv_no_tag and the tv_tag ids take 2131231568 to 2131231574, after tvToastText,
            /// though they are listed before tvRequestNewCode.
            /// </summary>
            public const int tv_no_tag = 2131231568;

            public const int tv_tag = 2131231569;

            /// <summary>
            /// tv_tag_0 to tv_tag_4 are consecutive; a further tv_tag_5 could not take 2131231575,
            /// which belongs to v3_productdetail_image_1.
            /// </summary>
            public const int tv_tag_0 = 2131231570;

            public const int tv_tag_1 = 2131231571;

            public const int tv_tag_2 = 2131231572;

            public const int tv_tag_3 = 2131231573;

            public const int tv_tag_4 = 2131231574;

            public const int tvRequestNewCode = 2131231565;

            public const int tvRequestNewCodeWithTimer = 2131231566;

            public const int tvToastText = 2131231567;

            /// <summary>
            /// The three image ids and the three indicator ids are each consecutive, 2131231575 to
            /// 2131231577 and 2131231579 to 2131231581, with the scroll view's id between them.
            /// </summary>
            public const int v3_productdetail_image_1 = 2131231575;

            public const int v3_productdetail_image_2 = 2131231576;

            public const int v3_productdetail_image_3 = 2131231577;

            public const int v3_productdetail_image_horizontalScrollView = 2131231578;

            public const int v3_productdetail_indicator_1 = 2131231579;

            public const int v3_productdetail_indicator_2 = 2131231580;

            public const int v3_productdetail_indicator_3 = 2131231581;

            public const int v3_productdetail_web_view = 2131231582;

            public const int v3_productsmain_item_image_listview = 2131231583;

            public const int v3_productsmain_listview = 2131231584;

            public const int v3_producttabbar = 2131231585;

            public const int v3_sales_status_customer_code_listview = 2131231586;

            public const int v3_sales_status_customer_laout = 2131231587;

            public const int v3_setting_maindetailview = 2131231588;

            public const int videoListview = 2131231589;

            public const int vietLogoLayout = 2131231590;

            /// <summary>
            /// wvContent closes the main run at 2131231591.
            /// </summary>
            public const int wvContent = 2131231591;

            /// <summary>
            /// adgRate, dfiRate and fcrRate stand apart, at 2131231700 to 2131231702.
            /// </summary>
            public const int adgRate = 2131231700;

            public const int dfiRate = 2131231701;

            public const int fcrRate = 2131231702;
        }

        public partial class Layout
        {
            /// <summary>
            /// Layout ids are what SetContentView and LayoutInflater.Inflate take, as
            /// BaseActivityView and the input controls use them. These run one apart from
            /// 2131427584 up to view_tutorial_tag_list at 2131427639. Layout is partial too, so a
            /// name here can't be declared again in another declaration of it.
            /// </summary>
            public const int AnswerResultLayout = 2131427584;

            public const int CAMEditAccountInfoLayout_V3 = 2131427585;

            public const int NewsWarningItemView = 2131427586;

            public const int PopupImageView = 2131427587;

            public const int PopupPickDateView = 2131427588;

            public const int PopupSelectDeliveryAddressView = 2131427589;

            public const int ProductDetailView = 2131427590;

            public const int SalesForCustomerView_V3 = 2131427591;

            public const int SalesForSalesView_V3 = 2131427592;

            public const int SettingsView_V3 = 2131427593;

            public const int SupporterInfo = 2131427594;

            public const int activity_utility = 2131427595;

            public const int base_orderdetail_detail_view = 2131427596;

            public const int base_orderlist_detail_view = 2131427597;

            public const int forgot_password = 2131427598;

            public const int order_filter_view = 2131427599;

            public const int order_view = 2131427600;

            public const int popup_answer_user = 2131427601;

            public const int popup_delete_visit = 2131427602;

            public const int popup_filter_option = 2131427603;

            public const int popup_log_out = 2131427604;

            public const int popup_order_product_view = 2131427605;

            public const int popup_phone_not_exists_layout = 2131427606;

            public const int popup_pick_date_constraints = 2131427607;

            public const int popup_productcode_with_no_price = 2131427608;

            public const int popup_rate_app = 2131427609;

            public const int popup_single_choice_layout = 2131427610;

            public const int popup_successful = 2131427611;

            public const int popup_term_of_use = 2131427612;

            public const int popup_transaction_history = 2131427613;

            public const int popup_unsupported_customer_code_layout = 2131427614;

            public const int popup_updating_product_price_layout = 2131427615;

            public const int popup_upgrade_app = 2131427616;

            public const int popup_visit_report_history = 2131427617;

            public const int popup_visitor_question = 2131427618;

            public const int salesstaff_orderlist_detail_view = 2131427619;

            public const int staff_order_filter_view = 2131427620;

            public const int update_password = 2131427621;

            public const int v3_productsmainview = 2131427622;

            public const int verification_code = 2131427623;

            public const int video_fullscreen_view = 2131427624;

            public const int video_item_view = 2131427625;

            public const int video_list_view = 2131427626;

            public const int view_base_tutorial_list = 2131427627;

            public const int view_order_item_line_table = 2131427628;

            public const int view_popup_add_product_from_detail = 2131427629;

            public const int view_popup_delete_potential_customer = 2131427630;

            public const int view_popup_terms_and_conditions = 2131427631;

            public const int view_product_order_item = 2131427632;

            public const int view_questions_user = 2131427633;

            public const int view_salesvolume_base = 2131427634;

            public const int view_salesvolume_filter_for_customer = 2131427635;

            public const int view_salesvolume_filter_for_sales = 2131427636;

            public const int view_support_main = 2131427637;

            public const int view_tutorial_detail = 2131427638;

            public const int view_tutorial_tag_list = 2131427639;

            /// <summary>
            /// The last three layout ids leave a gap and start again at 2131427850.
            /// </summary>
            public const int SalesVolumeStatisticItemView = 2131427850;

            public const int TagSelectPopupItemView = 2131427851;

            public const int TagSelectPopupView = 2131427852;
        }

        /// <summary>
        /// Mipmap resource ids; blur_btn and focus_btn are consecutive.
        /// </summary>
        public class Mipmap
        {
            public const int blur_btn = 2131558400;

            public const int focus_btn = 2131558401;
        }

        /// <summary>
        /// Style resource ids; a style id names a whole style rather than an attribute, and it is
        /// not an index into the Styleable arrays.
        /// </summary>
        public class Style
        {
            public const int InfoRowTextStyle = 2131623936;

            public const int Text_10sp_Normal_Black = 2131623937;
        }

        /// <summary>
        /// Each Styleable array lists attribute ids. Obtaining styled attributes with one returns a
        /// TypedArray whose index i reads the array's i-th attribute, so the order within each
        /// array matters.
        /// </summary>
        public class Styleable
        {
            /// <summary>
            /// C# allows no constant arrays, so these are static fields.
            /// </summary>
            public static int[] CustomTextView = new int[] { 2130837504 };

            /// <summary>
            /// custom_button holds three attributes, so its TypedArray has indices 0 to 2, in this
            /// order.
            /// </summary>
            public static int[] custom_button = new int[] { 2130837505, 2130837506, 2130837507 };

            public static int[] custom_list_view = new int[] { 2130837508 };

            public static int[] item_focus_changed = new int[] { 2130837509 };

            public static int[] order_item_line_list_view = new int[] { 2130837510 };

            /// <summary>
            /// order_item_line_list_view_height_row is the index into order_item_line_list_view:
            /// index 0 of its TypedArray reads attribute 2130837510, the array's only entry.
            /// </summary>
            public const int order_item_line_list_view_height_row = 0;
        }
    }
}
