/*
 * Covers take_all_mail_reward. The request is empty, and the response returns error_code,
 * error_msg, a list of guid strings, a list of prop rewards and three totals. The response mixes
 * scalars, a string list and an object list, each with a matching reader in decode and writer in
 * encode. As with the other messages, setters flag presence, encode writes the flagged fields in
 * tag order 0 to 6, and the byte[] constructor decodes immediately.
 */
using System.Collections.Generic;
using Sproto;

namespace C2SSprotoType
{
	public class take_all_mail_reward
	{
		public take_all_mail_reward()
        {
        }

		public class request: SprotoTypeBase
		{

			private static int max_field_count = 0;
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
					default:
						{
							// Any field sent with this request is skipped and not stored.
							deserialize.read_unknow_data ();
							break;
						}
					}
				}
			}
			public override int encode(SprotoStream stream)
			{
				serialize.open (stream);
				return serialize.close ();
			}
		}
		public class response: SprotoTypeBase
		{
			private enum tag_value
			{
				error_code = 0,
				error_msg = 1,
				guid = 2,
				reward = 3,
				total_gold = 4,
				total_energy = 5,
				total_crystal = 6,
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
			public string error_msg { 
				get {
					return _error_msg;
				}
				set
				{
					has_field.set_field((int)tag_value.error_msg, true);
					_error_msg = value;
				} 
			}
			public bool HasError_msg { 
				get { 
					return has_field.has_field((int)tag_value.error_msg); 
				} 
			} 
			private string _error_msg;
			/// <summary>
			/// guid here is a list of strings, unlike the long guid of set_activity_read. It is
			/// read with read_string_list and written with the list overload of write_string.
			/// </summary>
			public List<string> guid { 
				get {
					return _guid;
				}
				set
				{
					has_field.set_field((int)tag_value.guid, true);
					_guid = value;
				} 
			}
			public bool HasGuid { 
				get { 
					return has_field.has_field((int)tag_value.guid); 
				} 
			} 
			private List<string> _guid;
			/// <summary>
			/// reward is a list of prop records, decoded by read_obj_list&lt;prop&gt; and written
			/// by write_obj&lt;prop&gt;.
			/// </summary>
			public List<prop> reward { 
				get {
					return _reward;
				}
				set
				{
					has_field.set_field((int)tag_value.reward, true);
					_reward = value;
				} 
			}
			public bool HasReward { 
				get { 
					return has_field.has_field((int)tag_value.reward); 
				} 
			} 
			private List<prop> _reward;
			/// <summary>
			/// total_gold is text while total_energy and total_crystal are longs, so callers handle
			/// the three totals differently.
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
			public long total_energy { 
				get {
					return _total_energy;
				}
				set
				{
					has_field.set_field((int)tag_value.total_energy, true);
					_total_energy = value;
				} 
			}
			public bool HasTotal_energy { 
				get { 
					return has_field.has_field((int)tag_value.total_energy); 
				} 
			} 
			private long _total_energy;
			public long total_crystal { 
				get {
					return _total_crystal;
				}
				set
				{
					has_field.set_field((int)tag_value.total_crystal, true);
					_total_crystal = value;
				} 
			}
			public bool HasTotal_crystal { 
				get { 
					return has_field.has_field((int)tag_value.total_crystal); 
				} 
			} 
			private long _total_crystal;

			/// <summary>
			/// Seven response tags, 0 to 6, give seven presence slots.
			/// </summary>
			private static int max_field_count = 7;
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
					case (int)tag_value.error_msg:
						{
							error_msg = deserialize.read_string();
							break;
						}
					case (int)tag_value.guid:
						{
							// Assigning the decoded list flags tag 2, so HasGuid is true after
							// decoding whatever list read_string_list returns.
							guid = deserialize.read_string_list();
							break;
						}
					case (int)tag_value.reward:
						{
							reward = deserialize.read_obj_list<prop>();
							break;
						}
					case (int)tag_value.total_gold:
						{
							total_gold = deserialize.read_string();
							break;
						}
					case (int)tag_value.total_energy:
						{
							total_energy = deserialize.read_integer();
							break;
						}
					case (int)tag_value.total_crystal:
						{
							total_crystal = deserialize.read_integer();
							break;
						}
					default:
						{
							// Tags 7 and above are skipped.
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
				if (has_field.has_field((int)tag_value.error_msg)) {
					serialize.write_string (error_msg, (int)tag_value.error_msg);
				}
				if (has_field.has_field((int)tag_value.guid)) {
					// A guid list that was assigned is written on tag 2, and one that was never
					// assigned is left out entirely.
					serialize.write_string (guid, (int)tag_value.guid);
				}
				if (has_field.has_field((int)tag_value.reward)) {
					serialize.write_obj<prop> (reward, (int)tag_value.reward);
				}
				if (has_field.has_field((int)tag_value.total_gold)) {
					serialize.write_string (total_gold, (int)tag_value.total_gold);
				}
				if (has_field.has_field((int)tag_value.total_energy)) {
					serialize.write_integer (total_energy, (int)tag_value.total_energy);
				}
				if (has_field.has_field((int)tag_value.total_crystal)) {
					// Example: with error_code 0, total_energy 20 and total_crystal 3 set, tags 0,
					// 5 and 6 are written. A decoder then sees guid and reward as null, with
					// HasGuid and HasReward false.
					serialize.write_integer (total_crystal, (int)tag_value.total_crystal);
				}
				return serialize.close ();
			}
		}
	}
}
