/*
 * Collects names for analytics. Nested static classes hold string constants: lowercase underscore
 * keys for events, parameters and user properties, and category and other values. Separate enums
 * list screens, events, parameters, user properties, attestation actions and attestation states.
 * Nothing here ties an enum member to a string constant, so editing one never changes the other.
 */
namespace PELVARA.App.Portable.Utilities;

public static class AnalyticsConstants
{
    /// <summary>
    /// Const fields are copied into each calling assembly at compile time, so a changed value
    /// reaches callers only when they are rebuilt.
    /// </summary>
    public static class EventNameString
    {
        public const string AddFavorite = "add_favorite";
        public const string EditFavorite = "edit_favorite";
        public const string RemoveFavorite = "remove_favorite";
        public const string SearchFavorite = "search_favorite";
        public const string AddDisturbanceSubscription = "add_disturbancesubscription";
        public const string EditDisturbanceSubscription = "edit_disturbancesubscription";
        public const string RemoveDisturbanceSubscription = "remove_disturbancesubscription";
        public const string MigrateUser = "migrate_user";
        public const string WipeUser = "wipe_user";
        public const string PickedPoint = "picked_journeypoint";
        public const string PickedMapPosition = "picked_mapposition";
    }

    /// <summary>
    /// These keys are strings, separate from the like-named members of the Parameter enum below.
    /// </summary>
    public static class ParameterNameString
    {
        public const string Time = "time";
        public const string Direction = "direction";
        public const string TrafficTypes = "traffictypes";
        public const string Label = "label";
        public const string Active = "active";
        public const string JourneyPointStep = "journeypoint_step";
        public const string JourneyPointId = "journeypoint_id";
    }

    /// <summary>
    /// The UserProperty enum below has the same two names but no link to these strings.
    /// </summary>
    public static class UserPropertyString
    {
        public const string EmailRegistered = "email_registered";
        public const string SignedIn = "signed_in";
    }

    public static class Events
    {
        /// <summary>
        /// Each value here equals its member name, unlike the lowercase keys above.
        /// </summary>
        public static class Categories
        {
            /// <summary>
            /// Parameter/category for JourneySearch.
            /// </summary>
            public const string JourneySearch = "JourneySearch";

            public const string JourneyPoint = "JourneyPoint";
            public const string JourneyPointStart = "JourneyPointStart";
            public const string JourneyPointFrom = "JourneyPointFrom";
            public const string JourneyPointTo = "JourneyPointTo";
            public const string User = "User";
            public const string DisturbanceSubscription = "DisturbanceSubscription";
            public const string Favorite = "Favorite";
        }

        /// <summary>
        /// MyPosition, Arrival, Departure and Ticket equal their names; TransactionAffiliation does
        /// not, and Taxrate is the only double.
        /// </summary>
        public static class Other
        {
            public const string MyPosition = "MyPosition";
            public const string Arrival = "Arrival";
            public const string Departure = "Departure";
            public const string TransactionAffiliation = "ULApp";
            /// <summary>
            /// Any arithmetic with this value is binary floating point, and 0.06 has no exact
            /// binary form.
            /// </summary>
            public const double Taxrate = 0.06;
            public const string Ticket = "Ticket";
        }
    }

    /// <summary>
    /// EmailRegistered is 0 and SignedIn is 1.
    /// </summary>
    public enum UserProperty
    {
        EmailRegistered,
        SignedIn
    }

    /// <summary>
    /// Names such as termsandcondition and ticketInfo are lowercase; any text from ToString() keeps
    /// that exact case, so renaming a member changes that text.
    /// </summary>
    public enum Screen
    {
        StartTab,
        TravelTab,
        TicketTab,
        FavoriteTab,
        CompanyTab,
        SearchStopPointCard,
        BuyTicketCard,
        BuyTicketTypeCard,
        BuyWithNetsCard,
        PredefinedProductsCard,
        CallTripConfirmationCard,
        ChooseTicketTypeCard,
        CodeCard,
        JourneyDescriptionCard,
        CreateAccountCard,
        DeleteAccountCard,
        CustomerServiceCard,
        EditFavoriteJourneyCard,
        GDPRWebCard,
        PickInformationActionCard,
        PickJourneyCard,
        PickSettingsActionCard,
        TravelfundCard,
        RegisterWithNetsCard,
        StopPointInfoCard,
        TermsWebCard,
        TicketInfoCard,
        UsedTicketsCard,
        TrafficInformationWebCard,
        AddCard,
        BuyTicket,
        CallTripConfirmation,
        ChangesMap,
        ChoosePaymentMethod,
        Company,
        CreditCheckoutNetsAwaitPayment,
        CustomerService,
        DeleteAccount,
        Disruption,
        Favourites,
        JourneyPlanner,
        MyAccount,
        OtherPredefinedProducts,
        PaymentinformationSettings,
        PersonalTermsAndCondition,
        Personaldata,
        PickTicket,
        RegisterAccount,
        SeachStop,
        SmsValidation,
        Start,
        SubscriptionDetails,
        Tickets,
        TicketsNew,
        TransitView,
        Travel,
        UsedTickets,
        termsandcondition,
        ticketInfo
    }

    /// <summary>
    /// PickedPoint and PickedJourneypoint, and PickedMapPosition and PickedMapposition, are
    /// separate members with different values, so comparing one with the other never matches.
    /// </summary>
    public enum EventName
    {
        SignUp,
        JourneySearch,
        AddFavorite,
        EditFavorite,
        RemoveFavorite,
        SearchFavorite,
        AddDisturbanceSubscription,
        EditDisturbanceSubscription,
        RemoveDisturbanceSubscription,
        MigrateUser,
        WipeUser,
        PickedPoint,
        PickedMapPosition,
        AttestTooHighPressure,
        AttestationStatus,
        NotificationPermissionDeniedAmbassador,
        PickedJourneypoint,
        PickedMapposition,
        SecureStorageRetryWorked,
        RequestSMSCode,
        FavoritesAmountDeletedStartup,
        AttestationServiceAvailable
    }

    /// <summary>
    /// C# names are case-sensitive, so JourneyPointId and JourneypointId, or JourneyPointStep and
    /// JourneypointStep, are different members.
    /// </summary>
    public enum Parameter
    {
        JourneySearchLabel,
        JourneySearchFrom,
        JourneySearchTo,
        JourneySearchTime,
        JourneySearchDirection,
        JourneySearchTrafficTypes,
        DisturbanceSubscriptionLabel,
        DisturbanceSubscriptionActive,
        JourneyPointStep,
        JourneyPointId,
        Active,
        Direction,
        Drivalue,
        JourneypointId,
        JourneypointStep,
        Label,
        Time,
        Traffictypes,
        AttestationAction,
        AttestationState,
        Count,
        Available
    }

    /// <summary>
    /// The attestation step an analytics event or diagnostic belongs to.
    /// </summary>
    public enum AttestationAction
    {
        doAttestationForTicketManagement,
        doCertificationVerification,
        doRefreshCertificationVerification,
        RefreshDeviceCert
    }

    /// <summary>
    /// The stage an attestation reached, as reported with AttestationStatus.
    /// </summary>
    public enum State
    {
        started,
        success,
        failed,
        missingbearer
    }
}
