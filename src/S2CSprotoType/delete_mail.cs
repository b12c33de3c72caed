/*
 * Defines the request body for delete_mail: one optional list of string guids at tag 0, encoded
 * and decoded in the Sproto tagged format. The setter flags tag 0, and encode writes the list only
 * when that flag is set. The buffer constructor decodes tag 0 through read_string_list and passes
 * any other tag to read_unknow_data.
 */
using Sproto;
using System.Collections.Generic;
namespace S2CSprotoType
{
    public class delete_mail
    {

        public class request : SprotoTypeBase
        {
            private static int max_field_count = 1;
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
                while (-1 != (tag = this.deserialize.read_tag ())) {
                    switch (tag) {
                    case 0:
                        this.guids = this.deserialize.read_string_list ();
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
                if (this.has_field.has_field (0)) {
                    // guids is a List<string>, so this is the list form of write_string, pairing
                    // with read_string_list in decode.
                    this.serialize.write_string (this.guids, 0);
                }
                return this.serialize.close ();
            }


            private List<string> _guids;
            public List<string> guids {
                set {
                    // An empty or null list still marks tag 0 as present.
                    this.has_field.set_field (0, true);
                    this._guids = value;
                }
                get { return this._guids; }
            }

            public bool HasGuids {
                get {
                    return this.has_field.has_field (0);
                }
            }


        }
    }
}
