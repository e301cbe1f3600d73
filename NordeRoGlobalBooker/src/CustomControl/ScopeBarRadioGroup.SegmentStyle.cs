using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Widget;

namespace NordeRo.GlobalBooker.CustomControl
{
    public sealed partial class ScopeBarRadioGroup
    {
        /// <summary>
        /// Makes each option a segment of the bar: filled with the toolbar colour and white text
        /// while checked, clear with text in the toolbar colour otherwise. The state lists follow
        /// the checked state by themselves, so one call after inflation is enough. Each option
        /// also sends its touches to this group, whose OnTouch raises OnCheckedChanged.
        /// </summary>
        private void UpdateBackGround()
        {
            int color = ContextCompat.GetColor(Context, Resource.Color.toolbarColor);
            int[][] states = { new[] { Android.Resource.Attribute.StateChecked }, new int[0] };

            for (int i = 0; i < ChildCount; i++)
            {
                var option = (RadioButton)GetChildAt(i);
                var background = new StateListDrawable();
                background.AddState(states[0], new ColorDrawable(new Color(color)));
                background.AddState(states[1], new ColorDrawable(Color.Transparent));
                option.Background = background;
                option.SetTextColor(new ColorStateList(states, new int[] { Color.White, color }));
                option.SetOnTouchListener(this);
            }
        }
    }
}
