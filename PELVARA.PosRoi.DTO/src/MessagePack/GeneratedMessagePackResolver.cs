/*
 * Turns the position DTOs into MessagePack arrays and back, with one formatter per type whose
 * element order follows that type's Key indexes. A resolver answers GetFormatter<T> from a
 * per-type static cache. A helper fills that cache on first use: it maps the requested Type to a
 * case number and builds the matching formatter, and unknown types get a null formatter. The
 * object formatters ask options.Resolver for formatters of DateTime, nullable ints, strings, the
 * enums and the nested stop records. Nested values therefore use these formatters only when the
 * options' resolver reaches a resolver that maps them.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;
using PELVARA.PosRoi.DTO;

namespace MessagePack
{
    /// <summary>
    /// The constructor is private, so Instance is the only object. This resolver is internal, while
    /// GeneratedResolver maps the same eight types to the same formatter classes.
    /// </summary>
    internal class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedMessagePackResolver();
        
        private GeneratedMessagePackResolver()
        {

        }

        /// <summary>
        /// Returns null for any T outside the eight mapped types; under MessagePack's resolver
        /// contract, a composite resolver then tries its next resolver.
        /// </summary>
        public global::MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// A static generic class gets its own static field and static constructor for each T, so
        /// the type lookup runs once per T and later calls only read the field.
        /// </summary>
        static class FormatterCache<T>
        {
            internal static readonly IMessagePackFormatter<T> Formatter;

            static FormatterCache()
            {
                // Passes the closed type; for example, T = NextStopInfo hits case 2 and yields a
                // NextStopInfoFormatter.
                var f = GeneratedMessagePackResolverGetFormatterHelper.GetFormatter(typeof(T));
                // For an unknown type the field keeps its default null, and that null is what
                // GetFormatter returns.
                if (f != null)
                {
                    Formatter = (IMessagePackFormatter<T>)f;
                }
            }
        }
    }

    internal static class GeneratedMessagePackResolverGetFormatterHelper
    {
        /// <summary>
        /// Maps each DTO or enum Type to the case number used in GetFormatter. The numbers only
        /// have to agree with that switch, not with any Key index or with GeneratedResolver's
        /// table.
        /// </summary>
        private static readonly Dictionary<Type, int> closedTypeLookup = new Dictionary<Type, int>(8)
        {
            { typeof(PELVARA.PosRoi.DTO.JourneyDatagram), 0 },
            { typeof(PELVARA.PosRoi.DTO.JourneyDatagramExtended), 1 },
            { typeof(PELVARA.PosRoi.DTO.NextStopInfo), 2 },
            { typeof(PELVARA.PosRoi.DTO.PreviousStopInfo), 3 },
            { typeof(PELVARA.PosRoi.DTO.StartStopInfo), 4 },
            { typeof(PELVARA.PosRoi.DTO.JourneyState), 5 },
            { typeof(PELVARA.PosRoi.DTO.NextStopDepartureState), 6 },
            { typeof(PELVARA.PosRoi.DTO.PositionQuality), 7 },
        };
        /// <summary>
        /// Builds a new formatter on every call; when reached through FormatterCache it runs once
        /// per T, so each type keeps one shared instance.
        /// </summary>
        internal static object GetFormatter(Type t)
        {
            if (closedTypeLookup.TryGetValue(t, out var key))
            {
                switch (key)
                {
                    case 0: return new Formatters.UL.PosRoi.DTO.JourneyDatagramFormatter();
                    case 1: return new Formatters.UL.PosRoi.DTO.JourneyDatagramExtendedFormatter();
                    case 2: return new Formatters.UL.PosRoi.DTO.NextStopInfoFormatter();
                    case 3: return new Formatters.UL.PosRoi.DTO.PreviousStopInfoFormatter();
                    case 4: return new Formatters.UL.PosRoi.DTO.StartStopInfoFormatter();
                    case 5: return new Formatters.UL.PosRoi.DTO.JourneyStateFormatter();
                    case 6: return new Formatters.UL.PosRoi.DTO.NextStopDepartureStateFormatter();
                    case 7: return new Formatters.UL.PosRoi.DTO.PositionQualityFormatter();
                    // Reached only if the table holds a number that has no case here; the result
                    // is then null, the same as for an unmapped type.
                    default: return null;
                }
            }

            return null;
        }
    }
}

namespace MessagePack.Formatters.UL.PosRoi.DTO
{
    /// <summary>
    /// Writes the enum as its number and reads it back with ReadInt32 and a cast. The cast does no
    /// range check, so a number with no named member comes through unchanged as an enum value.
    /// </summary>
    public sealed class JourneyStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::PELVARA.PosRoi.DTO.JourneyState>
    {

        public void Serialize(ref MessagePackWriter writer, global::PELVARA.PosRoi.DTO.JourneyState value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::PELVARA.PosRoi.DTO.JourneyState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (global::PELVARA.PosRoi.DTO.JourneyState)reader.ReadInt32();
        }
    }

    /// <summary>
    /// Uses the same number round trip as JourneyStateFormatter: the departure state is written as
    /// an int and cast back without a range check.
    /// </summary>
    public sealed class NextStopDepartureStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::PELVARA.PosRoi.DTO.NextStopDepartureState>
    {

        public void Serialize(ref MessagePackWriter writer, global::PELVARA.PosRoi.DTO.NextStopDepartureState value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::PELVARA.PosRoi.DTO.NextStopDepartureState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (global::PELVARA.PosRoi.DTO.NextStopDepartureState)reader.ReadInt32();
        }
    }

    /// <summary>
    /// Uses the same number round trip for PositionQuality; any int read from the wire becomes a
    /// PositionQuality value, named or not.
    /// </summary>
    public sealed class PositionQualityFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::PELVARA.PosRoi.DTO.PositionQuality>
    {

        public void Serialize(ref MessagePackWriter writer, global::PELVARA.PosRoi.DTO.PositionQuality value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::PELVARA.PosRoi.DTO.PositionQuality Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (global::PELVARA.PosRoi.DTO.PositionQuality)reader.ReadInt32();
        }
    }

    /// <summary>
    /// Encodes JourneyDatagram as an eight-element array in which element i holds the property with
    /// Key i.
    /// </summary>
    public sealed class JourneyDatagramFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::PELVARA.PosRoi.DTO.JourneyDatagram>
    {

        public void Serialize(ref MessagePackWriter writer, global::PELVARA.PosRoi.DTO.JourneyDatagram value, MessagePackSerializerOptions options)
        {
            // A null datagram becomes a single nil, which Deserialize turns back into null.
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // The header count must equal the number of values written below, in Key order. Adding
            // a property means changing the count, the write sequence and the Deserialize switch
            // together.
            writer.WriteArrayHeader(8);
            // DateTime goes through the resolver, so its wire form follows whichever DateTime
            // formatter options.Resolver supplies.
            formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Serialize(ref writer, value.Timestamp, options);
            writer.Write(value.Journey);
            // Nullable ints also go through the resolver, so a missing speed or heading is written
            // as nil instead of a number.
            formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.Speed, options);
            formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.Heading, options);
            writer.Write(value.Easting);
            writer.Write(value.Northing);
            // Checksum is element 6 here but element 16 in the extended datagram, so the same
            // array position holds different fields in the two types.
            writer.Write(value.Checksum);
            formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.PositionQuality>().Serialize(ref writer, value.PositionQuality, options);
        }

        public global::PELVARA.PosRoi.DTO.JourneyDatagram Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil in place of the array gives null without changing the depth counter.
            if (reader.TryReadNil())
            {
                return null;
            }

            // Counts one nesting level against the maximum depth in the options' security settings
            // and throws once that limit is passed; reader.Depth-- before the return gives the
            // level back.
            options.Security.DepthStep(ref reader);
            var formatterResolver = options.Resolver;
            // The sender's element count drives the loop, not the eight properties this type has.
            var length = reader.ReadArrayHeader();
            // Locals start at their defaults, so any element the array lacks stays default. For
            // example, a 5-element array fills Timestamp through Easting and leaves Northing and
            // Checksum at 0 and PositionQuality at its default.
            var __Timestamp__ = default(global::System.DateTime);
            var __Journey__ = default(long);
            var __Speed__ = default(global::System.Nullable<int>);
            var __Heading__ = default(global::System.Nullable<int>);
            var __Easting__ = default(double);
            var __Northing__ = default(double);
            var __Checksum__ = default(int);
            var __PositionQuality__ = default(global::PELVARA.PosRoi.DTO.PositionQuality);

            // Element i is decoded as the property with Key i; only the position decides which
            // field a value goes to.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Timestamp__ = formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __Journey__ = reader.ReadInt64();
                        break;
                    case 2:
                        __Speed__ = formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __Heading__ = formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __Easting__ = reader.ReadDouble();
                        break;
                    case 5:
                        __Northing__ = reader.ReadDouble();
                        break;
                    case 6:
                        __Checksum__ = reader.ReadInt32();
                        break;
                    case 7:
                        __PositionQuality__ = formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.PositionQuality>().Deserialize(ref reader, options);
                        break;
                    // Extra trailing elements are skipped whole; for example, in a 10-element
                    // array elements 8 and 9 are read past and dropped.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The object is built only after the whole array has been read, so an exception
            // partway through leaves no partly filled result.
            var ____result = new global::PELVARA.PosRoi.DTO.JourneyDatagram();
            ____result.Timestamp = __Timestamp__;
            ____result.Journey = __Journey__;
            ____result.Speed = __Speed__;
            ____result.Heading = __Heading__;
            ____result.Easting = __Easting__;
            ____result.Northing = __Northing__;
            ____result.Checksum = __Checksum__;
            ____result.PositionQuality = __PositionQuality__;
            reader.Depth--;
            return ____result;
        }
    }

    /// <summary>
    /// Uses the same array scheme with 19 elements. Key 6 is PositionQuality here and Checksum sits
    /// at Key 16, unlike the short datagram.
    /// </summary>
    public sealed class JourneyDatagramExtendedFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::PELVARA.PosRoi.DTO.JourneyDatagramExtended>
    {

        public void Serialize(ref MessagePackWriter writer, global::PELVARA.PosRoi.DTO.JourneyDatagramExtended value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // The count of 19 must match the writes below. String and nested-object fields go
            // through resolver formatters, so a null value becomes nil.
            writer.WriteArrayHeader(19);
            formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Serialize(ref writer, value.Timestamp, options);
            writer.Write(value.Journey);
            formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.Speed, options);
            formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.Heading, options);
            writer.Write(value.Easting);
            writer.Write(value.Northing);
            formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.PositionQuality>().Serialize(ref writer, value.PositionQuality, options);
            formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.JourneyState>().Serialize(ref writer, value.State, options);
            formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.DestinationName, options);
            // Start, Previous and Next are serialized through options.Resolver and reach the
            // stop-info formatters in this file only if that resolver includes a resolver mapping
            // them; a null stop becomes nil.
            formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.StartStopInfo>().Serialize(ref writer, value.Start, options);
            formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.PreviousStopInfo>().Serialize(ref writer, value.Previous, options);
            formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.NextStopInfo>().Serialize(ref writer, value.Next, options);
            formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.DeviationMessage, options);
            // LineDesignation is a plain int written directly, which is why Deserialize reads it
            // with ReadInt32 instead of through a formatter.
            writer.Write(value.LineDesignation);
            formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.PreviousStopQuay, options);
            formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.NextStopQuay, options);
            writer.Write(value.Checksum);
            formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.SecondaryDestinationType, options);
            formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.SecondaryDestinationName, options);
        }

        public global::PELVARA.PosRoi.DTO.JourneyDatagramExtended Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            options.Security.DepthStep(ref reader);
            var formatterResolver = options.Resolver;
            // The tolerance matches the short datagram. A 16-element array leaves Checksum at 0
            // and both secondary destination strings null, and anything past 19 elements is
            // skipped.
            var length = reader.ReadArrayHeader();
            var __Timestamp__ = default(global::System.DateTime);
            var __Journey__ = default(long);
            var __Speed__ = default(global::System.Nullable<int>);
            var __Heading__ = default(global::System.Nullable<int>);
            var __Easting__ = default(double);
            var __Northing__ = default(double);
            var __PositionQuality__ = default(global::PELVARA.PosRoi.DTO.PositionQuality);
            var __State__ = default(global::PELVARA.PosRoi.DTO.JourneyState);
            var __DestinationName__ = default(global::System.String);
            var __Start__ = default(global::PELVARA.PosRoi.DTO.StartStopInfo);
            var __Previous__ = default(global::PELVARA.PosRoi.DTO.PreviousStopInfo);
            var __Next__ = default(global::PELVARA.PosRoi.DTO.NextStopInfo);
            var __DeviationMessage__ = default(global::System.String);
            var __LineDesignation__ = default(int);
            var __PreviousStopQuay__ = default(global::System.String);
            var __NextStopQuay__ = default(global::System.String);
            var __Checksum__ = default(int);
            var __SecondaryDestinationType__ = default(global::System.String);
            var __SecondaryDestinationName__ = default(global::System.String);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Timestamp__ = formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __Journey__ = reader.ReadInt64();
                        break;
                    case 2:
                        __Speed__ = formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __Heading__ = formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __Easting__ = reader.ReadDouble();
                        break;
                    case 5:
                        __Northing__ = reader.ReadDouble();
                        break;
                    case 6:
                        __PositionQuality__ = formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.PositionQuality>().Deserialize(ref reader, options);
                        break;
                    case 7:
                        __State__ = formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.JourneyState>().Deserialize(ref reader, options);
                        break;
                    case 8:
                        __DestinationName__ = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                        break;
                    case 9:
                        // A nil here gives a null Start. The nested formatter takes its own depth
                        // step, so each stop record counts as one more nesting level.
                        __Start__ = formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.StartStopInfo>().Deserialize(ref reader, options);
                        break;
                    case 10:
                        __Previous__ = formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.PreviousStopInfo>().Deserialize(ref reader, options);
                        break;
                    case 11:
                        __Next__ = formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.NextStopInfo>().Deserialize(ref reader, options);
                        break;
                    case 12:
                        __DeviationMessage__ = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                        break;
                    case 13:
                        __LineDesignation__ = reader.ReadInt32();
                        break;
                    case 14:
                        __PreviousStopQuay__ = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                        break;
                    case 15:
                        __NextStopQuay__ = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                        break;
                    case 16:
                        __Checksum__ = reader.ReadInt32();
                        break;
                    case 17:
                        __SecondaryDestinationType__ = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                        break;
                    case 18:
                        __SecondaryDestinationName__ = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // All 19 fields are copied in only after the loop finishes; a missing element keeps
            // the default set above.
            var ____result = new global::PELVARA.PosRoi.DTO.JourneyDatagramExtended();
            ____result.Timestamp = __Timestamp__;
            ____result.Journey = __Journey__;
            ____result.Speed = __Speed__;
            ____result.Heading = __Heading__;
            ____result.Easting = __Easting__;
            ____result.Northing = __Northing__;
            ____result.PositionQuality = __PositionQuality__;
            ____result.State = __State__;
            ____result.DestinationName = __DestinationName__;
            ____result.Start = __Start__;
            ____result.Previous = __Previous__;
            ____result.Next = __Next__;
            ____result.DeviationMessage = __DeviationMessage__;
            ____result.LineDesignation = __LineDesignation__;
            ____result.PreviousStopQuay = __PreviousStopQuay__;
            ____result.NextStopQuay = __NextStopQuay__;
            ____result.Checksum = __Checksum__;
            ____result.SecondaryDestinationType = __SecondaryDestinationType__;
            ____result.SecondaryDestinationName = __SecondaryDestinationName__;
            reader.Depth--;
            return ____result;
        }
    }

    /// <summary>
    /// Writes NextStopInfo as a five-element array: Id, departure state, two nullable DateTimes and
    /// a nullable delay. The nullable fields go through the resolver, so a missing time or delay
    /// round-trips as nil.
    /// </summary>
    public sealed class NextStopInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::PELVARA.PosRoi.DTO.NextStopInfo>
    {

        public void Serialize(ref MessagePackWriter writer, global::PELVARA.PosRoi.DTO.NextStopInfo value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(5);
            writer.Write(value.Id);
            formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.NextStopDepartureState>().Serialize(ref writer, value.State, options);
            formatterResolver.GetFormatterWithVerify<global::System.Nullable<global::System.DateTime>>().Serialize(ref writer, value.LatestArrivalTime, options);
            formatterResolver.GetFormatterWithVerify<global::System.Nullable<global::System.DateTime>>().Serialize(ref writer, value.EarliestDepartureTime, options);
            formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.DelayInSeconds, options);
        }

        public global::PELVARA.PosRoi.DTO.NextStopInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            options.Security.DepthStep(ref reader);
            var formatterResolver = options.Resolver;
            // For example, a 2-element array yields Id and State and leaves both times and
            // DelayInSeconds null.
            var length = reader.ReadArrayHeader();
            var __Id__ = default(int);
            var __State__ = default(global::PELVARA.PosRoi.DTO.NextStopDepartureState);
            var __LatestArrivalTime__ = default(global::System.Nullable<global::System.DateTime>);
            var __EarliestDepartureTime__ = default(global::System.Nullable<global::System.DateTime>);
            var __DelayInSeconds__ = default(global::System.Nullable<int>);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Id__ = reader.ReadInt32();
                        break;
                    case 1:
                        __State__ = formatterResolver.GetFormatterWithVerify<global::PELVARA.PosRoi.DTO.NextStopDepartureState>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __LatestArrivalTime__ = formatterResolver.GetFormatterWithVerify<global::System.Nullable<global::System.DateTime>>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __EarliestDepartureTime__ = formatterResolver.GetFormatterWithVerify<global::System.Nullable<global::System.DateTime>>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __DelayInSeconds__ = formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::PELVARA.PosRoi.DTO.NextStopInfo();
            ____result.Id = __Id__;
            ____result.State = __State__;
            ____result.LatestArrivalTime = __LatestArrivalTime__;
            ____result.EarliestDepartureTime = __EarliestDepartureTime__;
            ____result.DelayInSeconds = __DelayInSeconds__;
            reader.Depth--;
            return ____result;
        }
    }

    /// <summary>
    /// Writes a two-element array of Id and a non-nullable DateTime. The layout is identical to
    /// StartStopInfoFormatter's, so the same bytes decode as either type.
    /// </summary>
    public sealed class PreviousStopInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::PELVARA.PosRoi.DTO.PreviousStopInfo>
    {

        public void Serialize(ref MessagePackWriter writer, global::PELVARA.PosRoi.DTO.PreviousStopInfo value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.Id);
            // EarliestDepartureTime is a plain DateTime here, so it is always written as a value,
            // never as nil as NextStopInfo's times can be.
            formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Serialize(ref writer, value.EarliestDepartureTime, options);
        }

        public global::PELVARA.PosRoi.DTO.PreviousStopInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            options.Security.DepthStep(ref reader);
            var formatterResolver = options.Resolver;
            // A 1-element array leaves EarliestDepartureTime at default(DateTime), which equals
            // DateTime.MinValue.
            var length = reader.ReadArrayHeader();
            var __Id__ = default(int);
            var __EarliestDepartureTime__ = default(global::System.DateTime);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Id__ = reader.ReadInt32();
                        break;
                    case 1:
                        __EarliestDepartureTime__ = formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::PELVARA.PosRoi.DTO.PreviousStopInfo();
            ____result.Id = __Id__;
            ____result.EarliestDepartureTime = __EarliestDepartureTime__;
            reader.Depth--;
            return ____result;
        }
    }

    /// <summary>
    /// Follows the same layout and rules as PreviousStopInfoFormatter and differs only in the type
    /// it builds.
    /// </summary>
    public sealed class StartStopInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::PELVARA.PosRoi.DTO.StartStopInfo>
    {

        public void Serialize(ref MessagePackWriter writer, global::PELVARA.PosRoi.DTO.StartStopInfo value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.Id);
            formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Serialize(ref writer, value.EarliestDepartureTime, options);
        }

        public global::PELVARA.PosRoi.DTO.StartStopInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            options.Security.DepthStep(ref reader);
            var formatterResolver = options.Resolver;
            // The same defaults apply: a 0-element array gives Id 0 and DateTime.MinValue, and
            // extra elements are skipped.
            var length = reader.ReadArrayHeader();
            var __Id__ = default(int);
            var __EarliestDepartureTime__ = default(global::System.DateTime);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Id__ = reader.ReadInt32();
                        break;
                    case 1:
                        __EarliestDepartureTime__ = formatterResolver.GetFormatterWithVerify<global::System.DateTime>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::PELVARA.PosRoi.DTO.StartStopInfo();
            ____result.Id = __Id__;
            ____result.EarliestDepartureTime = __EarliestDepartureTime__;
            reader.Depth--;
            return ____result;
        }
    }

}
