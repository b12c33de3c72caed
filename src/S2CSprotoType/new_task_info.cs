/*
 * Reports a task update as a standalone Sproto struct with four optional integers on tags 0 to 3:
 * push_type, task_id, completed_num and status. Setters mark each field in has_field, and the
 * byte-array constructor decodes at once through those setters. Encode writes only the marked
 * fields, in tag order, so a partial update carries only the fields that were set.
 */
using UnityEngine;
using Sproto;

namespace S2CSprotoType
{
    public class new_task_info : SprotoTypeBase
    {
        // fields
        // push_type
        private long _push_type;
        // task_id
        private long _task_id;
        // completed_num
        private long _completed_num;
        // status
        private long _status;

        public long push_type
        {
            get
            {
                return _push_type;
            }
            set
            {
                // Marks tag 0 even for 0, so HasPush_type is the way to tell an absent push_type
                // from a zero one.
                has_field.set_field(0, true);
                _push_type = value;
            }
        }
        public bool HasPush_type
        {
            get
            {
                return has_field.has_field(0);
            }
        }
        public long task_id
        {
            get
            {
                return _task_id;
            }
            set
            {
                has_field.set_field(1, true);
                _task_id = value;
            }
        }
        public bool HasTask_id
        {
            get
            {
                return has_field.has_field(1);
            }
        }
        public long completed_num
        {
            get
            {
                return _completed_num;
            }
            set
            {
                // completed_num is stored as received; nothing here compares it with status or
                // limits its range.
                has_field.set_field(2, true);
                _completed_num = value;
            }
        }
        public bool HasCompleted_num
        {
            get
            {
                return has_field.has_field(2);
            }
        }
        public long status
        {
            get
            {
                return _status;
            }
            set
            {
                has_field.set_field(3, true);
                _status = value;
            }
        }
        public bool HasStatus
        {
            get
            {
                return has_field.has_field(3);
            }
        }


        /// <summary>
        /// Every field starts at 0 with its Has property false.
        /// </summary>
        public new_task_info() : base(max_field_count) { }
        public new_task_info(byte[] buffer) : base(max_field_count, buffer) {
            decode();
        }


        protected override void decode()
        {
            int tag = -1;
            // Reads tags until -1; if a tag repeats, the last value is kept.
            while (-1 != (tag = deserialize.read_tag()))
            {
                switch (tag)
                {
                    case 0:
                        {
                            // push_type
                            push_type= deserialize.read_integer();
                            break;
                        }
                    case 1:
                        {
                            // task_id
                            task_id= deserialize.read_integer();
                            break;
                        }
                    // Example: a buffer with tags 1 and 2 sets task_id and completed_num.
                    // push_type and status stay 0, and their Has properties stay false.
                    case 2:
                        {
                            // completed_num
                            completed_num= deserialize.read_integer();
                            break;
                        }
                    case 3:
                        {
                            // status
                            status= deserialize.read_integer();
                            break;
                        }

                    // Tags above 3 go to read_unknow_data and set nothing.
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
            // open starts the message, and close ends it and supplies the return value.
            serialize.open(stream);


            // Only fields whose bit is set are written, in order from tag 0 to tag 3.
            if (has_field.has_field(0))
            {
                serialize.write_integer(push_type, 0);
            }


            if (has_field.has_field(1))
            {
                serialize.write_integer(task_id, 1);
            }


            if (has_field.has_field(2))
            {
                serialize.write_integer(completed_num, 2);
            }


            if (has_field.has_field(3))
            {
                serialize.write_integer(status, 3);
            }

            return serialize.close();
        }


        /// <summary>
        /// Four tags, 0 to 3, handed to the base by both constructors.
        /// </summary>
        static int max_field_count = 4;
    }//end new_task_info
}//end S2CSprotoType
