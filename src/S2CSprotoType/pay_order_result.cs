/*
 * Reports a payment result as a nested request with three optional fields: out_trade_no as a
 * string on tag 0, success as a boolean on tag 1 and first_charge as an integer on tag 2. The
 * outer class only contains that type. Setters mark each tag in has_field, and the byte-array
 * constructor decodes through them at once. Encode writes only the marked fields, in tag order.
 */
using UnityEngine;
using Sproto;

namespace S2CSprotoType
{
    /// <summary>
    /// 订单支付结果
    /// </summary>
    public class pay_order_result
    {
        public class request : SprotoTypeBase
        {
            // fields
            // 生成的订单号
            private string _out_trade_no;
            // success
            private bool _success;
            // first_charge
            private long _first_charge;

            /// <summary>
            /// 生成的订单号
            /// </summary>
            public string out_trade_no
            {
                get
                {
                    return _out_trade_no;
                }
                set
                {
                    // Marks tag 0 even for an empty or null string.
                    has_field.set_field(0, true);
                    _out_trade_no = value;
                }
            }
            public bool HasOut_trade_no
            {
                get
                {
                    return has_field.has_field(0);
                }
            }
            /// <summary>
            /// success
            /// </summary>
            public bool success
            {
                get
                {
                    return _success;
                }
                set
                {
                    // Setting success to false still marks tag 1, so HasSuccess tells an explicit
                    // false from an absent flag.
                    has_field.set_field(1, true);
                    _success = value;
                }
            }
            public bool HasSuccess
            {
                get
                {
                    return has_field.has_field(1);
                }
            }
            /// <summary>
            /// first_charge
            /// </summary>
            public long first_charge
            {
                get
                {
                    return _first_charge;
                }
                set
                {
                    // first_charge is an integer, not a bool, on tag 2, and a value of 0 is still
                    // marked.
                    has_field.set_field(2, true);
                    _first_charge = value;
                }
            }
            public bool HasFirst_charge
            {
                get
                {
                    return has_field.has_field(2);
                }
            }


            /// <summary>
            /// Empty result: out_trade_no is null, success is false and first_charge is 0.
            /// </summary>
            public request() : base(max_field_count) { }
            public request(byte[] buffer) : base(max_field_count, buffer) {
                decode();
            }


            protected override void decode()
            {
                int tag = -1;
                // Reads until read_tag returns -1; tag 1 is read with read_boolean.
                while (-1 != (tag = deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            {
                                // 生成的订单号
                                out_trade_no= deserialize.read_string();
                                break;
                            }
                        case 1:
                            {
                                // success
                                success= deserialize.read_boolean();
                                break;
                            }
                        case 2:
                            {
                                // first_charge
                                first_charge= deserialize.read_integer();
                                break;
                            }

                        // Tags above 2 go to read_unknow_data and set nothing.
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
                // The writes go between open and close, and close gives encode's result.
                serialize.open(stream);


                if (has_field.has_field(0))
                {
                    serialize.write_string(out_trade_no, 0);
                }


                // Example: with success set to false and nothing else set, only tag 1 is written,
                // carrying false.
                if (has_field.has_field(1))
                {
                    serialize.write_boolean(success, 1);
                }


                if (has_field.has_field(2))
                {
                    serialize.write_integer(first_charge, 2);
                }

                return serialize.close();
            }


            /// <summary>
            /// Three tags, 0 to 2, passed to the base by both constructors.
            /// </summary>
            static int max_field_count = 3;
        }//end request
    }//end pay_order_result
}//end S2CSprotoType
