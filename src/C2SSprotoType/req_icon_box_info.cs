/*
 * Carries the icon box query between client and server. The request has no fields and encodes to
 * an empty message. The response holds an error code, a list of box_type_info entries and the
 * current icon box id, under tags 0, 1 and 2. Each response setter marks its tag in has_field, and
 * encode writes only marked tags. Decode reads tags until read_tag returns -1 and assigns each
 * known field through its property, so a decoded response reports the same Has flags as the
 * message it came from.
 */
using Sproto;
using System.Collections.Generic;

namespace C2SSprotoType {
    public  class  req_icon_box_info {
        public req_icon_box_info() {}
        /// <summary>
        /// The request has no fields. max_field_count is 0, encode only opens and closes the
        /// stream, and decode skips whatever tags it meets.
        /// </summary>
        public class request : Sproto.SprotoTypeBase {
            private static int max_field_count = 0;
            public request() : base(max_field_count) {
            }

            /// <summary>
            /// Decoding runs right after the base constructor has taken the buffer, so an instance
            /// built from bytes is already filled in when the constructor returns.
            /// </summary>
            public request(byte[] buffer) : base(max_field_count, buffer) {
                decode ();
            }

            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = deserialize.read_tag())) {
                    switch (tag) {
                        default:
                            // Every tag is unknown to this class. read_unknow_data consumes the
                            // tag's data so the loop moves on to the next tag.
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
            /// Three, matching the tags 0, 1 and 2 that decode and encode handle below.
            /// </summary>
            private static int max_field_count = 3;
            private long _error_code;
            public  long error_code {
                get {
                    return _error_code;
                }
                set {
                    // Only the property setter marks tag 0 as present. Writing _error_code
                    // directly would leave the value out of encode.
                    has_field.set_field(0, true);
                    _error_code = value;
                }
            }
            /// <summary>
            /// An error_code that was never set and one that was sent as 0 both read as 0. This
            /// flag is the only way to tell them apart.
            /// </summary>
            public  bool HasError_code {
                get {
                    return has_field.has_field(0);
                }
            }
            private List<box_type_info> _box_type_list;
            public  List<box_type_info> box_type_list {
                get {
                    return _box_type_list;
                }
                set {
                    has_field.set_field(1, true);
                    _box_type_list = value;
                }
            }
            public  bool HasBox_type_list {
                get {
                    return has_field.has_field(1);
                }
            }
            private long _current_icon_box_id;
            public  long current_icon_box_id {
                get {
                    return _current_icon_box_id;
                }
                set {
                    has_field.set_field(2, true);
                    _current_icon_box_id = value;
                }
            }
            public  bool HasCurrent_icon_box_id {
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
                           // A whole list of box_type_info objects is read and assigned, replacing
                           // any earlier list instead of adding to it.
                           this.box_type_list = this.deserialize.read_obj_list<box_type_info>();
                            break;
                        case 2:
                            this.current_icon_box_id = this.deserialize.read_integer ();
                            break;
                        default:
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }

            /// <summary>
            /// Tags are written in ascending order, each only if its has_field flag is set. A new
            /// response with nothing assigned encodes as an empty message.
            /// </summary>
            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                if (this.has_field.has_field (0)) {
                    this.serialize.write_integer (this.error_code, 0);
                }
                if (this.has_field.has_field (1)) {
                    this.serialize.write_obj<box_type_info> (this.box_type_list, 1);
                }
                if (this.has_field.has_field (2)) {
                    this.serialize.write_integer (this.current_icon_box_id, 2);
                }
                return this.serialize.close ();
            }
        }
    }
}
