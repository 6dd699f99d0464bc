using System;

namespace PELVARA.Api.DTO.Validation
{
    /// <summary>
    /// Flags enum: values can be combined with bitwise OR, each base type taking its own bit.
    /// </summary>
    [Flags]
    public enum PhoneNumberType
    {
        /// <summary>
        /// It is impossible to determine whether the number is a landline or mobile number.
        /// This is common in countries where the concept doesn't exist.
        /// For example, in the United States it is impossible to distinguish fixed-line vs. mobile numbers by type.
        /// </summary>
        UNKNOWN = 0,

        /// <summary>
        /// Bits 0 to 10 hold the eleven base types; a new type needs bit 11 and ANY must grow with
        /// it.
        /// </summary>
        FIXED_LINE = 1 << 0,
        MOBILE = 1 << 1,
        /// <summary>
        /// A single bit of its own, not the combination of FIXED_LINE and MOBILE.
        /// </summary>
        FIXED_LINE_OR_MOBILE = 1 << 2,

        /// <summary>
        /// Freephone lines.
        /// </summary>
        TOLL_FREE = 1 << 3,

        /// <summary>
        /// Numbers that we are charged for, e.g. it is a payed for special promotion number.
        /// </summary>
        PREMIUM_RATE = 1 << 4,

        /// <summary>
        /// The cost is shared between the caller and the recipient, and is hence typically less than PREMIUM_RATE.
        /// Mostly in China.
        /// </summary>
        SHARED_COST = 1 << 5,

        // The private VoIP number with prefix 17 is not considered as VOIP

        VOIP = 1 << 6,

        // A personal number is associated with a particular person, and may be transferred between persons.
        // Could be start with 700 or 303
        // https://en.wikipedia.org/wiki/Personal_Communication_Services

        PERSONAL_NUMBER = 1 << 7,

        // Pager, Single way communication
        PAGER = 1 << 8,

        // Uniform Access Number
        // https://en.wikipedia.org/wiki/Uniform_Access_Number
        UAN = 1 << 9,

        // A voice messaging service that provides telephone users with a phonemail communication box
        // that stores voice messages.
        // Indonesia explicitly specified (PR: 171)
        VOICEMAIL = 1 << 10,

        /// <summary>
        /// The number is parsed from an RFC 3966 text string and cannot be determined for its exact type.
        /// Worldwide - based mostly on number lengths.
        /// </summary>
        POSSIBLE_MOBILE = MOBILE | FIXED_LINE_OR_MOBILE | PERSONAL_NUMBER,

        // The number doesn't match any specific number type, use this instead of NULL.
        ANY = 2047, // Binary 11111111111, 11 bits

        // The app's names for the fixed-line and mobile types.
        FixedLine = FIXED_LINE,
        Mobile = MOBILE,
        FixedLineOrMobile = FIXED_LINE_OR_MOBILE
    }
}
