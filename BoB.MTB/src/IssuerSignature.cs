/*
 * Models an issuer-signed payload whose body is a ticket bundle. The bundle is a dictionary from
 * string keys to lists of objects, and it is converted to CBOR and back on every Body access.
 * Typed properties store strings and dates under short keys in the shared header collection. Key
 * exposes the shared signing key as a JsonWebKey.
 */
using System;
using System.Collections.Generic;
using PeterO.Cbor;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using BoB.MTB.Extensions;

namespace BoB.MTB
{
    public class IssuerSignature : MtbPayloadBase
    {
        public IssuerSignature()
        {
        }

        /// <summary>
        /// Assigning Body converts the copied CBOR map into TicketBundle, so the source body must
        /// be a map whose values are lists.
        /// </summary>
        public IssuerSignature(MtbPayloadBase org)
        {
            Headers = org.Headers;
            Body = org.Body;
            Signature = org.Signature;
        }

        public override CBORObject Body
        {
            // The body is rebuilt from TicketBundle on every read, so edits to the dictionary
            // reach the next encoding and signature.
            get { return PeterO.Cbor.CBORObject.FromObject((object)TicketBundle); }
            set { TicketBundle = value.ToObject<IDictionary<string, IList<Object>>>(); }
        }

        public string IssuerIdentifier
        {
            get { return HeaderCol.Get<string>("iid"); }
            set { HeaderCol.AddOrUpdate("iid", value); }
        }

        public string MTSMinorVersion
        {
            get { return HeaderCol.Get<string>("miv"); }
            set { HeaderCol.AddOrUpdate("miv", value); }
        }

        /// <summary>
        /// Stored in UTC by SetDateTimeHeader, and setting null removes the header.
        /// </summary>
        public DateTime? Expiry
        {
            get { return GetDateTimeFromHeader("exp"); }
            set { SetDateTimeHeader("exp", value); }
        }

        public DateTime? NotBefore
        {
            get { return GetDateTimeFromHeader("nbf"); }
            set { SetDateTimeHeader("nbf", value); }
        }

        public string DeviceSignatureProvider
        {
            get { return HeaderCol.Get<string>("dsp"); }
            set { HeaderCol.AddOrUpdate("dsp", value); }
        }

        public string DeviceSignatureIdentifier
        {
            get { return HeaderCol.Get<string>("dsi"); }
            set { HeaderCol.AddOrUpdate("dsi", value); }
        }

        public string TokenPublicKey
        {
            get { return HeaderCol.Get<string>("tpk"); }
            set { HeaderCol.AddOrUpdate("tpk", value); }
        }

        /// <summary>
        /// The getter casts the shared SecurityKey to a JsonWebKey, and Sign rejects a JsonWebKey
        /// that lacks a private part.
        /// </summary>
        new public Microsoft.IdentityModel.Tokens.JsonWebKey Key
        {
            get { return (Microsoft.IdentityModel.Tokens.JsonWebKey)SecurityKey; }
            set { SecurityKey = value; }
        }

        public IDictionary<string, IList<Object>> TicketBundle { get; set; }
    }
}
