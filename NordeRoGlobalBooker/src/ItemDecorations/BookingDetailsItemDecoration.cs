/*
 * Draws a divider drawable on top of the RecyclerView's rows, below every row except the last.
 * Each divider spans the parent's width inside its left and right padding. It starts just under
 * the row's bottom margin and is as tall as the drawable's intrinsic height.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using View = Android.Views.View;

namespace NordeRo.GlobalBooker.ItemDecorations
{
    public class BookingDetailsItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly Drawable _divider;

        public BookingDetailsItemDecoration(Android.Content.Context context)
        {
            _divider = ContextCompat.GetDrawable(context, Resource.Drawable.booking_details_divider);
        }

        public override void OnDrawOver(Canvas canvas, RecyclerView parent, RecyclerView.State state)
        {
            var left = parent.PaddingLeft;
            var right = parent.Width - parent.PaddingRight;

            // The loop runs over the adapter's item count, not over the attached children; with no
            // adapter the count is null, every comparison is false and nothing is drawn.
            var childCount = parent.GetAdapter()?.ItemCount;

            for (var i = 0; i < childCount; i++)
            {
                if (i == childCount - 1)
                    continue;

                var child = parent.GetChildAt(i);

                // GetChildAt gives null past the laid-out children, so the first missing child
                // ends drawing for the whole pass.
                if (child == null)
                    return;

                var layoutParams = (RecyclerView.LayoutParams)child.LayoutParameters;

                var top = child.Bottom + layoutParams.BottomMargin;
                var bottom = top + _divider.IntrinsicHeight;

                _divider.SetBounds(left, top, right, bottom);
                _divider.Draw(canvas);
            }
        }
    }
}
