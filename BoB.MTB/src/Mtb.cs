/*
 * Holds a bundle made of a version and one payload, which is either a device signature wrapping an
 * issuer signature or a bare issuer signature. Loading decodes the outer CBOR map, decodes its
 * version and payload byte strings, and chooses the payload type by whether the headers carry did
 * or iid. Saving reverses this: the version and the payload array are each encoded to bytes and
 * stored under v and p. The result can also be zlib-compressed or base64url-encoded.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PeterO.Cbor;
using Ionic.Zlib;
using Microsoft.IdentityModel.Tokens;

namespace BoB.MTB
{
    public class Mtb
    {
        public Mtb()
        {
            _deviceSignature = null;
            _issuerSignature = null;
        }

        public string Version { get; set; }

        private IssuerSignature _issuerSignature;
        private DeviceSignature _deviceSignature;

        public DeviceSignature DeviceSignature
        {
            get { return _deviceSignature; }
            // Setting a non-null device signature drops any standalone issuer signature, since the
            // issuer signature then lives inside the device signature.
            set
            {
                if (value != null)
                    _issuerSignature = null;
                _deviceSignature = value;
            }
        }

        public IssuerSignature IssuerSignature
        {
            // When a device signature is set, this reads and writes its nested issuer signature
            // instead of the field.
            get
            {
                if (DeviceSignature == null)
                    return _issuerSignature;
                return DeviceSignature.IssuerSignature;
            }

            set
            {
                if (DeviceSignature != null)
                    DeviceSignature.IssuerSignature = value;
                else
                    _issuerSignature = value;
            }
        }

        public IDictionary<string, IList<object>> TicketBundle => IssuerSignature.TicketBundle;

        public static Mtb LoadFromBytes(byte[] mtbBytes)
        {
            var result = new Mtb();
            var cborObject = CBORObject.DecodeFromBytes(mtbBytes);
            var mtbBundle = cborObject.ToObject<MtbBundle>();

            result.Version = CBORObject.DecodeFromBytes(mtbBundle.v).AsString();
            var payload = CBORObject.DecodeFromBytes(mtbBundle.p);
            MtbPayloadBase msg = MtbPayloadBase.FromCBOR(payload);
            // A did header marks a device-signed payload and takes precedence over iid.
            if (msg.Headers.ContainsKey("did"))
            {
                result.DeviceSignature = new DeviceSignature(msg);
            }
            else if (msg.Headers.ContainsKey("iid"))
            {
                result._issuerSignature = new IssuerSignature(msg);
            }
            else
            {
                // A payload with neither header is not recognised, so loading fails.
                throw new Exception("Invalid MTB, payload doesn't contain did nor iid");
            }
            return result;
        }

        public static Mtb LoadFromCompressedBytes(byte[] compressedMtbBytes)
        {
            var mtbBytes = ZlibStream.UncompressBuffer(compressedMtbBytes);
            return LoadFromBytes(mtbBytes);
        }

        public static Mtb LoadFromBase64(string base64UrlEncodedData)
        {
            var bytes = Microsoft.IdentityModel.Tokens.Base64UrlEncoder.DecodeBytes(base64UrlEncodedData);
            return LoadFromBytes(bytes);
        }

        public CBORObject ToMtbCbor()
        {
            var ver = CBORObject.FromObject(Version);
            // When a device signature is present, its body already carries the issuer signature.
            var data = DeviceSignature != null ? DeviceSignature.ToCbor() : IssuerSignature.ToCbor();
            var mtbBundle = CBORObject.NewMap()
                .Add("v", ver.EncodeToBytes())
                .Add("p", CBORObject.FromObject(data).EncodeToBytes());
            return mtbBundle;
        }

        public byte[] ToMtbBytes()
        {
            var mtbCbor = ToMtbCbor();
            return mtbCbor.EncodeToBytes();
        }

        public string ToMtbBase64()
        {
            var bytes = this.ToMtbBytes();
            return Microsoft.IdentityModel.Tokens.Base64UrlEncoder.Encode(bytes);
        }

        public byte[] ToCompressedBytes()
        {
            var bytes = ToMtbBytes();
            return ZlibStream.CompressBuffer(bytes);
        }

        public object ToObject()
        {
            var payload = (MtbPayloadBase)DeviceSignature;
            if (payload == null)
            {
                payload = this.IssuerSignature;
            }
            return
                new
                {
                    V = Version,
                    P = payload.ToObject()
                };
        }

        public string ToJson()
        {
            var obj = this.ToObject();
            return JsonConvert.SerializeObject(obj);
        }


        /// <summary>
        /// Shape of the outer map, in which v and p both hold CBOR-encoded bytes.
        /// </summary>
        class MtbBundle
        {
            public byte[] v { get; set; }
            public byte[] p { get; set; }
        }
    }
}
