/*
 * Checks the Sproto encoder, decoder and zero-packing against fixed byte sequences and round-trips
 * generated message types. One case puts a package header and a body in a single buffer. Person is
 * a hand-written type whose encode and decode follow the tag-by-tag pattern. RoundTrip encodes one
 * message and decodes the bytes into a fresh instance for comparison.
 */
using System;
using System.Collections.Generic;
using Sproto;
using S2CSprotoType;
using Xunit;

namespace Tests
{
    public class SprotoTests
    {
        // The spec's example struct: name 0 : string, age 1 : integer, marital 2 : boolean.
        private class Person : SprotoTypeBase
        {
            public string name; public long age; public bool marital;
            public Person() : base(3) { }
            public Person(string n, long a, bool m) : base(3)
            {
                name = n; age = a; marital = m;
                // Flags tags 0, 1 and 2 in has_field, so this instance counts all three fields as
                // present.
                for (int i = 0; i < 3; i++) has_field.set_field(i, true);
            }
            protected override void decode()
            {
                int tag;
                // read_tag returns -1 after the last field. Any tag other than 0 to 2 goes to
                // read_unknow_data, so decoding continues past fields this type does not know.
                while (-1 != (tag = deserialize.read_tag())) {
                    if (tag == 0) name = deserialize.read_string();
                    else if (tag == 1) age = deserialize.read_integer();
                    else if (tag == 2) marital = deserialize.read_boolean();
                    else deserialize.read_unknow_data();
                }
            }
            public override int encode(SprotoStream stream)
            {
                // The sequence is open, one write per tag in ascending order, then close, whose
                // int result is returned as encode's result.
                serialize.open(stream);
                serialize.write_string(name, 0);
                serialize.write_integer(age, 1);
                serialize.write_boolean(marital, 2);
                return serialize.close();
            }
        }

        private static byte[] Hex(string s)
        {
            // Spaces are removed before parsing, so the hex literals can be written in spaced byte
            // groups.
            return Convert.FromHexString(s.Replace(" ", ""));
        }

        private static T RoundTrip<T>(SprotoTypeBase msg) where T : SprotoTypeBase, new()
        {
            // init decodes the bytes from msg's parameterless encode into a new T, which the
            // caller then compares with the original.
            T back = new T();
            back.init(msg.encode());
            return back;
        }

        [Fact]
        public void MessageRoundTripsThroughPackageAndPacking()
        {
            prop reward = new prop { id = 1001, quantity = 5 };
            mail m = new mail { id = 7, title = "Hello 你好", type = 2, reward = new List<prop> { reward } };
            mail_list.request body = new mail_list.request { mails = new List<mail> { m, new mail { id = 8 } }, is_end = true };
            SprotoType.Package header = new SprotoType.Package { type = 18, session = 123456 };

            // Header and body share one buffer, so the header's init must report how many bytes it
            // consumed for the body's decode to start at used.
            List<byte> wire = new List<byte>(header.encode());
            wire.AddRange(body.encode());
            SprotoPack packer = new SprotoPack();
            byte[] packed = packer.pack(wire.ToArray());
            // Decoding below reads the unpacked bytes, so pack followed by unpack must give back
            // data both init calls can parse.
            byte[] buf = packer.unpack(packed);

            SprotoType.Package h = new SprotoType.Package();
            int used = h.init(buf, 0);
            Assert.Equal(18, h.type);
            Assert.Equal(123456, h.session);
            mail_list.request got = new mail_list.request();
            got.init(buf, used);
            Assert.True(got.is_end);
            Assert.Equal(2, got.mails.Count);
            Assert.Equal(7, got.mails[0].id);
            Assert.Equal("Hello 你好", got.mails[0].title);
            Assert.Equal(2, got.mails[0].type);
            Assert.Equal(1001, got.mails[0].reward[0].id);
            Assert.Equal(5, got.mails[0].reward[0].quantity);
            // expire_t was never assigned on the reward, and the second mail sets only id, so the
            // Has flags confirm that unset fields stay absent after the round trip.
            Assert.False(got.mails[0].reward[0].HasExpire_t);
            Assert.Equal(8, got.mails[1].id);
            Assert.False(got.mails[1].HasTitle);
        }

        [Fact]
        public void SpecExamplesEncodeExactly()
        {
            Person alice = new Person("Alice", 13, false);
            byte[] bytes = alice.encode();
            Assert.Equal(Hex("03 00 00 00 1C 00 02 00 05 00 00 00 41 6C 69 63 65"), bytes);
            Person back = new Person();
            // init returns the number of bytes consumed, which must equal the whole encoding.
            Assert.Equal(bytes.Length, back.init(bytes));
            Assert.Equal(("Alice", 13L, false), (back.name, back.age, back.marital));

            SprotoPack packer = new SprotoPack();
            byte[] plain = Hex("08 00 00 00 03 00 02 00 19 00 00 00 aa 01 00 00");
            byte[] packed = Hex("51 08 03 02 31 19 aa 01");
            // The example is checked in both directions: packing the plain bytes and unpacking the
            // packed ones.
            Assert.Equal(packed, packer.pack(plain));
            Assert.Equal(plain, packer.unpack(packed));

            // 0xFF run form: 30 nonzero bytes become ff 03 and 32 raw bytes (padded with zeros).
            byte[] run = new byte[30];
            for (int i = 0; i < run.Length; i++) run[i] = 0x8a;
            byte[] runPacked = packer.pack(run);
            Assert.Equal(new byte[] { 0xff, 0x03 }, runPacked[..2]);
            // Thirty bytes are rounded up to a 32-byte run, so the packed length is 2 header bytes
            // plus 32 data bytes, 34. Unpacking returns the padded 32, whose first 30 must match
            // the input.
            Assert.Equal(34, runPacked.Length);
            byte[] runBack = packer.unpack(runPacked);
            Assert.Equal(32, runBack.Length);
            Assert.Equal(run, runBack[..30]);
        }

        [Fact]
        public void EmptyListsAndWideIntegersRoundTrip()
        {
            delete_mail.request empty = new delete_mail.request { guids = new List<string>() };
            // An assigned but empty list still has an encoding. Assert.Empty also fails on null,
            // so each decoded list must come back empty rather than missing.
            Assert.Equal(Hex("01 00 00 00 00 00 00 00"), empty.encode());
            Assert.Empty(RoundTrip<delete_mail.request>(empty).guids);
            Assert.Empty(RoundTrip<mail_list.request>(new mail_list.request { mails = new List<mail>() }).mails);
            Assert.Empty(RoundTrip<cond>(new cond { para = new List<long>() }).para);

            // Edge values are used here: -1, 2 to the 40th and long.MinValue must all survive the
            // integer encoding unchanged.
            prop p = RoundTrip<prop>(new prop { id = 0x7fff, quantity = -1, expire_t = 1L << 40, add_time = long.MinValue });
            Assert.Equal((0x7fffL, -1L, 1L << 40, long.MinValue), (p.id, p.quantity, p.expire_t, p.add_time));
            // One list mixes a negative value, zero and a value above 32 bits. The next list's
            // largest value fits in 32 bits, so both list widths are covered.
            List<long> para = new List<long> { -5, 0, 1L << 33 };
            Assert.Equal(para, RoundTrip<cond>(new cond { para = para }).para);
            Assert.Equal(new List<long> { -5, 70000 }, RoundTrip<cond>(new cond { para = new List<long> { -5, 70000 } }).para);

            // Skipped tags: only tag 3 present => skip word 05 00, then value 5 as 0C 00.
            prop sparse = new prop { add_time = 5 };
            Assert.Equal(Hex("02 00 05 00 0C 00"), sparse.encode());
            prop sparseBack = RoundTrip<prop>(sparse);
            // Only add_time was assigned, so after decoding HasAdd_time is true and HasId is
            // false.
            Assert.True(sparseBack.HasAdd_time && !sparseBack.HasId);
            Assert.Equal(5, sparseBack.add_time);
        }
    }
}
