/*
 * A standalone message, not a request/response pair, holding one broadcast entry. Its fields are a
 * numeric id, a list of string parameters, a text string, an order value and a style value, under
 * tags 0 to 4. It is built either empty and filled through setters, or from a buffer that the
 * constructor decodes immediately. Each setter flags its tag, and encode writes the flagged fields
 * in tag order, so unset fields are left out rather than sent as zero or null.
 */
using Sproto;
using System.Collections.Generic;

namespace C2SSprotoType
{
	public class game_broadcast_info: SprotoTypeBase{
		private static int max_field_count = 5;
		public game_broadcast_info() : base(max_field_count) {}
		public game_broadcast_info(byte[] buffer) : base(max_field_count, buffer) {
			decode();
		}

		protected override void decode() {
			int tag = -1;
			// Tags beyond 4 are skipped, and a tag seen twice keeps the last value read.
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
					case 0:
						id = deserialize.read_integer();
						break;
					case 1:
						info = deserialize.read_string_list();
						break;
					case 2:
						str = deserialize.read_string();
						break;
					case 3:
						order = deserialize.read_integer();
						break;
					case 4:
						style = deserialize.read_integer();
						break;
					default:
						deserialize.read_unknow_data();
						break;
				}
			}
		}

		public override int encode (SprotoStream stream) {
			this.serialize.open (stream);
			if (has_field.has_field(0)) {
				this.serialize.write_integer (id, 0);
			}
			if (has_field.has_field(1)) {
				// info is a List<string> passed whole to write_string and written as one list
				// field under tag 1.
				this.serialize.write_string (info, 1);
			}
			if (has_field.has_field(2)) {
				this.serialize.write_string (str, 2);
			}
			if (has_field.has_field(3)) {
				this.serialize.write_integer (order, 3);
			}
			if (has_field.has_field(4)) {
				this.serialize.write_integer (style, 4);
			}
			return this.serialize.close ();
		}


		//广播信息id 对应广播表id
		private long _id;
		public long id {
			set {
				this.has_field.set_field (0, true);
				this._id = value;
			}
			get{ return this._id; }
		}
		public bool HasId {
			get {
				return this.has_field.has_field (0);
			}
		}
		//信息参数列表（如果需要）
		private List<string> _info;
		public List<string> info {
			set {
				this.has_field.set_field (1, true);
				this._info = value;
			}
			get{ return this._info; }
		}
		public bool HasInfo {
			get {
				return this.has_field.has_field (1);
			}
		}
		//字符内容
		private string _str;
		public string str {
			set {
				this.has_field.set_field (2, true);
				this._str = value;
			}
			get{ return this._str; }
		}
		public bool HasStr {
			get {
				return this.has_field.has_field (2);
			}
		}
		//组合顺序
		private long _order;
		public long order {
			set {
				this.has_field.set_field (3, true);
				this._order = value;
			}
			// Returns 0 when tag 3 was never set or decoded; check HasOrder to tell that apart
			// from a real 0.
			get{ return this._order; }
		}
		public bool HasOrder {
			get {
				return this.has_field.has_field (3);
			}
		}
		//样式（预留）
		private long _style;
		public long style {
			set {
				this.has_field.set_field (4, true);
				this._style = value;
			}
			get{ return this._style; }
		}
		public bool HasStyle {
			get {
				return this.has_field.has_field (4);
			}
		}
	
	}
}
