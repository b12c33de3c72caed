/*
 * Holds two optional integers, type on tag 0 and session on tag 1, as a standalone Sproto struct.
 * Setters mark each field in has_field, and the byte-array constructor decodes immediately. Encode
 * writes only the fields that were set, so a message with no session carries tag 0 alone.
 */
using UnityEngine;
using Sproto;

namespace S2CSprotoType
{
    public class package : SprotoTypeBase
    {
        // fields
        // type
        private long _type;
        // session
        private long _session;

        public long type
        {
            get
            {
                return _type;
            }
            set
            {
                has_field.set_field(0, true);
                _type = value;
            }
        }
        public bool HasType
        {
            get
            {
                return has_field.has_field(0);
            }
        }
        public long session
        {
            get
            {
                return _session;
            }
            set
            {
                // session is marked even when 0, so HasSession separates 0 from an absent value.
                has_field.set_field(1, true);
                _session = value;
            }
        }
        public bool HasSession
        {
            get
            {
                return has_field.has_field(1);
            }
        }


        /// <summary>
        /// Starts with both fields at 0 and unmarked.
        /// </summary>
        public package() : base(max_field_count) { }
        public package(byte[] buffer) : base(max_field_count, buffer) {
            decode();
        }


        protected override void decode()
        {
            int tag = -1;
            // Reads tags until -1; unknown tags go to the default branch.
            while (-1 != (tag = deserialize.read_tag()))
            {
                switch (tag)
                {
                    case 0:
                        {
                            // type
                            type= deserialize.read_integer();
                            break;
                        }
                    case 1:
                        {
                            // session
                            session= deserialize.read_integer();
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
            // The writes sit between open and close, and the int from close is returned.
            serialize.open(stream);


            if (has_field.has_field(0))
            {
                serialize.write_integer(type, 0);
            }


            if (has_field.has_field(1))
            {
                serialize.write_integer(session, 1);
            }

            return serialize.close();
        }


        /// <summary>
        /// Two tags, 0 and 1, passed to the base by both constructors.
        /// </summary>
        static int max_field_count = 2;
    }//end package
}//end S2CSprotoType
