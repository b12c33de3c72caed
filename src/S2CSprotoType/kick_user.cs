/*
 * Carries a kick notice as a nested request with a single optional integer, reason, on tag 0. The
 * outer class holds only that type. The setter marks tag 0, the byte-array constructor decodes at
 * once, and encode writes reason only when it was set.
 */
using UnityEngine;
using Sproto;

namespace S2CSprotoType
{
    public class kick_user
    {
        public class request : SprotoTypeBase
        {
            // fields
            // reason
            private long _reason;

            public long reason
            {
                get
                {
                    return _reason;
                }
                set
                {
                    // Marks tag 0 even when reason is 0, so HasReason separates an explicit 0 from
                    // an absent reason.
                    has_field.set_field(0, true);
                    _reason = value;
                }
            }
            public bool HasReason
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
                // Any tag other than 0 goes to read_unknow_data. An empty message leaves HasReason
                // false and reason at 0.
                while (-1 != (tag = deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            {
                                // reason
                                reason= deserialize.read_integer();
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


                if (has_field.has_field(0))
                {
                    serialize.write_integer(reason, 0);
                }

                return serialize.close();
            }


            /// <summary>
            /// Only tag 0 exists, so the base gets a count of 1.
            /// </summary>
            static int max_field_count = 1;
        }//end request
    }//end kick_user
}//end S2CSprotoType
