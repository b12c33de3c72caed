/*
 * Wraps a broadcast message in a nested request type with up to eight optional fields on tags 0 to
 * 7. The fields mix integers, a string list, a string, a nested broadcast_tips object and a
 * boolean. The outer game_broadcast_info class holds nothing but the nested type. Each setter
 * marks its tag in has_field, and the byte-array constructor runs decode to fill the fields
 * through those setters. Encode writes only the marked fields, in ascending tag order, and returns
 * what serialize.close() gives.
 */
using UnityEngine;
using System.Collections.Generic;
using Sproto;


namespace S2CSprotoType
{
    public class game_broadcast_info
    {
        /// <summary>
        /// The broadcast payload. Create it empty and set properties before calling encode, or
        /// build it from received bytes, which are decoded at once.
        /// </summary>
        public class request : SprotoTypeBase
        {
            // fields
            // type
            private long _type;
            // id
            private long _id;
            // info
            private List<string> _info;
            // str
            private string _str;
            // tips
            private broadcast_tips _tips;
            // order
            private long _order;
            // style
            private long _style;
            // guide
            private bool _guide;

            public long type
            {
                get
                {
                    return _type;
                }
                set
                {
                    // Each property uses one tag number in set_field, in HasX, in its decode case
                    // and in its encode write; type uses 0 in all of them, and they must stay in
                    // step.
                    has_field.set_field(0, true);
                    _type = value;
                }
            }
            public bool HasType
            {
                get
                {
                    return has_field.has_field(0);
                }
            }
            public long id
            {
                get
                {
                    return _id;
                }
                set
                {
                    has_field.set_field(1, true);
                    _id = value;
                }
            }
            public bool HasId
            {
                get
                {
                    return has_field.has_field(1);
                }
            }
            public List<string> info
            {
                get
                {
                    return _info;
                }
                set
                {
                    // Assigning a list marks tag 2 even if the list is empty or null. The setter
                    // keeps the reference it is given and does not copy the list.
                    has_field.set_field(2, true);
                    _info = value;
                }
            }
            public bool HasInfo
            {
                get
                {
                    return has_field.has_field(2);
                }
            }
            public string str
            {
                get
                {
                    return _str;
                }
                set
                {
                    has_field.set_field(3, true);
                    _str = value;
                }
            }
            public bool HasStr
            {
                get
                {
                    return has_field.has_field(3);
                }
            }
            public broadcast_tips tips
            {
                get
                {
                    return _tips;
                }
                set
                {
                    // tips is a nested Sproto object; until it is set or decoded, the getter
                    // returns null.
                    has_field.set_field(4, true);
                    _tips = value;
                }
            }
            public bool HasTips
            {
                get
                {
                    return has_field.has_field(4);
                }
            }
            public long order
            {
                get
                {
                    return _order;
                }
                set
                {
                    has_field.set_field(5, true);
                    _order = value;
                }
            }
            public bool HasOrder
            {
                get
                {
                    return has_field.has_field(5);
                }
            }
            public long style
            {
                get
                {
                    return _style;
                }
                set
                {
                    has_field.set_field(6, true);
                    _style = value;
                }
            }
            public bool HasStyle
            {
                get
                {
                    return has_field.has_field(6);
                }
            }
            public bool guide
            {
                get
                {
                    return _guide;
                }
                set
                {
                    // Because guide is a bool, an unset guide and one set to false read the same;
                    // only HasGuide tells them apart.
                    has_field.set_field(7, true);
                    _guide = value;
                }
            }
            public bool HasGuide
            {
                get
                {
                    return has_field.has_field(7);
                }
            }


            /// <summary>
            /// Empty instance: every Has property is false until a setter runs.
            /// </summary>
            public request() : base(max_field_count) { }
            /// <summary>
            /// Decodes immediately, so the instance is filled before the constructor returns.
            /// </summary>
            public request(byte[] buffer) : base(max_field_count, buffer) {
                decode();
            }


            protected override void decode()
            {
                int tag = -1;
                // Reads tags until read_tag returns -1. If a tag repeats, the later value
                // overwrites the earlier one.
                while (-1 != (tag = deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            {
                                // type
                                type= deserialize.read_integer();
                                break;
                            }
                        case 1:
                            {
                                // id
                                id= deserialize.read_integer();
                                break;
                            }
                        // The string list comes from read_string_list, while encode hands the same
                        // List<string> to write_string with tag 2.
                        case 2:
                            {
                                // info
                                info= deserialize.read_string_list();
                                break;
                            }
                        case 3:
                            {
                                // str
                                str= deserialize.read_string();
                                break;
                            }
                        // read_obj<broadcast_tips> returns the object for tag 4, and encode sends
                        // it back through write_obj.
                        case 4:
                            {
                                // tips
                                tips= deserialize.read_obj<broadcast_tips>();
                                break;
                            }
                        case 5:
                            {
                                // order
                                order= deserialize.read_integer();
                                break;
                            }
                        case 6:
                            {
                                // style
                                style= deserialize.read_integer();
                                break;
                            }
                        case 7:
                            {
                                // guide
                                guide= deserialize.read_boolean();
                                break;
                            }

                        // Unknown tags are passed to read_unknow_data and leave all properties
                        // untouched.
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
                // The writes are placed between open and close, and the int that close returns is
                // encode's result.
                serialize.open(stream);


                // Example: with only type and guide set, bits 0 and 7 are on, so only tags 0 and 7
                // are written and tags 1 to 6 are skipped.
                if (has_field.has_field(0))
                {
                    serialize.write_integer(type, 0);
                }


                if (has_field.has_field(1))
                {
                    serialize.write_integer(id, 1);
                }


                if (has_field.has_field(2))
                {
                    serialize.write_string(info, 2);
                }


                if (has_field.has_field(3))
                {
                    serialize.write_string(str, 3);
                }


                if (has_field.has_field(4))
                {
                    serialize.write_obj(tips, 4);
                }


                if (has_field.has_field(5))
                {
                    serialize.write_integer(order, 5);
                }


                if (has_field.has_field(6))
                {
                    serialize.write_integer(style, 6);
                }


                if (has_field.has_field(7))
                {
                    serialize.write_boolean(guide, 7);
                }

                return serialize.close();
            }


            /// <summary>
            /// Eight tags, 0 to 7; both constructors hand this count to the base.
            /// </summary>
            static int max_field_count = 8;
        }//end request
    }//end game_broadcast_info
}//end S2CSprotoType
