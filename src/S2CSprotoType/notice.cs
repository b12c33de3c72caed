/*
 * Carries a notice text as a nested request with one optional string, content, on tag 0. The outer
 * class only contains that type. The setter marks tag 0, the byte-array constructor decodes
 * immediately, and encode writes content only when it was set.
 */
using UnityEngine;
using Sproto;

namespace S2CSprotoType
{
    /// <summary>
    /// 公告
    /// </summary>
    public class notice
    {
        public class request : SprotoTypeBase
        {
            // fields
            // content
            private string _content;

            public string content
            {
                get
                {
                    return _content;
                }
                set
                {
                    // Marks tag 0 even for an empty or null string.
                    has_field.set_field(0, true);
                    _content = value;
                }
            }
            public bool HasContent
            {
                get
                {
                    return has_field.has_field(0);
                }
            }


            public request() : base(max_field_count) { }
            public request(byte[] buffer) : base(max_field_count, buffer) {
                decode();
            }


            protected override void decode()
            {
                int tag = -1;
                // Only tag 0 is recognized and any other tag goes to read_unknow_data. An empty
                // message leaves content null.
                while (-1 != (tag = deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            {
                                // content
                                content= deserialize.read_string();
                                break;
                            }

                        default:
                            {
                                deserialize.read_unknow_data();
                                break;
                            }//end default:
                    }//end switch
                }//end while
            }//decode


            public override int encode(SprotoStream stream)
            {
                serialize.open(stream);


                // If content was never set, the message is encoded with no fields at all.
                if (has_field.has_field(0))
                {
                    serialize.write_string(content, 0);
                }

                return serialize.close();
            }


            /// <summary>
            /// Only tag 0 exists, so the count is 1.
            /// </summary>
            static int max_field_count = 1;
        }//end request
    }//end notice
}//end S2CSprotoType
