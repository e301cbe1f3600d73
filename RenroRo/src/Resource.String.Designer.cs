#pragma warning disable 1591

namespace RenroRo {
	
	
	public partial class Resource {
		
		public class String {
			
			public const int abc_action_bar_home_description = 2131361868;
			
			public const int abc_action_bar_up_description = 2131361869;
			
			public const int abc_action_menu_overflow_description = 2131361870;
			
			public const int abc_action_mode_done = 2131361871;
			
			public const int abc_activity_chooser_view_see_all = 2131361872;
			
			public const int abc_activitychooserview_choose_application = 2131361873;
			
			public const int abc_capital_off = 2131361874;
			
			public const int abc_capital_on = 2131361875;
			
			public const int abc_font_family_body_1_material = 2131361896;
			
			public const int abc_font_family_body_2_material = 2131361897;
			
			public const int abc_font_family_button_material = 2131361898;
			
			public const int abc_font_family_caption_material = 2131361899;
			
			public const int abc_font_family_display_1_material = 2131361900;
			
			public const int abc_font_family_display_2_material = 2131361901;
			
			public const int abc_font_family_display_3_material = 2131361902;
			
			public const int abc_font_family_display_4_material = 2131361903;
			
			public const int abc_font_family_headline_material = 2131361904;
			
			public const int abc_font_family_menu_material = 2131361905;
			
			public const int abc_font_family_subhead_material = 2131361906;
			
			public const int abc_font_family_title_material = 2131361907;
			
			public const int abc_menu_alt_shortcut_label = 2131361876;
			
			public const int abc_menu_ctrl_shortcut_label = 2131361877;
			
			public const int abc_menu_delete_shortcut_label = 2131361878;
			
			public const int abc_menu_enter_shortcut_label = 2131361879;
			
			public const int abc_menu_function_shortcut_label = 2131361880;
			
			public const int abc_menu_meta_shortcut_label = 2131361881;
			
			public const int abc_menu_shift_shortcut_label = 2131361882;
			
			public const int abc_menu_space_shortcut_label = 2131361883;
			
			public const int abc_menu_sym_shortcut_label = 2131361884;
			
			public const int abc_prepend_shortcut_label = 2131361885;
			
			public const int abc_search_hint = 2131361886;
			
			public const int abc_searchview_description_clear = 2131361887;
			
			public const int abc_searchview_description_query = 2131361888;
			
			public const int abc_searchview_description_search = 2131361889;
			
			public const int abc_searchview_description_submit = 2131361890;
			
			public const int abc_searchview_description_voice = 2131361891;
			
			public const int abc_shareactionprovider_share_with = 2131361892;
			
			public const int abc_shareactionprovider_share_with_application = 2131361893;
			
			public const int abc_toolbar_collapse_description = 2131361894;
			
			public const int about = 2131362038;
			
			public const int accept = 2131362238;
			
			public const int accept_and_book = 2131362190;
			
			public const int accepted = 2131362304;
			
			public const int accepted_quote = 2131362237;
			
			public const int account = 2131362086;
			
			public const int account_authentication_failed = 2131361982;
			
			public const int account_num = 2131362248;
			
			public const int account_number = 2131362249;
			
			public const int account_pin = 2131362251;
			
			public const int account_suspended = 2131362262;
			
			public const int account_user_suspended = 2131362264;
			
			public const int action_settings = 2131362344;
			
			public const int add_comments = 2131362123;
			
			public const int add_credit_card = 2131362171;
			
			public const int add_favourite = 2131362279;
			
			public const int add_from_contacts = 2131362306;
			
			public const int add_manually = 2131362307;
			
			public const int add_split_payment_contact = 2131362308;
			
			public const int added_mobile_numbers = 2131362317;
			
			public const int address = 2131362271;
			
			public const int addressDetailsSelectedBackgroundTextColor = 2131361964;
			
			public const int addressDetailsSelectedForeTextColor = 2131361965;
			
			public const int address_details = 2131362326;
			
			public const int address_line_2 = 2131362329;
			
			public const int any = 2131362106;
			
			public const int app_name = 2131361924;
			
			public const int app_rating = 2131362122;
			
			public const int appbar_scrolling_view_behavior = 2131361908;
			
			public const int appcenter_token = 2131361941;
			
			public const int auto_add_tip_subtitle = 2131362098;
			
			public const int auto_add_tip_title = 2131362097;
			
			public const int bid = 2131362102;
			
			public const int book = 2131362229;
			
			public const int book_a_taxi = 2131362028;
			
			public const int book_another_taxi = 2131361985;
			
			public const int book_later = 2131362091;
			
			public const int book_now = 2131362089;
			
			public const int booking = 2131362169;
			
			public const int bookingTopViewDetailColor = 2131361961;
			
			public const int bookingTopViewHeadTextColor = 2131361960;
			
			public const int booking_accept = 2131362167;
			
			public const int booking_created = 2131362244;
			
			public const int booking_creation_error = 2131362057;
			
			public const int booking_failed = 2131362245;
			
			public const int booking_num_cancelled = 2131362287;
			
			public const int booking_settings = 2131362160;
			
			public const int booking_update_failed = 2131361984;
			
			public const int booking_update_success = 2131361983;
			
			public const int bookings = 2131362030;
			
			public const int bottom_sheet_behavior = 2131361909;
			
			public const int building_name = 2131362337;
			
			public const int call_driver = 2131362108;
			
			public const int call_operator = 2131362037;
			
			public const int call_phone_permission = 2131361933;
			
			public const int camera_permission = 2131362180;
			
			public const int cancel = 2131361927;
			
			public const int cancel_booking = 2131362247;
			
			public const int cancel_booking_prompt_message = 2131362282;
			
			public const int cancel_registration = 2131362020;
			
			public const int cancelled_booking = 2131362286;
			
			public const int car_number = 2131362079;
			
			public const int car_on_approach = 2131362168;
			
			public const int car_type = 2131362078;
			
			public const int card = 2131362085;
			
			public const int card_deletion_failed = 2131362225;
			
			public const int card_details = 2131362202;
			
			public const int card_exp = 2131362159;
			
			public const int card_holders_name = 2131362206;
			
			public const int card_is_not_supported = 2131362220;
			
			public const int card_number = 2131362203;
			
			public const int card_profile_already_exists = 2131362218;
			
			public const int card_profile_name = 2131362207;
			
			public const int card_profile_name_hint = 2131362210;
			
			public const int card_registration_failed = 2131362223;
			
			public const int card_type = 2131362219;
			
			public const int card_verification_failed = 2131362026;
			
			public const int carousalHighlightColor = 2131361956;
			
			public const int carousalNormalColor = 2131361957;
			
			public const int cash = 2131362084;
			
			public const int change = 2131362334;
			
			public const int change_password_error = 2131361938;
			
			public const int channel_description = 2131361947;
			
			public const int channel_name = 2131361946;
			
			public const int character_counter_content_description = 2131361910;
			
			public const int character_counter_pattern = 2131361911;
			
			public const int com_facebook_device_auth_instructions = 2131361820;
			
			public const int com_facebook_image_download_unknown_error = 2131361821;
			
			public const int com_facebook_internet_permission_error_message = 2131361822;
			
			public const int com_facebook_internet_permission_error_title = 2131361823;
			
			public const int com_facebook_like_button_liked = 2131361824;
			
			public const int com_facebook_like_button_not_liked = 2131361825;
			
			public const int com_facebook_loading = 2131361826;
			
			public const int com_facebook_loginview_cancel_action = 2131361827;
			
			public const int com_facebook_loginview_log_in_button = 2131361828;
			
			public const int com_facebook_loginview_log_in_button_continue = 2131361829;
			
			public const int com_facebook_loginview_log_in_button_long = 2131361830;
			
			public const int com_facebook_loginview_log_out_action = 2131361831;
			
			public const int com_facebook_loginview_log_out_button = 2131361832;
			
			public const int com_facebook_loginview_logged_in_as = 2131361833;
			
			public const int com_facebook_loginview_logged_in_using_facebook = 2131361834;
			
			public const int com_facebook_loginview_logged_in_using_facebook_f1gender = 2131361843;
			
			public const int com_facebook_send_button_text = 2131361835;
			
			public const int com_facebook_share_button_text = 2131361836;
			
			public const int com_facebook_smart_device_instructions = 2131361837;
			
			public const int com_facebook_smart_device_instructions_or = 2131361838;
			
			public const int com_facebook_smart_login_confirmation_cancel = 2131361839;
			
			public const int com_facebook_smart_login_confirmation_continue_as = 2131361840;
			
			public const int com_facebook_smart_login_confirmation_title = 2131361841;
			
			public const int com_facebook_tooltip_default = 2131361842;
			
			public const int common_google_play_services_enable_button = 2131361802;
			
			public const int common_google_play_services_enable_text = 2131361803;
			
			public const int common_google_play_services_enable_title = 2131361804;
			
			public const int common_google_play_services_install_button = 2131361805;
			
			public const int common_google_play_services_install_text = 2131361806;
			
			public const int common_google_play_services_install_title = 2131361807;
			
			public const int common_google_play_services_notification_ticker = 2131361808;
			
			public const int common_google_play_services_unknown_issue = 2131361801;
			
			public const int common_google_play_services_unsupported_text = 2131361809;
			
			public const int common_google_play_services_update_button = 2131361810;
			
			public const int common_google_play_services_update_text = 2131361811;
			
			public const int common_google_play_services_update_title = 2131361812;
			
			public const int common_google_play_services_updating_text = 2131361813;
			
			public const int common_google_play_services_wear_update_text = 2131361814;
			
			public const int common_open_on_phone = 2131361815;
			
			public const int common_signin_button_text = 2131361816;
			
			public const int common_signin_button_text_long = 2131361817;
			
			public const int confirm_booking = 2131362228;
			
			public const int confirm_password = 2131361996;
			
			public const int contact_list_permissions = 2131362292;
			
			public const int contact_number_too_long = 2131362013;
			
			public const int contacts = 2131362309;
			
			public const int cost_centre = 2131362255;
			
			public const int cost_centres = 2131362257;
			
			public const int country = 2131362333;
			
			public const int create_booking_using = 2131362246;
			
			public const int credit_card = 2131362208;
			
			public const int credit_status = 2131362137;
			
			public const int current = 2131362059;
			
			public const int current_destination = 2131362146;
			
			public const int current_password = 2131362041;
			
			public const int current_pickup = 2131362145;
			
			public const int current_promotions = 2131362138;
			
			public const int custom_url_data_data_host = 2131362339;
			
			public const int custom_url_data_data_scheme = 2131362338;
			
			public const int custom_url_data_path_pattern = 2131362340;
			
			public const int customer_details = 2131361992;
			
			public const int customer_name = 2131361925;
			
			public const int declined = 2131362303;
			
			public const int default_car_type_not_in_area = 2131362080;
			
			public const int default_ride_pay_header = 2131362151;
			
			public const int default_web_client_id = 2131361794;
			
			public const int delete = 2131362226;
			
			public const int destination = 2131362076;
			
			public const int destination_address = 2131362077;
			
			public const int destination_required = 2131362088;
			
			public const int details = 2131362231;
			
			public const int disclaimer = 2131362111;
			
			public const int done = 2131362140;
			
			public const int download_and_share_app = 2131362130;
			
			public const int drawer_close = 2131361929;
			
			public const int drawer_open = 2131361928;
			
			public const int driver = 2131362172;
			
			public const int driver_rating = 2131362298;
			
			public const int driver_rating_feedback = 2131362297;
			
			public const int duplicate_fav_name = 2131362281;
			
			public const int edit = 2131362273;
			
			public const int edit_favourite = 2131362274;
			
			public const int email = 2131361989;
			
			public const int email_does_not_belong_to_account = 2131362002;
			
			public const int email_on_approach = 2131362164;
			
			public const int enable_camera_permission = 2131362181;
			
			public const int enable_contact_permission = 2131362293;
			
			public const int enable_phone_permission = 2131361934;
			
			public const int enter_four_digit_pin = 2131362322;
			
			public const int enter_gateway_card_details = 2131362224;
			
			public const int enter_your_promocode = 2131362136;
			
			public const int estimate = 2131362093;
			
			public const int estimate_fare = 2131362094;
			
			public const int eta = 2131362232;
			
			public const int eta_mins = 2131362090;
			
			public const int expire = 2131362133;
			
			public const int expire_on = 2131362134;
			
			public const int expired_card = 2131362157;
			
			public const int expiry_date = 2131362204;
			
			public const int fab_transformation_scrim_behavior = 2131361912;
			
			public const int fab_transformation_sheet_behavior = 2131361913;
			
			public const int facebook = 2131362128;
			
			public const int facebook_app_id = 2131361943;
			
			public const int facebook_app_name = 2131361944;
			
			public const int facebook_login_failed = 2131361970;
			
			public const int failed_to_add_favourite = 2131361971;
			
			public const int failed_to_add_trackmytaxinumbers = 2131361972;
			
			public const int failed_to_delete_favourite = 2131361981;
			
			public const int failed_to_remove_trackmytaxinumbers = 2131361974;
			
			public const int failed_to_update_account = 2131361977;
			
			public const int failed_to_update_defaults = 2131361978;
			
			public const int failed_to_update_favourite = 2131361976;
			
			public const int failed_to_update_settings = 2131361979;
			
			public const int fare_estimate_disclaimer_message = 2131362192;
			
			public const int fare_estimate_disclaimer_title = 2131362191;
			
			public const int favorites = 2131362031;
			
			public const int favourite = 2131362272;
			
			public const int favourite_address = 2131362276;
			
			public const int favourite_name = 2131362275;
			
			public const int favourite_not_serviced = 2131361975;
			
			public const int fb_login_protocol_scheme = 2131361945;
			
			public const int fcm_fallback_notification_channel_label = 2131361818;
			
			public const int firebase_database_url = 2131361795;
			
			public const int firebase_sender_id = 2131361942;
			
			public const int first_name = 2131361993;
			
			public const int first_name_too_long = 2131362010;
			
			public const int forgot_your_password = 2131361991;
			
			public const int forgotten_password = 2131362004;
			
			public const int forgotten_password_email_text = 2131362005;
			
			public const int free_form_cost_centre = 2131362259;
			
			public const int free_form_notes_header_title = 2131362184;
			
			public const int future = 2131362061;
			
			public const int gcm_defaultSenderId = 2131361792;
			
			public const int google_api_key = 2131361796;
			
			public const int google_app_id = 2131361793;
			
			public const int google_crash_reporting_api_key = 2131361797;
			
			public const int google_maps = 2131362113;
			
			public const int google_maps_license_dialog_failed = 2131362118;
			
			public const int google_maps_license_information = 2131362115;
			
			public const int google_storage_bucket = 2131361798;
			
			public const int hello = 2131361923;
			
			public const int help_driver = 2131362099;
			
			public const int help_the_driver_find_you = 2131362186;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131361914;
			
			public const int home = 2131362141;
			
			public const int homeCountry = 2131362341;
			
			public const int inactive_account = 2131362261;
			
			public const int inactive_account_user = 2131362263;
			
			public const int incorrect_password = 2131362052;
			
			public const int invalid_account_number = 2131362265;
			
			public const int invalid_account_pin = 2131362266;
			
			public const int invalid_card_cvv = 2131362216;
			
			public const int invalid_card_details = 2131362213;
			
			public const int invalid_card_expiry = 2131362215;
			
			public const int invalid_card_holder_name = 2131362217;
			
			public const int invalid_card_number = 2131362214;
			
			public const int invalid_card_type = 2131362212;
			
			public const int invalid_contact_number = 2131362012;
			
			public const int invalid_fav_name = 2131362280;
			
			public const int invalid_first_name = 2131362045;
			
			public const int invalid_last_name = 2131362046;
			
			public const int invalid_login_details = 2131362000;
			
			public const int invalid_password = 2131362054;
			
			public const int invalid_payment_method_for_cartype = 2131362082;
			
			public const int invalid_pin = 2131362323;
			
			public const int invalid_profile_details = 2131362044;
			
			public const int invalid_sign_up_details = 2131362008;
			
			public const int invalid_trip = 2131362243;
			
			public const int invalid_user_number = 2131362267;
			
			public const int invalid_user_pin = 2131362268;
			
			public const int invitations_sent = 2131362299;
			
			public const int invite = 2131362301;
			
			public const int invite_your_friends = 2131362126;
			
			public const int last_name = 2131361994;
			
			public const int last_name_too_long = 2131362011;
			
			public const int library_name = 2131361922;
			
			public const int loading = 2131362117;
			
			public const int loading_ellipses = 2131362116;
			
			public const int locationPinOuterFillColorOne = 2131361948;
			
			public const int locationPinOuterFillColorThree = 2131361950;
			
			public const int locationPinOuterFillColorTwo = 2131361949;
			
			public const int log_in = 2131361968;
			
			public const int log_in_with_facebook = 2131361967;
			
			public const int login = 2131361988;
			
			public const int login_failed = 2131361999;
			
			public const int logout = 2131362039;
			
			public const int logout_confirmation_prompt = 2131362200;
			
			public const int logout_confirmed = 2131362201;
			
			public const int long_contact_number = 2131362049;
			
			public const int long_first_name = 2131362047;
			
			public const int long_last_name = 2131362048;
			
			public const int menuIconColor = 2131361953;
			
			public const int menuItemTextColor = 2131361954;
			
			public const int menuLogoutIconColor = 2131361955;
			
			public const int message = 2131362129;
			
			public const int message_driver = 2131362107;
			
			public const int messenger_send_button_text = 2131361819;
			
			public const int min = 2131362233;
			
			public const int mins = 2131362234;
			
			public const int missing_googleplayservices_terminating = 2131361930;
			
			public const int mobile = 2131361995;
			
			public const int more_info_edit = 2131362148;
			
			public const int mr_button_content_description = 2131361844;
			
			public const int mr_cast_button_connected = 2131361845;
			
			public const int mr_cast_button_connecting = 2131361846;
			
			public const int mr_cast_button_disconnected = 2131361847;
			
			public const int mr_cast_dialog_title_view_placeholder = 2131361865;
			
			public const int mr_chooser_searching = 2131361848;
			
			public const int mr_chooser_title = 2131361849;
			
			public const int mr_controller_album_art = 2131361850;
			
			public const int mr_controller_casting_screen = 2131361851;
			
			public const int mr_controller_close_description = 2131361852;
			
			public const int mr_controller_collapse_group = 2131361853;
			
			public const int mr_controller_disconnect = 2131361854;
			
			public const int mr_controller_expand_group = 2131361855;
			
			public const int mr_controller_no_info_available = 2131361856;
			
			public const int mr_controller_no_media_selected = 2131361857;
			
			public const int mr_controller_pause = 2131361858;
			
			public const int mr_controller_play = 2131361859;
			
			public const int mr_controller_stop = 2131361860;
			
			public const int mr_controller_stop_casting = 2131361861;
			
			public const int mr_controller_volume_slider = 2131361862;
			
			public const int mr_dialog_device_header = 2131361866;
			
			public const int mr_dialog_route_header = 2131361867;
			
			public const int mr_system_route_name = 2131361863;
			
			public const int mr_user_route_category_name = 2131361864;
			
			public const int mtrl_chip_close_icon_content_description = 2131361915;
			
			public const int name = 2131362270;
			
			public const int nearbyVehicleFillColor = 2131361951;
			
			public const int nearbyVehicleInnerFillColor = 2131361952;
			
			public const int nearby_places = 2131362147;
			
			public const int new_favourite = 2131362269;
			
			public const int new_invitations = 2131362300;
			
			public const int new_mobile_numbers = 2131362318;
			
			public const int new_password = 2131362042;
			
			public const int next = 2131362335;
			
			public const int next_n_bookings = 2131362056;
			
			public const int no = 2131362284;
			
			public const int no_current_favorite = 2131362179;
			
			public const int no_internet_connectivity = 2131361937;
			
			public const int no_suitable_car_found = 2131362197;
			
			public const int non_service_area = 2131362198;
			
			public const int non_service_area_message = 2131362199;
			
			public const int none = 2131362135;
			
			public const int not_using = 2131362241;
			
			public const int notes = 2131362183;
			
			public const int notification = 2131362170;
			
			public const int notification_settings = 2131362161;
			
			public const int notification_settings_update_failed = 2131361980;
			
			public const int now = 2131362195;
			
			public const int number = 2131362336;
			
			public const int ok = 2131361926;
			
			public const int ok_and_update_default = 2131362081;
			
			public const int on_approach_notifications = 2131362163;
			
			public const int @or = 2131362222;
			
			public const int order_number = 2131362256;
			
			public const int other = 2131362087;
			
			public const int parent_tracker = 2131362034;
			
			public const int parental_pin = 2131362321;
			
			public const int password = 2131361990;
			
			public const int password_do_not_match = 2131362053;
			
			public const int password_mismatch = 2131362009;
			
			public const int password_toggle_content_description = 2131361916;
			
			public const int password_update_failed = 2131362055;
			
			public const int past = 2131362060;
			
			public const int path_password_eye = 2131361917;
			
			public const int path_password_eye_mask_strike_through = 2131361918;
			
			public const int path_password_eye_mask_visible = 2131361919;
			
			public const int path_password_strike_through = 2131361920;
			
			public const int payment = 2131362100;
			
			public const int payment_type = 2131362083;
			
			public const int permission_location_rationale = 2131361931;
			
			public const int permission_not_granted_terminating_app = 2131361932;
			
			public const int pickup = 2131362144;
			
			public const int pickup_address = 2131362143;
			
			public const int pickup_time = 2131362235;
			
			public const int pin = 2131362250;
			
			public const int placeHolderTextColor = 2131361963;
			
			public const int place_autocomplete_clear_button = 2131361799;
			
			public const int place_autocomplete_search_hint = 2131361800;
			
			public const int place_details = 2131362343;
			
			public const int please_confirm_your_booking_details = 2131362230;
			
			public const int please_enter_a_valid_email_address = 2131362001;
			
			public const int please_login_or_signup = 2131361966;
			
			public const int please_retry_again = 2131362027;
			
			public const int please_write_your_comments = 2131362120;
			
			public const int post_code = 2131362332;
			
			public const int preferred_driver = 2131362242;
			
			public const int preferred_service = 2131362103;
			
			public const int privacy_policy = 2131362110;
			
			public const int problem_cancelling_booking = 2131362288;
			
			public const int profile = 2131362032;
			
			public const int profile_update_failed = 2131362050;
			
			public const int promo_codes = 2131362035;
			
			public const int promocode = 2131362101;
			
			public const int promocode_optional = 2131361997;
			
			public const int promocode_verification_failed = 2131362132;
			
			public const int promotion_codes = 2131362131;
			
			public const int quote = 2131362092;
			
			public const int quote_for_trip = 2131362189;
			
			public const int rate_app = 2131362112;
			
			public const int rate_this_app = 2131362119;
			
			public const int rate_your_driver = 2131362296;
			
			public const int recent_locations = 2131362150;
			
			public const int register_cancellation_success = 2131362021;
			
			public const int registeredCardColorDefault = 2131361958;
			
			public const int registeredCardColorNormal = 2131361959;
			
			public const int registered_cards = 2131362155;
			
			public const int registered_credit_card = 2131362154;
			
			public const int registration = 2131362022;
			
			public const int reject = 2131362239;
			
			public const int rejected = 2131362305;
			
			public const int remarks = 2131362236;
			
			public const int @remove = 2131362320;
			
			public const int @required = 2131362260;
			
			public const int requiredTextColor = 2131361962;
			
			public const int resend_invite = 2131362315;
			
			public const int resend_verification_code = 2131362019;
			
			public const int retrieve_my_code = 2131362152;
			
			public const int return_to_active = 2131361986;
			
			public const int revalidate_account = 2131362196;
			
			public const int ride_pay = 2131362029;
			
			public const int ridepay_booking_creation_error = 2131362058;
			
			public const int roaming = 2131362153;
			
			public const int save = 2131362178;
			
			public const int save_details = 2131362040;
			
			public const int scan_your_card = 2131362209;
			
			public const int search = 2131362277;
			
			public const int search_address = 2131362149;
			
			public const int search_contacts = 2131362325;
			
			public const int search_menu_title = 2131361895;
			
			public const int security_code = 2131362205;
			
			public const int security_code_for_driver = 2131362289;
			
			public const int security_code_info = 2131362290;
			
			public const int select = 2131362173;
			
			public const int select_booking_time = 2131362194;
			
			public const int select_car_type = 2131362176;
			
			public const int select_card = 2131362156;
			
			public const int select_copayment_type = 2131362174;
			
			public const int select_destination = 2131362188;
			
			public const int select_payment_type = 2131362175;
			
			public const int select_tip = 2131362177;
			
			public const int send_pin_to_mobile = 2131362324;
			
			public const int server_error = 2131361939;
			
			public const int service_not_available = 2131362342;
			
			public const int service_not_available_for_selected_car_type = 2131362187;
			
			public const int set_card_as_payment_method = 2131362211;
			
			public const int settings = 2131362033;
			
			public const int settings_change_success = 2131362162;
			
			public const int share = 2131362036;
			
			public const int share_app = 2131362125;
			
			public const int short_password = 2131362003;
			
			public const int short_password_reg = 2131362051;
			
			public const int sign_up = 2131361969;
			
			public const int sign_up_failed = 2131362014;
			
			public const int sign_up_successful = 2131362015;
			
			public const int signup_verification_code_title = 2131362016;
			
			public const int skip = 2131362227;
			
			public const int sms_on_approach = 2131362165;
			
			public const int sound_notifications = 2131362166;
			
			public const int split = 2131362285;
			
			public const int split_fare = 2131362294;
			
			public const int split_payment_update_failed = 2131362291;
			
			public const int split_payments = 2131362104;
			
			public const int standard_cost_centre = 2131362258;
			
			public const int standard_notes_header_title = 2131362185;
			
			public const int state = 2131362331;
			
			public const int status_accepted = 2131362067;
			
			public const int status_auto_discard = 2131362071;
			
			public const int status_bar_notification_info_overflow = 2131361921;
			
			public const int status_booked = 2131362070;
			
			public const int status_booking_invite = 2131362074;
			
			public const int status_cancelled = 2131362065;
			
			public const int status_cancelling = 2131362069;
			
			public const int status_completed = 2131362064;
			
			public const int status_creating = 2131362068;
			
			public const int status_new = 2131362062;
			
			public const int status_no_pickup = 2131362066;
			
			public const int status_past = 2131362072;
			
			public const int status_picked_up = 2131362063;
			
			public const int status_unknown = 2131362073;
			
			public const int street_name = 2131362328;
			
			public const int submit = 2131362121;
			
			public const int submit_rating = 2131362124;
			
			public const int suburb = 2131362330;
			
			public const int termsAndConditionsText = 2131361998;
			
			public const int terms_and_conditions = 2131362109;
			
			public const int thank_you_for_your_feedback = 2131362023;
			
			public const int thanks_for_your_feedback = 2131362024;
			
			public const int tip = 2131362096;
			
			public const int tips = 2131362095;
			
			public const int trackMyTaxiPinSent = 2131361973;
			
			public const int track_my_taxi = 2131362105;
			
			public const int tracking_contact_number = 2131362319;
			
			public const int tracking_details = 2131362316;
			
			public const int transaction_approved = 2131362310;
			
			public const int transaction_approved_message = 2131362311;
			
			public const int transaction_approved_multi_transactions_message = 2131362312;
			
			public const int transaction_declined = 2131362313;
			
			public const int transaction_declined_message = 2131362314;
			
			public const int trip_summary = 2131362295;
			
			public const int twitter = 2131362127;
			
			public const int type_cards_are_not_supported = 2131362221;
			
			public const int unable_to_call = 2131361935;
			
			public const int unable_to_email_password = 2131362007;
			
			public const int unable_to_estimate = 2131362193;
			
			public const int unable_to_login = 2131361940;
			
			public const int unable_to_message = 2131361936;
			
			public const int unable_to_process_request = 2131362025;
			
			public const int unable_to_scan = 2131362182;
			
			public const int unit_number = 2131362327;
			
			public const int update = 2131362278;
			
			public const int update_expired_card_details = 2131362158;
			
			public const int update_password = 2131362043;
			
			public const int updating_pickup_location = 2131362075;
			
			public const int user_num = 2131362252;
			
			public const int user_number = 2131362253;
			
			public const int user_pin = 2131362254;
			
			public const int @using = 2131362240;
			
			public const int verification_code = 2131362018;
			
			public const int verification_failed = 2131362017;
			
			public const int version = 2131362114;
			
			public const int waiting = 2131362302;
			
			public const int work = 2131362142;
			
			public const int yes_cancel_booking = 2131362283;
			
			public const int yes_send_email = 2131362006;
			
			public const int you_currently_have_booking = 2131361987;
			
			public const int your_promo_codes = 2131362139;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
