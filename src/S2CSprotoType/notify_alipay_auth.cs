/*
 * Delivers a single optional integer, error_code, on tag 0 inside a nested request; the outer
 * class only holds that type. The setter marks tag 0, the byte-array constructor decodes
 * immediately, and encode writes error_code only when it was set.
 */
using UnityEngine;
using Sproto;

namespace S2CSprotoType
{
    public class notify_alipay_auth
    {
        public class request : SprotoTypeBase
        {
            // fields
            // error_code
            private long _error_code;

            public long error_code
            {
                get
                {
                    return _error_code;
                }
                set
                {
                    // Marks tag 0 even when error_code is 0, so HasError_code tells an explicit 0
                    // from an absent code.
                    has_field.set_field(0, true);
                    _error_code = value;
                }
            }
            public bool HasError_code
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
                // Any other tag goes to read_unknow_data. An empty message leaves error_code at 0
                // and HasError_code false.
                while (-1 != (tag = deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            {
                                // error_code
                                error_code= deserialize.read_integer();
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


                // error_code is written only when set; otherwise the message carries no fields.
                if (has_field.has_field(0))
                {
                    serialize.write_integer(error_code, 0);
                }

                return serialize.close();
            }


            /// <summary>
            /// Only tag 0 exists, so the count is 1.
            /// </summary>
            static int max_field_count = 1;
        }//end request
    }//end notify_alipay_auth
}//end S2CSprotoType
