/*
 * Sends a batch as one request field, events, a list of click_event objects at tag 0, and gets
 * back an integer error_code at tag 0. The list travels as a nested object list. decode builds it
 * with read_obj_list<click_event>, and encode writes it with write_obj<click_event>, so each
 * element's own encoding is done by the click_event type. Presence follows the setter, so
 * assigning the list marks it for sending.
 */
using System.Collections.Generic;

namespace C2SSprotoType
{
	public class req_click_events
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			/// <summary>
			/// The property stores the caller's list reference itself. Items added to that list
			/// after assignment are still encoded, because encode reads the list only when it is
			/// called.
			/// </summary>
			private List<click_event> _events;
			public List<click_event> events {
				get { return _events; }
				set { has_field.set_field((int)_Fields.events, true); _events = value;}
			}

			public bool HasEvents {
				get { return has_field.has_field((int)_Fields.events); }
			}

			private enum _Fields
			{
				events = 0, 
			}
			private static int max_field_count = (int)_Fields.events + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.events:
							// A decoded list replaces any list assigned earlier through the
							// setter.
							events = deserialize.read_obj_list<click_event>();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.events) ) {
					serialize.write_obj<click_event>(events, (int)_Fields.events);
				}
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

			private enum _Fields
			{
				error_code = 0, 
			}
			private static int max_field_count = (int)_Fields.error_code + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				return serialize.close(); } }
	}
}
