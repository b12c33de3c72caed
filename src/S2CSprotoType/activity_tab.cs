/*
 * Holds one record of six optional fields and converts it to and from the Sproto tagged binary
 * form handled by the base class. Each public setter stores its value and flags that field's tag
 * as present, the matching Has property reads the flag, and encode writes only the flagged fields
 * in tag order. Decoding runs the other way: the buffer constructor calls decode, which routes
 * each incoming tag through the same setters. After decoding, the Has properties therefore tell
 * which tags the buffer carried.
 */
using Sproto;
using System.Collections.Generic;
namespace S2CSprotoType
{
    public class activity_tab : SprotoTypeBase
    {
        /// <summary>
        /// Equals the highest tag handled (5) plus one; a new field needs a new tag here, a decode
        /// case and an encode branch, all kept in step.
        /// </summary>
        private static int max_field_count = 6;
        public activity_tab () : base(max_field_count)
        {
        }

        /// <summary>
        /// The base constructor receives the buffer first, then decode fills the properties; the
        /// parameterless constructor leaves every field unset.
        /// </summary>
        public activity_tab (byte[] buffer) : base(max_field_count, buffer)
        {
            this.decode ();
        }

        protected override void decode ()
        {
            int tag = -1;
            // read_tag returning -1 ends the loop; if the same tag appeared twice, the later value
            // would overwrite the earlier one.
            while (-1 != (tag = this.deserialize.read_tag ())) {
                switch (tag) {
                case 0:
                    this.id = this.deserialize.read_integer ();
                    break;
                case 1:
                    this.name = this.deserialize.read_string ();
                    break;
                case 2:
                    // this. is required here because the local variable tag shadows the tag
                    // property inside decode.
                    this.tag = this.deserialize.read_integer ();
                    break;
                case 3:
                    this.readever = this.deserialize.read_integer ();
                    break;
                case 4:
                    this.style = this.deserialize.read_integer ();
                    break;
                case 5:
                    this.close_rooms = this.deserialize.read_integer_list ();
                    break;
                default:
                    // Tags outside 0–5 go to read_unknow_data and are not stored, so the loop
                    // carries on past them.
                    this.deserialize.read_unknow_data ();
                    break;
                }
            }
        }

        public override int encode (SprotoStream stream)
        {
            this.serialize.open (stream);
            if (this.has_field.has_field (0)) {
                this.serialize.write_integer (this.id, 0);
            }
            if (this.has_field.has_field (1)) {
                this.serialize.write_string (this.name, 1);
            }
            if (this.has_field.has_field (2)) {
                this.serialize.write_integer (this.tag, 2);
            }
            if (this.has_field.has_field (3)) {
                this.serialize.write_integer (this.readever, 3);
            }
            if (this.has_field.has_field (4)) {
                this.serialize.write_integer (this.style, 4);
            }
            if (this.has_field.has_field (5)) {
                // close_rooms is a List<long>, so this resolves to the list overload of
                // write_integer, mirroring read_integer_list in decode.
                this.serialize.write_integer (this.close_rooms, 5);
            }
            return this.serialize.close ();
        }


        private long _id;
        public long id {
            set {
                // Any assignment, null or 0 included, marks tag 0 present; nothing in this class
                // clears the flag again.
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

        private long _tag;
        public long tag {
            set {
                this.has_field.set_field (2, true);
                this._tag = value;
            }
            get { return this._tag; }
        }

        public bool HasTag {
            get {
                return this.has_field.has_field (2);
            }
        }

        private long _readever;
        public long readever {
            set {
                this.has_field.set_field (3, true);
                this._readever = value;
            }
            get { return this._readever; }
        }

        public bool HasReadever {
            get {
                return this.has_field.has_field (3);
            }
        }

        private long _style;
        public long style {
            set {
                this.has_field.set_field (4, true);
                this._style = value;
            }
            get { return this._style; }
        }

        public bool HasStyle {
            get {
                return this.has_field.has_field (4);
            }
        }

        private List<long> _close_rooms;
        public List<long> close_rooms {
            set {
                this.has_field.set_field (5, true);
                this._close_rooms = value;
            }
            get { return this._close_rooms; }
        }

        public bool HasClose_rooms {
            get {
                return this.has_field.has_field (5);
            }
        }


    }
}
