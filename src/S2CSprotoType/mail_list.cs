/*
 * Delivers a batch of mails as a nested request with a mails list on tag 0 and an is_end flag on
 * tag 1. The outer class holds only that type. The list is decoded with read_obj_list<mail> into
 * elements of type mail. Encode writes the list and the flag only when their bits are set.
 */
using UnityEngine;
using System.Collections.Generic;
using Sproto;

namespace S2CSprotoType
{
    /// <summary>
    /// 邮件列表
    /// </summary>
    public class mail_list
    {
        public class request : SprotoTypeBase
        {
            // fields
            // 邮件列表
            private List<mail> _mails;
            // 是否结束
            private bool _is_end;

            /// <summary>
            /// 邮件列表
            /// </summary>
            public List<mail> mails
            {
                get
                {
                    return _mails;
                }
                set
                {
                    // Stores the given list reference and marks tag 0, even for an empty list.
                    has_field.set_field(0, true);
                    _mails = value;
                }
            }
            public bool HasMails
            {
                get
                {
                    return has_field.has_field(0);
                }
            }
            /// <summary>
            /// 是否结束
            /// </summary>
            public bool is_end
            {
                get
                {
                    return _is_end;
                }
                set
                {
                    // Marks tag 1 even when the value is false, so HasIs_end separates an explicit
                    // false from an absent flag.
                    has_field.set_field(1, true);
                    _is_end = value;
                }
            }
            public bool HasIs_end
            {
                get
                {
                    return has_field.has_field(1);
                }
            }


            /// <summary>
            /// Starts with mails null and is_end false, both unmarked.
            /// </summary>
            public request() : base(max_field_count) { }
            public request(byte[] buffer) : base(max_field_count, buffer) {
                decode();
            }


            protected override void decode()
            {
                int tag = -1;
                // Loops until read_tag returns -1; any tag other than 0 or 1 goes to the default
                // branch.
                while (-1 != (tag = deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            {
                                // 邮件列表
                                mails= deserialize.read_obj_list<mail>();
                                break;
                            }
                        case 1:
                            {
                                // 是否结束
                                is_end= deserialize.read_boolean();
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
                // Example: with is_end set to true and mails never assigned, only tag 1 is
                // written.
                serialize.open(stream);


                if (has_field.has_field(0))
                {
                    serialize.write_obj(mails, 0);
                }


                if (has_field.has_field(1))
                {
                    serialize.write_boolean(is_end, 1);
                }

                return serialize.close();
            }


            /// <summary>
            /// Two tags, 0 and 1, given to the base by both constructors.
            /// </summary>
            static int max_field_count = 2;
        }//end request
    }//end mail_list
}//end S2CSprotoType
