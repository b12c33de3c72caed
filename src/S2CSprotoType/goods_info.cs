/*
 * Describes one shop item as a standalone Sproto struct with tags 0 to 7. goods_id, mall_type,
 * cost and price are integers; goods_name, goods_icon and goods_description are strings; rewards
 * is a list of prop objects. mall_list decodes lists of it, and it can also be built directly.
 * Setters mark each field in has_field, and the byte-array constructor decodes immediately. Encode
 * writes only the marked fields, in tag order.
 */
using UnityEngine;
using System.Collections.Generic;
using Sproto;

namespace S2CSprotoType
{
    /// <summary>
    /// Unlike the notice messages, this type is not nested in a request wrapper; it serves as a
    /// value inside other messages.
    /// </summary>
    public class goods_info : SprotoTypeBase
    {
        // fields
        // goods_id
        private long _goods_id;
        // goods_name
        private string _goods_name;
        // mall_type
        private long _mall_type;
        // cost
        private long _cost;
        // price
        private long _price;
        // goods_icon
        private string _goods_icon;
        // rewards
        private List<prop> _rewards;
        // goods_description
        private string _goods_description;

        public long goods_id
        {
            get
            {
                return _goods_id;
            }
            set
            {
                // Setting goods_id, even to 0, marks tag 0, so encode will write it.
                has_field.set_field(0, true);
                _goods_id = value;
            }
        }
        public bool HasGoods_id
        {
            get
            {
                return has_field.has_field(0);
            }
        }
        public string goods_name
        {
            get
            {
                return _goods_name;
            }
            set
            {
                has_field.set_field(1, true);
                _goods_name = value;
            }
        }
        public bool HasGoods_name
        {
            get
            {
                return has_field.has_field(1);
            }
        }
        public long mall_type
        {
            get
            {
                return _mall_type;
            }
            set
            {
                has_field.set_field(2, true);
                _mall_type = value;
            }
        }
        public bool HasMall_type
        {
            get
            {
                return has_field.has_field(2);
            }
        }
        public long cost
        {
            get
            {
                return _cost;
            }
            set
            {
                // cost and price are separate tags, 3 and 4, each with its own bit, so one can be
                // present without the other.
                has_field.set_field(3, true);
                _cost = value;
            }
        }
        public bool HasCost
        {
            get
            {
                return has_field.has_field(3);
            }
        }
        public long price
        {
            get
            {
                return _price;
            }
            set
            {
                has_field.set_field(4, true);
                _price = value;
            }
        }
        public bool HasPrice
        {
            get
            {
                return has_field.has_field(4);
            }
        }
        public string goods_icon
        {
            get
            {
                return _goods_icon;
            }
            set
            {
                // goods_icon is tag 5; an icon that was never set reads as null.
                has_field.set_field(5, true);
                _goods_icon = value;
            }
        }
        public bool HasGoods_icon
        {
            get
            {
                return has_field.has_field(5);
            }
        }
        public List<prop> rewards
        {
            get
            {
                return _rewards;
            }
            set
            {
                // The setter keeps the list reference as given and marks tag 6 whatever the list
                // contains.
                has_field.set_field(6, true);
                _rewards = value;
            }
        }
        public bool HasRewards
        {
            get
            {
                return has_field.has_field(6);
            }
        }
        public string goods_description
        {
            get
            {
                return _goods_description;
            }
            set
            {
                // goods_description is the last tag, 7, which puts max_field_count at 8.
                has_field.set_field(7, true);
                _goods_description = value;
            }
        }
        public bool HasGoods_description
        {
            get
            {
                return has_field.has_field(7);
            }
        }


        /// <summary>
        /// Empty item; all Has properties are false.
        /// </summary>
        public goods_info() : base(max_field_count) { }
        /// <summary>
        /// Decodes the buffer before returning.
        /// </summary>
        public goods_info(byte[] buffer) : base(max_field_count, buffer) {
            decode();
        }


        protected override void decode()
        {
            int tag = -1;
            // Reads until read_tag gives -1. A repeated tag overwrites the earlier value.
            while (-1 != (tag = deserialize.read_tag()))
            {
                switch (tag)
                {
                    case 0:
                        {
                            // goods_id
                            goods_id= deserialize.read_integer();
                            break;
                        }
                    case 1:
                        {
                            // goods_name
                            goods_name= deserialize.read_string();
                            break;
                        }
                    case 2:
                        {
                            // mall_type
                            mall_type= deserialize.read_integer();
                            break;
                        }
                    case 3:
                        {
                            // cost
                            cost= deserialize.read_integer();
                            break;
                        }
                    case 4:
                        {
                            // price
                            price= deserialize.read_integer();
                            break;
                        }
                    case 5:
                        {
                            // goods_icon
                            goods_icon= deserialize.read_string();
                            break;
                        }
                    // read_obj_list<prop> turns tag 6 into a List<prop>, which encode returns
                    // through write_obj with the same tag.
                    case 6:
                        {
                            // rewards
                            rewards= deserialize.read_obj_list<prop>();
                            break;
                        }
                    case 7:
                        {
                            // goods_description
                            goods_description= deserialize.read_string();
                            break;
                        }

                    // Tags beyond 7 go to read_unknow_data and set nothing.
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
            // The writes sit between open and close, and the int from close is returned.
            serialize.open(stream);


            // Example: an item with goods_id, goods_name and price set has bits 0, 1 and 4, so
            // exactly those three tags are written.
            if (has_field.has_field(0))
            {
                serialize.write_integer(goods_id, 0);
            }


            if (has_field.has_field(1))
            {
                serialize.write_string(goods_name, 1);
            }


            if (has_field.has_field(2))
            {
                serialize.write_integer(mall_type, 2);
            }


            if (has_field.has_field(3))
            {
                serialize.write_integer(cost, 3);
            }


            if (has_field.has_field(4))
            {
                serialize.write_integer(price, 4);
            }


            if (has_field.has_field(5))
            {
                serialize.write_string(goods_icon, 5);
            }


            // The whole rewards list is passed as one object field on tag 6.
            if (has_field.has_field(6))
            {
                serialize.write_obj(rewards, 6);
            }


            if (has_field.has_field(7))
            {
                serialize.write_string(goods_description, 7);
            }

            return serialize.close();
        }


        /// <summary>
        /// Eight tags, 0 to 7, passed to the base by both constructors.
        /// </summary>
        static int max_field_count = 8;
    }//end goods_info
}//end S2CSprotoType
