/*
 * Carries an account migration call. The request sends account, passwd, mobile and verify as
 * strings under tags 0 to 3. The response returns an error code under tag 0 and the account and
 * passwd under tags 1 and 2, so the same names sit one tag higher than in the request. Setters
 * flag presence in has_field, encode writes only flagged tags, and decode assigns known tags
 * through the properties until read_tag returns -1.
 */
using Sproto;

namespace C2SSprotoType {
    public  class  req_migration_account {
        public req_migration_account() {}
        public class request : Sproto.SprotoTypeBase {
            /// <summary>
            /// Four string fields, tags 0 through 3.
            /// </summary>
            private static int max_field_count = 4;
            public request() : base(max_field_count) {
            }

            public request(byte[] buffer) : base(max_field_count, buffer) {
                decode ();
            }

            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = deserialize.read_tag())) {
                    switch (tag) {
                        case 0:
                            // All four request fields are strings read with read_string and
                            // assigned through setters, which flag them present.
                            this.account = this.deserialize.read_string ();
                            break;
                        case 1:
                            this.passwd = this.deserialize.read_string ();
                            break;
                        case 2:
                            this.mobile = this.deserialize.read_string ();
                            break;
                        case 3:
                            this.verify = this.deserialize.read_string ();
                            break;
                        default:
                            // Tags above 3 are skipped, so the request still decodes when the
                            // message carries extra fields.
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }

            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                // Each string is written only if its setter has run. An unassigned field is absent
                // from the message.
                if (this.has_field.has_field (0)) {
                    this.serialize.write_string (this.account, 0);
                }
                if (this.has_field.has_field (1)) {
                    this.serialize.write_string (this.passwd, 1);
                }
                if (this.has_field.has_field (2)) {
                    this.serialize.write_string (this.mobile, 2);
                }
                if (this.has_field.has_field (3)) {
                    this.serialize.write_string (this.verify, 3);
                }
                return this.serialize.close ();
            }
            private string _account;
            public  string account {
                get {
                    return _account;
                }
                set {
                    has_field.set_field(0, true);
                    _account = value;
                }
            }
            public  bool HasAccount {
                get {
                    return has_field.has_field(0);
                }
            }
            private string _passwd;
            public  string passwd {
                get {
                    return _passwd;
                }
                set {
                    // Like every setter here, this stores the value exactly as given and flags tag
                    // 1.
                    has_field.set_field(1, true);
                    _passwd = value;
                }
            }
            public  bool HasPasswd {
                get {
                    return has_field.has_field(1);
                }
            }
            private string _mobile;
            public  string mobile {
                get {
                    return _mobile;
                }
                set {
                    has_field.set_field(2, true);
                    _mobile = value;
                }
            }
            public  bool HasMobile {
                get {
                    return has_field.has_field(2);
                }
            }
            private string _verify;
            public  string verify {
                get {
                    return _verify;
                }
                set {
                    has_field.set_field(3, true);
                    _verify = value;
                }
            }
            public  bool HasVerify {
                get {
                    return has_field.has_field(3);
                }
            }
        }

        public class response : Sproto.SprotoTypeBase {
            /// <summary>
            /// Three fields: error_code as tag 0, account as tag 1, passwd as tag 2.
            /// </summary>
            private static int max_field_count = 3;
            private long _error_code;
            public  long error_code {
                get {
                    return _error_code;
                }
                set {
                    has_field.set_field(0, true);
                    _error_code = value;
                }
            }
            public  bool HasError_code {
                get {
                    return has_field.has_field(0);
                }
            }
            /// <summary>
            /// account is tag 1 here but tag 0 in the request, because error_code takes tag 0 in
            /// the response.
            /// </summary>
            private string _account;
            public  string account {
                get {
                    return _account;
                }
                set {
                    has_field.set_field(1, true);
                    _account = value;
                }
            }
            public  bool HasAccount {
                get {
                    return has_field.has_field(1);
                }
            }
            /// <summary>
            /// passwd is tag 2 in the response and tag 1 in the request. Decoding uses the
            /// numbering of the class doing the reading.
            /// </summary>
            private string _passwd;
            public  string passwd {
                get {
                    return _passwd;
                }
                set {
                    has_field.set_field(2, true);
                    _passwd = value;
                }
            }
            public  bool HasPasswd {
                get {
                    return has_field.has_field(2);
                }
            }
            public response() : base(max_field_count) {
            }

            public response(byte[] buffer) : base(max_field_count, buffer) {
                decode ();
            }

            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = deserialize.read_tag())) {
                    switch (tag) {
                        case 0:
                            this.error_code = this.deserialize.read_integer ();
                            break;
                        case 1:
                            // Tags 1 and 2 are strings and are read with read_string, unlike
                            // error_code in tag 0.
                            this.account = this.deserialize.read_string ();
                            break;
                        case 2:
                            this.passwd = this.deserialize.read_string ();
                            break;
                        default:
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }
            /// <summary>
            /// Writes error_code, account and passwd in tag order, each only when flagged.
            /// </summary>
            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                if (this.has_field.has_field (0)) {
                    this.serialize.write_integer (this.error_code, 0);
                }
                if (this.has_field.has_field (1)) {
                    this.serialize.write_string (this.account, 1);
                }
                if (this.has_field.has_field (2)) {
                    this.serialize.write_string (this.passwd, 2);
                }
                return this.serialize.close ();
            }
        }
    }
}
