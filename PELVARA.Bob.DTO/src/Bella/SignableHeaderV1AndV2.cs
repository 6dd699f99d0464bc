/*
 * Gives typed views over a SignableHeader's string Metadata. Each property parses or formats one
 * metadata entry, Validate checks the parsed values, and Signature joins Version and the stored
 * strings with dots. SignableHeaderV2 adds a bearer entry, which goes into the signature and is
 * required by validation. Every constructor sets Version after the base constructor runs, so the
 * class's own version number is the one kept.
 */
using System;
using System.Text;

namespace PELVARA.Bob.DTO.Bella
{
    public class SignableHeaderV1 : SignableHeader, Interfaces.ISignableHeader
    {
        protected const string KeyDeviceId = "deviceId";
        protected const string KeyIssuedAt = "issuedAt";
        protected const string KeyAppVersion = "appVersion";

        protected const string KeySalt = "salt";
        
        public SignableHeaderV1()
        {
            Version = 1;
        }

        /// <summary>
        /// Version is assigned after base(root) runs, so the result reports version 1 whatever root
        /// carried.
        /// </summary>
        public SignableHeaderV1(SignableHeader root) : base(root)
        {
            Version = 1;
        }
        
        /// <summary>
        ///     Gets or sets the deviceId.
        /// </summary>
        /// <value>The deviceId</value>
        public Guid DeviceId
        {
            // An absent key yields Guid.Empty, which Validate rejects, while a malformed stored
            // value makes Guid.Parse throw FormatException.
            get => Metadata.TryGetValue(KeyDeviceId, out var value) ? Guid.Parse(value) : Guid.Empty;
            set => Metadata[KeyDeviceId] = value.ToString();
        }

        /// <summary>
        ///     Gets or sets the salt.
        /// </summary>
        /// <value>The salt</value>
        public Guid Salt
        {
            get => Metadata.TryGetValue(KeySalt, out var value) ? Guid.Parse(value) : Guid.Empty;
            set => Metadata[KeySalt] = value.ToString();
        }

        /// <summary>
        ///     Gets or sets the app version.
        /// </summary>
        /// <value>The app version</value>
        public byte[] AppVersion
        {
            get
            {
                if (!Metadata.TryGetValue(KeyAppVersion, out var value))
                {
                    return null;
                }

                return AppVersionFromString(value);
            }
            // Assigning overwrites any existing value, like DeviceId and Salt. A null array throws inside string.Join.
            // Bytes are joined as decimals, so {2, 3, 4} is stored as "2.3.4".
            set => Metadata[KeyAppVersion] = string.Join(".", value);
        }

        /// <summary>
        ///     Gets or sets the issued at
        /// </summary>
        /// <value>The issued at</value>
        public long IssuedAt
        {
            get => Metadata.TryGetValue(KeyIssuedAt, out string value) ? long.Parse(value) : 0;
            // Assigning overwrites any existing value, so IssuedAt can be set again.
            set => Metadata[KeyIssuedAt] = value.ToString();
        }

        /// <summary>
        /// Each dot-separated part is read as an int and cast to byte without a range check, so
        /// "1.300.2" gives {1, 44, 2} in the default unchecked context. An empty part, as in
        /// "1..2", makes Convert.ToInt32 throw.
        /// </summary>
        public static byte[] AppVersionFromString(string str)
        {
            var appVersion = str.Split('.');
            var av = new byte[appVersion.Length];

            for (int i = 0; i < appVersion.Length; i++)
            {
                av[i] = (byte)Convert.ToInt32(appVersion[i]);
            }

            return av;
        }

        /// <summary>
        /// Reads the raw stored strings rather than the typed properties. With Version 1 and
        /// AppVersion {2, 3, 4}, the result starts "1.2.3.4." and continues with the device id,
        /// salt and issuedAt text.
        /// </summary>
        public virtual string Signature()
        {
            //Project: Version-AppVersion-DeviceId-Salt-IssuedAt
            var sb = new StringBuilder();
            
            sb.Append(Version).Append(".");
            sb.Append(Metadata[KeyAppVersion]).Append(".");
            sb.Append(Metadata[KeyDeviceId]).Append(".");
            sb.Append(Metadata[KeySalt]).Append(".");
            sb.Append(Metadata[KeyIssuedAt]);

            return sb.ToString();
        }

        public virtual bool Validate()
        {
            // Each getter parses again on every access, so a malformed stored Guid or number
            // throws here instead of returning false.
            if (AppVersion == null || AppVersion.Length != 3) {return false;}
            if (DeviceId == Guid.Empty) { return false; }
            if (IssuedAt <= 0) { return false; }
            if (Salt == Guid.Empty) { return false; }

            return true;
        }
    }

    public class SignableHeaderV2 : SignableHeaderV1
    {
        /// <summary>
        /// Unlike the V1 keys, this is a private instance field, so subclasses cannot refer to it
        /// by name.
        /// </summary>
        private readonly string KeyBearer = "bearer";

        public SignableHeaderV2()
        {
            Version = 2;
        }

        /// <summary>
        /// The V1 constructor sets Version to 1 first, and this body then overwrites it with 2.
        /// </summary>
        public SignableHeaderV2(SignableHeader root) : base(root)
        {
            Version = 2;
        }

        public string Bearer
        {
            get => Metadata.TryGetValue(KeyBearer, out var value) ? value : null;
            set => Metadata[KeyBearer] = value;
        }

        public override string Signature()
        {
            //Project: Version-AppVersion-DeviceId-Bearer-Salt-IssuedAt
            var sb = new StringBuilder();

            sb.Append(Version).Append(".");
            sb.Append(Metadata[KeyAppVersion]).Append(".");
            sb.Append(Metadata[KeyDeviceId]).Append(".");
            // Bearer sits between DeviceId and Salt, so for the same data a V2 signature has one
            // more dot-separated segment than V1.
            sb.Append(Metadata[KeyBearer]).Append(".");
            sb.Append(Metadata[KeySalt]).Append(".");
            sb.Append(Metadata[KeyIssuedAt]);

            return sb.ToString();
        }

        public override bool Validate()
        {
            var baseResponse = base.Validate();
            if (!baseResponse) { return false; }
            // Only a null bearer fails here; an empty string passes.
            if (Bearer == null) { return false; }

            return true;
        }
    }
}
