/*
 * Models a device-signed payload whose body is a complete issuer-signed payload. Reading Body
 * encodes the nested IssuerSignature as its three-element CBOR array, and setting Body parses such
 * an array back into one. Typed properties read and write short keys in the shared header
 * collection. ToObject shows the nested issuer payload as an object rather than as raw CBOR.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PeterO.Cbor;
using BoB.MTB.Extensions;

namespace BoB.MTB
{
    public class DeviceSignature : MtbPayloadBase
    {
        public DeviceSignature()
        {
        }

        /// <summary>
        /// Copies the headers, body and signature from a generic payload, so assigning Body here
        /// turns the copied body into a nested IssuerSignature.
        /// </summary>
        public DeviceSignature(MtbPayloadBase org)
        {
            Headers = org.Headers;
            Body = org.Body;
            Signature = org.Signature;
        }

        public override CBORObject Body
        {
            get { return IssuerSignature.ToCbor(); }
            // FromCBOR expects an array of header bytes, body bytes and signature.
            set { IssuerSignature = new IssuerSignature(FromCBOR(value)); }
        }

        public string DeviceIdentifier
        {
            get { return HeaderCol.Get<string>("did"); }
            set { HeaderCol.AddOrUpdate("did", value); }
        }

        public string ApplicationProviderIdentifier
        {
            get { return HeaderCol.Get<string>("app"); }
            set { HeaderCol.AddOrUpdate("app", value); }
        }

        public DateTime? CurrentTime
        {
            get { return GetDateTimeFromHeader("t"); }
            set { SetDateTimeHeader("t", value); }
        }

        public string ProximityData
        {
            get { return HeaderCol.Get<string>("prx"); }
            set { HeaderCol.AddOrUpdate("prx", value); }
        }

        public string Location
        {
            get { return HeaderCol.Get<string>("loc"); }
            set { HeaderCol.AddOrUpdate("loc", value); }
        }

        /// <summary>
        /// Hides the base key and casts the shared SecurityKey, so this view expects a symmetric
        /// key.
        /// </summary>
        new public Microsoft.IdentityModel.Tokens.SymmetricSecurityKey Key
        {
            get { return (Microsoft.IdentityModel.Tokens.SymmetricSecurityKey)SecurityKey; }
            set { SecurityKey = value; }
        }

        public IssuerSignature IssuerSignature { get; set; }

        public override object ToObject()
        {
            return
                new
                {
                    protectedHeader = JsonConvert.DeserializeObject<Dictionary<string,object>>(Headers.ToJSONString()),
                    payload = this.IssuerSignature.ToObject(),
                    signature = String.Concat(Array.ConvertAll(this.Signature, x => x.ToString("X2")))
                };
        }
    }
}
