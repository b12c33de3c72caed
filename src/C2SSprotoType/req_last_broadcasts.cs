/*
 * Carries the request for recent broadcasts of a given type. The request sends type under tag 0.
 * The response returns an error code under tag 0, the type under tag 1 and a list of
 * game_broadcast_info under tag 2. Presence is tracked through has_field by the property setters,
 * encode writes only present tags, and decode assigns known tags through the properties until
 * read_tag returns -1.
 */
using Sproto;
using System.Collections.Generic;

namespace C2SSprotoType {
    public  class  req_last_broadcasts {
        public req_last_broadcasts() {}
        public class request : Sproto.SprotoTypeBase {
            /// <summary>
            /// One field, tag 0 (type). The type property is declared after encode.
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
                            // The request's type travels as tag 0, while the response's type uses
                            // tag 1. The two classes number it differently.
                            this.type = this.deserialize.read_integer ();
                            break;
                        default:
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }

            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                if (this.has_field.has_field (0)) {
                    // Written only when assigned. An unassigned type is absent from the message,
                    // not sent as 0.
                    this.serialize.write_integer (this.type, 0);
                }
                return this.serialize.close ();
            }
            private long _type;
            public  long type {
                get {
                    return _type;
                }
                set {
                    has_field.set_field(0, true);
                    _type = value;
                }
            }
            public  bool HasType {
                get {
                    return has_field.has_field(0);
                }
            }
        }

        public class response : Sproto.SprotoTypeBase {
            /// <summary>
            /// Three fields: error_code as tag 0, type as tag 1, list as tag 2.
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
            private long _type;
            public  long type {
                get {
                    return _type;
                }
                set {
                    // Tag 1 in the response. Changing it would break decoding of messages built
                    // with the current numbering.
                    has_field.set_field(1, true);
                    _type = value;
                }
            }
            public  bool HasType {
                get {
                    return has_field.has_field(1);
                }
            }
            private List<game_broadcast_info> _list;
            public  List<game_broadcast_info> list {
                get {
                    return _list;
                }
                set {
                    has_field.set_field(2, true);
                    _list = value;
                }
            }
            public  bool HasList {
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
                            this.type = this.deserialize.read_integer ();
                            break;
                        case 2:
                            // The decoded list replaces any list already held.
                            this.list = this.deserialize.read_obj_list<game_broadcast_info>();
                            break;
                        default:
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }
            /// <summary>
            /// Writes tags 0, 1 and 2 in order, each guarded by its presence flag.
            /// </summary>
            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                if (this.has_field.has_field (0)) {
                    this.serialize.write_integer (this.error_code, 0);
                }
                if (this.has_field.has_field (1)) {
                    this.serialize.write_integer (this.type, 1);
                }
                if (this.has_field.has_field (2)) {
                    // Writes the whole game_broadcast_info list under tag 2 with the generic
                    // write_obj.
                    this.serialize.write_obj<game_broadcast_info> (this.list, 2);
                }
                return this.serialize.close ();
            }
        }
    }
}
