/*
 * A horizontal RadioGroup that, once set as a button's touch listener, raises OnCheckedChanged
 * when a finger lifts on a button other than the checked one.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.CustomControl
{
	public sealed partial class ScopeBarRadioGroup : RadioGroup, View.IOnTouchListener
	{
		public event EventHandler<int> OnCheckedChanged;

		public ScopeBarRadioGroup(Context context) : base(context)
		{
			Orientation = Orientation.Horizontal;
		}

		public ScopeBarRadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();
			UpdateBackGround();
		}

		#region IOnTouchListener

		/// <summary>
		/// Returns false so the touch is not consumed and the button still handles it as usual. The
		/// event is raised first and carries the touched button's id.
		/// </summary>
		public bool OnTouch(View v, MotionEvent e)
		{
			// Treat "ACTION_UP" gestures of the RadioButtons as "CheckedChanged"
			// events that the consumer can listen to elsewhere.
			if (e.Action == MotionEventActions.Up)
			{
				var initial = CheckedRadioButtonId;
				var current = v.Id;

				if (initial != current)
				{
					OnCheckedChanged?.Invoke(this, current);
				}
			}

			return false;
		}

		#endregion
	}
}
