/*
 * Holds bodies for a request that carries no fields and a response with five: error_code, a task
 * list, max_friend, a single prop award and can_bind. The empty request encodes just an opened and
 * closed stream and skips any tag it meets when decoding. The response mixes three encodings:
 * integers, a list of popularize_task objects and one nested prop object. Each response field is
 * written only when its presence bit is set.
 */
using System.Collections.Generic;

namespace C2SSprotoType
{
	public class req_popularize
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private enum _Fields
			{
			}
			/// <summary>
			/// With no fields the count is 0 rather than derived from an enum member, since _Fields
			/// is empty.
			/// </summary>
			private static int max_field_count = 0;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						default:
							// Every tag is unknown to this empty body, so each one is consumed and
							// discarded until read_tag returns -1.
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				return serialize.close(); } }

		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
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

			private List<popularize_task> _tasks;
			public List<popularize_task> tasks {
				get { return _tasks; }
				set { has_field.set_field((int)_Fields.tasks, true); _tasks = value;}
			}

			public bool HasTasks {
				get { return has_field.has_field((int)_Fields.tasks); }
			}

			private long _max_friend;
			public long max_friend {
				get { return _max_friend; }
				set { has_field.set_field((int)_Fields.max_friend, true); _max_friend = value;}
			}

			public bool HasMax_friend {
				get { return has_field.has_field((int)_Fields.max_friend); }
			}

			/// <summary>
			/// award is one nested prop, not a list; decode uses read_obj and encode the
			/// non-generic write_obj overload for it.
			/// </summary>
			private prop _award;
			public prop award {
				get { return _award; }
				set { has_field.set_field((int)_Fields.award, true); _award = value;}
			}

			public bool HasAward {
				get { return has_field.has_field((int)_Fields.award); }
			}

			private long _can_bind;
			public long can_bind {
				get { return _can_bind; }
				set { has_field.set_field((int)_Fields.can_bind, true); _can_bind = value;}
			}

			public bool HasCan_bind {
				get { return has_field.has_field((int)_Fields.can_bind); }
			}

			private enum _Fields
			{
				error_code = 0, 
				tasks = 1, 
				max_friend = 2, 
				award = 3, 
				can_bind = 4, 
			}
			/// <summary>
			/// Five tags, 0 to 4, give 4 + 1 = 5.
			/// </summary>
			private static int max_field_count = (int)_Fields.can_bind + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.tasks:
							// Assigning the result replaces any list already held rather than
							// merging into it.
							tasks = deserialize.read_obj_list<popularize_task>();
							break;
						case (int)_Fields.max_friend:
							max_friend = deserialize.read_integer();
							break;
						case (int)_Fields.award:
							award = deserialize.read_obj<prop>();
							break;
						case (int)_Fields.can_bind:
							can_bind = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.tasks) ) {
					// The whole tasks list goes out as one field under tag 1.
					serialize.write_obj<popularize_task>(tasks, (int)_Fields.tasks);
				}
				if( has_field.has_field((int)_Fields.max_friend) ) {
					serialize.write_integer(max_friend, (int)_Fields.max_friend);
				}
				if( has_field.has_field((int)_Fields.award) ) {
					serialize.write_obj(award, (int)_Fields.award);
				}
				if( has_field.has_field((int)_Fields.can_bind) ) {
					serialize.write_integer(can_bind, (int)_Fields.can_bind);
				}
				return serialize.close(); } }
	}
}
