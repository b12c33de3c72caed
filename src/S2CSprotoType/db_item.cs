/*
 * Models a six-field record in the Sproto tagged encoding: an id, a type, three strings and one
 * nested extra_params_prop object. Each setter stores its value and flags its tag 0–5, Has
 * properties read those flags, and encode writes only the flagged fields in ascending tag order.
 * Passing a buffer to the constructor decodes it immediately through the same setters. The nested
 * object at tag 5 goes through the serializer's object read and write calls.
 */
using Sproto;
namespace S2CSprotoType
{
    public class db_item : SprotoTypeBase
    {
        /// <summary>
        /// Slots for tags 0–5; keep it equal to the highest tag plus one.
        /// </summary>
        private static int max_field_count = 6;
        public db_item () : base(max_field_count)
        {
        }

        public db_item (byte[] buffer) : base(max_field_count, buffer)
        {
            this.decode ();
        }

        protected override void decode ()
        {
            int tag = -1;
            // Runs until read_tag yields -1; tags outside 0–5 go to read_unknow_data.
            while (-1 != (tag = this.deserialize.read_tag ())) {
                switch (tag) {
                case 0:
                    this.id = this.deserialize.read_integer ();
                    break;
                case 1:
                    this.name = this.deserialize.read_string ();
                    break;
                case 2:
                    this.type = this.deserialize.read_integer ();
                    break;
                case 3:
                    this.comment = this.deserialize.read_string ();
                    break;
                case 4:
                    this.icon = this.deserialize.read_string ();
                    break;
                case 5:
                    // read_obj<extra_params_prop> builds the nested object for tag 5; encode
                    // writes it back through write_obj, whose type argument is inferred from the
                    // field.
                    this.extra_params = this.deserialize.read_obj<extra_params_prop> ();
                    break;
                default:
                    this.deserialize.read_unknow_data ();
                    break;
                }
            }
        }

        public override int encode (SprotoStream stream)
        {
            this.serialize.open (stream);
            // Fields are written in tag order and only when flagged, so a record carrying just id
            // and name encodes two fields.
            if (this.has_field.has_field (0)) {
                this.serialize.write_integer (this.id, 0);
            }
            if (this.has_field.has_field (1)) {
                this.serialize.write_string (this.name, 1);
            }
            if (this.has_field.has_field (2)) {
                this.serialize.write_integer (this.type, 2);
            }
            if (this.has_field.has_field (3)) {
                this.serialize.write_string (this.comment, 3);
            }
            if (this.has_field.has_field (4)) {
                this.serialize.write_string (this.icon, 4);
            }
            if (this.has_field.has_field (5)) {
                this.serialize.write_obj (this.extra_params, 5);
            }
            // close's int result is returned to the caller as it is.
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

        private string _name;
        public string name {
            set {
                this.has_field.set_field (1, true);
                this._name = value;
            }
            get { return this._name; }
        }

        public bool HasName {
            get {
                return this.has_field.has_field (1);
            }
        }

        private long _type;
        public long type {
            set {
                this.has_field.set_field (2, true);
                this._type = value;
            }
            get { return this._type; }
        }

        public bool HasType {
            get {
                return this.has_field.has_field (2);
            }
        }

        private string _comment;
        public string comment {
            set {
                this.has_field.set_field (3, true);
                this._comment = value;
            }
            get { return this._comment; }
        }

        public bool HasComment {
            get {
                return this.has_field.has_field (3);
            }
        }

        private string _icon;
        public string icon {
            set {
                this.has_field.set_field (4, true);
                this._icon = value;
            }
            get { return this._icon; }
        }

        public bool HasIcon {
            get {
                return this.has_field.has_field (4);
            }
        }

        private extra_params_prop _extra_params;
        public extra_params_prop extra_params {
            set {
                // Assigning extra_params, null included, flags tag 5. The caller's object
                // reference is stored, so edits made to it later are encoded too.
                this.has_field.set_field (5, true);
                this._extra_params = value;
            }
            get { return this._extra_params; }
        }

        /// <summary>
        /// True once extra_params has been assigned or tag 5 has been decoded, whether or not the
        /// object is null.
        /// </summary>
        public bool HasExtra_params {
            get {
                return this.has_field.has_field (5);
            }
        }


    }
}
