/*
 * Represents a nine-field message, mostly integers plus one string nickname, in the Sproto tagged
 * encoding. Fields use tags 0–8. Each setter stores its value and marks that tag present, each Has
 * property reports the mark, and encode emits only the marked tags in ascending order. The buffer
 * constructor decodes immediately by feeding every tag it reads through the same setters, so a
 * decoded instance encodes again exactly the known tags it received, with unknown tags dropped.
 */
using Sproto;
namespace S2CSprotoType
{
    public class broadcast_tips : SprotoTypeBase
    {
        /// <summary>
        /// Nine slots, one per tag 0–8; it has to stay equal to the highest tag plus one.
        /// </summary>
        private static int max_field_count = 9;
        public broadcast_tips () : base(max_field_count)
        {
        }

        /// <summary>
        /// base(max_field_count, buffer) runs before the body, so decode reads from the buffer
        /// already handed to the base class.
        /// </summary>
        public broadcast_tips (byte[] buffer) : base(max_field_count, buffer)
        {
            this.decode ();
        }

        protected override void decode ()
        {
            int tag = -1;
            // Reads tags until read_tag returns -1. For example, a buffer carrying only tags 2 and
            // 3 sets nickname and gold, and leaves HasFishid and the other six Has properties
            // false.
            while (-1 != (tag = this.deserialize.read_tag ())) {
                switch (tag) {
                case 0:
                    this.fishid = this.deserialize.read_integer ();
                    break;
                case 1:
                    this.vip = this.deserialize.read_integer ();
                    break;
                case 2:
                    this.nickname = this.deserialize.read_string ();
                    break;
                case 3:
                    this.gold = this.deserialize.read_integer ();
                    break;
                case 4:
                    this.itemid = this.deserialize.read_integer ();
                    break;
                case 5:
                    this.quantity = this.deserialize.read_integer ();
                    break;
                case 6:
                    // silo_factor and gold_factor at tags 6 and 7 are read as integers like the
                    // rest; no scaling is applied here.
                    this.silo_factor = this.deserialize.read_integer ();
                    break;
                case 7:
                    this.gold_factor = this.deserialize.read_integer ();
                    break;
                case 8:
                    this.energy = this.deserialize.read_integer ();
                    break;
                default:
                    // Any tag above 8 falls here and is passed to read_unknow_data, so extra
                    // fields in the buffer do not stop the loop.
                    this.deserialize.read_unknow_data ();
                    break;
                }
            }
        }

        public override int encode (SprotoStream stream)
        {
            // Branch order follows tag order 0–8, and a branch is skipped when its field was never
            // set, so an instance with nothing assigned writes no fields.
            this.serialize.open (stream);
            if (this.has_field.has_field (0)) {
                this.serialize.write_integer (this.fishid, 0);
            }
            if (this.has_field.has_field (1)) {
                this.serialize.write_integer (this.vip, 1);
            }
            if (this.has_field.has_field (2)) {
                // nickname is the only string field; all the others go through write_integer with
                // a long.
                this.serialize.write_string (this.nickname, 2);
            }
            if (this.has_field.has_field (3)) {
                this.serialize.write_integer (this.gold, 3);
            }
            if (this.has_field.has_field (4)) {
                this.serialize.write_integer (this.itemid, 4);
            }
            if (this.has_field.has_field (5)) {
                this.serialize.write_integer (this.quantity, 5);
            }
            if (this.has_field.has_field (6)) {
                this.serialize.write_integer (this.silo_factor, 6);
            }
            if (this.has_field.has_field (7)) {
                this.serialize.write_integer (this.gold_factor, 7);
            }
            if (this.has_field.has_field (8)) {
                this.serialize.write_integer (this.energy, 8);
            }
            // The int from close is passed back unchanged to encode's caller.
            return this.serialize.close ();
        }


        private long _fishid;
        public long fishid {
            set {
                // The flag is marked before the value is stored and stays set even when 0 is
                // assigned, so an explicit 0 is still encoded.
                this.has_field.set_field (0, true);
                this._fishid = value;
            }
            get { return this._fishid; }
        }

        public bool HasFishid {
            get {
                return this.has_field.has_field (0);
            }
        }

        private long _vip;
        public long vip {
            set {
                this.has_field.set_field (1, true);
                this._vip = value;
            }
            get { return this._vip; }
        }

        public bool HasVip {
            get {
                return this.has_field.has_field (1);
            }
        }

        private string _nickname;
        public string nickname {
            set {
                // A null nickname still counts as set, because the setter raises the flag without
                // checking the value.
                this.has_field.set_field (2, true);
                this._nickname = value;
            }
            get { return this._nickname; }
        }

        public bool HasNickname {
            get {
                return this.has_field.has_field (2);
            }
        }

        private long _gold;
        public long gold {
            set {
                this.has_field.set_field (3, true);
                this._gold = value;
            }
            get { return this._gold; }
        }

        public bool HasGold {
            get {
                return this.has_field.has_field (3);
            }
        }

        private long _itemid;
        public long itemid {
            set {
                this.has_field.set_field (4, true);
                this._itemid = value;
            }
            get { return this._itemid; }
        }

        public bool HasItemid {
            get {
                return this.has_field.has_field (4);
            }
        }

        private long _quantity;
        public long quantity {
            set {
                this.has_field.set_field (5, true);
                this._quantity = value;
            }
            get { return this._quantity; }
        }

        public bool HasQuantity {
            get {
                return this.has_field.has_field (5);
            }
        }

        private long _silo_factor;
        public long silo_factor {
            set {
                this.has_field.set_field (6, true);
                this._silo_factor = value;
            }
            get { return this._silo_factor; }
        }

        public bool HasSilo_factor {
            get {
                return this.has_field.has_field (6);
            }
        }

        private long _gold_factor;
        public long gold_factor {
            set {
                this.has_field.set_field (7, true);
                this._gold_factor = value;
            }
            get { return this._gold_factor; }
        }

        public bool HasGold_factor {
            get {
                return this.has_field.has_field (7);
            }
        }

        private long _energy;
        public long energy {
            set {
                this.has_field.set_field (8, true);
                this._energy = value;
            }
            get { return this._energy; }
        }

        /// <summary>
        /// HasEnergy reads the flag for tag 8, the last of the nine slots.
        /// </summary>
        public bool HasEnergy {
            get {
                return this.has_field.has_field (8);
            }
        }


    }
}
