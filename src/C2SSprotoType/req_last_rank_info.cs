/*
 * Carries the previous-ranking query. The request sends rank_type under tag 0. The response
 * returns an error code, the rank_type, a score string, the user's rank and a turn number, under
 * tags 0 to 4. Setters flag presence in has_field, encode writes flagged tags in ascending order,
 * and decode reads tags until read_tag returns -1, assigning the known ones and skipping the rest.
 */
using Sproto;

namespace C2SSprotoType {
    public  class  req_last_rank_info {
        public req_last_rank_info() {}
        public class request : Sproto.SprotoTypeBase {
            /// <summary>
            /// A single field, rank_type, as tag 0.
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
                            // Assigning through rank_type marks the field present, so HasRank_type
                            // reflects whether tag 0 was in the message.
                            this.rank_type = this.deserialize.read_integer ();
                            break;
                        default:
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }

            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                // An unassigned rank_type is left out, so the receiver can tell "not sent" from 0.
                if (this.has_field.has_field (0)) {
                    this.serialize.write_integer (this.rank_type, 0);
                }
                return this.serialize.close ();
            }
            private long _rank_type;
            public  long rank_type {
                get {
                    return _rank_type;
                }
                set {
                    has_field.set_field(0, true);
                    _rank_type = value;
                }
            }
            public  bool HasRank_type {
                get {
                    return has_field.has_field(0);
                }
            }
        }

        public class response : Sproto.SprotoTypeBase {
            /// <summary>
            /// Five fields, tags 0 (error_code) to 4 (turn).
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
            /// rank_type is tag 1 here but tag 0 in the request, because the response places
            /// error_code first.
            /// </summary>
            private long _rank_type;
            public  long rank_type {
                get {
                    return _rank_type;
                }
                set {
                    has_field.set_field(1, true);
                    _rank_type = value;
                }
            }
            public  bool HasRank_type {
                get {
                    return has_field.has_field(1);
                }
            }
            /// <summary>
            /// score is a string on the wire, not an integer, so its value is passed through
            /// exactly as received.
            /// </summary>
            private string _score;
            public  string score {
                get {
                    return _score;
                }
                set {
                    has_field.set_field(2, true);
                    _score = value;
                }
            }
            public  bool HasScore {
                get {
                    return has_field.has_field(2);
                }
            }
            /// <summary>
            /// user_rank reads as 0 both when it was never sent and when it was sent as 0.
            /// HasUser_rank separates those cases.
            /// </summary>
            private long _user_rank;
            public  long user_rank {
                get {
                    return _user_rank;
                }
                set {
                    has_field.set_field(3, true);
                    _user_rank = value;
                }
            }
            public  bool HasUser_rank {
                get {
                    return has_field.has_field(3);
                }
            }
            private long _turn;
            public  long turn {
                get {
                    return _turn;
                }
                set {
                    has_field.set_field(4, true);
                    _turn = value;
                }
            }
            public  bool HasTurn {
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
                while (-1 != (tag = deserialize.read_tag())) {
                    switch (tag) {
                        case 0:
                            this.error_code = this.deserialize.read_integer ();
                            break;
                        case 1:
                            this.rank_type = this.deserialize.read_integer ();
                            break;
                        case 2:
                            // Strings are read with read_string. Using read_integer for tag 2
                            // would misread the data.
                            this.score = this.deserialize.read_string ();
                            break;
                        case 3:
                            this.user_rank = this.deserialize.read_integer ();
                            break;
                        case 4:
                            this.turn = this.deserialize.read_integer ();
                            break;
                        default:
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }
            /// <summary>
            /// Each of the five fields is written only when its has_field flag is set, in tag
            /// order.
            /// </summary>
            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                if (this.has_field.has_field (0)) {
                    this.serialize.write_integer (this.error_code, 0);
                }
                if (this.has_field.has_field (1)) {
                    this.serialize.write_integer (this.rank_type, 1);
                }
                if (this.has_field.has_field (2)) {
                    // score goes through write_string under tag 2, matching the read_string in
                    // decode.
                    this.serialize.write_string (this.score, 2);
                }
                if (this.has_field.has_field (3)) {
                    this.serialize.write_integer (this.user_rank, 3);
                }
                if (this.has_field.has_field (4)) {
                    this.serialize.write_integer (this.turn, 4);
                }
                return this.serialize.close ();
            }
        }
    }
}
