/*
 * Holds one record as a standalone Sproto struct: an integer time on tag 0, a list of prop rewards
 * on tag 1 and an integer finish on tag 2. Setters mark each field in has_field, and the
 * byte-array constructor decodes at once through those setters. Encode writes only the marked
 * fields, in tag order, and returns what serialize.close() gives.
 */
using UnityEngine;
using System.Collections.Generic;
using Sproto;

namespace S2CSprotoType
{
    public class offer_reward_task_record : SprotoTypeBase
    {
        // fields
        // time
        private long _time;
        // rewards
        private List<prop> _rewards;
        // finish
        private long _finish;

        /// <summary>
        /// time
        /// </summary>
        public long time
        {
            get
            {
                return _time;
            }
            set
            {
                has_field.set_field(0, true);
                _time = value;
            }
        }
        public bool HasTime
        {
            get
            {
                return has_field.has_field(0);
            }
        }
        /// <summary>
        /// rewards
        /// </summary>
        public List<prop> rewards
        {
            get
            {
                return _rewards;
            }
            set
            {
                // Stores the given list reference and marks tag 1 whatever the list's length.
                has_field.set_field(1, true);
                _rewards = value;
            }
        }
        public bool HasRewards
        {
            get
            {
                return has_field.has_field(1);
            }
        }
        /// <summary>
        /// finish
        /// </summary>
        public long finish
        {
            get
            {
                return _finish;
            }
            set
            {
                // finish is an integer, not a bool, and it is marked even when 0.
                has_field.set_field(2, true);
                _finish = value;
            }
        }
        public bool HasFinish
        {
            get
            {
                return has_field.has_field(2);
            }
        }


        /// <summary>
        /// Empty record: time and finish are 0, rewards is null, and no Has flags are set.
        /// </summary>
        public offer_reward_task_record() : base(max_field_count) { }
        public offer_reward_task_record(byte[] buffer) : base(max_field_count, buffer) {
            decode();
        }


        protected override void decode()
        {
            int tag = -1;
            // Reads tags until -1; tag 1 becomes a List<prop> through read_obj_list<prop>.
            while (-1 != (tag = deserialize.read_tag()))
            {
                switch (tag)
                {
                    case 0:
                        {
                            // time
                            time= deserialize.read_integer();
                            break;
                        }
                    case 1:
                        {
                            // rewards
                            rewards= deserialize.read_obj_list<prop>();
                            break;
                        }
                    case 2:
                        {
                            // finish
                            finish= deserialize.read_integer();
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
            // open comes before the writes, and close ends the message and gives the return value.
            serialize.open(stream);


            // Example: with time and finish set and rewards never assigned, tags 0 and 2 are
            // written and tag 1 is skipped.
            if (has_field.has_field(0))
            {
                serialize.write_integer(time, 0);
            }


            if (has_field.has_field(1))
            {
                serialize.write_obj(rewards, 1);
            }


            if (has_field.has_field(2))
            {
                serialize.write_integer(finish, 2);
            }

            return serialize.close();
        }


        /// <summary>
        /// Three tags, 0 to 2, passed to the base by both constructors.
        /// </summary>
        static int max_field_count = 3;
    }//end offer_reward_task_record
}//end S2CSprotoType
