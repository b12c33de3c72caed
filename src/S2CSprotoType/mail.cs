/*
 * Models one mail item as a standalone Sproto struct with fifteen optional fields on tags 0 to 14.
 * Integers hold the id, type, state, creation and expiry times, sender account id, content_id and
 * from_vip. Strings hold the guid, title, content, jump text, jump URL and sender nickname, and
 * reward is a list of prop objects. mail_list decodes lists of it. Every setter marks its tag in
 * has_field before storing the value, and the byte-array constructor runs decode through those
 * setters. Encode writes only the marked fields in ascending tag order, so decoding and then
 * encoding yields the same set of recognized tags.
 */
using UnityEngine;
using System.Collections.Generic;
using Sproto;

namespace S2CSprotoType
{
    /// <summary>
    /// This type is not wrapped in a request class. It appears as list elements in mail_list and
    /// can also be built or decoded on its own.
    /// </summary>
    public class mail : SprotoTypeBase
    {
        // fields
        // 邮件ID
        private long _id;
        // 玩家GUID
        private string _guid;
        // 邮件类型
        private long _type;
        // 邮件标题
        private string _title;
        // 邮件内容
        private string _content;
        // 附件奖励信息
        private List<prop> _reward;
        // 邮件创建时间
        private long _create_time;
        // 邮件状态
        private long _state;
        // 邮件过期时间
        private long _expire_time;
        // 发送者角色ID
        private long _from_account_id;
        // 跳转文本
        private string _jump_text;
        // 跳转地址
        private string _jump_url;
        // 邮件配置ID
        private long _content_id;
        // from_vip
        private long _from_vip;
        // 发送者昵称
        private string _from_nickname;

        /// <summary>
        /// 邮件ID
        /// </summary>
        public long id
        {
            get
            {
                return _id;
            }
            set
            {
                // Tag 0 is id; the same number is used in HasId, in the decode case and in the
                // encode write.
                has_field.set_field(0, true);
                _id = value;
            }
        }
        public bool HasId
        {
            get
            {
                return has_field.has_field(0);
            }
        }
        /// <summary>
        /// 玩家GUID
        /// </summary>
        public string guid
        {
            get
            {
                return _guid;
            }
            set
            {
                // guid is a string on tag 1, separate from the integer id on tag 0.
                has_field.set_field(1, true);
                _guid = value;
            }
        }
        public bool HasGuid
        {
            get
            {
                return has_field.has_field(1);
            }
        }
        /// <summary>
        /// 邮件类型
        /// </summary>
        public long type
        {
            get
            {
                return _type;
            }
            set
            {
                // type is an integer on tag 2; a type that was never set reads as 0.
                has_field.set_field(2, true);
                _type = value;
            }
        }
        public bool HasType
        {
            get
            {
                return has_field.has_field(2);
            }
        }
        /// <summary>
        /// 邮件标题
        /// </summary>
        public string title
        {
            get
            {
                return _title;
            }
            set
            {
                // Assigning title marks tag 3 even for an empty or null string.
                has_field.set_field(3, true);
                _title = value;
            }
        }
        public bool HasTitle
        {
            get
            {
                return has_field.has_field(3);
            }
        }
        /// <summary>
        /// 邮件内容
        /// </summary>
        public string content
        {
            get
            {
                return _content;
            }
            set
            {
                // content is tag 4, and assigning it marks the tag even when the text is empty.
                has_field.set_field(4, true);
                _content = value;
            }
        }
        public bool HasContent
        {
            get
            {
                return has_field.has_field(4);
            }
        }
        /// <summary>
        /// 附件奖励信息
        /// </summary>
        public List<prop> reward
        {
            get
            {
                return _reward;
            }
            set
            {
                // The list reference is stored as given, and tag 5 is marked regardless of the
                // list's length.
                has_field.set_field(5, true);
                _reward = value;
            }
        }
        public bool HasReward
        {
            get
            {
                return has_field.has_field(5);
            }
        }
        /// <summary>
        /// 邮件创建时间
        /// </summary>
        public long create_time
        {
            get
            {
                return _create_time;
            }
            set
            {
                // create_time and expire_time are plain integers on tags 6 and 8. This class does
                // no unit conversion and no comparison between them.
                has_field.set_field(6, true);
                _create_time = value;
            }
        }
        public bool HasCreate_time
        {
            get
            {
                return has_field.has_field(6);
            }
        }
        /// <summary>
        /// 邮件状态
        /// </summary>
        public long state
        {
            get
            {
                return _state;
            }
            set
            {
                // state is tag 7. An unset state reads as 0, so check HasState to tell it from an
                // explicit 0.
                has_field.set_field(7, true);
                _state = value;
            }
        }
        public bool HasState
        {
            get
            {
                return has_field.has_field(7);
            }
        }
        /// <summary>
        /// 邮件过期时间
        /// </summary>
        public long expire_time
        {
            get
            {
                return _expire_time;
            }
            set
            {
                // expire_time is tag 8. If no value was sent, it reads 0 and HasExpire_time is
                // false.
                has_field.set_field(8, true);
                _expire_time = value;
            }
        }
        public bool HasExpire_time
        {
            get
            {
                return has_field.has_field(8);
            }
        }
        /// <summary>
        /// 发送者角色ID
        /// </summary>
        public long from_account_id
        {
            get
            {
                return _from_account_id;
            }
            set
            {
                // from_account_id is an integer on tag 9, while the sender's nickname is a
                // separate string on tag 14.
                has_field.set_field(9, true);
                _from_account_id = value;
            }
        }
        public bool HasFrom_account_id
        {
            get
            {
                return has_field.has_field(9);
            }
        }
        /// <summary>
        /// 跳转文本
        /// </summary>
        public string jump_text
        {
            get
            {
                return _jump_text;
            }
            set
            {
                // jump_text and jump_url are independent tags, 10 and 11, so either can be present
                // without the other.
                has_field.set_field(10, true);
                _jump_text = value;
            }
        }
        public bool HasJump_text
        {
            get
            {
                return has_field.has_field(10);
            }
        }
        /// <summary>
        /// 跳转地址
        /// </summary>
        public string jump_url
        {
            get
            {
                return _jump_url;
            }
            set
            {
                // jump_url uses tag 11; a value that was never set reads as null.
                has_field.set_field(11, true);
                _jump_url = value;
            }
        }
        public bool HasJump_url
        {
            get
            {
                return has_field.has_field(11);
            }
        }
        /// <summary>
        /// 邮件配置ID
        /// </summary>
        public long content_id
        {
            get
            {
                return _content_id;
            }
            set
            {
                // content_id is tag 12; setting it does not touch content on tag 4.
                has_field.set_field(12, true);
                _content_id = value;
            }
        }
        public bool HasContent_id
        {
            get
            {
                return has_field.has_field(12);
            }
        }
        /// <summary>
        /// from_vip
        /// </summary>
        public long from_vip
        {
            get
            {
                return _from_vip;
            }
            set
            {
                // from_vip is tag 13, between content_id and from_nickname.
                has_field.set_field(13, true);
                _from_vip = value;
            }
        }
        public bool HasFrom_vip
        {
            get
            {
                return has_field.has_field(13);
            }
        }
        /// <summary>
        /// 发送者昵称
        /// </summary>
        public string from_nickname
        {
            get
            {
                return _from_nickname;
            }
            set
            {
                // from_nickname is the last tag, 14, which is why max_field_count is 15.
                has_field.set_field(14, true);
                _from_nickname = value;
            }
        }
        public bool HasFrom_nickname
        {
            get
            {
                return has_field.has_field(14);
            }
        }


        /// <summary>
        /// Empty mail: every getter returns 0 or null, and every Has property is false until a
        /// field is set.
        /// </summary>
        public mail() : base(max_field_count) { }
        /// <summary>
        /// Decodes before returning, so the mail is ready to read.
        /// </summary>
        public mail(byte[] buffer) : base(max_field_count, buffer) {
            decode();
        }


        protected override void decode()
        {
            int tag = -1;
            // Loops until read_tag returns -1. If a tag is sent twice, the later value is kept.
            while (-1 != (tag = deserialize.read_tag()))
            {
                switch (tag)
                {
                    // Example: a buffer carrying tags 0, 3 and 7 sets id, title and state. HasId,
                    // HasTitle and HasState become true, and the other twelve stay false.
                    case 0:
                        {
                            // 邮件ID
                            id= deserialize.read_integer();
                            break;
                        }
                    case 1:
                        {
                            // 玩家GUID
                            guid= deserialize.read_string();
                            break;
                        }
                    case 2:
                        {
                            // 邮件类型
                            type= deserialize.read_integer();
                            break;
                        }
                    case 3:
                        {
                            // 邮件标题
                            title= deserialize.read_string();
                            break;
                        }
                    case 4:
                        {
                            // 邮件内容
                            content= deserialize.read_string();
                            break;
                        }
                    // read_obj_list<prop> builds the reward list for tag 5, and encode sends it
                    // back with write_obj on the same tag.
                    case 5:
                        {
                            // 附件奖励信息
                            reward= deserialize.read_obj_list<prop>();
                            break;
                        }
                    case 6:
                        {
                            // 邮件创建时间
                            create_time= deserialize.read_integer();
                            break;
                        }
                    // state is read as an integer, like type and the two time fields.
                    case 7:
                        {
                            // 邮件状态
                            state= deserialize.read_integer();
                            break;
                        }
                    case 8:
                        {
                            // 邮件过期时间
                            expire_time= deserialize.read_integer();
                            break;
                        }
                    case 9:
                        {
                            // 发送者角色ID
                            from_account_id= deserialize.read_integer();
                            break;
                        }
                    // Tags 10 and 11 are both strings read with read_string.
                    case 10:
                        {
                            // 跳转文本
                            jump_text= deserialize.read_string();
                            break;
                        }
                    case 11:
                        {
                            // 跳转地址
                            jump_url= deserialize.read_string();
                            break;
                        }
                    case 12:
                        {
                            // 邮件配置ID
                            content_id= deserialize.read_integer();
                            break;
                        }
                    case 13:
                        {
                            // from_vip
                            from_vip= deserialize.read_integer();
                            break;
                        }
                    case 14:
                        {
                            // 发送者昵称
                            from_nickname= deserialize.read_string();
                            break;
                        }

                    // Tags above 14 go to read_unknow_data and set no field.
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
            // Writes happen between open and close, and the int from close is encode's result.
            serialize.open(stream);


            // Each check reads the same bit its setter marked, so only assigned or decoded fields
            // are written. The output follows tag number, not the order in which fields were
            // assigned.
            if (has_field.has_field(0))
            {
                serialize.write_integer(id, 0);
            }


            if (has_field.has_field(1))
            {
                serialize.write_string(guid, 1);
            }


            if (has_field.has_field(2))
            {
                serialize.write_integer(type, 2);
            }


            if (has_field.has_field(3))
            {
                serialize.write_string(title, 3);
            }


            if (has_field.has_field(4))
            {
                serialize.write_string(content, 4);
            }


            // reward is written as a single object field on tag 5.
            if (has_field.has_field(5))
            {
                serialize.write_obj(reward, 5);
            }


            // Example: a mail with create_time set but expire_time unset writes tag 6 and skips
            // tag 8.
            if (has_field.has_field(6))
            {
                serialize.write_integer(create_time, 6);
            }


            if (has_field.has_field(7))
            {
                serialize.write_integer(state, 7);
            }


            if (has_field.has_field(8))
            {
                serialize.write_integer(expire_time, 8);
            }


            if (has_field.has_field(9))
            {
                serialize.write_integer(from_account_id, 9);
            }


            if (has_field.has_field(10))
            {
                serialize.write_string(jump_text, 10);
            }


            if (has_field.has_field(11))
            {
                serialize.write_string(jump_url, 11);
            }


            if (has_field.has_field(12))
            {
                serialize.write_integer(content_id, 12);
            }


            if (has_field.has_field(13))
            {
                serialize.write_integer(from_vip, 13);
            }


            if (has_field.has_field(14))
            {
                serialize.write_string(from_nickname, 14);
            }

            return serialize.close();
        }


        /// <summary>
        /// Fifteen tags, 0 to 14. Adding a field needs tag 15, a decode case, an encode block and a
        /// count of 16.
        /// </summary>
        static int max_field_count = 15;
    }//end mail
}//end S2CSprotoType
