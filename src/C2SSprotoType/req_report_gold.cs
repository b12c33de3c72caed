/*
 * Messages for sending a gold amount and receiving a gold total. Both amounts travel as strings,
 * not integers. Each side writes only fields whose setter was called, and decodes through those
 * setters so HasGold and the other Has properties mark what arrived.
 */
using Sproto;

namespace C2SSprotoType
{
	public class req_report_gold
	{
		public req_report_gold()
		{
		}
		///<summary>
		/// Request
		///</summary>
		public class request:SprotoTypeBase
		{
			/// <summary>
			/// One tag, 0, for gold.
			/// </summary>
			static protected int max_field_count = 1;

			private string _gold;
			/// <summary>
			/// Field gold
			/// </summary>
			public string gold
			{
				get
				{
					return _gold;
				}
				set
				{
					// Setting gold marks tag 0 present whatever string is assigned. Absence is
					// shown only by HasGold being false.
					has_field.set_field(0,true);
					this._gold = value;
				}
			}

			/// <summary>
			/// check has gold
			/// </summary>
			public bool HasGold
			{
				get
				{
					return has_field.has_field(0);
				}
			}

			public request():base(max_field_count)
			{
			}

			public request(byte[] buffer):base(max_field_count,buffer)
			{
				// The buffer is decoded immediately, so gold and HasGold are set before the
				// constructor returns.
				decode();
			}

			protected override void decode()
			{
				int tag = -1;
				while(-1 != (tag = deserialize.read_tag()))
				{
					switch(tag)
					{
						case 0:
						{
						    // Read as a string, to match write_string in encode; changing either
						    // side alone would break the pairing.
						    gold = deserialize.read_string();
							break;
						}
						default:
						{
							deserialize.read_unknow_data();
							break;
						}
					}
				}
			}

			public override int encode(SprotoStream stream)
			{
				this.serialize.open(stream);
				// Example: gold set to a decimal string is written once under tag 0. If it was
				// never set, the encoded request is empty.
				if(has_field.has_field(0))
				{
					this.serialize.write_string(gold,0);
				}
				return this.serialize.close();
			}

		}

		///<summary>
		/// Response
		///</summary>
		public class response:SprotoTypeBase
		{
			/// <summary>
			/// Two tags: 0 for error_code and 1 for total_gold.
			/// </summary>
			static protected int max_field_count = 2;

			private long _error_code;
			/// <summary>
			/// 错误码 
			/// Field error_code
			/// </summary>
			public long error_code
			{
				get
				{
					return _error_code;
				}
				set
				{
					has_field.set_field(0,true);
					this._error_code = value;
				}
			}

			/// <summary>
			/// check has error_code
			/// </summary>
			public bool HasError_code
			{
				get
				{
					return has_field.has_field(0);
				}
			}

			private string _total_gold;
			/// <summary>
			/// 总金币 
			/// Field total_gold
			/// </summary>
			public string total_gold
			{
				get
				{
					return _total_gold;
				}
				set
				{
					has_field.set_field(1,true);
					this._total_gold = value;
				}
			}

			/// <summary>
			/// check has total_gold
			/// </summary>
			public bool HasTotal_gold
			{
				get
				{
					return has_field.has_field(1);
				}
			}

			public response():base(max_field_count)
			{
			}

			public response(byte[] buffer):base(max_field_count,buffer)
			{
				decode();
			}

			protected override void decode()
			{
				int tag = -1;
				while(-1 != (tag = deserialize.read_tag()))
				{
					switch(tag)
					{
						case 0:
						{
						    error_code = deserialize.read_integer();
							break;
						}
						case 1:
						{
						    total_gold = deserialize.read_string();
							break;
						}
						default:
						{
							deserialize.read_unknow_data();
							break;
						}
					}
				}
			}

			public override int encode(SprotoStream stream)
			{
				this.serialize.open(stream);
				// Writes error_code, then total_gold, each only when its presence bit is set.
				if(has_field.has_field(0))
				{
					this.serialize.write_integer(error_code,0);
				}
				if(has_field.has_field(1))
				{
					this.serialize.write_string(total_gold,1);
				}
				return this.serialize.close();
			}

		}
	}
}
