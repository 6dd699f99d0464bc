// Stand-in for Android.Text, Android.Text.Style and Android.Views.InputMethods: character sequences with spans, text-change event data, input types and the soft keyboard.
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace Java.Lang
{
    public interface ICharSequence : IEnumerable<char>
    {
        int Length();

        char CharAt(int index);
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        TextFlagCapCharacters = 4096,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
    }

    [Flags]
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34,
    }

    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public interface IEditable : ISpanned
    {
    }

    /// <summary>
    /// Text with style spans; the spans are kept with their ranges.
    /// </summary>
    public class SpannableString : Java.Lang.Object, ISpanned
    {
        protected readonly System.Text.StringBuilder Builder;

        public SpannableString(string? text)
        {
            Builder = new System.Text.StringBuilder(text ?? string.Empty);
        }

        public SpannableString(Java.Lang.ICharSequence? text) : this(text?.ToString())
        {
        }

        public List<(Java.Lang.Object Span, int Start, int End, SpanTypes Flags)> Spans { get; } = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public int Length() => Builder.Length;

        public char CharAt(int index) => Builder[index];

        /// <summary>
        /// Each call adds a new entry with no range check, unlike Android, which moves a span
        /// already set to the new range and throws when the range falls outside the text.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add((what, start, end, flags));

        public override string ToString() => Builder.ToString();

        public IEnumerator<char> GetEnumerator() => ToString().GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SpannableStringBuilder : SpannableString, IEditable
    {
        public SpannableStringBuilder() : base(string.Empty)
        {
        }

        public SpannableStringBuilder(string? text) : base(text)
        {
        }

        public SpannableStringBuilder(Java.Lang.ICharSequence? text) : base(text)
        {
        }

        public SpannableStringBuilder Append(string? text)
        {
            Builder.Append(text);
            return this;
        }

        public SpannableStringBuilder Append(Java.Lang.ICharSequence? text)
        {
            var offset = Builder.Length;
            Builder.Append(text?.ToString());
            if (text is SpannableString spanned)
            {
                foreach (var (span, start, end, flags) in spanned.Spans)
                {
                    Spans.Add((span, start + offset, end + offset, flags));
                }
            }

            return this;
        }
    }

    /// <summary>
    /// The text of an edit box after a change.
    /// </summary>
    public class Editable : SpannableStringBuilder
    {
        public Editable(string text) : base(text)
        {
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char>? text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char>? Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable? editable)
        {
            Editable = editable;
        }

        public IEditable? Editable { get; }
    }
}

namespace Android.Text.Style
{
    public class StrikethroughSpan : Java.Lang.Object
    {
    }

    public class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; }
    }

    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    /// <summary>
    /// The soft keyboard: whether it is shown is kept; the host types straight into views.
    /// </summary>
    public sealed class InputMethodManager : Java.Lang.Object
    {
        private InputMethodManager()
        {
        }

        public static InputMethodManager Instance { get; } = new InputMethodManager();

        public bool IsKeyboardShown { get; private set; }

        /// <summary>
        /// The view and flags are ignored and true is always returned; Android returns false when
        /// the view is not the one taking input.
        /// </summary>
        public bool ShowSoftInput(View? view, ShowFlags flags)
        {
            IsKeyboardShown = true;
            return true;
        }

        /// <summary>
        /// The window token and flags are ignored, so any call hides the keyboard; Android only
        /// hides it for the window that holds the input.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder? windowToken, HideSoftInputFlags flags)
        {
            IsKeyboardShown = false;
            return true;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsKeyboardShown = !IsKeyboardShown;
    }
}
