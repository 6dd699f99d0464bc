/*
 * Collects a four-digit code in four single-character fields and passes the joined digits to
 * PopCallback when OK is tapped. Every text change revalidates all four fields through the nested
 * InputValidator and updates the button, announcing each switch between enabled and disabled. It
 * also moves focus to the next field, using a linked list of the fields and a current node that
 * FocusChange also updates. Raising VerificationFailed clears the fields and refocuses the first
 * one, and hiding the card clears them and hides the keyboard.
 */
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using PELVARA.App.Droid.Framework.Cards;
using PELVARA.App.Droid.Framework.Views.Buttons;
using PELVARA.App.Portable;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Utilities;

namespace PELVARA.App.Droid.Cards
{
    public class CodeCardFragment : BaseCardFragment
    {
        /// <summary>
        /// Must be set before OK is tapped, because CodeCard_Click calls it without a null check.
        /// It receives the four texts joined in order; for example, fields holding 1, 2, 3 and 4
        /// give "1234".
        /// </summary>
        public System.Action<string> PopCallback { get; internal set; }

        private EditText _digit1;
        private EditText _digit2;
        private EditText _digit3;
        private EditText _digit4;

        private LinkedList<EditText> _list;
        /// <summary>
        /// Node of the field that last gained focus or was advanced to. It starts at the first
        /// field but is only assigned once OnCreateView has run, and OnCardHide depends on that.
        /// </summary>
        private LinkedListNode<EditText> current;
        InputValidator _inputValidator = new InputValidator();

       
        private CheckoutButton _codecardButton;

        public EventHandler VerificationFailed = delegate { };

        public CodeCardFragment()
        {
            Title = Strings.EntersmscodemodalEntercodeHeader;
            IsMovable = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.cards_codecard, container, false);

            _digit1 = view.FindViewById<EditText>(Resource.Id.digit1);
            _digit2 = view.FindViewById<EditText>(Resource.Id.digit2);
            _digit3 = view.FindViewById<EditText>(Resource.Id.digit3);
            _digit4 = view.FindViewById<EditText>(Resource.Id.digit4);
            _codecardButton = view.FindViewById<CheckoutButton>(Resource.Id.codecardButton);
            _codecardButton.Text = Strings.SharedOkButton;

            _digit1.ContentDescription = Strings.accessibilityVerificationCodeDigit1;
            _digit2.ContentDescription = Strings.accessibilityVerificationCodeDigit2;
            _digit3.ContentDescription = Strings.accessibilityVerificationCodeDigit3;
            _digit4.ContentDescription = Strings.accessibilityVerificationCodeDigit4;

            _inputValidator.AddValidator(_digit1, (v) => InputValidation.ValidateNumber((v as EditText)?.Text, false));
            _inputValidator.AddValidator(_digit2, (v) => InputValidation.ValidateNumber((v as EditText)?.Text, false));
            _inputValidator.AddValidator(_digit3, (v) => InputValidation.ValidateNumber((v as EditText)?.Text, false));
            _inputValidator.AddValidator(_digit4, (v) => InputValidation.ValidateNumber((v as EditText)?.Text, false));

            _codecardButton.Enabled = false;
            _codecardButton.Click += CodeCard_Click;

            AddListeners(_digit1);
            AddListeners(_digit2);
            AddListeners(_digit3);
            AddListeners(_digit4);
            _list = new LinkedList<EditText>();
            _list.AddLast(_digit1);
            _list.AddLast(_digit2);
            _list.AddLast(_digit3);
            _list.AddLast(_digit4);
            // The list order must match the on-screen order, because TextChanged moves focus by
            // taking the next node.
            current = _list.First;

            VerificationFailed += OnVerificationFailed;

            return view;
        }

        private void AddListeners(EditText digit)
        {
            digit.TextChanged += TextChanged;
            digit.FocusChange += FocusChange;
        }

        private void FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            var digit = sender as EditText;
            // Tapping a field directly makes it current, so the next typed digit moves focus on
            // from that field.
            if (e.HasFocus)
                current = _list.Find(digit);
        }

        private void CodeCard_Click(object sender, EventArgs e)
        {
            PopCallback(_digit1.Text + _digit2.Text + _digit3.Text + _digit4.Text);            
        }

        #region Private methods

        private void OnVerificationFailed(object sender, EventArgs e)
        {
            ResetCard();
        }

        private void ResetCard()
        {
            // Setting Text raises TextChanged for each field. With empty text the handler only
            // revalidates and skips the focus move, so clearing updates the button state without
            // jumping between fields.
            _digit1.Text = string.Empty;
            _digit2.Text = string.Empty;
            _digit3.Text = string.Empty;
            _digit4.Text = string.Empty;
            InitializeCard();
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            var allIsValid = _inputValidator.IsValid();
            if (allIsValid)
            {
                if (!_codecardButton.Enabled)
                    _codecardButton.AnnounceForAccessibility(Strings.accessibilityConfirmButtonEnabled);

                _codecardButton.Enabled = allIsValid;
            }
            else
            {
                if (_codecardButton.Enabled)
                    _codecardButton.AnnounceForAccessibility(Strings.accessibilityConfirmButtonDisabled);

                _codecardButton.Enabled = false;
            }

            var digit = sender as EditText;

            // A deletion leaves the field empty and returns here, so focus only moves forward when
            // a character has been entered.
            if (digit.Text.Length == 0)
                return;

            // Focus advances from current, not from sender. For example, typing 5 into the second
            // field moves focus to the third, while in the fourth field Next is null, so focus
            // stays where it is.
            LinkedListNode<EditText> node = current.Next;
            if (node != null)
            {
                node.Value.RequestFocus();
                current = node;
            }
        }

        public override void OnCardShow()
        {
            base.OnCardShow();

            SetScreenAnalytics(AnalyticsConstants.Screen.SmsValidation, Class.SimpleName);

            // Focus and keyboard are set up first. The button is then set from a fresh validation,
            // without any accessibility announcement.
            InitializeCard();
            var allIsValid = _inputValidator.IsValid();
            if (allIsValid)
            {
                _codecardButton.Enabled = allIsValid;
            }
            else
            {
                _codecardButton.Enabled = false;
            }
        }

        private void InitializeCard()
        {
            _digit1.RequestFocus();

            ShowKeyboard(_digit1, 200);
        }

        public override void OnCardHide()
        {
            base.OnCardHide();

            _digit1.Text = string.Empty;
            _digit2.Text = string.Empty;
            _digit3.Text = string.Empty;
            _digit4.Text = string.Empty;
            // Hides the keyboard using whichever field is current, which is the one that last held
            // focus or was advanced to.
            HideKeyboard(current.Value);
        }

        private class InputValidator
        {
            /// <summary>
            /// Pairs each view with its check. With an empty list, IsValid returns true.
            /// </summary>
            private List<(View, Validate)> _inputs = new List<(View, Validate)>();
            public delegate bool Validate(View view);

            public bool IsValid()
            {
                foreach (var input in _inputs)
                {
                    try
                    {
                        // Checks run in the order they were added and stop at the first one that
                        // fails.
                        if (!input.Item2(input.Item1))
                            return false;
                    }
                    catch (ValidationException)
                    {
                        // A ValidationException from a check counts as invalid, while any other
                        // exception propagates to the caller.
                        return false;
                    }
                }
                return true;
            }

            public void AddValidator(View input, Validate predicate)
            {
                _inputs.Add((input, predicate));
            }
        }

        #endregion
    }
}
