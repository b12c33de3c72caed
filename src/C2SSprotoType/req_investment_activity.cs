/*
 * Carries the investment activity query. The request sends a single id under tag 0. The response
 * returns an error code, two lists of prop items, a list of integer statuses and a can_buy value,
 * under tags 0 to 4. As in the other message types here, assigning a property sets its presence
 * flag in has_field. encode emits only flagged tags, and decode loops over incoming tags,
 * assigning known ones through the properties and skipping the rest.
 */
using Sproto;
using System.Collections.Generic;

namespace C2SSprotoType {
    public  class  req_investment_activity {
        public req_investment_activity() {}
        public class request : Sproto.SprotoTypeBase {
            /// <summary>
            /// One field, tag 0 (id). The id property is declared after encode, but member order
            /// does not affect the wire layout, which comes only from the tag numbers.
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
                            // Assigning through the property marks tag 0, so a request decoded
                            // from bytes re-encodes with its id included.
                            this.id = this.deserialize.read_integer ();
                            break;
                        default:
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }

            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                // An id that was never assigned is not written at all, even though it reads as 0.
                // The receiver then sees HasId as false instead of an id of 0.
                if (this.has_field.has_field (0)) {
                    this.serialize.write_integer (this.id, 0);
                }
                return this.serialize.close ();
            }
            private long _id;
            public  long id {
                get {
                    return _id;
                }
                set {
                    // The flag is set before the value is stored. Both happen on every assignment,
                    // including assignments of 0.
                    has_field.set_field(0, true);
                    _id = value;
                }
            }
            public  bool HasId {
                get {
                    return has_field.has_field(0);
                }
            }
        }

        public class response : Sproto.SprotoTypeBase {
            /// <summary>
            /// Five, one for each tag from 0 (error_code) to 4 (can_buy).
            /// </summary>
            private static int max_field_count = 5;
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
            /// award1 and award2 are separate lists of the same prop type and are told apart only
            /// by their tags, 1 and 2.
            /// </summary>
            private List<prop> _award1;
            public  List<prop> award1 {
                get {
                    return _award1;
                }
                set {
                    has_field.set_field(1, true);
                    _award1 = value;
                }
            }
            public  bool HasAward1 {
                get {
                    return has_field.has_field(1);
                }
            }
           private List<prop> _award2;
            public  List<prop> award2 {
                get {
                    return _award2;
                }
                set {
                    has_field.set_field(2, true);
                    _award2 = value;
                }
            }
            public  bool HasAward2 {
                get {
                    return has_field.has_field(2);
                }
            }
            /// <summary>
            /// A list of plain integers, decoded with read_integer_list and encoded with the
            /// write_integer overload that takes the list.
            /// </summary>
            private List<long> _status;
            public  List<long> status {
                get {
                    return _status;
                }
                set {
                    has_field.set_field(3, true);
                    _status = value;
                }
            }
            public  bool HasStatus {
                get {
                    return has_field.has_field(3);
                }
            }
            /// <summary>
            /// can_buy is carried as a long, so what counts as true is up to the caller; the code
            /// only copies the number.
            /// </summary>
            private long _can_buy;
            public  long can_buy {
                get {
                    return _can_buy;
                }
                set {
                    has_field.set_field(4, true);
                    _can_buy = value;
                }
            }
            public  bool HasCan_buy {
                get {
                    return has_field.has_field(4);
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
                // read_tag returns -1 when the message has no more fields, and that ends the loop.
                // Tags may arrive in any order because each is dispatched on its own number.
                while (-1 != (tag = deserialize.read_tag())) {
                    switch (tag) {
                        case 0:
                            this.error_code = this.deserialize.read_integer ();
                            break;
                        case 1:
                            this.award1 = this.deserialize.read_obj_list<prop>();
                            break;
                        case 2:
                            this.award2 = this.deserialize.read_obj_list<prop>();
                            break;
                        case 3:
                            // Integer lists use read_integer_list, while the prop lists above use
                            // read_obj_list<prop>. Switching the reader for a tag would misread
                            // its data.
                            this.status = this.deserialize.read_integer_list();
                            break;
                        case 4:
                            this.can_buy = this.deserialize.read_integer ();
                            break;
                        default:
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }
            /// <summary>
            /// Fields are written in tag order 0 to 4, each only when flagged, mirroring the cases
            /// in decode.
            /// </summary>
            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                if (this.has_field.has_field (0)) {
                    this.serialize.write_integer (this.error_code, 0);
                }
                if (this.has_field.has_field (1)) {
                    this.serialize.write_obj<prop> (this.award1, 1);
                }
                if (this.has_field.has_field (2)) {
                    this.serialize.write_obj<prop> (this.award2, 2);
                }
                if (this.has_field.has_field (3)) {
                    // Passes the List<long> to write_integer, which writes the whole list under
                    // tag 3.
                    this.serialize.write_integer (this.status, 3);
                }
                if (this.has_field.has_field (4)) {
                    this.serialize.write_integer (this.can_buy, 4);
                }
                return this.serialize.close ();
            }
        }
    }
}
