/*
 * Request and response messages around a rank query. The request carries one integer, rank_type.
 * The response carries an error code, the rank type, a score held as a string, a rank position, a
 * turn and a boolean flag. As in the other message classes, setters mark presence bits, encode
 * emits only marked tags, and decoding a buffer goes through the setters so the Has properties
 * reflect what was received.
 */
using Sproto;

namespace C2SSprotoType
{
	public class req_rank_info
	{
		public req_rank_info()
		{
		}
		///<summary>
		/// Request
		///</summary>
		public class request:SprotoTypeBase
		{
			/// <summary>
			/// Sizes the base presence tracking for the single tag 0.
			/// </summary>
			static protected int max_field_count = 1;

			private long _rank_type;
			/// <summary>
			/// Field rank_type
			/// </summary>
			public long rank_type
			{
				get
				{
					return _rank_type;
				}
				set
				{
					// Marks tag 0 present even when the value is 0, so a query for rank_type 0 is
					// still sent.
					has_field.set_field(0,true);
					this._rank_type = value;
				}
			}

			/// <summary>
			/// check has rank_type
			/// </summary>
			public bool HasRank_type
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
				// Decoding happens in the constructor, so the byte array must hold a complete
				// encoded request.
				decode();
			}

			protected override void decode()
			{
				int tag = -1;
				// read_tag returning -1 marks the end of the data. Each known tag goes through its
				// setter, which sets the matching Has flag.
				while(-1 != (tag = deserialize.read_tag()))
				{
					switch(tag)
					{
						case 0:
						{
						    rank_type = deserialize.read_integer();
							break;
						}
						default:
						{
							// Skips the payload of a tag this class does not know, keeping the
							// reader aligned for the tags after it.
							deserialize.read_unknow_data();
							break;
						}
					}
				}
			}

			public override int encode(SprotoStream stream)
			{
				this.serialize.open(stream);
				// Example: a request with rank_type = 2 encodes one integer under tag 0. A request
				// with nothing set encodes no fields.
				if(has_field.has_field(0))
				{
					this.serialize.write_integer(rank_type,0);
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
			/// Six tags, 0 to 5. Response tag 1 is rank_type, a different index from the request's
			/// tag 0.
			/// </summary>
			static protected int max_field_count = 6;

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

			private long _rank_type;
			/// <summary>
			/// 排行榜类型,1-按金币排序 2-按钞票排序 
			/// Field rank_type
			/// </summary>
			public long rank_type
			{
				get
				{
					return _rank_type;
				}
				set
				{
					has_field.set_field(1,true);
					this._rank_type = value;
				}
			}

			/// <summary>
			/// check has rank_type
			/// </summary>
			public bool HasRank_type
			{
				get
				{
					return has_field.has_field(1);
				}
			}

			/// <summary>
			/// Held as a string on the wire rather than an integer, and decoded with read_string.
			/// </summary>
			private string _score;
			/// <summary>
			/// 数值 
			/// Field score
			/// </summary>
			public string score
			{
				get
				{
					return _score;
				}
				set
				{
					has_field.set_field(2,true);
					this._score = value;
				}
			}

			/// <summary>
			/// check has score
			/// </summary>
			public bool HasScore
			{
				get
				{
					return has_field.has_field(2);
				}
			}

			private long _user_rank;
			/// <summary>
			/// 排名 
			/// Field user_rank
			/// </summary>
			public long user_rank
			{
				get
				{
					return _user_rank;
				}
				set
				{
					has_field.set_field(3,true);
					this._user_rank = value;
				}
			}

			/// <summary>
			/// check has user_rank
			/// </summary>
			public bool HasUser_rank
			{
				get
				{
					return has_field.has_field(3);
				}
			}

			private long _turn;
			/// <summary>
			/// 轮次 
			/// Field turn
			/// </summary>
			public long turn
			{
				get
				{
					return _turn;
				}
				set
				{
					has_field.set_field(4,true);
					this._turn = value;
				}
			}

			/// <summary>
			/// check has turn
			/// </summary>
			public bool HasTurn
			{
				get
				{
					return has_field.has_field(4);
				}
			}

			/// <summary>
			/// The getter returns false both when the flag is false and when it was never received;
			/// HasAward separates those two cases.
			/// </summary>
			private bool _award;
			/// <summary>
			/// 是否已领取进步奖励 
			/// Field award
			/// </summary>
			public bool award
			{
				get
				{
					return _award;
				}
				set
				{
					has_field.set_field(5,true);
					this._award = value;
				}
			}

			/// <summary>
			/// check has award
			/// </summary>
			public bool HasAward
			{
				get
				{
					return has_field.has_field(5);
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
						    rank_type = deserialize.read_integer();
							break;
						}
						case 2:
						{
						    score = deserialize.read_string();
							break;
						}
						case 3:
						{
						    user_rank = deserialize.read_integer();
							break;
						}
						case 4:
						{
						    turn = deserialize.read_integer();
							break;
						}
						case 5:
						{
						    // The only boolean field in this file, so it is the only one read with
						    // read_boolean and written with write_boolean.
						    award = deserialize.read_boolean();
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
				// Each tag is written only when its bit is set. A response that sets only
				// error_code encodes just tag 0, and a decoder then sees every other Has property
				// as false.
				if(has_field.has_field(0))
				{
					this.serialize.write_integer(error_code,0);
				}
				if(has_field.has_field(1))
				{
					this.serialize.write_integer(rank_type,1);
				}
				if(has_field.has_field(2))
				{
					this.serialize.write_string(score,2);
				}
				if(has_field.has_field(3))
				{
					this.serialize.write_integer(user_rank,3);
				}
				if(has_field.has_field(4))
				{
					this.serialize.write_integer(turn,4);
				}
				if(has_field.has_field(5))
				{
					this.serialize.write_boolean(award,5);
				}
				return this.serialize.close();
			}

		}
	}
}
