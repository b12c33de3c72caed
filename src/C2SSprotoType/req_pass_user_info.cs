/*
 * Defines the bodies for sending a list of user_info_level records and getting an error code back.
 * The request's single field is a list, so decode fills it with read_obj_list and encode hands the
 * whole list to write_obj under tag 0. The response holds only error_code at tag 0. Both types use
 * presence bits that the property setters raise and encode checks.
 */
using System.Collections.Generic;

namespace C2SSprotoType
{
	public class req_pass_user_info
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private List<user_info_level> _level;
			/// <summary>
			/// Assigning a list stores the reference as given and marks it present even if it is
			/// empty or null; encode then passes that value straight to write_obj.
			/// </summary>
			public List<user_info_level> level {
				get { return _level; }
				set { has_field.set_field((int)_Fields.level, true); _level = value;}
			}

			public bool HasLevel {
				get { return has_field.has_field((int)_Fields.level); }
			}

			private enum _Fields
			{
				level = 0, 
			}
			private static int max_field_count = (int)_Fields.level + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.level:
							level = deserialize.read_obj_list<user_info_level>();
							break;
						// Tags with no case here, meaning any this type does not define, are
						// skipped via read_unknow_data so the loop can continue with the next tag.
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.level) ) {
					serialize.write_obj<user_info_level>(level, (int)_Fields.level);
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
