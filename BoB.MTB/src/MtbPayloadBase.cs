/*
 * Base for a signed payload stored as a three-element CBOR array: the encoded header map, the
 * encoded body and the signature bytes. Headers are edited through HeaderCol, and its change event
 * marks a cached header map as stale so that the next read of Headers rebuilds it. Signing and
 * verifying cover only the header and body bytes, under the algorithm named by the alg header.
 * FromCBOR parses such an array back into headers, body and signature, and subclasses override
 * Body and add typed header views.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Microsoft.IdentityModel.Tokens;
using PeterO.Cbor;
using Newtonsoft.Json;
using BoB.MTB.Extensions;
using System.Collections.Specialized;

namespace BoB.MTB
{
    public class MtbPayloadBase
    {
        /// <summary>
        /// Accepted date layouts for header values, in basic or dashed form, with seconds, minutes
        /// or hours, followed by an offset or Z.
        /// </summary>
        private static readonly string[] formats = {
            "yyyyMMddTHHmmsszzz", "yyyyMMddTHHmmsszz", "yyyyMMddTHHmmssZ",
            "yyyy-MM-ddTHH:mm:sszzz", "yyyy-MM-ddTHH:mm:sszz", "yyyy-MM-ddTHH:mm:ssZ",

            "yyyyMMddTHHmmzzz", "yyyyMMddTHHmmzz", "yyyyMMddTHHmmZ",
            "yyyy-MM-ddTHH:mmzzz", "yyyy-MM-ddTHH:mmzz", "yyyy-MM-ddTHH:mmZ",

            "yyyyMMddTHHzzz", "yyyyMMddTHHzz", "yyyyMMddTHHZ",
            "yyyy-MM-ddTHHzzz", "yyyy-MM-ddTHHzz", "yyyy-MM-ddTHHZ"};

        private CBORObject _body;
        public string Algorithm
        {
            get { return HeaderCol.Get<string>("alg"); }
            set { HeaderCol.AddOrUpdate("alg", value); }
        }
        public string KeyIdentifier
        {
            get { return HeaderCol.Get<string>("kid"); }
            set { HeaderCol.AddOrUpdate("kid", value); }
        }

        public ObservableCollection<KeyValuePair<string, object>> HeaderCol
        {
            get; private set;
        }

        /// <summary>
        /// Cached header map, valid while _isDirty is false; _lockObj guards both fields.
        /// </summary>
        private CBORObject _headers;
        private bool _isDirty = false;
        private object _lockObj = new object();

        protected MtbPayloadBase()
        {
            HeaderCol = new ObservableCollection<KeyValuePair<string, object>>();
            HeaderCol.CollectionChanged += HeaderCol_CollectionChanged;
        }

        private void HeaderCol_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            lock (_lockObj)
            {
                if (!_isDirty)
                    _isDirty = true;
            }
        }

        public virtual CBORObject Headers
        {
            get
            {
                lock (_lockObj)
                {
                    if (_isDirty)
                    {
                        // Each value is stored as its string form or as null, so an int header
                        // read back after an edit becomes a text string, for example 5 becomes
                        // "5".
                        _headers = CBORObject.FromObject(HeaderCol.ToDictionary(kv => kv.Key, kv => kv.Value?.ToString()));
                        _isDirty = false;
                    }
                }
                // On a fresh payload with no header edits this returns null, because nothing has
                // been cached yet.
                return _headers;
            }
            set
            {
                if (HeaderCol == null)
                {
                    HeaderCol = new ObservableCollection<KeyValuePair<string, object>>();
                    HeaderCol.CollectionChanged += HeaderCol_CollectionChanged;
                }

                var dict = value.ToObject<Dictionary<string, CBORObject>>();
                // Clearing and re-adding fire change events that set _isDirty, and it is reset
                // below so the given map stays the cache.
                HeaderCol.Clear();

                foreach (var kv in dict)
                {
                    object val;
                    // Integers become Int32, floating values become decimal, and text strings or
                    // CBOR null are kept; any other type throws ArgumentException.
                    if (kv.Value.Type == CBORType.Integer)
                        val = kv.Value.AsInt32();
                    else if (kv.Value.Type == CBORType.FloatingPoint)
                        val = kv.Value.AsDecimal();
                    else if (kv.Value.Type == CBORType.TextString  || (kv.Value.Type == CBORType.SimpleValue && kv.Value.IsNull))
                        val = kv.Value.IsNull ? null : kv.Value.AsString();
                    else
                        throw new ArgumentException("Headers only accepts int, float and string values");

                    HeaderCol.Add(new KeyValuePair<string, object>(kv.Key, val));
                }

                lock (_lockObj)
                {
                    // The given map is cached as it is, so until a header changes, Headers returns
                    // this object rather than a rebuilt one.
                    _headers = value;
                    _isDirty = false;
                }
            }
        }

        public virtual CBORObject Body
        {
            get { return _body; }
            set { _body = value; }
        }

        public string BodyJson
        {
            // Reads and writes the _body field directly, not the overridable Body property.
            get { return _body.ToJSONString(); }
            set { _body = CBORObject.FromJSONString(value); }
        }

        public byte[] Signature { get; set; }

        protected DateTime ConvertToDateTime(string input)
        {
            // ParseExact tries every layout in turn and throws FormatException when the input
            // matches none.
            return
                DateTime.ParseExact(input, formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        protected string ConvertDateToString(DateTime input)
        {
            // Converts to UTC and always writes the basic layout with seconds and a trailing Z.
            return input.ToUniversalTime().ToString("yyyyMMddTHHmmssZ");
        }

        protected DateTime? GetDateTimeFromHeader(string header)
        {
            // A header that exists but holds text matching no layout makes this throw.
            return HeaderCol.ContainsKey(header) ? ConvertToDateTime(HeaderCol.Get<string>(header)) : default(DateTime?);
        }

        protected void SetDateTimeHeader(string header, DateTime? value)
        {
            if (value != null)
                HeaderCol.AddOrUpdate(header, ConvertDateToString(value.Value));
            else if (HeaderCol.ContainsKey(header))
                HeaderCol.Remove(header);
        }

        protected SecurityKey SecurityKey { get; set; }

        public byte[] Sign()
        {
            if (SecurityKey == null)
                throw new Exception("Set Key before calling the Sign-method");

            if (SecurityKey is JsonWebKey jwk && !jwk.HasPrivateKey)
                throw new Exception("Provided key only contains public component and cannot be used for signing");

            // Only the encoded header and body array is signed, and the signature is then stored
            // in Signature.
            var body = GetPayloadBytes();
            var alg = Algorithm;
            // HS256-128 computes a normal HS256 MAC and keeps the first 16 of its 32 bytes.
            if (alg == "HS256-128")
                alg = "HS256";
            var fac = SecurityKey.CryptoProviderFactory.CreateForSigning(SecurityKey, alg);
            var signature = fac.Sign(body);

            if (Algorithm == "HS256-128")
                Array.Resize(ref signature, 16);

            Signature = signature;
            return Signature;
        }

        public bool Verify()
        {
            if (SecurityKey == null)
                throw new Exception("Set Key before calling the Verify-method");

            var body = GetPayloadBytes();
            var alg = Algorithm;

            // For the truncated variant the MAC is recomputed, cut to 16 bytes and compared byte
            // by byte with the stored signature.
            if(alg == "HS256-128")
            {
                alg = "HS256";
                var fac = SecurityKey.CryptoProviderFactory.CreateForSigning(SecurityKey, alg);
                var sign = fac.Sign(body);
                Array.Resize(ref sign, 16);
                return Signature.SequenceEqual(sign);
            }
            else
            {
                var fac = SecurityKey.CryptoProviderFactory.CreateForVerifying(SecurityKey, alg);
                return fac.Verify(body, this.Signature);
            }
        }

        private CBORObject ToCborArr()
        {
            // Header and body are each encoded and added as byte strings; this two-element array
            // is the content that gets signed.
            var result = CBORObject.NewArray()
                              .Add(Headers.EncodeToBytes())
                              .Add(Body.EncodeToBytes());
            return result;
        }

        public byte[] GetPayloadBytes()
        {
            return ToCborArr().EncodeToBytes();
        }

        public CBORObject ToCbor()
        {
            var cbobr = ToCborArr();
            // ToCborArr builds a new array on every call, so appending the signature here leaves
            // the signed bytes unchanged.
            cbobr.Add(Signature);
            return cbobr;
        }

        public byte[] ToCborBytes()
        {
            var cbor = ToCbor();
            return cbor.EncodeToBytes();
        }

        public virtual object ToObject()
        {
            return
                new
                {
                    protectedHeader = JsonConvert.DeserializeObject<Dictionary<string, object>>(Headers.ToJSONString()),
                    payload = JsonConvert.DeserializeObject<Dictionary<string, object>>(Body.ToJSONString()),
                    signature = String.Concat(Array.ConvertAll(this.Signature, x => x.ToString("X2")))
                };
        }

        public string ToJson()
        {
            var json = this.ToObject();
            return JsonConvert.SerializeObject(json);
        }

        public static MtbPayloadBase FromCBOR(CBORObject data)
        {
            // Element 0 and element 1 must be byte strings that hold encoded CBOR, and element 2
            // is the signature.
            var msg =
                new MtbPayloadBase()
                {
                    Headers = CBORObject.DecodeFromBytes(data[0].GetByteString()),
                    Body = CBORObject.DecodeFromBytes(data[1].GetByteString()),
                    Signature = data[2].GetByteString()
                };
            return msg;
        }
    }
}
