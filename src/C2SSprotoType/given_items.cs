/*
 * A standalone message holding three lists of prop objects and one integer list, under tags 0 to
 * 3. The prop lists at tags 0, 2 and 3 share the same read_obj_list and write_obj path. Tag 1 is
 * read with read_integer_list and written with write_integer. A buffer given to the constructor is
 * decoded at once; otherwise fields are set and flagged one by one, and encode writes the flagged
 * fields in tag order.
 */
using Sproto;
using System.Collections.Generic;

namespace C2SSprotoType
{
	public class given_items: SprotoTypeBase{
		private static int max_field_count = 4;
		public given_items() : base(max_field_count) {}
		public given_items(byte[] buffer) : base(max_field_count, buffer) {
			decode();
		}

		protected override void decode() {
			int tag = -1;
			// The tag alone decides which list gets filled: 0, 2 and 3 all decode to prop lists,
			// so only the tag keeps them apart.
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
					case 0:
						prop_items = deserialize.read_obj_list<prop>();
						break;
					case 1:
						equip_list_active = deserialize.read_integer_list();
						break;
					case 2:
						express_goods = deserialize.read_obj_list<prop>();
						break;
					case 3:
						real_cards_prop = deserialize.read_obj_list<prop>();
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
				this.serialize.write_obj<prop> (prop_items, 0);
			}
			if (has_field.has_field(1)) {
				// equip_list_active is the only integer list here and is written whole under tag
				// 1.
				this.serialize.write_integer (equip_list_active, 1);
			}
			if (has_field.has_field(2)) {
				this.serialize.write_obj<prop> (express_goods, 2);
			}
			if (has_field.has_field(3)) {
				this.serialize.write_obj<prop> (real_cards_prop, 3);
			}
			return this.serialize.close ();
		}


		private List<prop> _prop_items;
		public List<prop> prop_items {
			set {
				this.has_field.set_field (0, true);
				this._prop_items = value;
			}
			get{ return this._prop_items; }
		}
		public bool HasProp_items {
			get {
				return this.has_field.has_field (0);
			}
		}

		private List<long> _equip_list_active;
		public List<long> equip_list_active {
			set {
				this.has_field.set_field (1, true);
				this._equip_list_active = value;
			}
			get{ return this._equip_list_active; }
		}
		public bool HasEquip_list_active {
			get {
				return this.has_field.has_field (1);
			}
		}

		private List<prop> _express_goods;
		public List<prop> express_goods {
			set {
				this.has_field.set_field (2, true);
				this._express_goods = value;
			}
			get{ return this._express_goods; }
		}
		public bool HasExpress_goods {
			get {
				return this.has_field.has_field (2);
			}
		}

		private List<prop> _real_cards_prop;
		public List<prop> real_cards_prop {
			set {
				this.has_field.set_field (3, true);
				this._real_cards_prop = value;
			}
			get{ return this._real_cards_prop; }
		}
		public bool HasReal_cards_prop {
			get {
				return this.has_field.has_field (3);
			}
		}
	}
}
