/*
 * Carries the investment award claim. The request sends an id under tag 0. The response returns an
 * error code, one prop award, a status list, a can_buy value and three totals carried as strings,
 * under tags 0 to 6. Property setters flag presence in has_field, encode writes only flagged tags
 * in ascending order, and decode dispatches on each incoming tag until read_tag returns -1,
 * skipping unknown tags.
 */
using Sproto;
using System.Collections.Generic;

namespace C2SSprotoType {
    public  class  req_investment_award {
        public req_investment_award() {}
        public class request : Sproto.SprotoTypeBase {
            /// <summary>
            /// One field, tag 0. The id property below is what both decode and encode use.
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
                            // Assigning through id sets the presence flag, so HasId is true after
                            // decoding a message that contained tag 0.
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
                // An id left unassigned is omitted from the output, not sent as 0.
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
            /// Seven, covering tags 0 through 6 as handled in decode and encode.
            /// </summary>
            private static int max_field_count = 7;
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
            /// A single prop here, unlike the lists of prop in the investment activity response. It
            /// is decoded with read_obj and encoded with write_obj, not their list forms.
            /// </summary>
            private prop _award;
            public  prop award {
                get {
                    return _award;
                }
                set {
                    has_field.set_field(1, true);
                    _award = value;
                }
            }
            public  bool HasAward {
                get {
                    return has_field.has_field(1);
                }
            }
            /// <summary>
            /// Integer list under tag 2, read with read_integer_list and written with the list
            /// overload of write_integer.
            /// </summary>
            private List<long> _status;
            public  List<long> status {
                get {
                    return _status;
                }
                set {
                    has_field.set_field(2, true);
                    _status = value;
                }
            }
            public  bool HasStatus {
                get {
                    return has_field.has_field(2);
                }
            }
            private long _can_buy;
            public  long can_buy {
                get {
                    return _can_buy;
                }
                set {
                    has_field.set_field(3, true);
                    _can_buy = value;
                }
            }
            public  bool HasCan_buy {
                get {
                    return has_field.has_field(3);
                }
            }
            /// <summary>
            /// The three totals are strings on the wire, so they arrive exactly as sent and any
            /// numeric parsing is left to the caller.
            /// </summary>
            private string _total_gold;
            public  string total_gold {
                get {
                    return _total_gold;
                }
                set {
                    has_field.set_field(4, true);
                    _total_gold = value;
                }
            }
            public  bool HasTotal_gold {
                get {
                    return has_field.has_field(4);
                }
            }
            private string _total_energy;
            public  string total_energy {
                get {
                    return _total_energy;
                }
                set {
                    has_field.set_field(5, true);
                    _total_energy = value;
                }
            }
            public  bool HasTotal_energy {
                get {
                    return has_field.has_field(5);
                }
            }
            private string _total_crystal;
            public  string total_crystal {
                get {
                    return _total_crystal;
                }
                set {
                    has_field.set_field(6, true);
                    _total_crystal = value;
                }
            }
            public  bool HasTotal_crystal {
                get {
                    return has_field.has_field(6);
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
                            // Reads one prop object for tag 1. A sender that wrote a list under
                            // this tag would not match this reader.
                            this.award = this.deserialize.read_obj<prop> ();
                            break;
                        case 2:
                            // Replaces status with the decoded list. HasStatus becomes true even
                            // when the list arrives empty.
                            this.status = this.deserialize.read_integer_list();
                            break;
                        case 3:
                            this.can_buy = this.deserialize.read_integer ();
                            break;
                        case 4:
                            // Tags 4, 5 and 6 are all read with read_string and assigned through
                            // their setters, which flag them present.
                            this.total_gold = this.deserialize.read_string ();
                            break;
                        case 5:
                            this.total_energy = this.deserialize.read_string ();
                            break;
                        case 6:
                            this.total_crystal = this.deserialize.read_string ();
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
                    this.serialize.write_integer (this.error_code, 0);
                }
                if (this.has_field.has_field (1)) {
                    // Calls write_obj without a type argument because award is a single prop and
                    // not a list.
                    this.serialize.write_obj (this.award, 1);
                }
                if (this.has_field.has_field (2)) {
                    this.serialize.write_integer (this.status, 2);
                }
                if (this.has_field.has_field (3)) {
                    this.serialize.write_integer (this.can_buy, 3);
                }
                if (this.has_field.has_field (4)) {
                    // Strings are written only when flagged. Assigning a total marks it present
                    // whatever the string's contents.
                    this.serialize.write_string (this.total_gold, 4);
                }
                if (this.has_field.has_field (5)) {
                    this.serialize.write_string (this.total_energy, 5);
                }
                if (this.has_field.has_field (6)) {
                    this.serialize.write_string (this.total_crystal, 6);
                }
                // Whatever serialize.close returns is passed back from encode unchanged.
                return this.serialize.close ();
            }
        }
    }
}
