/*
 * Tracks the sign-up form (phone number, email, auto-receipt choice, GDPR and terms consent) and
 * reports when the combined ValidState flips. Each property setter raises a private change event,
 * whose handler compares ValidState with the last value seen and raises ValidStateChanged only on
 * a change. The phone number counts as valid only after ValidatePhoneNumber has checked it.
 * Setting PhoneNumber cancels any check in progress and marks the number invalid again, so the
 * check has to be rerun after each edit.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using PELVARA.Api.DTO.User;
using PELVARA.App.Portable.Business.Entities;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;

namespace PELVARA.App.Portable.Models
{
    public class CreateAccountModel
    {
        private string _phoneNumber;
        private string _emailAdress;
        private bool _phoneNumberIsValid;
        private bool _autoReceipt;
        private bool _GDPROK;
        private bool _termsOK;
        /// <summary>
        /// The last ValidState reported, so ValidStateChanged fires only on a real flip.
        /// </summary>
        private bool _oldValidState;

        /// <summary>
        /// Whether or not the current input is valid
        /// </summary>
        public bool ValidState => _phoneNumberIsValid && _GDPROK && _termsOK && InputValidation.ValidateEmail(_emailAdress, _autoReceipt);
        public bool AutoReceipt
        {
            get => _autoReceipt;
            set
            {
                _autoReceipt = value;
                _anyValueChanged?.Invoke(this, null);
            }
        }
        public bool GDPROK
        {
            get => _GDPROK;
            set
            {
                _GDPROK = value;
                _anyValueChanged?.Invoke(this, null);
            }
        }
        public bool TermsOK
        {
            get => _termsOK;
            set
            {
                _termsOK = value;
                _anyValueChanged?.Invoke(this, null);
            }
        }
        public string EmailAdress
        {
            get => _emailAdress;
            set
            {
                _emailAdress = value;
                _anyValueChanged?.Invoke(this, null);
            }
        }
        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                // A check started for the previous number is cancelled; its result must not mark
                // the new number valid.
                _cancellationSource.Cancel();
                _phoneNumberIsValid = false;
                _phoneNumber = value;
                _anyValueChanged?.Invoke(this, null);
            }
        }

        public event EventHandler ValidStateChanged = (b, c) => { };
        /// <summary>
        /// Internal change signal raised by every setter; OnAnyValueChanged is attached in the
        /// constructor.
        /// </summary>
        private event EventHandler _anyValueChanged = (b, c) => { };
        /// <summary>
        /// Cancelled by the PhoneNumber setter and replaced with a new source at the start of each
        /// ValidatePhoneNumber call.
        /// </summary>
        private CancellationTokenSource _cancellationSource = new CancellationTokenSource();

        public CreateAccountModel()
        {
            // An existing user's stored details count as already validated and consented, so the
            // form starts valid. A new user starts empty and invalid.
            if (BellaUserHelper.Instance.Exists())
            {
                BellaUser user = BellaUserHelper.Instance.Get();
                _phoneNumber = user.PhoneNumber;
                _emailAdress = user.Email;
                _autoReceipt = user.AutoReceipt;
                _phoneNumberIsValid = true;
                _GDPROK = true;
                _termsOK = true;
            }
            else
            {
                _phoneNumber = string.Empty;
                _emailAdress = string.Empty;
                _autoReceipt = false;
                _phoneNumberIsValid = false;
                _GDPROK = false;
                _termsOK = false;
            }
            // Attached after the fields are set and before the snapshot, so construction itself
            // raises no ValidStateChanged.
            _anyValueChanged += OnAnyValueChanged;
            _oldValidState = ValidState;
        }

        /// <summary>
        /// Checks the current number through InputValidation.VerifyPhoneNumber and records the
        /// result, raising the change event only if validity changed.
        /// </summary>
        public async Task ValidatePhoneNumber()
        {
            _cancellationSource.Cancel();

            // Each call gets its own token; a later call or a PhoneNumber edit cancels this one.
            _cancellationSource = new CancellationTokenSource();
            CancellationToken ct = _cancellationSource.Token;

            try
            {
                var newPhoneNumberIsValid = await InputValidation.VerifyPhoneNumber(_phoneNumber, ct);
                if (_phoneNumberIsValid != newPhoneNumberIsValid)
                {
                    _phoneNumberIsValid = newPhoneNumberIsValid;
                    _anyValueChanged?.Invoke(this, null);
                }
            }
            catch (ServiceCallFailedException e)
            {
                // Service failures reach the caller, while the phone number's validity is left
                // unchanged.
                throw e;
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception e)
            {
                // Any other failure marks the number invalid and is reported to analytics instead
                // of being rethrown.
                if (_phoneNumberIsValid)
                {
                    _phoneNumberIsValid = false;
                    _anyValueChanged?.Invoke(this, null);
                }
                AnalyticsHelper.Instance.SendException(typeof(CreateAccountModel), "Validate phone number threw an unexpected exception", e, false, nameof(ValidatePhoneNumber));
            }
        }

        private void OnAnyValueChanged(object sender, EventArgs e)
        {
            if (ValidState != _oldValidState)
            {
                _oldValidState = ValidState;
                ValidStateChanged?.Invoke(this, null);
            }
        }
    }
}
