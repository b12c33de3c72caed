/*
 * Describes a six-field record of three strings and three integers that round-trips through the
 * Sproto tagged encoding. Setters record presence for tags 0–5, Has properties expose it, and
 * encode writes present fields in tag order, so fields never assigned are left out of the output.
 * Constructing from a buffer decodes it straight away through the same setters.
 */
using Sproto;
namespace S2CSprotoType
{
    public class bulletin : SprotoTypeBase
    {
        /// <summary>
        /// One slot per tag 0–5; raise it whenever a tag is added.
        /// </summary>
        private static int max_field_count = 6;
        public bulletin () : base(max_field_count)
        {
        }

        public bulletin (byte[] buffer) : base(max_field_count, buffer)
        {
            this.decode ();
        }

        protected override void decode ()
        {
            int tag = -1;
            // Stops when read_tag returns -1; for example, a buffer with tags 0 and 5 leaves
            // nickname and extra set, with HasVip_level false and vip_level 0.
            while (-1 != (tag = this.deserialize.read_tag ())) {
                switch (tag) {
                case 0:
                    this.nickname = this.deserialize.read_string ();
                    break;
                case 1:
                    this.avatar = this.deserialize.read_string ();
                    break;
                case 2:
                    this.vip_level = this.deserialize.read_integer ();
                    break;
                case 3:
                    this.multiple = this.deserialize.read_integer ();
                    break;
                case 4:
                    // highlight is decoded as a long, not a bool, and kept as it arrives.
                    this.highlight = this.deserialize.read_integer ();
                    break;
                case 5:
                    this.extra = this.deserialize.read_string ();
                    break;
                default:
                    // Unrecognized tags are passed to read_unknow_data, and the loop then reads
                    // the next tag.
                    this.deserialize.read_unknow_data ();
                    break;
                }
            }
        }

        public override int encode (SprotoStream stream)
        {
            // The serializer is opened on the caller's stream before any write and closed after
            // the last one; close's int is the return value.
            this.serialize.open (stream);
            if (this.has_field.has_field (0)) {
                this.serialize.write_string (this.nickname, 0);
            }
            if (this.has_field.has_field (1)) {
                this.serialize.write_string (this.avatar, 1);
            }
            if (this.has_field.has_field (2)) {
                this.serialize.write_integer (this.vip_level, 2);
            }
            if (this.has_field.has_field (3)) {
                // multiple, like the other integers, goes through write_integer with its tag
                // number as the second argument.
                this.serialize.write_integer (this.multiple, 3);
            }
            if (this.has_field.has_field (4)) {
                this.serialize.write_integer (this.highlight, 4);
            }
            if (this.has_field.has_field (5)) {
                this.serialize.write_string (this.extra, 5);
            }
            return this.serialize.close ();
        }


        private string _nickname;
        public string nickname {
            set {
                // Setting nickname flags tag 0 even for null or empty text; nothing in this class
                // unsets the flag.
                this.has_field.set_field (0, true);
                this._nickname = value;
            }
            get { return this._nickname; }
        }

        public bool HasNickname {
            get {
                return this.has_field.has_field (0);
            }
        }

        private string _avatar;
        public string avatar {
            set {
                this.has_field.set_field (1, true);
                this._avatar = value;
            }
            get { return this._avatar; }
        }

        public bool HasAvatar {
            get {
                return this.has_field.has_field (1);
            }
        }

        private long _vip_level;
        public long vip_level {
            set {
                // vip_level is stored as a long with no bounds check.
                this.has_field.set_field (2, true);
                this._vip_level = value;
            }
            get { return this._vip_level; }
        }

        public bool HasVip_level {
            get {
                return this.has_field.has_field (2);
            }
        }

        private long _multiple;
        public long multiple {
            set {
                this.has_field.set_field (3, true);
                this._multiple = value;
            }
            get { return this._multiple; }
        }

        public bool HasMultiple {
            get {
                return this.has_field.has_field (3);
            }
        }

        private long _highlight;
        public long highlight {
            set {
                this.has_field.set_field (4, true);
                this._highlight = value;
            }
            get { return this._highlight; }
        }

        public bool HasHighlight {
            get {
                return this.has_field.has_field (4);
            }
        }

        private string _extra;
        public string extra {
            set {
                // extra uses tag 5, the last slot, so encode writes it after highlight.
                this.has_field.set_field (5, true);
                this._extra = value;
            }
            get { return this._extra; }
        }

        public bool HasExtra {
            get {
                return this.has_field.has_field (5);
            }
        }


    }
}
