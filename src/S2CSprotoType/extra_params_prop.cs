/*
 * Holds two optional integers, use_type on tag 0 and receive_goods_item_id on tag 1, and converts
 * them to and from the Sproto wire format through SprotoTypeBase. Each setter records the field in
 * has_field before storing the value. The byte-array constructor runs decode, which assigns
 * through those same setters. Encode then writes back only the fields whose bit is set, so a
 * decoded object re-encodes the same fields.
 */
using UnityEngine;
using Sproto;

namespace S2CSprotoType
{
    public class extra_params_prop : SprotoTypeBase
    {
        // fields
        // use_type
        private long _use_type;
        // receive_goods_item_id
        private long _receive_goods_item_id;

        /// <summary>
        /// use_type
        /// </summary>
        public long use_type
        {
            get
            {
                return _use_type;
            }
            set
            {
                // Bit 0 is set on every assignment, even of 0, so use_type = 0 is still written by
                // encode; this class offers no way to clear the bit again.
                has_field.set_field(0, true);
                _use_type = value;
            }
        }
        public bool HasUse_type
        {
            get
            {
                return has_field.has_field(0);
            }
        }
        /// <summary>
        /// receive_goods_item_id
        /// </summary>
        public long receive_goods_item_id
        {
            get
            {
                return _receive_goods_item_id;
            }
            set
            {
                has_field.set_field(1, true);
                _receive_goods_item_id = value;
            }
        }
        public bool HasReceive_goods_item_id
        {
            get
            {
                return has_field.has_field(1);
            }
        }


        public extra_params_prop() : base(max_field_count) { }
        public extra_params_prop(byte[] buffer) : base(max_field_count, buffer) {
            decode();
        }


        protected override void decode()
        {
            int tag = -1;
            // The loop ends when read_tag returns -1. For example, a buffer that carries only tag
            // 1 leaves HasUse_type false and use_type at 0.
            while (-1 != (tag = deserialize.read_tag()))
            {
                switch (tag)
                {
                    case 0:
                        {
                            // use_type
                            use_type= deserialize.read_integer();
                            break;
                        }
                    case 1:
                        {
                            // receive_goods_item_id
                            receive_goods_item_id= deserialize.read_integer();
                            break;
                        }

                    // Tags other than 0 and 1 go to read_unknow_data and set no property.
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
                serialize.write_integer(use_type, 0);
            }


            if (has_field.has_field(1))
            {
                serialize.write_integer(receive_goods_item_id, 1);
            }

            return serialize.close();
        }


        /// <summary>
        /// Equals the number of tags, 0 and 1, and both constructors pass it to the base. Adding a
        /// field means raising it along with a new bit index, a decode case and an encode write.
        /// </summary>
        static int max_field_count = 2;
    }//end extra_params_prop
}//end S2CSprotoType
