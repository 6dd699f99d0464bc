/*
 * Contract for a notification registration: build, handle, platform, registration id and a list of
 * integers for disturbance subscription lines.
 */
using System.Collections.Generic;

namespace PELVARA.Api.DTO.Notification
{
    public interface IRegisterRequest
    {
        int Build { get; set; }

        string Handle { get; set; }

        string Platform { get; set; }

        string RegistrationId { get; set; }

        IList<int> DisturbanceSubscriptionLines { get; set; }
    }
}
