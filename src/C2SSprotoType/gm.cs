/*
 * Defines the gm message pair: the request carries the string cmd under tag 0, and the response
 * carries error_code (integer, tag 0) and help (string, tag 1). Request and response number their
 * tags separately, each in its own private _Fields enum. Decoding goes through the property
 * setters, so a decoded message marks the same fields present and re-encodes them.
 */
namespace C2SSprotoType
{
	public class gm
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private string _cmd;
			public string cmd {
				get { return _cmd; }
				// Setting cmd, even to an empty string, marks tag 0 present, and nothing shown
				// clears the mark.
				set { has_field.set_field((int)_Fields.cmd, true); _cmd = value;}
			}

			public bool HasCmd {
				get { return has_field.has_field((int)_Fields.cmd); }
			}

			private enum _Fields
			{
				cmd = 0, 
			}
			private static int max_field_count = (int)_Fields.cmd + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.cmd:
							cmd = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.cmd) ) {
					serialize.write_string(cmd, (int)_Fields.cmd);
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

			private string _help;
			public string help {
				get { return _help; }
				set { has_field.set_field((int)_Fields.help, true); _help = value;}
			}

			public bool HasHelp {
				get { return has_field.has_field((int)_Fields.help); }
			}

			private enum _Fields
			{
				error_code = 0, 
				help = 1, 
			}
			/// <summary>
			/// The count is the highest tag plus one: help is 1, so 2.
			/// </summary>
			private static int max_field_count = (int)_Fields.help + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.help:
							help = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			/// <summary>
			/// Fields are written in ascending tag order, and only if marked present, so a response
			/// with only help set leaves error_code out of the encoding.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.help) ) {
					serialize.write_string(help, (int)_Fields.help);
				}
				return serialize.close(); } }
	}
}
