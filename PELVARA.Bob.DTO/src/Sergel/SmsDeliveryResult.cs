namespace PELVARA.Bob.DTO.Sergel
{
    public enum SmsDeliveryResult
    {
        /// <summary>
        /// Values 0 to 3 are send failures, where 1 may succeed on a retry.
        /// </summary>
        UnknownError = 0,//*	The message was not sent due to technical problems
        TemporaryRoutingError = 1,//*	Could not be sent at the moment, try again later
        PermanentRoutingError = 2,//*	Could not be sent to this destination now
        MaximumThrottlingExceeded = 3,//*	The message could not be sent due to throttling problems
        //Fault Codes for Authorization errors
        ServiceNotFound = 100,//		The account could not be found by the service
        UserNotFound = 101,//		The user could not be found by the service
        AccountNotFound = 102,//		The account could not be found by the service
        InvalidPassword = 103,//		The password could not be authorized by the service
        //Status Codes for Message notifications
        Sent = 1000,//		Message departed from SMSC
        Delivered = 1001,//		Message delivered to terminal
        Expired = 1002,//		Validity period expired without delivering message
        Deleted = 1003,//		Message was deleted by the user or service
        MobileFull = 1004,//		Message was not delivered due to subscriber quota check
        /// <summary>
        /// Queued is not a final state; a later notification is expected.
        /// </summary>
        Queued = 1005,//		Message is being queued by the service
        NotDelivered = 1006,//*		Message could not be delivered due to a delivery failure
        //Fault codes for Source (UserData) errors
        InvalidSourceNumber = 2000,//*		The source address is invalid; either alpha or an MSISDN depending on Service configuration
        ShortNumberNotSupportedAsSource = 2001,//*		Short codes are not supported as source
        AlphaNotSupportedAsSource = 2002,//*		Alpha source addresses are not supported
        MsisdnNotSupportedAsSource = 2003,//*		Source address must be a short number
        //Fault codes for Destination errors
        ShortNumberNotSupportedAsDestination = 2100,//*		Short numbers not supported as destination
        AlphaNotSupportedAsDestination = 2101,//*		Alpha destination addresses are not supported
        MsisdnNotSupportedAsDestination = 2102,//*		The destination address must be a valid MSISDN
        OperationBlocked = 2103,//*		Delivery to the destination blocked
        UnknownSubscriber = 2104,//*		The user is unknown to the operator
        DestinationBlocked = 2105,//*		The destination address is blocked
        NumberError = 2106,//*		Number error
        //Fault codes for charging errors
        ChargingError = 2200,//*		Some error occured during the charge on the subscriber
        SubscriberLowBalance = 2201,//*		The subscriber had low balance - prepaid user
        //Fault codes for data coding scheme
        GsmEncodingNotSupported = 3000,//*		Data coding/encoding scheme is not supported by operator/MSISDN
        Ucs2EncodingNotSupported = 3001,//*		UCS-2 encoding not supported by operator/MSISDN
        //Fault codes for UserData
        DeliveryReportNotSupported = 4000,//*		Delivery reports requested, but not received
        InvalidMessageContent = 4001,//*		The message is invalid, e.g. too long etc
        InvalidTariff = 4002,//*		Tariff not supported
        InvalidUserData = 4003,//*		The user data header included in UserDataHeader has an invalid format.
        InvalidUserDataHeader = 4004,//*		The user data header included in UserDataHeader is not supported.
        InvalidDataCoding = 4005,//*		The DataCoding parameter refers to an unsupported character encoding.
        InvalidVat = 4006,//*		The VAT value in the message is not accepted.
        UnsupportedContentForDestination = 4007//*		Unsupported content for this destination
    }
}
