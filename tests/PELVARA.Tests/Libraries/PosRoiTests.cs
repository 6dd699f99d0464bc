/*
 * Serializes a JourneyDatagramExtended with every field set and deserializes it back with the
 * generated MessagePack resolver. The copy must match member for member.
 */
using MessagePack;
using MessagePack.Resolvers;
using PELVARA.PosRoi.DTO;
using Xunit;

namespace PELVARA.Tests.Libraries;

/// <summary>
/// The live-position messages of PELVARA.PosRoi.DTO through its generated MessagePack resolver.
/// </summary>
public class PosRoiTests
{
    [Fact]
    public void ExtendedDatagram_RoundTripsWithGeneratedResolver()
    {
        // The composite resolver asks GeneratedResolver first and falls back to StandardResolver
        // for types the generated one does not cover.
        var options = MessagePackSerializerOptions.Standard.WithResolver(
            CompositeResolver.Create(GeneratedResolver.Instance, StandardResolver.Instance));
        var datagram = new JourneyDatagramExtended
        {
            Timestamp = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc), Journey = 9015003000100042, Speed = 40,
            Easting = 647000.5, Northing = 6638000.25, PositionQuality = PositionQuality.Simulated,
            State = JourneyState.NormalProgress, DestinationName = "Gottsunda", LineDesignation = 5, Checksum = 99,
            Next = new NextStopInfo { Id = 7, State = NextStopDepartureState.Departed, DelayInSeconds = -30 },
            SecondaryDestinationName = "via Centralen",
        };

        var back = MessagePackSerializer.Deserialize<JourneyDatagramExtended>(MessagePackSerializer.Serialize(datagram, options), options);

        // With strict set to true, every member, including the nested Next, must match, and
        // neither object may have members the other lacks.
        Assert.Equivalent(datagram, back, strict: true);
    }
}
