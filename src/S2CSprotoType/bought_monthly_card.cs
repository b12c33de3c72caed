/*
 * Carries the request payload of bought_monthly_card: six optional fields that encode to and
 * decode from the Sproto tagged format. The outer class only groups the nested request type, which
 * keeps a presence flag per tag. Setters raise the flag, Has properties read it, and encode writes
 * the flagged fields in tag order 0–5. A buffer passed to the constructor is decoded at once by
 * routing each tag through those setters, so absent tags keep their defaults: null for strings and
 * lists, 0 for integers.
 */
using Sproto;
using System.Collections.Generic;
namespace S2CSprotoType
{
    public class bought_monthly_card
    {

        public class request : SprotoTypeBase
        {
            /// <summary>
            /// Six slots for tags 0 through 5; this count and both switch statements have to change
            /// together.
            /// </summary>
            private static int max_field_count = 6;
            public request () : base(max_field_count)
            {
            }

            public request (byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode ();
            }

            protected override void decode ()
            {
                int tag = -1;
                // Loops until read_tag yields -1; each recognized tag is stored through its
                // property setter, which also records presence.
                while (-1 != (tag = this.deserialize.read_tag ())) {
                    switch (tag) {
                    case 0:
                        this.end_time = this.deserialize.read_string ();
                        break;
                    case 1:
                        // given_items is read as a list of prop objects, and encode writes it back
                        // through write_obj<prop>; these two calls are the paired list operations
                        // for tag 1.
                        this.given_items = this.deserialize.read_obj_list<prop> ();
                        break;
                    case 2:
                        this.total_diamond = this.deserialize.read_integer ();
                        break;
                    case 3:
                        // total_gold travels as a string, unlike total_diamond at tag 2, which is
                        // an integer; changing either type changes what that tag carries on the
                        // wire.
                        this.total_gold = this.deserialize.read_string ();
                        break;
                    case 4:
                        this.card_type = this.deserialize.read_integer ();
                        break;
                    case 5:
                        this.pay_auto_fire_end = this.deserialize.read_string ();
                        break;
                    default:
                        // Unknown tags are handed to read_unknow_data rather than stored, and the
                        // loop goes on to the next tag.
                        this.deserialize.read_unknow_data ();
                        break;
                    }
                }
            }

            public override int encode (SprotoStream stream)
            {
                // open binds the serializer to the caller's stream; close is called after the last
                // branch and its int result becomes encode's return value.
                this.serialize.open (stream);
                if (this.has_field.has_field (0)) {
                    this.serialize.write_string (this.end_time, 0);
                }
                if (this.has_field.has_field (1)) {
                    this.serialize.write_obj<prop> (this.given_items, 1);
                }
                if (this.has_field.has_field (2)) {
                    this.serialize.write_integer (this.total_diamond, 2);
                }
                if (this.has_field.has_field (3)) {
                    this.serialize.write_string (this.total_gold, 3);
                }
                if (this.has_field.has_field (4)) {
                    this.serialize.write_integer (this.card_type, 4);
                }
                if (this.has_field.has_field (5)) {
                    this.serialize.write_string (this.pay_auto_fire_end, 5);
                }
                return this.serialize.close ();
            }


            private string _end_time;
            public string end_time {
                set {
                    // Setting end_time, even to null, flags tag 0 for encoding; no member here
                    // clears that flag again.
                    this.has_field.set_field (0, true);
                    this._end_time = value;
                }
                get { return this._end_time; }
            }

            public bool HasEnd_time {
                get {
                    return this.has_field.has_field (0);
                }
            }

            private List<prop> _given_items;
            public List<prop> given_items {
                set {
                    this.has_field.set_field (1, true);
                    this._given_items = value;
                }
                get { return this._given_items; }
            }

            public bool HasGiven_items {
                get {
                    return this.has_field.has_field (1);
                }
            }

            private long _total_diamond;
            public long total_diamond {
                set {
                    this.has_field.set_field (2, true);
                    this._total_diamond = value;
                }
                get { return this._total_diamond; }
            }

            public bool HasTotal_diamond {
                get {
                    return this.has_field.has_field (2);
                }
            }

            private string _total_gold;
            public string total_gold {
                set {
                    this.has_field.set_field (3, true);
                    this._total_gold = value;
                }
                get { return this._total_gold; }
            }

            public bool HasTotal_gold {
                get {
                    return this.has_field.has_field (3);
                }
            }

            private long _card_type;
            public long card_type {
                set {
                    // card_type is stored as a plain long; no range check happens here or in
                    // encode.
                    this.has_field.set_field (4, true);
                    this._card_type = value;
                }
                get { return this._card_type; }
            }

            public bool HasCard_type {
                get {
                    return this.has_field.has_field (4);
                }
            }

            private string _pay_auto_fire_end;
            public string pay_auto_fire_end {
                set {
                    this.has_field.set_field (5, true);
                    this._pay_auto_fire_end = value;
                }
                get { return this._pay_auto_fire_end; }
            }

            public bool HasPay_auto_fire_end {
                get {
                    return this.has_field.has_field (5);
                }
            }


        }
    }
}
