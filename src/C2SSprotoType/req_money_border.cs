/*
 * Carries the money border query. The request has no fields. The response returns an error code, a
 * list of money_border entries and the current money border id, under tags 0 to 2. Response
 * setters flag presence in has_field, encode writes only flagged tags, and decode reads tags until
 * read_tag returns -1, assigning known ones through the properties.
 */
using Sproto;
using System.Collections.Generic;

namespace C2SSprotoType {
    public  class  req_money_border {
        public req_money_border() {}
        /// <summary>
        /// With max_field_count 0, encode produces an empty message and decode only skips fields.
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
                            // read_unknow_data consumes each field so a message with unexpected
                            // fields still decodes.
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
            /// Three fields: error_code, money_border_data and current_money_border_id, as tags 0,
            /// 1 and 2.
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
            private List<money_border> _money_border_data;
            public  List<money_border> money_border_data {
                get {
                    return _money_border_data;
                }
                set {
                    // Assigning the list flags tag 1 even if the list is empty. An empty list is
                    // then still written.
                    has_field.set_field(1, true);
                    _money_border_data = value;
                }
            }
            public  bool HasMoney_border_data {
                get {
                    return has_field.has_field(1);
                }
            }
            private long _current_money_border_id;
            public  long current_money_border_id {
                get {
                    return _current_money_border_id;
                }
                set {
                    has_field.set_field(2, true);
                    _current_money_border_id = value;
                }
            }
            public  bool HasCurrent_money_border_id {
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
                           // Reads the entire money_border list for tag 1 and replaces any list
                           // already held.
                           this.money_border_data = this.deserialize.read_obj_list<money_border>();
                            break;
                        case 2:
                            this.current_money_border_id = this.deserialize.read_integer ();
                            break;
                        default:
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }

            /// <summary>
            /// Writes tags 0 to 2 in order, each guarded by its has_field flag.
            /// </summary>
            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                if (this.has_field.has_field (0)) {
                    this.serialize.write_integer (this.error_code, 0);
                }
                if (this.has_field.has_field (1)) {
                    // The generic write_obj writes the whole money_border list under tag 1.
                    this.serialize.write_obj<money_border> (this.money_border_data, 1);
                }
                if (this.has_field.has_field (2)) {
                    this.serialize.write_integer (this.current_money_border_id, 2);
                }
                return this.serialize.close ();
            }
        }
    }
}
