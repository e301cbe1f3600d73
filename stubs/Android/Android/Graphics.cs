// Stand-in of Android.Graphics: colours are real values; canvas, paint, path and bitmap pixels are
// not drawn (no renderer is rebuilt), they only keep the values set on them.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public Color(byte r, byte g, byte b, byte a = 255)
        {
            _argb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public byte A => (byte)(_argb >> 24);

        public byte R => (byte)(_argb >> 16);

        public byte G => (byte)(_argb >> 8);

        public byte B => (byte)_argb;

        public int ToArgb() => _argb;

        public static Color Transparent => new Color(0);

        public static Color Black => new Color(unchecked((int)0xFF000000));

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public static Color Red => new Color(unchecked((int)0xFFFF0000));

        public static Color Green => new Color(unchecked((int)0xFF00FF00));

        public static Color Blue => new Color(unchecked((int)0xFF0000FF));

        public static Color Gray => new Color(unchecked((int)0xFF888888));

        public static Color DarkGray => new Color(unchecked((int)0xFF444444));

        public static Color LightGray => new Color(unchecked((int)0xFFCCCCCC));

        public static Color Yellow => new Color(unchecked((int)0xFFFFFF00));

        public static Color DarkerGray => new Color(unchecked((int)0xFFAAAAAA));

        public static Color HoloRedDark => new Color(unchecked((int)0xFFCC0000));

        /// <summary>
        /// Parses #RRGGBB or #AARRGGBB, as Android does; anything else throws.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Colour names such as "red" throw here, though Android's ParseColor accepts a set of
            // names.
            if (colorString == null || !colorString.StartsWith("#") || (colorString.Length != 7 && colorString.Length != 9))
                throw new ArgumentException("Unknown color: " + colorString);
            // Characters that are not hex throw FormatException here, where Android throws
            // IllegalArgumentException.
            uint value = uint.Parse(colorString.Substring(1), NumberStyles.HexNumber);
            if (colorString.Length == 7)
                value |= 0xFF000000;
            return new Color(unchecked((int)value));
        }

        public static Color Argb(int alpha, int red, int green, int blue) => new Color((byte)red, (byte)green, (byte)blue, (byte)alpha);

        public static Color Rgb(int red, int green, int blue) => Argb(255, red, green, blue);

        public static int GetAlphaComponent(int color) => (color >> 24) & 0xFF;

        public static int GetRedComponent(int color) => (color >> 16) & 0xFF;

        public static int GetGreenComponent(int color) => (color >> 8) & 0xFF;

        public static int GetBlueComponent(int color) => color & 0xFF;

        public static implicit operator int(Color color) => color._argb;

        public override string ToString() => "#" + ((uint)_argb).ToString("X8");
    }

    public class RectF : Java.Lang.Object
    {
        public RectF()
        {
        }

        public RectF(float left, float top, float right, float bottom)
        {
            Set(left, top, right, bottom);
        }

        public RectF(RectF r) : this(r.Left, r.Top, r.Right, r.Bottom)
        {
        }

        public float Left { get; set; }

        public float Top { get; set; }

        public float Right { get; set; }

        public float Bottom { get; set; }

        public float Width() => Right - Left;

        public float Height() => Bottom - Top;

        public float CenterX() => (Left + Right) / 2;

        public float CenterY() => (Top + Bottom) / 2;

        public void Set(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public void Set(RectF src) => Set(src.Left, src.Top, src.Right, src.Bottom);

        public void Offset(float dx, float dy) => Set(Left + dx, Top + dy, Right + dx, Bottom + dy);

        public void Inset(float dx, float dy) => Set(Left + dx, Top + dy, Right - dx, Bottom - dy);

        public bool Contains(float x, float y) => x >= Left && x < Right && y >= Top && y < Bottom;

        public override bool Equals(object obj) => obj is RectF r && r.Left == Left && r.Top == Top && r.Right == Right && r.Bottom == Bottom;

        public override int GetHashCode() => HashCode.Combine(Left, Top, Right, Bottom);
    }

    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public void Set(Rect src) => Set(src.Left, src.Top, src.Right, src.Bottom);
    }

    public class PointF : Java.Lang.Object
    {
        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2,
        Dither = 4,
    }

    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            Flags = flags;
        }

        public PaintFlags Flags { get; set; }

        /// <summary>
        /// A new Paint starts transparent here, because the field defaults to zero. Android's new
        /// Paint starts black, and here only Reset sets black.
        /// </summary>
        public Color Color { get; set; }

        public float StrokeWidth { get; set; }

        public float TextSize { get; set; }

        /// <summary>
        /// Kept apart from Flags: setting it does not set PaintFlags.AntiAlias, nor the reverse. On
        /// Android both are the same bit.
        /// </summary>
        public bool AntiAlias { get; set; }

        public Style CurrentStyle { get; private set; } = Style.Fill;

        public void Reset()
        {
            // StrokeWidth, TextSize and AntiAlias keep their values here, unlike Android's Reset,
            // which restores every setting to its default.
            Flags = 0;
            Color = Color.Black;
            CurrentStyle = Style.Fill;
        }

        public void SetStyle(Style style) => CurrentStyle = style;

        public Shader SetShader(Shader shader) => shader;

        public Typeface SetTypeface(Typeface typeface) => typeface;

        public ColorFilter SetColorFilter(ColorFilter filter) => filter;

        public void SetStrokeWidth(float width) => StrokeWidth = width;

        /// <summary>
        /// A rough estimate of half the text size per character, with no glyph metrics. For
        /// example, 10 characters at TextSize 20 give 100, whatever the typeface.
        /// </summary>
        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize / 2;

        public sealed class Style : Java.Lang.Object
        {
            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();
            public static readonly Style FillAndStroke = new Style();
        }
    }

    public class Path : Java.Lang.Object
    {
        public void Reset()
        {
        }

        public void MoveTo(float x, float y)
        {
        }

        public void LineTo(float x, float y)
        {
        }

        public void CubicTo(float x1, float y1, float x2, float y2, float x3, float y3)
        {
        }

        public void QuadTo(float x1, float y1, float x2, float y2)
        {
        }

        public void Close()
        {
        }

        public void AddOval(RectF oval, Direction dir)
        {
        }

        public void AddRect(RectF rect, Direction dir)
        {
        }

        public void AddRoundRect(RectF rect, float rx, float ry, Direction dir)
        {
        }

        public void AddCircle(float x, float y, float radius, Direction dir)
        {
        }

        public FillType CurrentFillType { get; set; }

        public sealed class Direction : Java.Lang.Object
        {
            public static readonly Direction Cw = new Direction();
            public static readonly Direction Ccw = new Direction();
        }

        public enum FillType
        {
            Winding = 0,
            EvenOdd = 1,
        }
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas()
        {
        }

        public Canvas(Bitmap bitmap)
        {
        }

        /// <summary>
        /// Always returns 1, and Restore does nothing. Android returns the save count, which grows
        /// with each nested Save.
        /// </summary>
        public int Save() => 1;

        public void Restore()
        {
        }

        public void Translate(float dx, float dy)
        {
        }

        public void Scale(float sx, float sy)
        {
        }

        public void Rotate(float degrees)
        {
        }

        public bool ClipRect(RectF rect) => true;

        public bool ClipRect(Rect rect) => true;

        public bool ClipRect(float left, float top, float right, float bottom) => true;

        public void DrawPath(Path path, Paint paint)
        {
        }

        public void DrawRect(RectF rect, Paint paint)
        {
        }

        public void DrawRect(float left, float top, float right, float bottom, Paint paint)
        {
        }

        public void DrawCircle(float cx, float cy, float radius, Paint paint)
        {
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint)
        {
        }

        public void DrawColor(Color color)
        {
        }

        public void DrawColor(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        private Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary>
        /// Counts 4 bytes per pixel whatever the config, and no pixel memory exists. On Android an
        /// Rgb565 bitmap takes 2 bytes per pixel.
        /// </summary>
        public int ByteCount => Width * Height * 4;

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(dstWidth, dstHeight);

        public void Recycle()
        {
        }

        public sealed class Config : Java.Lang.Object
        {
            public static readonly Config Argb8888 = new Config();
            public static readonly Config Rgb565 = new Config();
        }
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// No image decoding here: any non-empty data gives a small blank bitmap.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => data == null || length <= 0 ? null : Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888);
    }

    public class Typeface : Java.Lang.Object
    {
        public static readonly Typeface Default = new Typeface();
        public static readonly Typeface DefaultBold = new Typeface();

        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface();

        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface();
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode
        {
            Clamp = 0,
            Repeat = 1,
            Mirror = 2,
        }
    }

    public class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile)
        {
        }
    }

    public class RadialGradient : Shader
    {
        public RadialGradient(float centerX, float centerY, float radius, int[] colors, float[] stops, TileMode tileMode)
        {
        }
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            Clear = 0,
            Src = 1,
            SrcIn = 5,
            SrcAtop = 9,
            Multiply = 13,
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; } = new Rect();

        public int IntrinsicWidth { get; protected set; }

        public int IntrinsicHeight { get; protected set; }

        public void SetBounds(int left, int top, int right, int bottom) => Bounds.Set(left, top, right, bottom);

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }

        public void SetColorFilter(ColorFilter filter)
        {
        }

        public virtual void Draw(Canvas canvas)
        {
        }

        public Drawable Mutate() => this;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
            IntrinsicWidth = bitmap?.Width ?? 0;
            IntrinsicHeight = bitmap?.Height ?? 0;
        }

        public BitmapDrawable(Bitmap bitmap) : this(null, bitmap)
        {
        }

        public Bitmap Bitmap { get; }
    }

    public class StateListDrawable : Drawable
    {
        public void AddState(int[] stateSet, Drawable drawable)
        {
        }
    }

    public class GradientDrawable : Drawable
    {
        public void SetColor(int argb)
        {
        }

        public void SetCornerRadius(float radius)
        {
        }

        public void SetStroke(int width, Color color)
        {
        }
    }
}
