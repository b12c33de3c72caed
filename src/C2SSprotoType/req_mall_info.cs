/*
 * Defines only a request for mall information, carrying mall_type under tag 0. Assigning mall_type
 * flags it in has_field, encode writes it only when flagged, and decode assigns tag 0 and skips
 * any other tag.
 */
using Sproto;

namespace C2SSprotoType {
    public  class  req_mall_info {
        public req_mall_info() {}
        public class request : Sproto.SprotoTypeBase {
            /// <summary>
            /// One field, mall_type, as tag 0.
            /// </summary>
            private static int max_field_count = 1;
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
                            this.mall_type = this.deserialize.read_integer ();
                            break;
                        default:
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }

            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                // Omitted entirely when mall_type was never assigned.
                if (this.has_field.has_field (0)) {
                    this.serialize.write_integer (this.mall_type, 0);
                }
                return this.serialize.close ();
            }
            private long _mall_type;
            public  long mall_type {
                get {
                    return _mall_type;
                }
                set {
                    // Setting the flag here is what lets encode include the value. A value of 0 is
                    // still sent once assigned.
                    has_field.set_field(0, true);
                    _mall_type = value;
                }
            }
            /// <summary>
            /// True only after mall_type has been assigned, either directly or by decoding tag 0.
            /// </summary>
            public  bool HasMall_type {
                get {
                    return has_field.has_field(0);
                }
            }
        }
    }
}
