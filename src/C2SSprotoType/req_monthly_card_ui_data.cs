/*
 * Carries the monthly card UI data. The request has no fields. The response returns seven fields
 * under tags 0 to 6: error_code, the end_time and pay_auto_fire_end strings, and the
 * today_received, monthly_card_type, used_flag and remain_free_time integers. Response setters
 * flag presence in has_field, encode writes only flagged fields in tag order, and decode assigns
 * known tags through the properties until read_tag returns -1.
 */
using Sproto;

namespace C2SSprotoType {
    public  class  req_monthly_card_ui_data {
        public req_monthly_card_ui_data() {}
        /// <summary>
        /// The request carries no fields. encode only opens and closes the stream.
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
                            // Every tag is unknown to this class, and its data is consumed so the
                            // loop can continue.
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
            /// Seven fields, tags 0 (error_code) through 6 (pay_auto_fire_end).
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
            /// end_time is a string on the wire, so it arrives exactly as sent and any parsing is
            /// left to the caller.
            /// </summary>
            private string _end_time;
            public  string end_time {
                get {
                    return _end_time;
                }
                set {
                    has_field.set_field(1, true);
                    _end_time = value;
                }
            }
            public  bool HasEnd_time {
                get {
                    return has_field.has_field(1);
                }
            }
            /// <summary>
            /// today_received, monthly_card_type, used_flag and remain_free_time are longs. Each
            /// reads as 0 when unset, so use its Has flag to tell whether it was actually sent.
            /// </summary>
            private long _today_received;
            public  long today_received {
                get {
                    return _today_received;
                }
                set {
                    has_field.set_field(2, true);
                    _today_received = value;
                }
            }
            public  bool HasToday_received {
                get {
                    return has_field.has_field(2);
                }
            }
            private long _monthly_card_type;
            public  long monthly_card_type {
                get {
                    return _monthly_card_type;
                }
                set {
                    has_field.set_field(3, true);
                    _monthly_card_type = value;
                }
            }
            public  bool HasMonthly_card_type {
                get {
                    return has_field.has_field(3);
                }
            }
            private long _used_flag;
            public  long used_flag {
                get {
                    return _used_flag;
                }
                set {
                    // Assigning used_flag, even to 0, sets the tag 4 flag. An assigned 0 is
                    // written, not omitted.
                    has_field.set_field(4, true);
                    _used_flag = value;
                }
            }
            public  bool HasUsed_flag {
                get {
                    return has_field.has_field(4);
                }
            }
            private long _remain_free_time;
            public  long remain_free_time {
                get {
                    return _remain_free_time;
                }
                set {
                    has_field.set_field(5, true);
                    _remain_free_time = value;
                }
            }
            public  bool HasRemain_free_time {
                get {
                    return has_field.has_field(5);
                }
            }
            /// <summary>
            /// pay_auto_fire_end is a string like end_time and is read and written with the string
            /// methods under tag 6.
            /// </summary>
            private string _pay_auto_fire_end;
            public  string pay_auto_fire_end {
                get {
                    return _pay_auto_fire_end;
                }
                set {
                    has_field.set_field(6, true);
                    _pay_auto_fire_end = value;
                }
            }
            public  bool HasPay_auto_fire_end {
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
                // Tags may arrive in any order. Each is dispatched on its own number, and the loop
                // ends when read_tag returns -1.
                while (-1 != (tag = deserialize.read_tag())) {
                    switch (tag) {
                        case 0:
                            this.error_code = this.deserialize.read_integer ();
                            break;
                        case 1:
                            // Tags 1 and 6 use read_string and the rest use read_integer. The
                            // reader must match the type each tag was written with.
                            this.end_time = this.deserialize.read_string ();
                            break;
                        case 2:
                            this.today_received = this.deserialize.read_integer ();
                            break;
                        case 3:
                            this.monthly_card_type = this.deserialize.read_integer ();
                            break;
                        case 4:
                            this.used_flag = this.deserialize.read_integer ();
                            break;
                        case 5:
                            this.remain_free_time = this.deserialize.read_integer ();
                            break;
                        case 6:
                            this.pay_auto_fire_end = this.deserialize.read_string ();
                            break;
                        default:
                            // Tags outside 0 to 6 are skipped, so a message with extra fields
                            // still decodes.
                            deserialize.read_unknow_data ();
                            break;
                    }
                }
            }

            /// <summary>
            /// Fields are written in tag order 0 to 6, each only when its has_field flag is set.
            /// </summary>
            public override int encode (SprotoStream stream) {
                this.serialize.open (stream);
                if (this.has_field.has_field (0)) {
                    this.serialize.write_integer (this.error_code, 0);
                }
                if (this.has_field.has_field (1)) {
                    this.serialize.write_string (this.end_time, 1);
                }
                if (this.has_field.has_field (2)) {
                    this.serialize.write_integer (this.today_received, 2);
                }
                if (this.has_field.has_field (3)) {
                    this.serialize.write_integer (this.monthly_card_type, 3);
                }
                if (this.has_field.has_field (4)) {
                    this.serialize.write_integer (this.used_flag, 4);
                }
                if (this.has_field.has_field (5)) {
                    this.serialize.write_integer (this.remain_free_time, 5);
                }
                if (this.has_field.has_field (6)) {
                    // This is the last field written. The return value of close is then passed
                    // back from encode.
                    this.serialize.write_string (this.pay_auto_fire_end, 6);
                }
                return this.serialize.close ();
            }
        }
    }
}
