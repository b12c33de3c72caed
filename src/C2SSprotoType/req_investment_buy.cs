/*
 * Carries the investment purchase call. The request has no fields and encodes as an empty message.
 * The response returns an error code under tag 0 and out_trade_no as a string under tag 1.
 * Response fields follow the same pattern as the other message types: setters flag presence,
 * encode writes flagged tags only, and decode assigns known tags and skips unknown ones.
 */
using Sproto;

namespace C2SSprotoType {
    public  class  req_investment_buy {
        public req_investment_buy() {}
        /// <summary>
        /// With max_field_count 0, encode writes no fields and decode only skips data.
        /// </summary>
        public class request : Sproto.SprotoTypeBase {
            private static int max_field_count = 0;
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
                        default:
                            // Each incoming tag lands here, and its data is consumed so reading
                            // continues past it.
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }

            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                return this.serialize.close ();
            }
        }

        public class response : Sproto.SprotoTypeBase {
            /// <summary>
            /// Two fields: error_code as tag 0 and out_trade_no as tag 1.
            /// </summary>
            private static int max_field_count = 2;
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
            private string _out_trade_no;
            public  string out_trade_no {
                get {
                    return _out_trade_no;
                }
                set {
                    // Assigning out_trade_no, even to null, sets the tag 1 flag, because the
                    // setter marks presence before storing the value.
                    has_field.set_field(1, true);
                    _out_trade_no = value;
                }
            }
            public  bool HasOut_trade_no {
                get {
                    return has_field.has_field(1);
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
                            // The string is assigned through its property, so HasOut_trade_no is
                            // true after decoding whenever tag 1 was present.
                            this.out_trade_no = this.deserialize.read_string ();
                            break;
                        default:
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }

            /// <summary>
            /// Unflagged fields are skipped. A response with only error_code assigned encodes just
            /// tag 0.
            /// </summary>
            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                if (this.has_field.has_field (0)) {
                    this.serialize.write_integer (this.error_code, 0);
                }
                if (this.has_field.has_field (1)) {
                    this.serialize.write_string (this.out_trade_no, 1);
                }
                return this.serialize.close ();
            }
        }
    }
}
