/*
 * Encodes and decodes a two-field record, type at tag 0 and session at tag 1, in the Sproto tagged
 * format. Setters flag their tag, Has properties read the flag, and encode writes only the flagged
 * fields. The buffer constructor decodes through the same setters.
 */
using Sproto;
namespace SprotoType
{
    public class Package : SprotoTypeBase
    {
        /// <summary>
        /// Two slots, for tags 0 and 1.
        /// </summary>
        private static int max_field_count = 2;
        public Package () : base(max_field_count)
        {
        }

        public Package (byte[] buffer) : base(max_field_count, buffer)
        {
            this.decode ();
        }

        protected override void decode ()
        {
            int tag = -1;
            // Reads until read_tag returns -1; a buffer holding only tag 0 leaves session at 0
            // with HasSession false.
            while (-1 != (tag = this.deserialize.read_tag ())) {
                switch (tag) {
                case 0:
                    this.type = this.deserialize.read_integer ();
                    break;
                case 1:
                    this.session = this.deserialize.read_integer ();
                    break;
                default:
                    // Tags other than 0 and 1 are handed to read_unknow_data.
                    this.deserialize.read_unknow_data ();
                    break;
                }
            }
        }

        public override int encode (SprotoStream stream)
        {
            this.serialize.open (stream);
            if (this.has_field.has_field (0)) {
                this.serialize.write_integer (this.type, 0);
            }
            if (this.has_field.has_field (1)) {
                this.serialize.write_integer (this.session, 1);
            }
            return this.serialize.close ();
        }


        private long _type;
        public long type {
            set {
                this.has_field.set_field (0, true);
                this._type = value;
            }
            get { return this._type; }
        }

        public bool HasType {
            get {
                return this.has_field.has_field (0);
            }
        }

        private long _session;
        public long session {
            set {
                // Setting session, even to 0, flags tag 1 so that encode writes it.
                this.has_field.set_field (1, true);
                this._session = value;
            }
            get { return this._session; }
        }

        public bool HasSession {
            get {
                return this.has_field.has_field (1);
            }
        }


    }
}
