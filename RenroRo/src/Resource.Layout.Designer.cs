#pragma warning disable 1591

namespace RenroRo {
	
	
	/// <summary>Fields containing IDs and/or ID arrays.</summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		
		public class Layout
		{
			
			public const int abc_action_bar_title_item = 2130968576;
			
			public const int abc_action_bar_up_container = 2130968577;
			
			public const int abc_action_menu_item_layout = 2130968578;
			
			public const int abc_action_menu_layout = 2130968579;
			
			public const int abc_action_mode_bar = 2130968580;
			
			public const int abc_action_mode_close_item_material = 2130968581;
			
			public const int abc_activity_chooser_view = 2130968582;
			
			public const int abc_activity_chooser_view_list_item = 2130968583;
			
			public const int abc_alert_dialog_button_bar_material = 2130968584;
			
			public const int abc_alert_dialog_material = 2130968585;
			
			public const int abc_alert_dialog_title_material = 2130968586;
			
			public const int abc_cascading_menu_item_layout = 2130968587;
			
			public const int abc_dialog_title_material = 2130968588;
			
			public const int abc_expanded_menu_layout = 2130968589;
			
			public const int abc_list_menu_item_checkbox = 2130968590;
			
			public const int abc_list_menu_item_icon = 2130968591;
			
			public const int abc_list_menu_item_layout = 2130968592;
			
			public const int abc_list_menu_item_radio = 2130968593;
			
			public const int abc_popup_menu_header_item_layout = 2130968594;
			
			public const int abc_popup_menu_item_layout = 2130968595;
			
			public const int abc_screen_content_include = 2130968596;
			
			public const int abc_screen_simple = 2130968597;
			
			public const int abc_screen_simple_overlay_action_mode = 2130968598;
			
			public const int abc_screen_toolbar = 2130968599;
			
			public const int abc_search_dropdown_item_icons_2line = 2130968600;
			
			public const int abc_search_view = 2130968601;
			
			public const int abc_select_dialog_material = 2130968602;
			
			public const int abc_tooltip = 2130968603;
			
			public const int AboutActivity = 2130968604;
			
			public const int AboutFragment = 2130968605;
			
			public const int AcceptQuoteAndBookBottomSheetFragmentLayout = 2130968606;
			
			public const int AccountInfoDialog = 2130968607;
			
			public const int AccountsFragment = 2130968608;
			
			public const int AccountsItemLayout = 2130968609;
			
			public const int activity_main = 2130968610;
			
			public const int AddCardFragment = 2130968611;
			
			public const int AddressDetailsFragment = 2130968612;
			
			public const int AddressItemLayout = 2130968613;
			
			public const int AddressSelectionFragment = 2130968614;
			
			public const int amu_info_window = 2130968615;
			
			public const int amu_text_bubble = 2130968616;
			
			public const int amu_webview = 2130968617;
			
			public const int BookAnotherTaxiDialogFragment = 2130968618;
			
			public const int BookingDetailsFragment = 2130968619;
			
			public const int BookingDetailsItemLayout = 2130968620;
			
			public const int BookingEtaItemLayout = 2130968621;
			
			public const int BookingItemLayout = 2130968622;
			
			public const int BookingParentTrackerItemLayout = 2130968623;
			
			public const int BookingPickupTimeItemLayout = 2130968624;
			
			public const int BookingsActivity = 2130968625;
			
			public const int BookingsFragment = 2130968626;
			
			public const int BookingsItemLayout = 2130968627;
			
			public const int BookingsSettingsType = 2130968628;
			
			public const int BookingStatusActivity = 2130968629;
			
			public const int browser_actions_context_menu_page = 2130968630;
			
			public const int browser_actions_context_menu_row = 2130968631;
			
			public const int CancelBookingBottomSheetFragment = 2130968632;
			
			public const int CardSettingsItemLayout = 2130968633;
			
			public const int CardSummeryItemLayout = 2130968634;
			
			public const int CarousalItem = 2130968635;
			
			public const int CarTypeTypePicker = 2130968636;
			
			public const int com_facebook_activity_layout = 2130968637;
			
			public const int com_facebook_device_auth_dialog_fragment = 2130968638;
			
			public const int com_facebook_login_fragment = 2130968639;
			
			public const int com_facebook_smart_device_dialog_fragment = 2130968640;
			
			public const int com_facebook_tooltip_bubble = 2130968641;
			
			public const int ConfirmBookingFragment = 2130968642;
			
			public const int ContactDetailsItemLayout = 2130968643;
			
			public const int ContactsFragment = 2130968644;
			
			public const int CostCentreItemLayout = 2130968645;
			
			public const int CostCentresFragment = 2130968646;
			
			public const int CountryPickerBottomSheetFragment = 2130968647;
			
			public const int CreditCardAVSFragment = 2130968648;
			
			public const int CreditStatusItemLayout = 2130968649;
			
			public const int DataFieldDialog = 2130968650;
			
			public const int DataFieldTimePickupBottomSheetFragmentLayout = 2130968651;
			
			public const int DataTypeCheckboxItemLayout = 2130968652;
			
			public const int DataTypeValueItemLayout = 2130968653;
			
			public const int DatePickerDialogFragmentLayout = 2130968654;
			
			public const int DefaultTipPicker = 2130968655;
			
			public const int design_bottom_navigation_item = 2130968656;
			
			public const int design_bottom_sheet_dialog = 2130968657;
			
			public const int design_layout_snackbar = 2130968658;
			
			public const int design_layout_snackbar_include = 2130968659;
			
			public const int design_layout_tab_icon = 2130968660;
			
			public const int design_layout_tab_text = 2130968661;
			
			public const int design_menu_item_action_area = 2130968662;
			
			public const int design_navigation_item = 2130968663;
			
			public const int design_navigation_item_header = 2130968664;
			
			public const int design_navigation_item_separator = 2130968665;
			
			public const int design_navigation_item_subheader = 2130968666;
			
			public const int design_navigation_menu = 2130968667;
			
			public const int design_navigation_menu_item = 2130968668;
			
			public const int design_text_input_password_icon = 2130968669;
			
			public const int EstimateBottomSheetFragmentLayout = 2130968670;
			
			public const int EstimateFareItem = 2130968671;
			
			public const int FavoriteAddressFragment = 2130968672;
			
			public const int FavoriteFragment = 2130968673;
			
			public const int FavoriteItemLayout = 2130968674;
			
			public const int FavouritesActivity = 2130968675;
			
			public const int FavouritesFragment = 2130968676;
			
			public const int ForgotPasswordDialog = 2130968677;
			
			public const int FreeFormCostCentreItemLayout = 2130968678;
			
			public const int FreeFormPromoCodeItemLayout = 2130968679;
			
			public const int FreeFormRemarksItemLayout = 2130968680;
			
			public const int HeaderItemLayout = 2130968681;
			
			public const int HomeActivity = 2130968682;
			
			public const int HomeFragment = 2130968683;
			
			public const int LoggedOutActivity = 2130968684;
			
			public const int LoginActivity = 2130968685;
			
			public const int LoginFragment = 2130968686;
			
			public const int LogoutConfirmationBottomSheetFragment = 2130968687;
			
			public const int MainActivity = 2130968688;
			
			public const int ManualSplitPaymentItemLayout = 2130968689;
			
			public const int ManualTrackerContactItemLayout = 2130968690;
			
			public const int menu_header = 2130968691;
			
			public const int messenger_button_send_blue_large = 2130968692;
			
			public const int messenger_button_send_blue_round = 2130968693;
			
			public const int messenger_button_send_blue_small = 2130968694;
			
			public const int messenger_button_send_white_large = 2130968695;
			
			public const int messenger_button_send_white_round = 2130968696;
			
			public const int messenger_button_send_white_small = 2130968697;
			
			public const int mr_cast_dialog = 2130968698;
			
			public const int mr_cast_group_item = 2130968699;
			
			public const int mr_cast_group_volume_item = 2130968700;
			
			public const int mr_cast_media_metadata = 2130968701;
			
			public const int mr_cast_route_item = 2130968702;
			
			public const int mr_chooser_dialog = 2130968703;
			
			public const int mr_chooser_list_item = 2130968704;
			
			public const int mr_controller_material_dialog_b = 2130968705;
			
			public const int mr_controller_volume_item = 2130968706;
			
			public const int mr_dialog_header_item = 2130968707;
			
			public const int mr_picker_dialog = 2130968708;
			
			public const int mr_picker_route_item = 2130968709;
			
			public const int mr_playback_control = 2130968710;
			
			public const int mr_volume_control = 2130968711;
			
			public const int mtrl_layout_snackbar = 2130968712;
			
			public const int mtrl_layout_snackbar_include = 2130968713;
			
			public const int NewEditFavoriteItem = 2130968714;
			
			public const int notification_action = 2130968715;
			
			public const int notification_action_tombstone = 2130968716;
			
			public const int notification_media_action = 2130968717;
			
			public const int notification_media_cancel_action = 2130968718;
			
			public const int notification_template_big_media = 2130968719;
			
			public const int notification_template_big_media_custom = 2130968720;
			
			public const int notification_template_big_media_narrow = 2130968721;
			
			public const int notification_template_big_media_narrow_custom = 2130968722;
			
			public const int notification_template_custom_big = 2130968723;
			
			public const int notification_template_icon_group = 2130968724;
			
			public const int notification_template_lines_media = 2130968725;
			
			public const int notification_template_media = 2130968726;
			
			public const int notification_template_media_custom = 2130968727;
			
			public const int notification_template_part_chronometer = 2130968728;
			
			public const int notification_template_part_time = 2130968729;
			
			public const int NotificationItemLayout = 2130968730;
			
			public const int ParentTrackerItemLayout = 2130968731;
			
			public const int PaymentTypePicker = 2130968732;
			
			public const int PinInfoDialog = 2130968733;
			
			public const int place_autocomplete_fragment = 2130968734;
			
			public const int place_autocomplete_item_powered_by_google = 2130968735;
			
			public const int place_autocomplete_item_prediction = 2130968736;
			
			public const int place_autocomplete_progress = 2130968737;
			
			public const int PlaceDetailsFragment = 2130968738;
			
			public const int ProfileActivity = 2130968739;
			
			public const int ProfileFragment = 2130968740;
			
			public const int ProgressDialogFragment = 2130968741;
			
			public const int PromocodeItemLayout = 2130968742;
			
			public const int PromoCodesActivity = 2130968743;
			
			public const int PromoCodesFragment = 2130968744;
			
			public const int RatingFragment = 2130968745;
			
			public const int RegisteredCardsFragment = 2130968746;
			
			public const int RegisterUserFragment = 2130968747;
			
			public const int RegistrationVerificationBottomSheetDialogFragmentLayout = 2130968748;
			
			public const int RemarksFragment = 2130968749;
			
			public const int RemarksItemLayout = 2130968750;
			
			public const int RidePayActivity = 2130968751;
			
			public const int RidePayFragment = 2130968752;
			
			public const int ScheduledTimePickupBottomSheetFragmentLayout = 2130968753;
			
			public const int select_dialog_item_material = 2130968754;
			
			public const int select_dialog_multichoice_material = 2130968755;
			
			public const int select_dialog_singlechoice_material = 2130968756;
			
			public const int SettingsActivity = 2130968757;
			
			public const int SettingsFragment = 2130968758;
			
			public const int SettingsItemLayout = 2130968759;
			
			public const int ShareActivity = 2130968760;
			
			public const int ShareFragment = 2130968761;
			
			public const int SingleButtonDialog = 2130968762;
			
			public const int SMSVerificationFragment = 2130968763;
			
			public const int SplashScreenLayout = 2130968764;
			
			public const int SplitFareTrackMyTaxiDialogFragment = 2130968765;
			
			public const int SplitPaymentAddDialogFragment = 2130968766;
			
			public const int SplitPaymentItemLayout = 2130968767;
			
			public const int SplitPaymentsFragment = 2130968768;
			
			public const int SplitPaymentsTransactionToastContainer = 2130968769;
			
			public const int StartupActivity = 2130968770;
			
			public const int StartupFragment = 2130968771;
			
			public const int support_simple_spinner_dropdown_item = 2130968772;
			
			public const int TimePickerDialogFragmentLayout = 2130968773;
			
			public const int TipPicker = 2130968774;
			
			public const int TrackingDetailsFragment = 2130968775;
			
			public const int TripSummaryFragment = 2130968776;
			
			public const int TwoButtonsDialog = 2130968777;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu
		{
			
			public const int loggedout_menu = 2131886080;
			
			public const int main_menu = 2131886081;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class Mipmap
		{
			
			public const int ic_launcher = 2130903040;
			
			public const int ic_launcher_foreground = 2130903041;
			
			public const int ic_launcher_round = 2130903042;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public class Raw
		{
			
			public const int amu_ballon_gx_prefix = 2131296256;
			
			public const int amu_basic_folder = 2131296257;
			
			public const int amu_basic_placemark = 2131296258;
			
			public const int amu_cdata = 2131296259;
			
			public const int amu_default_balloon = 2131296260;
			
			public const int amu_document_nest = 2131296261;
			
			public const int amu_draw_order_ground_overlay = 2131296262;
			
			public const int amu_extended_data = 2131296263;
			
			public const int amu_ground_overlay = 2131296264;
			
			public const int amu_ground_overlay_color = 2131296265;
			
			public const int amu_inline_style = 2131296266;
			
			public const int amu_multigeometry_placemarks = 2131296267;
			
			public const int amu_multiple_placemarks = 2131296268;
			
			public const int amu_nested_folders = 2131296269;
			
			public const int amu_nested_multigeometry = 2131296270;
			
			public const int amu_poly_style_boolean_alpha = 2131296271;
			
			public const int amu_poly_style_boolean_numeric = 2131296272;
			
			public const int amu_unknwown_folder = 2131296273;
			
			public const int amu_unsupported = 2131296274;
			
			public const int amu_visibility_ground_overlay = 2131296275;
			
			public const int Config = 2131296276;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
	}
}
#pragma warning restore 1591
