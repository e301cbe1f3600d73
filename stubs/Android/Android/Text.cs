// Stand-in of Android.Text: styled text keeps its characters (spans carry no styling here),
// input filters, watchers and the movement/transformation methods the app sets.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        NumberVariationPassword = 16,
        TextFlagCapCharacters = 4096,
        TextFlagCapWords = 8192,
    }

    public interface ISpanned : ICharSequence
    {
    }

    public interface IEditable : ICharSequence
    {
    }

    public class SpannableString : Java.Lang.Object, ISpanned
    {
        private readonly string _text;

        public SpannableString(string source)
        {
            _text = source ?? string.Empty;
        }

        public SpannableString(ICharSequence source) : this(source?.ToString())
        {
        }

        public int Length() => _text.Length;

        /// <summary>
        /// Does nothing, so no styling reaches the text, whereas Android attaches the span over
        /// start to end.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
        }

        public override string ToString() => _text;
    }

    public class SpannableStringBuilder : Java.Lang.Object, ISpanned, IEditable
    {
        private readonly System.Text.StringBuilder _text = new System.Text.StringBuilder();

        public SpannableStringBuilder()
        {
        }

        public SpannableStringBuilder(string text)
        {
            _text.Append(text);
        }

        public SpannableStringBuilder(ICharSequence text) : this(text?.ToString())
        {
        }

        public int Length() => _text.Length;

        public SpannableStringBuilder Append(string text)
        {
            _text.Append(text);
            return this;
        }

        public SpannableStringBuilder Append(ICharSequence text)
        {
            _text.Append(text?.ToString());
            return this;
        }

        /// <summary>
        /// A no-op here, as in SpannableString.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
        }

        public override string ToString() => _text.ToString();
    }

    public class Editable : Java.Lang.Object, IEditable
    {
        private readonly string _text;

        public Editable(string text)
        {
            _text = text ?? string.Empty;
        }

        public int Length() => _text.Length;

        public override string ToString() => _text;
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string text) => string.IsNullOrEmpty(text);

        public static bool IsEmpty(ICharSequence text) => string.IsNullOrEmpty(text?.ToString());
    }

    public static class Html
    {
        private static readonly System.Text.RegularExpressions.Regex Tag = new System.Text.RegularExpressions.Regex("<[^>]+>");

        /// <summary>
        /// Keeps the text of the markup: line breaks for br and paragraph ends, tags dropped, entities
        /// decoded.
        /// </summary>
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        /// <summary>
        /// The flags are ignored, and tags such as b or font are dropped rather than turned into
        /// styling spans as Android does.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var text = System.Text.RegularExpressions.Regex.Replace(source ?? string.Empty, "<br\\s*/?>|</p>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return new SpannableString(System.Net.WebUtility.HtmlDecode(Tag.Replace(text, string.Empty)).Trim());
        }
    }

    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
        ModeCompact = 63,
    }

    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);

        void BeforeTextChanged(ICharSequence s, int start, int count, int after);

        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    public interface IInputFilter : IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max)
        {
            Max = max;
        }

        public int Max { get; }

        /// <summary>
        /// Keeps as much of the insert as fits within Max characters.
        /// </summary>
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            // Unlike Android's LengthFilter, the cut is not moved back off a high surrogate, so a
            // surrogate pair can be split at the limit.
            int keep = Max - (dest.ToString().Length - (dend - dstart));
            if (keep >= end - start)
                return null;
            return new Java.Lang.String(keep <= 0 ? string.Empty : source.ToString().Substring(start, keep));
        }
    }

    public class InputFilterAllCaps : Java.Lang.Object, IInputFilter
    {
        /// <summary>
        /// Always returns a new uppercased copy, whereas Android's filter returns null when
        /// uppercasing would change nothing.
        /// </summary>
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend) => new Java.Lang.String(source.ToString().Substring(start, end - start).ToUpperInvariant());
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; }
    }

    public class TextPaint : Paint
    {
        public TextPaint()
        {
        }

        public TextPaint(PaintFlags flags) : base(flags)
        {
        }
    }

    public class Layout : Java.Lang.Object
    {
        public int Height { get; protected set; }

        /// <summary>
        /// Height stays 0 and LineCount stays 1 for every StaticLayout here, because its
        /// constructors ignore the text and width; Android measures the text.
        /// </summary>
        public int LineCount { get; protected set; } = 1;

        /// <summary>
        /// Draws nothing.
        /// </summary>
        public void Draw(Canvas canvas)
        {
        }

        public enum Alignment
        {
            AlignNormal = 0,
            AlignOpposite = 1,
            AlignCenter = 2,
        }
    }

    public class StaticLayout : Layout
    {
        public StaticLayout(ICharSequence source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
        {
        }

        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
        {
        }
    }
}

namespace Android.Text.Style
{
    public class CharacterStyle : Java.Lang.Object
    {
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color)
        {
        }

        public ForegroundColorSpan(int color)
        {
        }
    }

    public class RelativeSizeSpan : CharacterStyle
    {
        public RelativeSizeSpan(float proportion)
        {
        }
    }

    public class UnderlineSpan : CharacterStyle
    {
    }

    public class StyleSpan : CharacterStyle
    {
        public StyleSpan(TypefaceStyle style)
        {
        }
    }

    public class AbsoluteSizeSpan : CharacterStyle
    {
        public AbsoluteSizeSpan(int size, bool dip = false)
        {
        }
    }
}

namespace Android.Text.Method
{
    public class MovementMethod : Java.Lang.Object
    {
    }

    public class LinkMovementMethod : MovementMethod
    {
        public static MovementMethod Instance { get; } = new LinkMovementMethod();
    }

    public interface ITransformationMethod : Android.Runtime.IJavaObject
    {
    }

    public class TransformationMethod : Java.Lang.Object, ITransformationMethod
    {
    }

    public class PasswordTransformationMethod : TransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }

    public class HideReturnsTransformationMethod : TransformationMethod
    {
        public static HideReturnsTransformationMethod Instance { get; } = new HideReturnsTransformationMethod();
    }

    public class DigitsKeyListener : Java.Lang.Object
    {
        /// <summary>
        /// The accepted characters are ignored, so input is not restricted the way Android's
        /// listener restricts it.
        /// </summary>
        public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener();
    }
}
