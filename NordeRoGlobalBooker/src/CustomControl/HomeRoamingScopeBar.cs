using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.CustomControl
{
	/// <summary>
	/// Registers a fixed Java class name so layout XML can refer to this control by that name.
	/// </summary>
	[Android.Runtime.Register("mons.xamarin.ui.HomeRoamingScopeBar")]
	public sealed class HomeRoamingScopeBar : LinearLayout
	{
		public ScopeBarRadioGroup RadioGroup { get; private set; }

		/// <summary>
		/// The scope bar inflates its own layout into itself and exposes the radio group found in
		/// it.
		/// </summary>
		public HomeRoamingScopeBar(Context context) : base(context)
		{
			#region Constructs
			Clickable = true;

			// If we're running in the IDE Designer, don't try to run the initialization code
			if (IsInEditMode)
				return;

			#endregion

			var inflater = LayoutInflater.From(context);
			inflater.Inflate(Resource.Layout.BookingsSettingsType, this);
			LoadViews();
		}

		public HomeRoamingScopeBar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			#region Constructs
			// Set before the edit-mode return so the designer and the device agree on
			// clickability.
			Clickable = true;

			// If we're running in the IDE Designer, don't try to run the initialization code
			if (IsInEditMode)
				return;

			#endregion

			var inflater = LayoutInflater.From(context);
			inflater.Inflate(Resource.Layout.BookingsSettingsType, this);
			LoadViews();
		}

		/// <summary>
		/// RadioGroup is only set after inflation, so this throws in edit mode.
		/// </summary>
		public void SetChecked(int resourceId)
		{
			RadioGroup.Check(resourceId);
		}

        private void LoadViews()
        {
            RadioGroup = FindViewById<ScopeBarRadioGroup>(Resource.Id.scopebar_group);
        }

    }
}
