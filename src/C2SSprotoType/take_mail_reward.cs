/*
 * Defines an exchange in which the request names a mail item by its guid string and the response
 * reports the outcome. The response carries error_code, error_msg, a guid, a list of prop rewards
 * and three totals. Its seven fields use three encodings, integers, strings and a prop list, and
 * total_gold is a string while total_energy and total_crystal are longs. Encode writes each
 * present field in tag order 0 to 6, and decode routes tags back through the setters, skipping any
 * it does not know.
 */
using System.Collections.Generic;

namespace C2SSprotoType
{
	public class take_mail_reward
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private string _guid;
			/// <summary>
			/// Assigning guid, even to null or an empty string, marks tag 0 present.
			/// </summary>
			public string guid {
				get { return _guid; }
				set { has_field.set_field((int)_Fields.guid, true); _guid = value;}
			}

			public bool HasGuid {
				get { return has_field.has_field((int)_Fields.guid); }
			}

			private enum _Fields
			{
				guid = 0, 
			}
			/// <summary>
			/// One tag gives 0 + 1 = 1.
			/// </summary>
			private static int max_field_count = (int)_Fields.guid + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.guid:
							guid = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.guid) ) {
					serialize.write_string(guid, (int)_Fields.guid);
				}
				return serialize.close(); } }

		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			/// <summary>
			/// Building from a buffer runs decode at once, so the Has flags describe the received
			/// message when the constructor returns.
			/// </summary>
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			private string _error_msg;
			public string error_msg {
				get { return _error_msg; }
				set { has_field.set_field((int)_Fields.error_msg, true); _error_msg = value;}
			}

			public bool HasError_msg {
				get { return has_field.has_field((int)_Fields.error_msg); }
			}

			private string _guid;
			public string guid {
				get { return _guid; }
				set { has_field.set_field((int)_Fields.guid, true); _guid = value;}
			}

			public bool HasGuid {
				get { return has_field.has_field((int)_Fields.guid); }
			}

			/// <summary>
			/// reward is a list of prop. Decode replaces it wholesale via read_obj_list, and encode
			/// writes the whole list under tag 3.
			/// </summary>
			private List<prop> _reward;
			public List<prop> reward {
				get { return _reward; }
				set { has_field.set_field((int)_Fields.reward, true); _reward = value;}
			}

			public bool HasReward {
				get { return has_field.has_field((int)_Fields.reward); }
			}

			/// <summary>
			/// Changing total_gold's type means changing both its read_string case and its
			/// write_string call, or encode and decode would disagree on tag 4.
			/// </summary>
			private string _total_gold;
			public string total_gold {
				get { return _total_gold; }
				set { has_field.set_field((int)_Fields.total_gold, true); _total_gold = value;}
			}

			public bool HasTotal_gold {
				get { return has_field.has_field((int)_Fields.total_gold); }
			}

			private long _total_energy;
			public long total_energy {
				get { return _total_energy; }
				set { has_field.set_field((int)_Fields.total_energy, true); _total_energy = value;}
			}

			public bool HasTotal_energy {
				get { return has_field.has_field((int)_Fields.total_energy); }
			}

			private long _total_crystal;
			public long total_crystal {
				get { return _total_crystal; }
				set { has_field.set_field((int)_Fields.total_crystal, true); _total_crystal = value;}
			}

			public bool HasTotal_crystal {
				get { return has_field.has_field((int)_Fields.total_crystal); }
			}

			private enum _Fields
			{
				error_code = 0, 
				error_msg = 1, 
				guid = 2, 
				reward = 3, 
				total_gold = 4, 
				total_energy = 5, 
				total_crystal = 6, 
			}
			/// <summary>
			/// Seven tags, 0 to 6, give 6 + 1 = 7; a new tag 7 would need this expression moved to
			/// the new last member.
			/// </summary>
			private static int max_field_count = (int)_Fields.total_crystal + 1;

			protected override void decode() {
				int tag = -1;
				// A response holding only tags 0 and 1 leaves guid and reward null and the totals
				// at 0, with their Has flags false.
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.error_msg:
							error_msg = deserialize.read_string();
							break;
						case (int)_Fields.guid:
							guid = deserialize.read_string();
							break;
						case (int)_Fields.reward:
							reward = deserialize.read_obj_list<prop>();
							break;
						case (int)_Fields.total_gold:
							total_gold = deserialize.read_string();
							break;
						case (int)_Fields.total_energy:
							total_energy = deserialize.read_integer();
							break;
						case (int)_Fields.total_crystal:
							total_crystal = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.error_msg) ) {
					serialize.write_string(error_msg, (int)_Fields.error_msg);
				}
				if( has_field.has_field((int)_Fields.guid) ) {
					serialize.write_string(guid, (int)_Fields.guid);
				}
				// The list is written only when the reward setter ran; an unset reward writes
				// nothing for tag 3.
				if( has_field.has_field((int)_Fields.reward) ) {
					serialize.write_obj<prop>(reward, (int)_Fields.reward);
				}
				if( has_field.has_field((int)_Fields.total_gold) ) {
					serialize.write_string(total_gold, (int)_Fields.total_gold);
				}
				if( has_field.has_field((int)_Fields.total_energy) ) {
					serialize.write_integer(total_energy, (int)_Fields.total_energy);
				}
				if( has_field.has_field((int)_Fields.total_crystal) ) {
					serialize.write_integer(total_crystal, (int)_Fields.total_crystal);
				}
				return serialize.close(); } }
	}
}
