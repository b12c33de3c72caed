/*
 * Carries a purchase call over Sproto. The request names a mall_id, goods_id and count, and the
 * response echoes those three alongside error_code, a list of prop items, totals, extra text and
 * current_tickets. Request and response number their fields independently: mall_id is tag 0 in the
 * request but tag 4 in the response, so bytes from one cannot be decoded as the other. Each class
 * keeps private backing fields plus has_field presence bits, and the setters update both. encode
 * walks the tags in order and writes only the flagged ones, while decode, called by the byte[]
 * constructor, assigns through the same setters.
 */
using System.Collections.Generic;
using Sproto;

namespace C2SSprotoType
{
	public class request_purchase
	{
		public request_purchase()
        {
        }

		public class request: SprotoTypeBase
		{
			/// <summary>
			/// These numbers are the wire tags, so the peer must use the same values for mall_id,
			/// goods_id and count to land in the right fields.
			/// </summary>
			private enum tag_value
			{
				mall_id = 0,
				goods_id = 1,
				count = 2,
			}

			public long mall_id { 
				get {
					return _mall_id;
				}
				set
				{
					has_field.set_field((int)tag_value.mall_id, true);
					_mall_id = value;
				} 
			}
			/// <summary>
			/// Separates an absent mall_id from one sent as 0, which the mall_id getter alone
			/// cannot show.
			/// </summary>
			public bool HasMall_id { 
				get { 
					return has_field.has_field((int)tag_value.mall_id); 
				} 
			} 
			private long _mall_id;
			public long goods_id { 
				get {
					return _goods_id;
				}
				set
				{
					has_field.set_field((int)tag_value.goods_id, true);
					_goods_id = value;
				} 
			}
			public bool HasGoods_id { 
				get { 
					return has_field.has_field((int)tag_value.goods_id); 
				} 
			} 
			private long _goods_id;
			public long count { 
				get {
					return _count;
				}
				set
				{
					has_field.set_field((int)tag_value.count, true);
					_count = value;
				} 
			}
			public bool HasCount { 
				get { 
					return has_field.has_field((int)tag_value.count); 
				} 
			} 
			private long _count;

			/// <summary>
			/// Equal to the three tags in tag_value, one presence slot per tag.
			/// </summary>
			private static int max_field_count = 3;
			public request() : base(max_field_count)
			{
			}

			public request(byte[] buffer) : base(max_field_count, buffer)
			{
				decode ();
			}
			protected override void decode()
			{
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag()))
				{
					switch (tag)
					{
					// Example: bytes carrying tags 0 and 2 set mall_id and count, while goods_id
					// stays 0 with HasGoods_id false.
					case (int)tag_value.mall_id:
						{
							mall_id = deserialize.read_integer();
							break;
						}
					case (int)tag_value.goods_id:
						{
							goods_id = deserialize.read_integer();
							break;
						}
					case (int)tag_value.count:
						{
							count = deserialize.read_integer();
							break;
						}
					default:
						{
							deserialize.read_unknow_data ();
							break;
						}
					}
				}
			}
			public override int encode(SprotoStream stream)
			{
				serialize.open (stream);
				// Only flagged fields are written, so a request built with the parameterless
				// constructor and no setters encodes no fields at all.
				if (has_field.has_field((int)tag_value.mall_id)) {
					serialize.write_integer (mall_id, (int)tag_value.mall_id);
				}
				if (has_field.has_field((int)tag_value.goods_id)) {
					serialize.write_integer (goods_id, (int)tag_value.goods_id);
				}
				if (has_field.has_field((int)tag_value.count)) {
					serialize.write_integer (count, (int)tag_value.count);
				}
				return serialize.close ();
			}
		}
		public class response: SprotoTypeBase
		{
			/// <summary>
			/// Response tags run from 0 to 8. Tags 4 to 6 reuse the request's field names but not
			/// its numbers.
			/// </summary>
			private enum tag_value
			{
				error_code = 0,
				items = 1,
				total_gold = 2,
				total_diamond = 3,
				mall_id = 4,
				goods_id = 5,
				count = 6,
				extra = 7,
				current_tickets = 8,
			}

			public long error_code { 
				get {
					return _error_code;
				}
				set
				{
					has_field.set_field((int)tag_value.error_code, true);
					_error_code = value;
				} 
			}
			public bool HasError_code { 
				get { 
					return has_field.has_field((int)tag_value.error_code); 
				} 
			} 
			private long _error_code;
			public List<prop> items { 
				get {
					return _items;
				}
				set
				{
					has_field.set_field((int)tag_value.items, true);
					_items = value;
				} 
			}
			public bool HasItems { 
				get { 
					return has_field.has_field((int)tag_value.items); 
				} 
			} 
			private List<prop> _items;
			/// <summary>
			/// total_gold is carried as a string, read with read_string and written with
			/// write_string, while total_diamond beside it is a long. A caller doing arithmetic on
			/// the gold total has to parse it first.
			/// </summary>
			public string total_gold { 
				get {
					return _total_gold;
				}
				set
				{
					has_field.set_field((int)tag_value.total_gold, true);
					_total_gold = value;
				} 
			}
			public bool HasTotal_gold { 
				get { 
					return has_field.has_field((int)tag_value.total_gold); 
				} 
			} 
			private string _total_gold;
			public long total_diamond { 
				get {
					return _total_diamond;
				}
				set
				{
					has_field.set_field((int)tag_value.total_diamond, true);
					_total_diamond = value;
				} 
			}
			public bool HasTotal_diamond { 
				get { 
					return has_field.has_field((int)tag_value.total_diamond); 
				} 
			} 
			private long _total_diamond;
			public long mall_id { 
				get {
					return _mall_id;
				}
				set
				{
					has_field.set_field((int)tag_value.mall_id, true);
					_mall_id = value;
				} 
			}
			public bool HasMall_id { 
				get { 
					return has_field.has_field((int)tag_value.mall_id); 
				} 
			} 
			private long _mall_id;
			public long goods_id { 
				get {
					return _goods_id;
				}
				set
				{
					has_field.set_field((int)tag_value.goods_id, true);
					_goods_id = value;
				} 
			}
			public bool HasGoods_id { 
				get { 
					return has_field.has_field((int)tag_value.goods_id); 
				} 
			} 
			private long _goods_id;
			public long count { 
				get {
					return _count;
				}
				set
				{
					has_field.set_field((int)tag_value.count, true);
					_count = value;
				} 
			}
			public bool HasCount { 
				get { 
					return has_field.has_field((int)tag_value.count); 
				} 
			} 
			private long _count;
			/// <summary>
			/// extra is free text with no structure imposed here. It holds whatever the peer put in
			/// tag 7.
			/// </summary>
			public string extra { 
				get {
					return _extra;
				}
				set
				{
					has_field.set_field((int)tag_value.extra, true);
					_extra = value;
				} 
			}
			public bool HasExtra { 
				get { 
					return has_field.has_field((int)tag_value.extra); 
				} 
			} 
			private string _extra;
			public long current_tickets { 
				get {
					return _current_tickets;
				}
				set
				{
					has_field.set_field((int)tag_value.current_tickets, true);
					_current_tickets = value;
				} 
			}
			public bool HasCurrent_tickets { 
				get { 
					return has_field.has_field((int)tag_value.current_tickets); 
				} 
			} 
			private long _current_tickets;

			/// <summary>
			/// Nine response tags, 0 through 8, hence nine presence slots.
			/// </summary>
			private static int max_field_count = 9;
			public response() : base(max_field_count)
			{
			}

			public response(byte[] buffer) : base(max_field_count, buffer)
			{
				decode ();
			}
			protected override void decode()
			{
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag()))
				{
					switch (tag)
					{
					case (int)tag_value.error_code:
						{
							error_code = deserialize.read_integer();
							break;
						}
					case (int)tag_value.items:
						{
							// items arrives as a list of prop records decoded by read_obj_list,
							// and the assignment flags tag 1.
							items = deserialize.read_obj_list<prop>();
							break;
						}
					case (int)tag_value.total_gold:
						{
							total_gold = deserialize.read_string();
							break;
						}
					case (int)tag_value.total_diamond:
						{
							total_diamond = deserialize.read_integer();
							break;
						}
					case (int)tag_value.mall_id:
						{
							mall_id = deserialize.read_integer();
							break;
						}
					case (int)tag_value.goods_id:
						{
							goods_id = deserialize.read_integer();
							break;
						}
					case (int)tag_value.count:
						{
							count = deserialize.read_integer();
							break;
						}
					case (int)tag_value.extra:
						{
							extra = deserialize.read_string();
							break;
						}
					case (int)tag_value.current_tickets:
						{
							current_tickets = deserialize.read_integer();
							break;
						}
					default:
						{
							// A tag above 8 is skipped, so a peer adding fields does not stop this
							// decoder.
							deserialize.read_unknow_data ();
							break;
						}
					}
				}
			}
			public override int encode(SprotoStream stream)
			{
				serialize.open (stream);
				if (has_field.has_field((int)tag_value.error_code)) {
					serialize.write_integer (error_code, (int)tag_value.error_code);
				}
				if (has_field.has_field((int)tag_value.items)) {
					// Lists go through write_obj with the element type and strings through
					// write_string. The writer used for each tag must match the reader used in
					// decode, or the bytes will not round-trip.
					serialize.write_obj<prop> (items, (int)tag_value.items);
				}
				if (has_field.has_field((int)tag_value.total_gold)) {
					serialize.write_string (total_gold, (int)tag_value.total_gold);
				}
				if (has_field.has_field((int)tag_value.total_diamond)) {
					serialize.write_integer (total_diamond, (int)tag_value.total_diamond);
				}
				if (has_field.has_field((int)tag_value.mall_id)) {
					serialize.write_integer (mall_id, (int)tag_value.mall_id);
				}
				if (has_field.has_field((int)tag_value.goods_id)) {
					serialize.write_integer (goods_id, (int)tag_value.goods_id);
				}
				if (has_field.has_field((int)tag_value.count)) {
					serialize.write_integer (count, (int)tag_value.count);
				}
				if (has_field.has_field((int)tag_value.extra)) {
					serialize.write_string (extra, (int)tag_value.extra);
				}
				if (has_field.has_field((int)tag_value.current_tickets)) {
					serialize.write_integer (current_tickets, (int)tag_value.current_tickets);
				}
				return serialize.close ();
			}
		}
	}
}
