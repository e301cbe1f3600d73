#pragma warning disable 1591

namespace RenroRo {
	
	
	/// <summary>
	/// The resource kinds the GlobalBooker library reads and the other designer files lack: its
	/// custom view attributes, colours, drawables and styleables.
	/// </summary>
	public partial class Resource {
		
		public class Attribute {
			
			// aapt resource value: 0x7f010000
			public static int buttonColor = 2130771968;
			
			// aapt resource value: 0x7f010001
			public static int fillColor = 2130771969;
			
			// aapt resource value: 0x7f010002
			public static int infoIconColor = 2130771970;
			
			// aapt resource value: 0x7f010003
			public static int innerFillColor = 2130771971;
			
			// aapt resource value: 0x7f010004
			public static int shareFillColor = 2130771972;
			
			// aapt resource value: 0x7f010005
			public static int textColor = 2130771973;
			
			// aapt resource value: 0x7f010006
			public static int viewColor = 2130771974;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f0e0000
			public static int carousalHighlightColor = 2131623936;
			
			// aapt resource value: 0x7f0e0001
			public static int colorBlue = 2131623937;
			
			// aapt resource value: 0x7f0e0002
			public static int deleteItemForegroundColor = 2131623938;
			
			// aapt resource value: 0x7f0e0003
			public static int emailShareIconFillColor = 2131623939;
			
			// aapt resource value: 0x7f0e0004
			public static int facebookShareIconFillColor = 2131623940;
			
			// aapt resource value: 0x7f0e0005
			public static int homeScreenDismissIconColor = 2131623941;
			
			// aapt resource value: 0x7f0e0006
			public static int homeScreenDownArrowColor = 2131623942;
			
			// aapt resource value: 0x7f0e0007
			public static int iconFillColor = 2131623943;
			
			// aapt resource value: 0x7f0e0008
			public static int iconInnerFillColor = 2131623944;
			
			// aapt resource value: 0x7f0e0009
			public static int infoIconColor = 2131623945;
			
			// aapt resource value: 0x7f0e000a
			public static int loggedFacebookIconButtonColor = 2131623946;
			
			// aapt resource value: 0x7f0e000b
			public static int loggedFacebookIconButtonTextColor = 2131623947;
			
			// aapt resource value: 0x7f0e000c
			public static int loginIconFillColor = 2131623948;
			
			// aapt resource value: 0x7f0e000d
			public static int messageShareIconFillColor = 2131623949;
			
			// aapt resource value: 0x7f0e000e
			public static int placeHolderColor = 2131623950;
			
			// aapt resource value: 0x7f0e000f
			public static int registeredCardColorDefault = 2131623951;
			
			// aapt resource value: 0x7f0e0010
			public static int registeredCardColorNormal = 2131623952;
			
			// aapt resource value: 0x7f0e0011
			public static int routeColor = 2131623953;
			
			// aapt resource value: 0x7f0e0012
			public static int scanYourCardIconColor = 2131623954;
			
			// aapt resource value: 0x7f0e0013
			public static int shareAppImageFillColor = 2131623955;
			
			// aapt resource value: 0x7f0e0014
			public static int shareIconsInnerFillColor = 2131623956;
			
			// aapt resource value: 0x7f0e0015
			public static int signUpIconFillColor = 2131623957;
			
			// aapt resource value: 0x7f0e0016
			public static int splitTextColor = 2131623958;
			
			// aapt resource value: 0x7f0e0017
			public static int toolbarColor = 2131623959;
			
			// aapt resource value: 0x7f0e0018
			public static int twitterShareIconFillColor = 2131623960;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public static int booking_details_divider = 2130837504;
			
			// aapt resource value: 0x7f020001
			public static int registeredCardBackgroundDefault = 2130837505;
			
			// aapt resource value: 0x7f020002
			public static int registeredCardBackgroundNormal = 2130837506;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Styleable {
			
			public static int[] BookingSettingsView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int BookingSettingsView_fillColor = 0;
			
			// aapt resource value: 1
			public static int BookingSettingsView_innerFillColor = 1;
			
			public static int[] BottomView = new int[] {
					2130771969};
			
			// aapt resource value: 0
			public static int BottomView_fillColor = 0;
			
			public static int[] CircleView = new int[] {
					2130771969};
			
			// aapt resource value: 0
			public static int CircleView_fillColor = 0;
			
			public static int[] ContactNumberIconView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int ContactNumberIconView_fillColor = 0;
			
			// aapt resource value: 1
			public static int ContactNumberIconView_innerFillColor = 1;
			
			public static int[] CreditStatusView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int CreditStatusView_fillColor = 0;
			
			// aapt resource value: 1
			public static int CreditStatusView_innerFillColor = 1;
			
			public static int[] DisclaimerIconView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int DisclaimerIconView_fillColor = 0;
			
			// aapt resource value: 1
			public static int DisclaimerIconView_innerFillColor = 1;
			
			public static int[] DismissView = new int[] {
					2130771969};
			
			// aapt resource value: 0
			public static int DismissView_fillColor = 0;
			
			public static int[] DownArrowView = new int[] {
					2130771969};
			
			// aapt resource value: 0
			public static int DownArrowView_fillColor = 0;
			
			public static int[] EmailIconView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int EmailIconView_fillColor = 0;
			
			// aapt resource value: 1
			public static int EmailIconView_innerFillColor = 1;
			
			public static int[] EmailShareView = new int[] {
					2130771969,
					2130771972};
			
			// aapt resource value: 0
			public static int EmailShareView_fillColor = 0;
			
			// aapt resource value: 1
			public static int EmailShareView_shareFillColor = 1;
			
			public static int[] FacebookLoginIconView = new int[] {
					2130771968,
					2130771973};
			
			// aapt resource value: 0
			public static int FacebookLoginIconView_buttonColor = 0;
			
			// aapt resource value: 1
			public static int FacebookLoginIconView_textColor = 1;
			
			public static int[] FacebookShareView = new int[] {
					2130771969,
					2130771972};
			
			// aapt resource value: 0
			public static int FacebookShareView_fillColor = 0;
			
			// aapt resource value: 1
			public static int FacebookShareView_shareFillColor = 1;
			
			public static int[] FavouriteView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int FavouriteView_fillColor = 0;
			
			// aapt resource value: 1
			public static int FavouriteView_innerFillColor = 1;
			
			public static int[] FriendsView = new int[] {
					2130771969};
			
			// aapt resource value: 0
			public static int FriendsView_fillColor = 0;
			
			public static int[] HomeFavouriteView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int HomeFavouriteView_fillColor = 0;
			
			// aapt resource value: 1
			public static int HomeFavouriteView_innerFillColor = 1;
			
			public static int[] InfoIconView = new int[] {
					2130771970};
			
			// aapt resource value: 0
			public static int InfoIconView_infoIconColor = 0;
			
			public static int[] LocationPinView = new int[] {
					2130771969};
			
			// aapt resource value: 0
			public static int LocationPinView_fillColor = 0;
			
			public static int[] LoginIconView = new int[] {
					2130771969};
			
			// aapt resource value: 0
			public static int LoginIconView_fillColor = 0;
			
			public static int[] MessageShareView = new int[] {
					2130771969,
					2130771972};
			
			// aapt resource value: 0
			public static int MessageShareView_fillColor = 0;
			
			// aapt resource value: 1
			public static int MessageShareView_shareFillColor = 1;
			
			public static int[] NotificationSettingsView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int NotificationSettingsView_fillColor = 0;
			
			// aapt resource value: 1
			public static int NotificationSettingsView_innerFillColor = 1;
			
			public static int[] OrView = new int[] {
					2130771973,
					2130771974};
			
			// aapt resource value: 0
			public static int OrView_textColor = 0;
			
			// aapt resource value: 1
			public static int OrView_viewColor = 1;
			
			public static int[] PasswordIconView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int PasswordIconView_fillColor = 0;
			
			// aapt resource value: 1
			public static int PasswordIconView_innerFillColor = 1;
			
			public static int[] PrivacyPolicyIconView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int PrivacyPolicyIconView_fillColor = 0;
			
			// aapt resource value: 1
			public static int PrivacyPolicyIconView_innerFillColor = 1;
			
			public static int[] PromocodeIconView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int PromocodeIconView_fillColor = 0;
			
			// aapt resource value: 1
			public static int PromocodeIconView_innerFillColor = 1;
			
			public static int[] RateAppIconView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int RateAppIconView_fillColor = 0;
			
			// aapt resource value: 1
			public static int RateAppIconView_innerFillColor = 1;
			
			public static int[] RidePayView = new int[] {
					2130771969};
			
			// aapt resource value: 0
			public static int RidePayView_fillColor = 0;
			
			public static int[] SearchView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int SearchView_fillColor = 0;
			
			// aapt resource value: 1
			public static int SearchView_innerFillColor = 1;
			
			public static int[] SignupIconView = new int[] {
					2130771969};
			
			// aapt resource value: 0
			public static int SignupIconView_fillColor = 0;
			
			public static int[] TermsNConditionsIconView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int TermsNConditionsIconView_fillColor = 0;
			
			// aapt resource value: 1
			public static int TermsNConditionsIconView_innerFillColor = 1;
			
			public static int[] TopView = new int[] {
					2130771969};
			
			// aapt resource value: 0
			public static int TopView_fillColor = 0;
			
			public static int[] TwitterShareView = new int[] {
					2130771969,
					2130771972};
			
			// aapt resource value: 0
			public static int TwitterShareView_fillColor = 0;
			
			// aapt resource value: 1
			public static int TwitterShareView_shareFillColor = 1;
			
			public static int[] UserIconView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int UserIconView_fillColor = 0;
			
			// aapt resource value: 1
			public static int UserIconView_innerFillColor = 1;
			
			public static int[] WorkFavouriteView = new int[] {
					2130771969,
					2130771971};
			
			// aapt resource value: 0
			public static int WorkFavouriteView_fillColor = 0;
			
			// aapt resource value: 1
			public static int WorkFavouriteView_innerFillColor = 1;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
