/*
 * Carries a game notice as a nested request with seven optional fields on tags 0 to 6. id, style,
 * type and order are integers, and text, channel and title are strings. The outer class only
 * contains that type. Setters flag each field in has_field, and the byte-array constructor decodes
 * straight away through those setters. Encode emits only the flagged fields, in tag order, and
 * returns what serialize.close() yields.
 */
using UnityEngine;
using Sproto;

namespace S2CSprotoType
{
    /// <summary>
    /// 游戏通告
    /// </summary>
    public class game_notice_info
    {
        /// <summary>
        /// Build one empty and assign fields, or pass received bytes to have them decoded.
        /// </summary>
        public class request : SprotoTypeBase
        {
            // fields
            // id
            private long _id;
            // style
            private long _style;
            // type
            private long _type;
            // text
            private string _text;
            // order
            private long _order;
            // channel
            private string _channel;
            // title
            private string _title;

            public long id
            {
                get
                {
                    return _id;
                }
                set
                {
                    // Tag 0 here is id, whereas in game_broadcast_info tag 0 is type; each message
                    // has its own tag order.
                    has_field.set_field(0, true);
                    _id = value;
                }
            }
            public bool HasId
            {
                get
                {
                    return has_field.has_field(0);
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
                    // style uses tag 1 in the setter, in HasStyle, in decode and in encode alike.
                    // Changing one of these without the others breaks round trips.
                    has_field.set_field(1, true);
                    _style = value;
                }
            }
            public bool HasStyle
            {
                get
                {
                    return has_field.has_field(1);
                }
            }
            public long type
            {
                get
                {
                    return _type;
                }
                set
                {
                    has_field.set_field(2, true);
                    _type = value;
                }
            }
            public bool HasType
            {
                get
                {
                    return has_field.has_field(2);
                }
            }
            public string text
            {
                get
                {
                    return _text;
                }
                set
                {
                    // Assigning text marks tag 3 even when the string is empty or null.
                    has_field.set_field(3, true);
                    _text = value;
                }
            }
            public bool HasText
            {
                get
                {
                    return has_field.has_field(3);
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
                    // order is tag 4 here; the property name alone does not give the tag.
                    has_field.set_field(4, true);
                    _order = value;
                }
            }
            public bool HasOrder
            {
                get
                {
                    return has_field.has_field(4);
                }
            }
            public string channel
            {
                get
                {
                    return _channel;
                }
                set
                {
                    has_field.set_field(5, true);
                    _channel = value;
                }
            }
            public bool HasChannel
            {
                get
                {
                    return has_field.has_field(5);
                }
            }
            public string title
            {
                get
                {
                    return _title;
                }
                set
                {
                    // title is the last tag, 6, which is why max_field_count is 7.
                    has_field.set_field(6, true);
                    _title = value;
                }
            }
            public bool HasTitle
            {
                get
                {
                    return has_field.has_field(6);
                }
            }


            /// <summary>
            /// No fields are present yet; getters return 0 or null until a field is set.
            /// </summary>
            public request() : base(max_field_count) { }
            /// <summary>
            /// Calls decode before returning, so the Has properties reflect the received bytes.
            /// </summary>
            public request(byte[] buffer) : base(max_field_count, buffer) {
                decode();
            }


            protected override void decode()
            {
                int tag = -1;
                // Loops until read_tag reports -1. Each recognized tag goes through its property
                // setter, which sets the matching has bit.
                while (-1 != (tag = deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            {
                                // id
                                id= deserialize.read_integer();
                                break;
                            }
                        case 1:
                            {
                                // style
                                style= deserialize.read_integer();
                                break;
                            }
                        case 2:
                            {
                                // type
                                type= deserialize.read_integer();
                                break;
                            }
                        // Example: a buffer with tags 3 and 6 sets text and title. HasText and
                        // HasTitle become true, and the other five Has properties stay false.
                        case 3:
                            {
                                // text
                                text= deserialize.read_string();
                                break;
                            }
                        case 4:
                            {
                                // order
                                order= deserialize.read_integer();
                                break;
                            }
                        case 5:
                            {
                                // channel
                                channel= deserialize.read_string();
                                break;
                            }
                        case 6:
                            {
                                // title
                                title= deserialize.read_string();
                                break;
                            }

                        // Any tag above 6 goes to read_unknow_data and changes no property.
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
                // Writes begin after open and end with close, whose int is returned.
                serialize.open(stream);


                // Each block writes a field only if its bit is set. So a decoded notice re-encodes
                // exactly the recognized tags it arrived with, always in ascending tag order.
                if (has_field.has_field(0))
                {
                    serialize.write_integer(id, 0);
                }


                if (has_field.has_field(1))
                {
                    serialize.write_integer(style, 1);
                }


                if (has_field.has_field(2))
                {
                    serialize.write_integer(type, 2);
                }


                if (has_field.has_field(3))
                {
                    serialize.write_string(text, 3);
                }


                if (has_field.has_field(4))
                {
                    serialize.write_integer(order, 4);
                }


                if (has_field.has_field(5))
                {
                    serialize.write_string(channel, 5);
                }


                if (has_field.has_field(6))
                {
                    serialize.write_string(title, 6);
                }

                return serialize.close();
            }


            /// <summary>
            /// Seven tags, 0 to 6. Adding a field means a new tag 7, a decode case, an encode block
            /// and raising this count to 8.
            /// </summary>
            static int max_field_count = 7;
        }//end request
    }//end game_notice_info
}//end S2CSprotoType
