/*
 * Defines message bodies for a set of client-to-server calls, each call wrapping a request and
 * response class built on SprotoTypeBase. Each message keeps a private field per wire tag and a
 * has_field bit per tag. Property setters raise the bit, encode writes only raised fields in
 * ascending tag order, and the buffer constructor fills fields through those same setters. So a
 * decoded message reports exactly which tags arrived through its Has* properties. Tag numbers tie
 * the decode cases, the encode calls and the setter bits together, so all three must change as
 * one.
 */
namespace C2SSprotoType
{
    using Sproto;
    using System.Collections.Generic;

    /// <summary>
    /// Groups the two message shapes for one call. Both shapes carry id and quantity, but under
    /// different tags: request uses 0 and 1, response uses 4 and 5.
    /// </summary>
    public class recycle_prop
    {
        /// <summary>
        /// Outgoing body with two optional integers. A blank instance built with the parameterless
        /// constructor encodes to a message with no fields until a setter is called.
        /// </summary>
        public class request : SprotoTypeBase
        {
            /// <summary>
            /// Handed to the base constructor. It equals the number of tags this class uses, which
            /// run 0 and 1, so adding a tag means raising this value too.
            /// </summary>
            private static int max_field_count = 2;
            /// <summary>
            /// Backing fields hold defaults (0) until set. The getters never check presence, so a
            /// reader has to consult HasId or HasQuantity to tell an unsent 0 from a real 0.
            /// </summary>
            private long _id;
            private long _quantity;

            /// <summary>
            /// Starts an empty message for sending; no presence bit is raised here.
            /// </summary>
            public request() : base(max_field_count)
            {
            }

            /// <summary>
            /// Builds a message from received bytes. The buffer goes to the base first, and decode
            /// runs afterwards, reading through this.deserialize.
            /// </summary>
            public request(byte[] buffer) : base(max_field_count, buffer)
            {
                // Decoding happens in the constructor, so the object is fully populated as soon as
                // it exists; no separate call is needed.
                this.decode();
            }

            /// <summary>
            /// Reads tag/value pairs until read_tag returns -1. Each recognised tag is routed
            /// through the matching property setter, which also marks the field present. If a tag
            /// appears twice, the later value wins, because each read simply reassigns.
            /// </summary>
            protected override void decode()
            {
                // The initial -1 is overwritten by the first read_tag call before any use.
                int tag = -1;
                // Assignment inside the condition lets one call both fetch the next tag and test
                // for the end marker -1.
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.id = this.deserialize.read_integer();
                            break;

                        case 1:
                            this.quantity = this.deserialize.read_integer();
                            break;

                        // Tags this class does not know are read past with read_unknow_data rather
                        // than rejected, so the loop stays aligned with the stream when the
                        // sender's schema has more fields than this one.
                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Serialises into the given stream. Fields whose bit is clear are left out entirely.
            /// For example, setting only quantity = 3 writes tag 1 alone, and a receiver will see
            /// HasId false.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                // Opens the serializer on the target stream; every write below depends on this
                // having happened first.
                this.serialize.open(stream);
                // The presence bit, not the value, decides inclusion. An id explicitly set to 0 is
                // still written, while an id never set is skipped.
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.id, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_integer(this.quantity, 1);
                }
                // Finishes the message; encode returns the int that close produces.
                return this.serialize.close();
            }

            /// <summary>
            /// Writing this property raises bit 0, the same index decode uses for tag 0 and encode
            /// tests before writing tag 0.
            /// </summary>
            public long id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    // Marks presence before storing. The bit is raised for any value, including 0.
                    has_field.set_field(0, true);
                    this._id = value;
                }
            }

            /// <summary>
            /// Reports only whether the setter ran, either directly or through decode. It never
            /// looks at the stored value.
            /// </summary>
            public bool HasId
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            public long quantity
            {
                get
                {
                    return this._quantity;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._quantity = value;
                }
            }

            public bool HasQuantity
            {
                get
                {
                    return has_field.has_field(1);
                }
            }
        }

        /// <summary>
        /// Reply body for the same call. It has six optional fields: error_code at tag 0, error_msg
        /// at 1, the reward list at 2, total_gold as a string at 3, then id and quantity at 4 and
        /// 5.
        /// </summary>
        public class response : SprotoTypeBase
        {
            /// <summary>
            /// Equals the six tags 0 to 5 read and written below.
            /// </summary>
            private static int max_field_count = 6;
            private long _error_code;
            private string _error_msg;
            /// <summary>
            /// A list of prop objects. It stays null until assigned or decoded, so callers should
            /// check HasReward before iterating.
            /// </summary>
            private List<C2SSprotoType.prop> _reward;
            /// <summary>
            /// Carried as text rather than a number on the wire, read with read_string and written
            /// with write_string.
            /// </summary>
            private string _total_gold;
            private long _id;
            private long _quantity;

            public response() : base(max_field_count)
            {
            }

            public response(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Same loop shape as the request, but with six cases. A reply carrying tags 0 and 2
            /// only leaves error_msg, total_gold, id and quantity at their defaults, with their
            /// Has* flags false.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.error_code = this.deserialize.read_integer();
                            break;

                        case 1:
                            this.error_msg = this.deserialize.read_string();
                            break;

                        case 2:
                            // Reads a whole sequence of prop objects for tag 2 in one call and
                            // assigns the resulting list through the setter. Presence therefore
                            // covers the list as a whole, not individual items.
                            this.reward = this.deserialize.read_obj_list<C2SSprotoType.prop>();
                            break;

                        case 3:
                            this.total_gold = this.deserialize.read_string();
                            break;

                        case 4:
                            this.id = this.deserialize.read_integer();
                            break;

                        case 5:
                            this.quantity = this.deserialize.read_integer();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Writes up to six fields in tag order 0 to 5, each gated by its own bit.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.error_code, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_string(this.error_msg, 1);
                }
                if (has_field.has_field(2))
                {
                    // The generic write_obj overload is used for the list field, mirroring
                    // read_obj_list in decode.
                    this.serialize.write_obj<C2SSprotoType.prop>(this.reward, 2);
                }
                if (has_field.has_field(3))
                {
                    this.serialize.write_string(this.total_gold, 3);
                }
                if (has_field.has_field(4))
                {
                    this.serialize.write_integer(this.id, 4);
                }
                if (has_field.has_field(5))
                {
                    this.serialize.write_integer(this.quantity, 5);
                }
                return this.serialize.close();
            }

            public long error_code
            {
                get
                {
                    return this._error_code;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._error_code = value;
                }
            }

            public bool HasError_code
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            public string error_msg
            {
                get
                {
                    return this._error_msg;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._error_msg = value;
                }
            }

            public bool HasError_msg
            {
                get
                {
                    return has_field.has_field(1);
                }
            }

            public List<C2SSprotoType.prop> reward
            {
                get
                {
                    return this._reward;
                }
                set
                {
                    has_field.set_field(2, true);
                    this._reward = value;
                }
            }

            public bool HasReward
            {
                get
                {
                    return has_field.has_field(2);
                }
            }

            public string total_gold
            {
                get
                {
                    return this._total_gold;
                }
                set
                {
                    has_field.set_field(3, true);
                    this._total_gold = value;
                }
            }

            public bool HasTotal_gold
            {
                get
                {
                    return has_field.has_field(3);
                }
            }

            /// <summary>
            /// The same name as the request's id sits on tag 4 here, with bit 4. The two classes do
            /// not share tag numbering, so copying a value across means going through the
            /// properties rather than relying on matching indices.
            /// </summary>
            public long id
            {
                get
                {
                    return this._id;
                }
                set
                {
                    has_field.set_field(4, true);
                    this._id = value;
                }
            }

            public bool HasId
            {
                get
                {
                    return has_field.has_field(4);
                }
            }

            public long quantity
            {
                get
                {
                    return this._quantity;
                }
                set
                {
                    // Bit 5 pairs with the tag 5 case in decode and the tag 5 write in encode.
                    has_field.set_field(5, true);
                    this._quantity = value;
                }
            }

            public bool HasQuantity
            {
                get
                {
                    return has_field.has_field(5);
                }
            }
        }
    }

    /// <summary>
    /// Message pair for the award call. The request sends a single count, and the reply returns
    /// counts, a reward list and three totals as strings.
    /// </summary>
    public class req_accum_recharge_roulette_award
    {
        /// <summary>
        /// Single-field request. With count unset, encode produces a body with no fields at all.
        /// </summary>
        public class request : SprotoTypeBase
        {
            /// <summary>
            /// One tag (0), so the count is 1.
            /// </summary>
            private static int max_field_count = 1;
            private long _count;

            public request() : base(max_field_count)
            {
            }

            public request(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.count = this.deserialize.read_integer();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.count, 0);
                }
                return this.serialize.close();
            }

            /// <summary>
            /// Setting count raises bit 0. For example, count = 5 leads encode to write integer 5
            /// under tag 0.
            /// </summary>
            public long count
            {
                get
                {
                    return this._count;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._count = value;
                }
            }

            public bool HasCount
            {
                get
                {
                    return has_field.has_field(0);
                }
            }
        }

        /// <summary>
        /// Seven-field reply. The first three tags hold integers, tag 3 holds a list of prop, and
        /// tags 4 to 6 hold strings.
        /// </summary>
        public class response : SprotoTypeBase
        {
            /// <summary>
            /// Matches tags 0 to 6 used in decode and encode.
            /// </summary>
            private static int max_field_count = 7;
            private long _error_code;
            private long _count;
            private long _total_count;
            /// <summary>
            /// Null until set. The has-bit for tag 3 distinguishes an absent list from one that was
            /// assigned.
            /// </summary>
            private List<C2SSprotoType.prop> _rewards;
            private string _total_gold;
            private string _total_energy;
            private string _total_crystal;

            public response() : base(max_field_count)
            {
            }

            public response(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Routes tags 0 to 6 to their setters. Integers come from read_integer, the list from
            /// read_obj_list, and the three totals from read_string.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.error_code = this.deserialize.read_integer();
                            break;

                        case 1:
                            this.count = this.deserialize.read_integer();
                            break;

                        case 2:
                            this.total_count = this.deserialize.read_integer();
                            break;

                        case 3:
                            this.rewards = this.deserialize.read_obj_list<C2SSprotoType.prop>();
                            break;

                        case 4:
                            this.total_gold = this.deserialize.read_string();
                            break;

                        case 5:
                            this.total_energy = this.deserialize.read_string();
                            break;

                        case 6:
                            this.total_crystal = this.deserialize.read_string();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Example: with error_code = 0 and rewards set and nothing else, only tags 0 and 3 are
            /// written, in that order. The remaining five fields are omitted.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.error_code, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_integer(this.count, 1);
                }
                if (has_field.has_field(2))
                {
                    this.serialize.write_integer(this.total_count, 2);
                }
                if (has_field.has_field(3))
                {
                    // The list is written as one field under tag 3, matching the single
                    // read_obj_list call in decode.
                    this.serialize.write_obj<C2SSprotoType.prop>(this.rewards, 3);
                }
                if (has_field.has_field(4))
                {
                    this.serialize.write_string(this.total_gold, 4);
                }
                if (has_field.has_field(5))
                {
                    this.serialize.write_string(this.total_energy, 5);
                }
                if (has_field.has_field(6))
                {
                    // Last field; tag 6 and bit 6 must stay equal to max_field_count minus one.
                    this.serialize.write_string(this.total_crystal, 6);
                }
                return this.serialize.close();
            }

            public long error_code
            {
                get
                {
                    return this._error_code;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._error_code = value;
                }
            }

            public bool HasError_code
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            public long count
            {
                get
                {
                    return this._count;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._count = value;
                }
            }

            public bool HasCount
            {
                get
                {
                    return has_field.has_field(1);
                }
            }

            public long total_count
            {
                get
                {
                    return this._total_count;
                }
                set
                {
                    has_field.set_field(2, true);
                    this._total_count = value;
                }
            }

            public bool HasTotal_count
            {
                get
                {
                    return has_field.has_field(2);
                }
            }

            public List<C2SSprotoType.prop> rewards
            {
                get
                {
                    return this._rewards;
                }
                set
                {
                    has_field.set_field(3, true);
                    this._rewards = value;
                }
            }

            public bool HasRewards
            {
                get
                {
                    return has_field.has_field(3);
                }
            }

            public string total_gold
            {
                get
                {
                    return this._total_gold;
                }
                set
                {
                    has_field.set_field(4, true);
                    this._total_gold = value;
                }
            }

            public bool HasTotal_gold
            {
                get
                {
                    return has_field.has_field(4);
                }
            }

            public string total_energy
            {
                get
                {
                    return this._total_energy;
                }
                set
                {
                    has_field.set_field(5, true);
                    this._total_energy = value;
                }
            }

            public bool HasTotal_energy
            {
                get
                {
                    return has_field.has_field(5);
                }
            }

            public string total_crystal
            {
                get
                {
                    return this._total_crystal;
                }
                set
                {
                    has_field.set_field(6, true);
                    this._total_crystal = value;
                }
            }

            public bool HasTotal_crystal
            {
                get
                {
                    return has_field.has_field(6);
                }
            }
        }
    }

    /// <summary>
    /// Info call pair. The request carries no fields, and the reply returns error_code and
    /// total_count.
    /// </summary>
    public class req_accum_recharge_roulette_info
    {
        /// <summary>
        /// Empty request body. Its value lies only in being sent.
        /// </summary>
        public class request : SprotoTypeBase
        {
            /// <summary>
            /// Has no initializer; it is set in the static constructor further down, which runs
            /// before the first instance is built.
            /// </summary>
            private static int max_field_count;

            public request() : base(max_field_count)
            {
            }

            /// <summary>
            /// Even with zero known fields, a received buffer is still walked by decode so that any
            /// tags in it are consumed.
            /// </summary>
            public request(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// With no known tags, every tag read is passed to read_unknow_data. The loop ends when
            /// read_tag returns -1.
            /// </summary>
            protected override void decode()
            {
                while (-1 != this.deserialize.read_tag())
                {
                    this.deserialize.read_unknow_data();
                }
            }

            /// <summary>
            /// Opens and immediately closes the serializer, producing a message with no fields.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                return this.serialize.close();
            }

            /// <summary>
            /// Assigns 0 explicitly. The base constructors therefore receive 0 for this class.
            /// </summary>
            static request()
            {
                max_field_count = 0;
            }
        }

        /// <summary>
        /// Two-integer reply: error_code on tag 0, total_count on tag 1.
        /// </summary>
        public class response : SprotoTypeBase
        {
            private static int max_field_count = 2;
            private long _error_code;
            private long _total_count;

            public response() : base(max_field_count)
            {
            }

            public response(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Tag 1 feeds total_count through its setter, raising bit 1. Other tags apart from 0
            /// are skipped.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.error_code = this.deserialize.read_integer();
                            break;

                        case 1:
                            this.total_count = this.deserialize.read_integer();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Writes error_code and total_count only where their bits are raised. A reply with
            /// just total_count set writes tag 1 alone.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.error_code, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_integer(this.total_count, 1);
                }
                return this.serialize.close();
            }

            public long error_code
            {
                get
                {
                    return this._error_code;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._error_code = value;
                }
            }

            public bool HasError_code
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            public long total_count
            {
                get
                {
                    return this._total_count;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._total_count = value;
                }
            }

            public bool HasTotal_count
            {
                get
                {
                    return has_field.has_field(1);
                }
            }
        }
    }

    /// <summary>
    /// Config call pair, keyed by ac_id in both directions.
    /// </summary>
    public class req_activity_cfg
    {
        /// <summary>
        /// One-field request carrying ac_id on tag 0.
        /// </summary>
        public class request : SprotoTypeBase
        {
            private static int max_field_count = 1;
            private long _ac_id;

            public request() : base(max_field_count)
            {
            }

            public request(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.ac_id = this.deserialize.read_integer();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.ac_id, 0);
                }
                return this.serialize.close();
            }

            /// <summary>
            /// Raising bit 0 here is what makes encode include ac_id. Reading the getter without
            /// setting it returns 0.
            /// </summary>
            public long ac_id
            {
                get
                {
                    return this._ac_id;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._ac_id = value;
                }
            }

            public bool HasAc_id
            {
                get
                {
                    return has_field.has_field(0);
                }
            }
        }

        /// <summary>
        /// Reply with error_code on tag 0 and ac_id on tag 1. This is a different tag for ac_id
        /// than in the request.
        /// </summary>
        public class response : SprotoTypeBase
        {
            private static int max_field_count = 2;
            private long _error_code;
            private long _ac_id;

            public response() : base(max_field_count)
            {
            }

            public response(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Reads the two known tags through their setters and skips any others.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.error_code = this.deserialize.read_integer();
                            break;

                        case 1:
                            this.ac_id = this.deserialize.read_integer();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Emits ac_id under tag 1 here, not 0 as the request does.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.error_code, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_integer(this.ac_id, 1);
                }
                return this.serialize.close();
            }

            public long error_code
            {
                get
                {
                    return this._error_code;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._error_code = value;
                }
            }

            public bool HasError_code
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            public long ac_id
            {
                get
                {
                    return this._ac_id;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._ac_id = value;
                }
            }

            public bool HasAc_id
            {
                get
                {
                    return has_field.has_field(1);
                }
            }
        }
    }

    /// <summary>
    /// Reward call pair. The request names ac_id and tid, and the reply echoes both and adds the
    /// reward and updated totals.
    /// </summary>
    public class req_activity_reward
    {
        /// <summary>
        /// Two integer fields: ac_id on tag 0 and tid on tag 1.
        /// </summary>
        public class request : SprotoTypeBase
        {
            private static int max_field_count = 2;
            private long _ac_id;
            private long _tid;

            public request() : base(max_field_count)
            {
            }

            public request(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Reads both tags into their setters. A buffer with only tag 1 leaves HasAc_id false
            /// and ac_id at 0.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.ac_id = this.deserialize.read_integer();
                            break;

                        case 1:
                            this.tid = this.deserialize.read_integer();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Writes ac_id and then tid, each only if set.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.ac_id, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_integer(this.tid, 1);
                }
                return this.serialize.close();
            }

            public long ac_id
            {
                get
                {
                    return this._ac_id;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._ac_id = value;
                }
            }

            public bool HasAc_id
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            /// <summary>
            /// Bit 1 governs tid; it has to stay aligned with the tag 1 case in decode and the tag
            /// 1 write in encode.
            /// </summary>
            public long tid
            {
                get
                {
                    return this._tid;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._tid = value;
                }
            }

            public bool HasTid
            {
                get
                {
                    return has_field.has_field(1);
                }
            }
        }

        /// <summary>
        /// Seven-field reply. Tags 0 to 2 echo error_code, ac_id and tid. Tag 3 is a single
        /// given_items object, and tags 4 to 6 hold totals.
        /// </summary>
        public class response : SprotoTypeBase
        {
            /// <summary>
            /// Matches tags 0 to 6 below.
            /// </summary>
            private static int max_field_count = 7;
            private long _error_code;
            private long _ac_id;
            private long _tid;
            /// <summary>
            /// Holds one nested object rather than a list, unlike the reward fields in the other
            /// replies in this file.
            /// </summary>
            private given_items _rewarded;
            private long _total_diamond;
            /// <summary>
            /// total_gold as a long on tag 5 and total_gold_s as a string on tag 6 are separate
            /// fields with separate bits. Either, both or neither can be present.
            /// </summary>
            private long _total_gold;
            private string _total_gold_s;

            public response() : base(max_field_count)
            {
            }

            public response(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Dispatches seven tags. Tag 3 decodes one nested given_items, and the others are
            /// integers or a string.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.error_code = this.deserialize.read_integer();
                            break;

                        case 1:
                            this.ac_id = this.deserialize.read_integer();
                            break;

                        case 2:
                            this.tid = this.deserialize.read_integer();
                            break;

                        case 3:
                            // Uses read_obj for a single nested message, in contrast to
                            // read_obj_list where a list is expected.
                            this.rewarded = this.deserialize.read_obj<C2SSprotoType.given_items>();
                            break;

                        case 4:
                            this.total_diamond = this.deserialize.read_integer();
                            break;

                        case 5:
                            this.total_gold = this.deserialize.read_integer();
                            break;

                        case 6:
                            // String read for tag 6, kept apart from the integer read of tag 5.
                            this.total_gold_s = this.deserialize.read_string();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Writes up to seven fields. For example, setting error_code, rewarded and
            /// total_gold_s writes tags 0, 3 and 6 only.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.error_code, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_integer(this.ac_id, 1);
                }
                if (has_field.has_field(2))
                {
                    this.serialize.write_integer(this.tid, 2);
                }
                if (has_field.has_field(3))
                {
                    // The single-object write pairs with read_obj in decode.
                    this.serialize.write_obj(this.rewarded, 3);
                }
                if (has_field.has_field(4))
                {
                    this.serialize.write_integer(this.total_diamond, 4);
                }
                if (has_field.has_field(5))
                {
                    this.serialize.write_integer(this.total_gold, 5);
                }
                if (has_field.has_field(6))
                {
                    this.serialize.write_string(this.total_gold_s, 6);
                }
                return this.serialize.close();
            }

            public long error_code
            {
                get
                {
                    return this._error_code;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._error_code = value;
                }
            }

            public bool HasError_code
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            public long ac_id
            {
                get
                {
                    return this._ac_id;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._ac_id = value;
                }
            }

            public bool HasAc_id
            {
                get
                {
                    return has_field.has_field(1);
                }
            }

            public long tid
            {
                get
                {
                    return this._tid;
                }
                set
                {
                    has_field.set_field(2, true);
                    this._tid = value;
                }
            }

            public bool HasTid
            {
                get
                {
                    return has_field.has_field(2);
                }
            }

            /// <summary>
            /// Setting rewarded raises bit 3 for whatever value is assigned.
            /// </summary>
            public given_items rewarded
            {
                get
                {
                    return this._rewarded;
                }
                set
                {
                    has_field.set_field(3, true);
                    this._rewarded = value;
                }
            }

            public bool HasRewarded
            {
                get
                {
                    return has_field.has_field(3);
                }
            }

            public long total_diamond
            {
                get
                {
                    return this._total_diamond;
                }
                set
                {
                    has_field.set_field(4, true);
                    this._total_diamond = value;
                }
            }

            public bool HasTotal_diamond
            {
                get
                {
                    return has_field.has_field(4);
                }
            }

            public long total_gold
            {
                get
                {
                    return this._total_gold;
                }
                set
                {
                    has_field.set_field(5, true);
                    this._total_gold = value;
                }
            }

            public bool HasTotal_gold
            {
                get
                {
                    return has_field.has_field(5);
                }
            }

            /// <summary>
            /// Bit 6 and tag 6 are the highest index used; adding a field means using tag 7 and
            /// raising max_field_count to 8.
            /// </summary>
            public string total_gold_s
            {
                get
                {
                    return this._total_gold_s;
                }
                set
                {
                    has_field.set_field(6, true);
                    this._total_gold_s = value;
                }
            }

            public bool HasTotal_gold_s
            {
                get
                {
                    return has_field.has_field(6);
                }
            }
        }
    }

    /// <summary>
    /// Tab list call pair. The request filters by style and ac_id, and the reply returns a list of
    /// activity_tab.
    /// </summary>
    public class req_activity_tab_list
    {
        /// <summary>
        /// Two optional integers: style on tag 0 and ac_id on tag 1.
        /// </summary>
        public class request : SprotoTypeBase
        {
            private static int max_field_count = 2;
            private long _style;
            private long _ac_id;

            public request() : base(max_field_count)
            {
            }

            public request(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Reads style and ac_id through their setters and skips any other tag.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.style = this.deserialize.read_integer();
                            break;

                        case 1:
                            this.ac_id = this.deserialize.read_integer();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Example: setting style = 2 only writes tag 0 alone. The receiver sees HasAc_id
            /// false.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.style, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_integer(this.ac_id, 1);
                }
                return this.serialize.close();
            }

            public long style
            {
                get
                {
                    return this._style;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._style = value;
                }
            }

            public bool HasStyle
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            public long ac_id
            {
                get
                {
                    return this._ac_id;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._ac_id = value;
                }
            }

            public bool HasAc_id
            {
                get
                {
                    return has_field.has_field(1);
                }
            }
        }

        /// <summary>
        /// Reply carrying error_code on tag 0 and a list of activity_tab on tag 1.
        /// </summary>
        public class response : SprotoTypeBase
        {
            private static int max_field_count = 2;
            private long _error_code;
            private List<C2SSprotoType.activity_tab> _activities;

            public response() : base(max_field_count)
            {
            }

            public response(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Tag 1 decodes the full activity_tab sequence in one read_obj_list call.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.error_code = this.deserialize.read_integer();
                            break;

                        case 1:
                            this.activities = this.deserialize.read_obj_list<C2SSprotoType.activity_tab>();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// The activities list is written as one field under tag 1, gated by bit 1.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.error_code, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_obj<C2SSprotoType.activity_tab>(this.activities, 1);
                }
                return this.serialize.close();
            }

            public long error_code
            {
                get
                {
                    return this._error_code;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._error_code = value;
                }
            }

            public bool HasError_code
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            /// <summary>
            /// Null until assigned or decoded; HasActivities tells whether tag 1 was set.
            /// </summary>
            public List<C2SSprotoType.activity_tab> activities
            {
                get
                {
                    return this._activities;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._activities = value;
                }
            }

            public bool HasActivities
            {
                get
                {
                    return has_field.has_field(1);
                }
            }
        }
    }

    /// <summary>
    /// Authorisation call pair for Alipay. The request carries an auth_code string, and the reply
    /// carries only error_code.
    /// </summary>
    public class req_alipay_auth
    {
        /// <summary>
        /// Single string field on tag 0.
        /// </summary>
        public class request : SprotoTypeBase
        {
            private static int max_field_count = 1;
            private string _auth_code;

            public request() : base(max_field_count)
            {
            }

            public request(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// One known tag, read with read_string; anything else is skipped.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.auth_code = this.deserialize.read_string();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Writes auth_code only when its bit is raised, so an unset request encodes empty.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_string(this.auth_code, 0);
                }
                return this.serialize.close();
            }

            /// <summary>
            /// Setting this raises bit 0 whatever the string value.
            /// </summary>
            public string auth_code
            {
                get
                {
                    return this._auth_code;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._auth_code = value;
                }
            }

            public bool HasAuth_code
            {
                get
                {
                    return has_field.has_field(0);
                }
            }
        }

        /// <summary>
        /// Reply holding just an error_code on tag 0.
        /// </summary>
        public class response : SprotoTypeBase
        {
            private static int max_field_count = 1;
            private long _error_code;

            public response() : base(max_field_count)
            {
            }

            public response(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Reads tag 0 as an integer through the setter. With no tag 0 present, HasError_code
            /// stays false and error_code reads 0.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.error_code = this.deserialize.read_integer();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Writes error_code under tag 0 if set; otherwise the body has no fields.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.error_code, 0);
                }
                return this.serialize.close();
            }

            public long error_code
            {
                get
                {
                    return this._error_code;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._error_code = value;
                }
            }

            public bool HasError_code
            {
                get
                {
                    return has_field.has_field(0);
                }
            }
        }
    }

    /// <summary>
    /// ID verification call pair. The request sends three strings, and the reply returns error_code
    /// and a list of prop.
    /// </summary>
    public class req_auth_idcard_verify
    {
        /// <summary>
        /// Three string fields: name on tag 0, idcard on tag 1 and appId on tag 2.
        /// </summary>
        public class request : SprotoTypeBase
        {
            private static int max_field_count = 3;
            private string _name;
            private string _idcard;
            private string _appId;

            public request() : base(max_field_count)
            {
            }

            public request(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Routes tags 0 to 2 to string setters, raising bits 0 to 2 for those present.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.name = this.deserialize.read_string();
                            break;

                        case 1:
                            this.idcard = this.deserialize.read_string();
                            break;

                        case 2:
                            this.appId = this.deserialize.read_string();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Writes the three strings in tag order, skipping any whose bit is clear.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_string(this.name, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_string(this.idcard, 1);
                }
                if (has_field.has_field(2))
                {
                    this.serialize.write_string(this.appId, 2);
                }
                return this.serialize.close();
            }

            public string name
            {
                get
                {
                    return this._name;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._name = value;
                }
            }

            public bool HasName
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            public string idcard
            {
                get
                {
                    return this._idcard;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._idcard = value;
                }
            }

            public bool HasIdcard
            {
                get
                {
                    return has_field.has_field(1);
                }
            }

            /// <summary>
            /// Bit 2 is the highest index here, consistent with max_field_count of 3.
            /// </summary>
            public string appId
            {
                get
                {
                    return this._appId;
                }
                set
                {
                    has_field.set_field(2, true);
                    this._appId = value;
                }
            }

            public bool HasAppId
            {
                get
                {
                    return has_field.has_field(2);
                }
            }
        }

        /// <summary>
        /// Reply with error_code on tag 0 and a prop list on tag 1.
        /// </summary>
        public class response : SprotoTypeBase
        {
            private static int max_field_count = 2;
            private long _error_code;
            private List<C2SSprotoType.prop> _rewards;

            public response() : base(max_field_count)
            {
            }

            public response(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Tag 1 is read as a list of prop in one call; unknown tags are skipped.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.error_code = this.deserialize.read_integer();
                            break;

                        case 1:
                            this.rewards = this.deserialize.read_obj_list<C2SSprotoType.prop>();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Emits error_code and then rewards, each only when its bit is raised.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.error_code, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_obj<C2SSprotoType.prop>(this.rewards, 1);
                }
                return this.serialize.close();
            }

            public long error_code
            {
                get
                {
                    return this._error_code;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._error_code = value;
                }
            }

            public bool HasError_code
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            /// <summary>
            /// Null until assigned or decoded; check HasRewards before use.
            /// </summary>
            public List<C2SSprotoType.prop> rewards
            {
                get
                {
                    return this._rewards;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._rewards = value;
                }
            }

            public bool HasRewards
            {
                get
                {
                    return has_field.has_field(1);
                }
            }
        }
    }

    /// <summary>
    /// Holds just a response type for this call.
    /// </summary>
    public class req_backpack_data
    {
        /// <summary>
        /// Reply for the backpack query: error_code on tag 0, error_msg on tag 1, and a list of
        /// prop on tag 2.
        /// </summary>
        public class response : SprotoTypeBase
        {
            private static int max_field_count = 3;
            private long _error_code;
            private string _error_msg;
            private List<C2SSprotoType.prop> _props;

            public response() : base(max_field_count)
            {
            }

            public response(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Three cases: integer, string and prop list. A reply with only tag 2 populates props
            /// and leaves HasError_code false.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.error_code = this.deserialize.read_integer();
                            break;

                        case 1:
                            this.error_msg = this.deserialize.read_string();
                            break;

                        case 2:
                            // The whole prop sequence arrives as one list and is assigned through
                            // the setter, raising bit 2.
                            this.props = this.deserialize.read_obj_list<C2SSprotoType.prop>();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Writes up to three fields in tag order 0 to 2.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.error_code, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_string(this.error_msg, 1);
                }
                if (has_field.has_field(2))
                {
                    this.serialize.write_obj<C2SSprotoType.prop>(this.props, 2);
                }
                return this.serialize.close();
            }

            public long error_code
            {
                get
                {
                    return this._error_code;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._error_code = value;
                }
            }

            public bool HasError_code
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            public string error_msg
            {
                get
                {
                    return this._error_msg;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._error_msg = value;
                }
            }

            public bool HasError_msg
            {
                get
                {
                    return has_field.has_field(1);
                }
            }

            /// <summary>
            /// Bit 2 governs props; it matches tag 2 in decode and in encode.
            /// </summary>
            public List<C2SSprotoType.prop> props
            {
                get
                {
                    return this._props;
                }
                set
                {
                    has_field.set_field(2, true);
                    this._props = value;
                }
            }

            public bool HasProps
            {
                get
                {
                    return has_field.has_field(2);
                }
            }
        }
    }

    /// <summary>
    /// Binding call pair. The request sends four strings, and the reply returns error_code and a
    /// prop list.
    /// </summary>
    public class req_bind_phone_idcard
    {
        /// <summary>
        /// Four string fields on tags 0 to 3: name, idcard, phone_number and code.
        /// </summary>
        public class request : SprotoTypeBase
        {
            /// <summary>
            /// Equals the four tags, 0 to 3, used below.
            /// </summary>
            private static int max_field_count = 4;
            private string _name;
            private string _idcard;
            private string _phone_number;
            private string _code;

            public request() : base(max_field_count)
            {
            }

            public request(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Each of tags 0 to 3 is read with read_string into its setter; other tags are
            /// skipped.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.name = this.deserialize.read_string();
                            break;

                        case 1:
                            this.idcard = this.deserialize.read_string();
                            break;

                        case 2:
                            this.phone_number = this.deserialize.read_string();
                            break;

                        case 3:
                            this.code = this.deserialize.read_string();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Example: setting phone_number and code only writes tags 2 and 3, in that order.
            /// HasName and HasIdcard stay false on the receiving side.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_string(this.name, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_string(this.idcard, 1);
                }
                if (has_field.has_field(2))
                {
                    this.serialize.write_string(this.phone_number, 2);
                }
                if (has_field.has_field(3))
                {
                    this.serialize.write_string(this.code, 3);
                }
                return this.serialize.close();
            }

            public string name
            {
                get
                {
                    return this._name;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._name = value;
                }
            }

            public bool HasName
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            public string idcard
            {
                get
                {
                    return this._idcard;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._idcard = value;
                }
            }

            public bool HasIdcard
            {
                get
                {
                    return has_field.has_field(1);
                }
            }

            public string phone_number
            {
                get
                {
                    return this._phone_number;
                }
                set
                {
                    has_field.set_field(2, true);
                    this._phone_number = value;
                }
            }

            public bool HasPhone_number
            {
                get
                {
                    return has_field.has_field(2);
                }
            }

            /// <summary>
            /// Bit 3 is the last index used; it pairs with the tag 3 case in decode.
            /// </summary>
            public string code
            {
                get
                {
                    return this._code;
                }
                set
                {
                    has_field.set_field(3, true);
                    this._code = value;
                }
            }

            public bool HasCode
            {
                get
                {
                    return has_field.has_field(3);
                }
            }
        }

        /// <summary>
        /// Reply with error_code on tag 0 and a prop list on tag 1, the same layout as the
        /// verification reply.
        /// </summary>
        public class response : SprotoTypeBase
        {
            private static int max_field_count = 2;
            private long _error_code;
            private List<C2SSprotoType.prop> _rewards;

            public response() : base(max_field_count)
            {
            }

            public response(byte[] buffer) : base(max_field_count, buffer)
            {
                this.decode();
            }

            /// <summary>
            /// Reads error_code and the prop list through their setters and skips any other tag.
            /// </summary>
            protected override void decode()
            {
                int tag = -1;
                while (-1 != (tag = this.deserialize.read_tag()))
                {
                    switch (tag)
                    {
                        case 0:
                            this.error_code = this.deserialize.read_integer();
                            break;

                        case 1:
                            this.rewards = this.deserialize.read_obj_list<C2SSprotoType.prop>();
                            break;

                        default:
                            this.deserialize.read_unknow_data();
                            break;
                    }
                }
            }

            /// <summary>
            /// Writes error_code and rewards only where their bits are raised.
            /// </summary>
            public override int encode(SprotoStream stream)
            {
                this.serialize.open(stream);
                if (has_field.has_field(0))
                {
                    this.serialize.write_integer(this.error_code, 0);
                }
                if (has_field.has_field(1))
                {
                    this.serialize.write_obj<C2SSprotoType.prop>(this.rewards, 1);
                }
                return this.serialize.close();
            }

            public long error_code
            {
                get
                {
                    return this._error_code;
                }
                set
                {
                    has_field.set_field(0, true);
                    this._error_code = value;
                }
            }

            public bool HasError_code
            {
                get
                {
                    return has_field.has_field(0);
                }
            }

            /// <summary>
            /// Holds the decoded prop list, or null when tag 1 was absent and nothing was assigned.
            /// </summary>
            public List<C2SSprotoType.prop> rewards
            {
                get
                {
                    return this._rewards;
                }
                set
                {
                    has_field.set_field(1, true);
                    this._rewards = value;
                }
            }

            public bool HasRewards
            {
                get
                {
                    return has_field.has_field(1);
                }
            }
        }
    }
}
