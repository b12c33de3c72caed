/*
 * Sends shop contents as a nested request with a list of goods_info on tag 0 and an integer action
 * on tag 1. The outer class only holds that type. Tag 0 is decoded through
 * read_obj_list<goods_info>. Encode writes the list and the action back only when their has bits
 * are set, and returns what serialize.close() gives.
 */
using UnityEngine;
using System.Collections.Generic;
using Sproto;

namespace S2CSprotoType
{
    /// <summary>
    /// 商品列表
    /// </summary>
    public class mall_list
    {
        public class request : SprotoTypeBase
        {
            // fields
            // list
            private List<goods_info> _list;
            // action
            private long _action;

            public List<goods_info> list
            {
                get
                {
                    return _list;
                }
                set
                {
                    // Keeps the list reference as given and marks tag 0 regardless of how many
                    // items it holds.
                    has_field.set_field(0, true);
                    _list = value;
                }
            }
            public bool HasList
            {
                get
                {
                    return has_field.has_field(0);
                }
            }
            public long action
            {
                get
                {
                    return _action;
                }
                set
                {
                    // action is marked even when 0, so HasAction distinguishes 0 from an absent
                    // value.
                    has_field.set_field(1, true);
                    _action = value;
                }
            }
            public bool HasAction
            {
                get
                {
                    return has_field.has_field(1);
                }
            }


            /// <summary>
            /// Empty request: list is null and action is 0.
            /// </summary>
            public request() : base(max_field_count) { }
            public request(byte[] buffer) : base(max_field_count, buffer) {
                decode();
            }


            protected override void decode()
            {
                int tag = -1;
                // Tag 0 yields the goods list and tag 1 the action; read_tag returning -1 stops
                // the loop.
                while (-1 != (tag = deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            {
                                // list
                                list= deserialize.read_obj_list<goods_info>();
                                break;
                            }
                        case 1:
                            {
                                // action
                                action= deserialize.read_integer();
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


                // Example: a message with only action set writes tag 1 and no list.
                if (has_field.has_field(0))
                {
                    serialize.write_obj(list, 0);
                }


                if (has_field.has_field(1))
                {
                    serialize.write_integer(action, 1);
                }

                return serialize.close();
            }


            /// <summary>
            /// Two tags, 0 and 1, passed to the base by both constructors.
            /// </summary>
            static int max_field_count = 2;
        }//end request
    }//end mall_list
}//end S2CSprotoType
