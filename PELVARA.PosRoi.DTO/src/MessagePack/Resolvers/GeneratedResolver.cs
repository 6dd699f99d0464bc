/*
 * Exposes a public MessagePack resolver for the eight DTO and enum types, backed by the same
 * formatter classes as the internal resolver. GetFormatter<T> reads a per-T static cache whose
 * static constructor consults the helper once. The helper maps the Type to a case number and
 * builds the formatter, or gives null for any other type so that a composite resolver moves on.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;
using PELVARA.PosRoi.DTO;

namespace MessagePack.Resolvers
{
    public class GeneratedResolver : global::MessagePack.IFormatterResolver
    {
        /// <summary>
        /// The constructor is private, so callers use this single shared instance.
        /// </summary>
        public static readonly global::MessagePack.IFormatterResolver Instance = new GeneratedResolver();
        
        private GeneratedResolver()
        {

        }

        public global::MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        /// <summary>
        /// Each closed T has its own cache class, so the lookup and construction happen once per
        /// type.
        /// </summary>
        static class FormatterCache<T>
        {
            internal static readonly IMessagePackFormatter<T> Formatter;

            static FormatterCache()
            {
                var f = GeneratedResolverGetFormatterHelper.GetFormatter(typeof(T));
                if (f != null)
                {
                    Formatter = (IMessagePackFormatter<T>)f;
                }
            }
        }
    }

    internal static class GeneratedResolverGetFormatterHelper
    {

        /// <summary>
        /// These case numbers differ from the internal resolver's table, but each Type still lands
        /// on the same formatter class; only this table and the switch below must agree.
        /// </summary>
        static readonly global::System.Collections.Generic.Dictionary<Type, int> lookup = new global::System.Collections.Generic.Dictionary<Type, int>(8)
        {
            { typeof(global::PELVARA.PosRoi.DTO.JourneyState), 0 },
            { typeof(global::PELVARA.PosRoi.DTO.NextStopDepartureState), 1 },
            { typeof(global::PELVARA.PosRoi.DTO.PositionQuality), 2 },
            { typeof(global::PELVARA.PosRoi.DTO.JourneyDatagram), 3 },
            { typeof(global::PELVARA.PosRoi.DTO.JourneyDatagramExtended), 4 },
            { typeof(global::PELVARA.PosRoi.DTO.NextStopInfo), 5 },
            { typeof(global::PELVARA.PosRoi.DTO.PreviousStopInfo), 6 },
            { typeof(global::PELVARA.PosRoi.DTO.StartStopInfo), 7 },
        };
        internal static object GetFormatter(Type t)
        {
            int key;
            // An unknown type gives null, which FormatterCache keeps as the cached formatter for
            // that T.
            if (!lookup.TryGetValue(t, out key)) return null;

            switch (key)
            {
                case 0: return new global::MessagePack.Formatters.UL.PosRoi.DTO.JourneyStateFormatter();
                case 1: return new global::MessagePack.Formatters.UL.PosRoi.DTO.NextStopDepartureStateFormatter();
                case 2: return new global::MessagePack.Formatters.UL.PosRoi.DTO.PositionQualityFormatter();
                case 3: return new global::MessagePack.Formatters.UL.PosRoi.DTO.JourneyDatagramFormatter();
                case 4: return new global::MessagePack.Formatters.UL.PosRoi.DTO.JourneyDatagramExtendedFormatter();
                case 5: return new global::MessagePack.Formatters.UL.PosRoi.DTO.NextStopInfoFormatter();
                case 6: return new global::MessagePack.Formatters.UL.PosRoi.DTO.PreviousStopInfoFormatter();
                case 7: return new global::MessagePack.Formatters.UL.PosRoi.DTO.StartStopInfoFormatter();
                default: return null;
            }
        }
    }

}
