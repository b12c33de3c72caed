/*
 * Holds a four-field record, one of them a list of integers, and encodes or decodes it in the
 * Sproto tagged format. Setters mark tags 0–3 present, Has properties read the marks, and encode
 * writes only the marked fields in tag order. The buffer constructor decodes through the same
 * setters.
 */
using Sproto;
using System.Collections.Generic;
namespace S2CSprotoType
{
    public class cond : SprotoTypeBase
    {
        /// <summary>
        /// Four slots, for tags 0–3.
        /// </summary>
        private static int max_field_count = 4;
        public cond () : base(max_field_count)
        {
        }

        public cond (byte[] buffer) : base(max_field_count, buffer)
        {
            this.decode ();
        }

        protected override void decode ()
        {
            int tag = -1;
            // Reads until read_tag returns -1; a buffer with only tag 2 leaves id, quantity and
            // para_range at 0, with their Has flags false.
            while (-1 != (tag = this.deserialize.read_tag ())) {
                switch (tag) {
                case 0:
                    this.id = this.deserialize.read_integer ();
                    break;
                case 1:
                    this.quantity = this.deserialize.read_integer ();
                    break;
                case 2:
                    // para arrives as a list through read_integer_list and is written back with
                    // the list overload of write_integer at tag 2.
                    this.para = this.deserialize.read_integer_list ();
                    break;
                case 3:
                    this.para_range = this.deserialize.read_integer ();
                    break;
                default:
                    // Tags above 3 are passed to read_unknow_data instead of being stored.
                    this.deserialize.read_unknow_data ();
                    break;
                }
            }
        }

        public override int encode (SprotoStream stream)
        {
            // Nothing is written for an unset field, so an instance built with the parameterless
            // constructor and never assigned produces no fields.
            this.serialize.open (stream);
            if (this.has_field.has_field (0)) {
                this.serialize.write_integer (this.id, 0);
            }
            if (this.has_field.has_field (1)) {
                this.serialize.write_integer (this.quantity, 1);
            }
            if (this.has_field.has_field (2)) {
                this.serialize.write_integer (this.para, 2);
            }
            if (this.has_field.has_field (3)) {
                this.serialize.write_integer (this.para_range, 3);
            }
            return this.serialize.close ();
        }


        private long _id;
        public long id {
            set {
                this.has_field.set_field (0, true);
                this._id = value;
            }
            get { return this._id; }
        }

        public bool HasId {
            get {
                return this.has_field.has_field (0);
            }
        }

        private long _quantity;
        public long quantity {
            set {
                this.has_field.set_field (1, true);
                this._quantity = value;
            }
            get { return this._quantity; }
        }

        public bool HasQuantity {
            get {
                return this.has_field.has_field (1);
            }
        }

        private List<long> _para;
        public List<long> para {
            set {
                // Assigning para, even null or an empty list, flags tag 2. The list reference
                // itself is stored, so any later changes the caller makes to it show up when
                // encode runs.
                this.has_field.set_field (2, true);
                this._para = value;
            }
            get { return this._para; }
        }

        public bool HasPara {
            get {
                return this.has_field.has_field (2);
            }
        }

        private long _para_range;
        public long para_range {
            set {
                this.has_field.set_field (3, true);
                this._para_range = value;
            }
            get { return this._para_range; }
        }

        public bool HasPara_range {
            get {
                return this.has_field.has_field (3);
            }
        }


    }
}
