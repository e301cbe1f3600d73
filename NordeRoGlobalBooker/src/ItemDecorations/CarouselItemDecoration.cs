/*
 * Adds a fixed right-hand gap after each carousel item except the last, and leaves the other three
 * sides at zero.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;

namespace NordeRo.GlobalBooker.ItemDecorations
{
    public class CarouselItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _horizontalSpaceWidth;

        public CarouselItemDecoration(int horizontalSpaceWidth)
        {
            _horizontalSpaceWidth = horizontalSpaceWidth;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            var pos = parent.GetChildAdapterPosition(view);
            var itemCount = parent.GetLayoutManager()?.ItemCount;
            var outRectModified = new Rect(0, 0, 0, 0);

            // With 5 items, positions 0 to 3 get the gap and position 4 does not; a null layout
            // manager makes the comparison false, so no gap is added.
            if (pos < itemCount - 1)
                outRectModified.Right = _horizontalSpaceWidth;

            // The base offsets are overwritten by the computed rectangle on the next line.
            base.GetItemOffsets(outRect, view, parent, state);
            outRect.Set(outRectModified);
        }
    }
}
