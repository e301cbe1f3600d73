/*
 * Declares an empty class with a parameterless constructor and no drawing.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace NordeRo.GlobalBooker.CustomControl
{
    public class MenuIconView
    {
        public MenuIconView()
        {
        }
    }
}
