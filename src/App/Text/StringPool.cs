/*
 * Holds a fixed table of UTF-8 text packed into one byte array and hands out each piece as a
 * string on demand. The static constructor first unmasks the whole array in place by XOR-ing every
 * byte with its own index and 0xAA, so the getters only ever see plain UTF-8. Each numbered getter
 * fixes a cache slot, a byte offset and a byte length. On first use it has Decode build the string
 * from that byte range and store it, and later calls return the stored string. The ranges sit back
 * to back from byte 0 to byte 2446, so offsets and lengths must be edited together.
 */
namespace App.Text
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class StringPool
    {
        /// <summary>
        /// Holds the masked table until the static constructor runs, then the plain UTF-8 bytes for
        /// every entry. The getters only read it, and their ranges cover bytes 0 through 2446 with
        /// no gap or overlap. Being internal, it can be written by other code in the assembly, and
        /// any such change shows up only in slots not yet cached.
        /// </summary>
        internal static byte[] EncodedBytes;
        /// <summary>
        /// One slot per getter, indexed by the getter's number, 139 in all; null means the entry
        /// has not been decoded yet. Nothing in this class ever clears a filled slot, so later
        /// edits to EncodedBytes do not reach it.
        /// </summary>
        internal static string[] CachedStrings;

        /// <summary>
        /// Turns length bytes starting at offset into a string and stores it in slot index before
        /// returning it, so the caller's next lookup hits the cache. The length is a byte count,
        /// not a character count, so a two-byte UTF-8 sequence becomes one char. If the range runs
        /// past the end of the array, GetString throws ArgumentOutOfRangeException, and malformed
        /// sequences come back as U+FFFD rather than as an error.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            // Decodes only the given slice, so neighbouring entries stay separate even though they
            // share one array.
            string value = System.Text.Encoding.UTF8.GetString(EncodedBytes, offset, length);
            // The store happens here, so every getter gets the same caching without a store of its
            // own. If two threads miss at once, both decode equal text and the later write
            // replaces the earlier one.
            CachedStrings[index] = value;
            // Returning the freshly stored value lets each getter finish in one expression without
            // reading the slot again.
            return value;
        }

        /// <summary>
        /// Each getter follows the same pattern: the ?? operator returns the cached slot when it is
        /// non-null and otherwise calls Decode, which fills it. Decode never returns null, so in
        /// single-threaded use each slot is decoded at most once. Slot 0 covers bytes 0 to 15.
        /// </summary>
        public static string GetString0()
        {
            // The slot passed to Decode must match the index read on the left. A mismatch would
            // cache the string under another getter's slot and make this getter decode again on
            // every call.
            return CachedStrings[0] ?? Decode(0, 0, 16);
        }

        /// <summary>
        /// Offset 16 is GetString0's offset 0 plus its length 16. Every later offset is likewise
        /// the previous offset plus the previous length, so growing or shrinking one entry means
        /// shifting every offset after it.
        /// </summary>
        public static string GetString1()
        {
            return CachedStrings[1] ?? Decode(1, 16, 17);
        }

        /// <summary>
        /// 33 = 16 + 17 continues the chain; this entry ends at byte 56.
        /// </summary>
        public static string GetString2()
        {
            return CachedStrings[2] ?? Decode(2, 33, 24);
        }

        /// <summary>
        /// A three-byte entry at bytes 57 to 59. If all three bytes are ASCII it yields three
        /// chars, but a multi-byte UTF-8 character inside it would yield fewer.
        /// </summary>
        public static string GetString3()
        {
            return CachedStrings[3] ?? Decode(3, 57, 3);
        }

        public static string GetString4()
        {
            return CachedStrings[4] ?? Decode(4, 60, 7);
        }

        public static string GetString5()
        {
            return CachedStrings[5] ?? Decode(5, 67, 3);
        }

        public static string GetString6()
        {
            return CachedStrings[6] ?? Decode(6, 70, 7);
        }

        public static string GetString7()
        {
            return CachedStrings[7] ?? Decode(7, 77, 2);
        }

        public static string GetString8()
        {
            return CachedStrings[8] ?? Decode(8, 79, 30);
        }

        /// <summary>
        /// The 13 bytes at 109 follow GetString8's 30 bytes starting at 79, since 79 + 30 = 109.
        /// </summary>
        public static string GetString9()
        {
            return CachedStrings[9] ?? Decode(9, 109, 13);
        }

        /// <summary>
        /// Ends at byte 136, which leaves 137 as the next offset; the empty entry and the one after
        /// it share that offset.
        /// </summary>
        public static string GetString10()
        {
            return CachedStrings[10] ?? Decode(10, 122, 15);
        }

        /// <summary>
        /// A length of 0 makes Decode return an empty string that reads no bytes. Because that
        /// string is non-null, it is cached like any other. Offset 137 is shared with GetString12
        /// because this entry takes up no room.
        /// </summary>
        public static string GetString11()
        {
            return CachedStrings[11] ?? Decode(11, 137, 0);
        }

        /// <summary>
        /// Also starts at 137, because the entry before it is zero bytes long; it covers byte 137
        /// alone.
        /// </summary>
        public static string GetString12()
        {
            return CachedStrings[12] ?? Decode(12, 137, 1);
        }

        /// <summary>
        /// 65 bytes, 138 to 202; the next entry begins at 203 = 138 + 65.
        /// </summary>
        public static string GetString13()
        {
            return CachedStrings[13] ?? Decode(13, 138, 65);
        }

        public static string GetString14()
        {
            return CachedStrings[14] ?? Decode(14, 203, 1);
        }

        /// <summary>
        /// Starts a run of six 10-byte entries at 204, 214, 224, 234, 244 and 254; each offset
        /// steps by exactly the shared length.
        /// </summary>
        public static string GetString15()
        {
            return CachedStrings[15] ?? Decode(15, 204, 10);
        }

        public static string GetString16()
        {
            return CachedStrings[16] ?? Decode(16, 214, 10);
        }

        public static string GetString17()
        {
            return CachedStrings[17] ?? Decode(17, 224, 10);
        }

        public static string GetString18()
        {
            return CachedStrings[18] ?? Decode(18, 234, 10);
        }

        public static string GetString19()
        {
            return CachedStrings[19] ?? Decode(19, 244, 10);
        }

        /// <summary>
        /// Bytes 254 to 263 straddle index 256, where the unmasking key repeats. The byte cast in
        /// the constructor keeps only the low eight bits of i, so index 256 gets the same mask as
        /// index 0.
        /// </summary>
        public static string GetString20()
        {
            return CachedStrings[20] ?? Decode(20, 254, 10);
        }

        /// <summary>
        /// Begins a run of seven 9-byte entries, 264 through 318, which ends at byte 326.
        /// </summary>
        public static string GetString21()
        {
            return CachedStrings[21] ?? Decode(21, 264, 9);
        }

        public static string GetString22()
        {
            return CachedStrings[22] ?? Decode(22, 273, 9);
        }

        public static string GetString23()
        {
            return CachedStrings[23] ?? Decode(23, 282, 9);
        }

        public static string GetString24()
        {
            return CachedStrings[24] ?? Decode(24, 291, 9);
        }

        public static string GetString25()
        {
            return CachedStrings[25] ?? Decode(25, 300, 9);
        }

        public static string GetString26()
        {
            return CachedStrings[26] ?? Decode(26, 309, 9);
        }

        public static string GetString27()
        {
            return CachedStrings[27] ?? Decode(27, 318, 9);
        }

        /// <summary>
        /// 327 = 318 + 9 closes the 9-byte run.
        /// </summary>
        public static string GetString28()
        {
            return CachedStrings[28] ?? Decode(28, 327, 12);
        }

        public static string GetString29()
        {
            return CachedStrings[29] ?? Decode(29, 339, 36);
        }

        /// <summary>
        /// 375 = 339 + 36; this entry runs for four bytes through 378.
        /// </summary>
        public static string GetString30()
        {
            return CachedStrings[30] ?? Decode(30, 375, 4);
        }

        public static string GetString31()
        {
            return CachedStrings[31] ?? Decode(31, 379, 12);
        }

        /// <summary>
        /// The largest entry, 163 bytes from 391 to 553. Once decoded, the string stays referenced
        /// from CachedStrings, and nothing in this class releases it.
        /// </summary>
        public static string GetString32()
        {
            return CachedStrings[32] ?? Decode(32, 391, 163);
        }

        /// <summary>
        /// 554 = 391 + 163, just past the largest entry.
        /// </summary>
        public static string GetString33()
        {
            return CachedStrings[33] ?? Decode(33, 554, 34);
        }

        public static string GetString34()
        {
            return CachedStrings[34] ?? Decode(34, 588, 87);
        }

        public static string GetString35()
        {
            return CachedStrings[35] ?? Decode(35, 675, 37);
        }

        /// <summary>
        /// One of two 80-byte entries, at 712; the other is GetString42 at 915.
        /// </summary>
        public static string GetString36()
        {
            return CachedStrings[36] ?? Decode(36, 712, 80);
        }

        public static string GetString37()
        {
            return CachedStrings[37] ?? Decode(37, 792, 19);
        }

        public static string GetString38()
        {
            return CachedStrings[38] ?? Decode(38, 811, 24);
        }

        public static string GetString39()
        {
            return CachedStrings[39] ?? Decode(39, 835, 19);
        }

        public static string GetString40()
        {
            return CachedStrings[40] ?? Decode(40, 854, 25);
        }

        public static string GetString41()
        {
            return CachedStrings[41] ?? Decode(41, 879, 36);
        }

        public static string GetString42()
        {
            return CachedStrings[42] ?? Decode(42, 915, 80);
        }

        public static string GetString43()
        {
            return CachedStrings[43] ?? Decode(43, 995, 20);
        }

        public static string GetString44()
        {
            return CachedStrings[44] ?? Decode(44, 1015, 23);
        }

        public static string GetString45()
        {
            return CachedStrings[45] ?? Decode(45, 1038, 18);
        }

        public static string GetString46()
        {
            return CachedStrings[46] ?? Decode(46, 1056, 24);
        }

        public static string GetString47()
        {
            return CachedStrings[47] ?? Decode(47, 1080, 17);
        }

        public static string GetString48()
        {
            return CachedStrings[48] ?? Decode(48, 1097, 19);
        }

        /// <summary>
        /// 1116 = 1097 + 19; this entry runs 26 bytes through 1141.
        /// </summary>
        public static string GetString49()
        {
            return CachedStrings[49] ?? Decode(49, 1116, 26);
        }

        public static string GetString50()
        {
            return CachedStrings[50] ?? Decode(50, 1142, 11);
        }

        /// <summary>
        /// A one-byte entry at 1153. A lone byte below 0x80 decodes to one char, while a lone byte
        /// of 0x80 or higher cannot be valid UTF-8 on its own and becomes U+FFFD.
        /// </summary>
        public static string GetString51()
        {
            return CachedStrings[51] ?? Decode(51, 1153, 1);
        }

        public static string GetString52()
        {
            return CachedStrings[52] ?? Decode(52, 1154, 12);
        }

        /// <summary>
        /// 1166 = 1154 + 12; this entry runs 31 bytes up to 1196.
        /// </summary>
        public static string GetString53()
        {
            return CachedStrings[53] ?? Decode(53, 1166, 31);
        }

        public static string GetString54()
        {
            return CachedStrings[54] ?? Decode(54, 1197, 34);
        }

        /// <summary>
        /// Another one-byte entry, at 1231, decoded under the same single-byte rule as GetString51.
        /// </summary>
        public static string GetString55()
        {
            return CachedStrings[55] ?? Decode(55, 1231, 1);
        }

        /// <summary>
        /// 1232 = 1231 + 1; this entry spans 90 bytes to 1321.
        /// </summary>
        public static string GetString56()
        {
            return CachedStrings[56] ?? Decode(56, 1232, 90);
        }

        public static string GetString57()
        {
            return CachedStrings[57] ?? Decode(57, 1322, 19);
        }

        public static string GetString58()
        {
            return CachedStrings[58] ?? Decode(58, 1341, 55);
        }

        /// <summary>
        /// 108 bytes, 1396 to 1503; the next entry's 1504 is 1396 + 108.
        /// </summary>
        public static string GetString59()
        {
            return CachedStrings[59] ?? Decode(59, 1396, 108);
        }

        public static string GetString60()
        {
            return CachedStrings[60] ?? Decode(60, 1504, 84);
        }

        /// <summary>
        /// 53 bytes from 1588 to 1640; 1641 follows as 1588 + 53.
        /// </summary>
        public static string GetString61()
        {
            return CachedStrings[61] ?? Decode(61, 1588, 53);
        }

        public static string GetString62()
        {
            return CachedStrings[62] ?? Decode(62, 1641, 16);
        }

        public static string GetString63()
        {
            return CachedStrings[63] ?? Decode(63, 1657, 7);
        }

        public static string GetString64()
        {
            return CachedStrings[64] ?? Decode(64, 1664, 27);
        }

        /// <summary>
        /// Two bytes at 1691 and 1692. They decode to two chars if both are ASCII, or to one char
        /// if they form a single two-byte UTF-8 sequence.
        /// </summary>
        public static string GetString65()
        {
            return CachedStrings[65] ?? Decode(65, 1691, 2);
        }

        public static string GetString66()
        {
            return CachedStrings[66] ?? Decode(66, 1693, 6);
        }

        public static string GetString67()
        {
            return CachedStrings[67] ?? Decode(67, 1699, 4);
        }

        /// <summary>
        /// Starts a run of eight 8-byte entries at 1703, 1711 and so on up to 1759, which ends at
        /// byte 1766.
        /// </summary>
        public static string GetString68()
        {
            return CachedStrings[68] ?? Decode(68, 1703, 8);
        }

        public static string GetString69()
        {
            return CachedStrings[69] ?? Decode(69, 1711, 8);
        }

        public static string GetString70()
        {
            return CachedStrings[70] ?? Decode(70, 1719, 8);
        }

        public static string GetString71()
        {
            return CachedStrings[71] ?? Decode(71, 1727, 8);
        }

        public static string GetString72()
        {
            return CachedStrings[72] ?? Decode(72, 1735, 8);
        }

        public static string GetString73()
        {
            return CachedStrings[73] ?? Decode(73, 1743, 8);
        }

        public static string GetString74()
        {
            return CachedStrings[74] ?? Decode(74, 1751, 8);
        }

        public static string GetString75()
        {
            return CachedStrings[75] ?? Decode(75, 1759, 8);
        }

        /// <summary>
        /// 1767 = 1759 + 8, just past the 8-byte run.
        /// </summary>
        public static string GetString76()
        {
            return CachedStrings[76] ?? Decode(76, 1767, 1);
        }

        /// <summary>
        /// Starts a run of eight 15-byte entries from 1768 to 1873, so the run ends at 1768 + 8 ×
        /// 15 − 1 = 1887.
        /// </summary>
        public static string GetString77()
        {
            return CachedStrings[77] ?? Decode(77, 1768, 15);
        }

        public static string GetString78()
        {
            return CachedStrings[78] ?? Decode(78, 1783, 15);
        }

        public static string GetString79()
        {
            return CachedStrings[79] ?? Decode(79, 1798, 15);
        }

        public static string GetString80()
        {
            return CachedStrings[80] ?? Decode(80, 1813, 15);
        }

        public static string GetString81()
        {
            return CachedStrings[81] ?? Decode(81, 1828, 15);
        }

        public static string GetString82()
        {
            return CachedStrings[82] ?? Decode(82, 1843, 15);
        }

        public static string GetString83()
        {
            return CachedStrings[83] ?? Decode(83, 1858, 15);
        }

        public static string GetString84()
        {
            return CachedStrings[84] ?? Decode(84, 1873, 15);
        }

        /// <summary>
        /// 1888 picks up right after the 15-byte run.
        /// </summary>
        public static string GetString85()
        {
            return CachedStrings[85] ?? Decode(85, 1888, 8);
        }

        public static string GetString86()
        {
            return CachedStrings[86] ?? Decode(86, 1896, 11);
        }

        public static string GetString87()
        {
            return CachedStrings[87] ?? Decode(87, 1907, 5);
        }

        public static string GetString88()
        {
            return CachedStrings[88] ?? Decode(88, 1912, 3);
        }

        /// <summary>
        /// Ten bytes at 1915 to 1924, after the three-byte entry at 1912.
        /// </summary>
        public static string GetString89()
        {
            return CachedStrings[89] ?? Decode(89, 1915, 10);
        }

        /// <summary>
        /// Nine 6-byte entries follow, from 1925 to 1973, then five 7-byte entries from 1979 to
        /// 2007.
        /// </summary>
        public static string GetString90()
        {
            return CachedStrings[90] ?? Decode(90, 1925, 6);
        }

        public static string GetString91()
        {
            return CachedStrings[91] ?? Decode(91, 1931, 6);
        }

        public static string GetString92()
        {
            return CachedStrings[92] ?? Decode(92, 1937, 6);
        }

        public static string GetString93()
        {
            return CachedStrings[93] ?? Decode(93, 1943, 6);
        }

        public static string GetString94()
        {
            return CachedStrings[94] ?? Decode(94, 1949, 6);
        }

        public static string GetString95()
        {
            return CachedStrings[95] ?? Decode(95, 1955, 6);
        }

        public static string GetString96()
        {
            return CachedStrings[96] ?? Decode(96, 1961, 6);
        }

        public static string GetString97()
        {
            return CachedStrings[97] ?? Decode(97, 1967, 6);
        }

        public static string GetString98()
        {
            return CachedStrings[98] ?? Decode(98, 1973, 6);
        }

        /// <summary>
        /// 1979 = 1973 + 6 marks the switch from the 6-byte run to the 7-byte run.
        /// </summary>
        public static string GetString99()
        {
            return CachedStrings[99] ?? Decode(99, 1979, 7);
        }

        public static string GetString100()
        {
            return CachedStrings[100] ?? Decode(100, 1986, 7);
        }

        public static string GetString101()
        {
            return CachedStrings[101] ?? Decode(101, 1993, 7);
        }

        public static string GetString102()
        {
            return CachedStrings[102] ?? Decode(102, 2000, 7);
        }

        public static string GetString103()
        {
            return CachedStrings[103] ?? Decode(103, 2007, 7);
        }

        /// <summary>
        /// 2014 = 2007 + 7 ends the 7-byte run.
        /// </summary>
        public static string GetString104()
        {
            return CachedStrings[104] ?? Decode(104, 2014, 14);
        }

        public static string GetString105()
        {
            return CachedStrings[105] ?? Decode(105, 2028, 4);
        }

        public static string GetString106()
        {
            return CachedStrings[106] ?? Decode(106, 2032, 3);
        }

        public static string GetString107()
        {
            return CachedStrings[107] ?? Decode(107, 2035, 5);
        }

        /// <summary>
        /// One byte at 2040, between the 5-byte entry ending at 2039 and the 9-byte entry starting
        /// at 2041.
        /// </summary>
        public static string GetString108()
        {
            return CachedStrings[108] ?? Decode(108, 2040, 1);
        }

        public static string GetString109()
        {
            return CachedStrings[109] ?? Decode(109, 2041, 9);
        }

        public static string GetString110()
        {
            return CachedStrings[110] ?? Decode(110, 2050, 10);
        }

        public static string GetString111()
        {
            return CachedStrings[111] ?? Decode(111, 2060, 7);
        }

        /// <summary>
        /// Two 9-byte entries in a row, at 2067 and 2076, which end at 2084.
        /// </summary>
        public static string GetString112()
        {
            return CachedStrings[112] ?? Decode(112, 2067, 9);
        }

        public static string GetString113()
        {
            return CachedStrings[113] ?? Decode(113, 2076, 9);
        }

        public static string GetString114()
        {
            return CachedStrings[114] ?? Decode(114, 2085, 3);
        }

        public static string GetString115()
        {
            return CachedStrings[115] ?? Decode(115, 2088, 4);
        }

        public static string GetString116()
        {
            return CachedStrings[116] ?? Decode(116, 2092, 9);
        }

        /// <summary>
        /// One byte at 2101; 2092 + 9 = 2101 places it right after GetString116.
        /// </summary>
        public static string GetString117()
        {
            return CachedStrings[117] ?? Decode(117, 2101, 1);
        }

        public static string GetString118()
        {
            return CachedStrings[118] ?? Decode(118, 2102, 4);
        }

        public static string GetString119()
        {
            return CachedStrings[119] ?? Decode(119, 2106, 7);
        }

        /// <summary>
        /// 13 bytes from 2113; the next three offsets, 2126, 2137 and 2151, add 13, 11 and 14 in
        /// turn.
        /// </summary>
        public static string GetString120()
        {
            return CachedStrings[120] ?? Decode(120, 2113, 13);
        }

        public static string GetString121()
        {
            return CachedStrings[121] ?? Decode(121, 2126, 11);
        }

        public static string GetString122()
        {
            return CachedStrings[122] ?? Decode(122, 2137, 14);
        }

        /// <summary>
        /// Second of two 14-byte entries in a row, at 2137 and 2151.
        /// </summary>
        public static string GetString123()
        {
            return CachedStrings[123] ?? Decode(123, 2151, 14);
        }

        public static string GetString124()
        {
            return CachedStrings[124] ?? Decode(124, 2165, 15);
        }

        public static string GetString125()
        {
            return CachedStrings[125] ?? Decode(125, 2180, 14);
        }

        public static string GetString126()
        {
            return CachedStrings[126] ?? Decode(126, 2194, 11);
        }

        public static string GetString127()
        {
            return CachedStrings[127] ?? Decode(127, 2205, 10);
        }

        /// <summary>
        /// 45 bytes from 2215 to 2259; entry 129 begins at 2260 = 2215 + 45.
        /// </summary>
        public static string GetString128()
        {
            return CachedStrings[128] ?? Decode(128, 2215, 45);
        }

        public static string GetString129()
        {
            return CachedStrings[129] ?? Decode(129, 2260, 27);
        }

        public static string GetString130()
        {
            return CachedStrings[130] ?? Decode(130, 2287, 46);
        }

        /// <summary>
        /// Two 41-byte entries in a row, at 2333 and 2374; the second ends at 2414, just before the
        /// one-byte run.
        /// </summary>
        public static string GetString131()
        {
            return CachedStrings[131] ?? Decode(131, 2333, 41);
        }

        public static string GetString132()
        {
            return CachedStrings[132] ?? Decode(132, 2374, 41);
        }

        /// <summary>
        /// Starts four consecutive one-byte entries at 2415, 2416, 2417 and 2418.
        /// </summary>
        public static string GetString133()
        {
            return CachedStrings[133] ?? Decode(133, 2415, 1);
        }

        public static string GetString134()
        {
            return CachedStrings[134] ?? Decode(134, 2416, 1);
        }

        public static string GetString135()
        {
            return CachedStrings[135] ?? Decode(135, 2417, 1);
        }

        public static string GetString136()
        {
            return CachedStrings[136] ?? Decode(136, 2418, 1);
        }

        /// <summary>
        /// 2419 = 2418 + 1 follows the last one-byte entry.
        /// </summary>
        public static string GetString137()
        {
            return CachedStrings[137] ?? Decode(137, 2419, 9);
        }

        /// <summary>
        /// The last entry, bytes 2428 to 2446. Its end, 2428 + 19 = 2447, is the highest byte any
        /// getter reads, so the table must hold at least 2447 bytes or this call throws.
        /// </summary>
        public static string GetString138()
        {
            return CachedStrings[138] ?? Decode(138, 2428, 19);
        }

        /// <summary>
        /// Runs once, before any static member of StringPool is first used, and the runtime lets
        /// only one thread run it. That guarantees the in-place unmasking finishes before any
        /// getter reads EncodedBytes.
        /// </summary>
        static StringPool()
        {
            // Sized 139 to match GetString0 through GetString138. A new getter needs a larger
            // array, or its slot index would throw IndexOutOfRangeException.
            CachedStrings = new string[139];

            // Masked bytes: each stored value is the plain byte XOR-ed with its own index, low
            // eight bits only, and with 0xAA, which the loop below reverses in place. Changing a
            // byte means re-masking it for its index, and inserting one means re-masking every
            // byte after it for its new index.
            EncodedBytes = new byte[] { 250, 217, 199, 206, 220, 206, 193, 141, 209, 215, 193, 211, 210, 194, 192, 139, 244, 222, 204, 139, 253, 222, 208, 238, 203,
                221, 211, 226, 211, 197, 194, 208, 248, 197, 237, 253, 188, 175, 207, 236, 238, 230, 238, 229, 231, 245, 164, 214, 227, 245, 251, 202, 251, 237,
                234, 248, 224, 250, 244, 172, 248, 242, 224, 167, 131, 143, 213, 136, 130, 210, 131, 159, 133, 188, 129, 141, 219, 203, 196, 182, 191, 183, 189,
                186, 170, 223, 169, 142, 151, 129, 185, 181, 218, 215, 181, 150, 169, 174, 187, 186, 130, 170, 186, 168, 174, 141, 161, 172, 163, 231, 130, 151,
                149, 150, 248, 140, 173, 186, 174, 174, 151, 171, 240, 134, 158, 146, 134, 144, 10, 106, 75, 93, 71, 89, 73, 16, 19, 12, 117, 82, 67, 85, 109,
                65, 0, 27, 67, 9, 67, 31, 75, 82, 71, 95, 84, 17, 84, 82, 20, 84, 121, 120, 97, 110, 96, 106, 104, 45, 99, 109, 32, 104, 104, 113, 101, 105,
                115, 127, 56, 120, 125, 124, 121, 110, 97, 51, 124, 116, 96, 114, 120, 53, 66, 2, 12, 84, 21, 94, 17, 68, 67, 66, 65, 94, 32, 14, 1, 9, 30,
                74, 39, 72, 78, 79, 58, 20, 23, 31, 20, 67, 41, 70, 68, 69, 12, 34, 45, 37, 42, 126, 124, 18, 119, 115, 6, 40, 35, 43, 32, 116, 107, 4, 109,
                105, 24, 54, 57, 49, 54, 98, 98, 14, 99, 103, 18, 60, 207, 199, 204, 152, 154, 240, 153, 157, 228, 202, 197, 205, 194, 148, 251, 144, 138,
                253, 209, 220, 210, 219, 136, 226, 135, 131, 246, 216, 211, 219, 208, 128, 213, 190, 184, 207, 231, 234, 224, 233, 180, 220, 181, 177, 192,
                238, 225, 233, 254, 172, 199, 172, 174, 217, 245, 248, 254, 247, 168, 206, 163, 167, 210, 252, 143, 135, 140, 208, 177, 218, 220, 171, 139,
                134, 140, 133, 215, 212, 187, 168, 159, 150, 151, 172, 144, 140, 137, 141, 130, 156, 130, 133, 147, 147, 212, 128, 185, 174, 186, 233, 168,
                166, 169, 161, 166, 227, 165, 175, 165, 168, 177, 171, 174, 190, 170, 188, 186, 229, 252, 243, 177, 160, 166, 146, 163, 164, 160, 186, 71,
                11, 91, 93, 79, 93, 88, 121, 74, 74, 83, 1, 71, 87, 84, 73, 83, 88, 89, 77, 87, 80, 82, 29, 91, 64, 16, 95, 89, 67, 20, 76, 111, 127, 40,
                106, 97, 97, 106, 100, 101, 118, 114, 100, 98, 38, 14, 85, 118, 126, 121, 106, 123, 63, 105, 110, 119, 51, 100, 121, 115, 55, 89, 116, 4,
                10, 15, 12, 28, 79, 13, 29, 18, 15, 9, 2, 7, 19, 13, 10, 20, 91, 12, 22, 94, 28, 19, 19, 20, 26, 23, 4, 4, 18, 84, 1, 34, 34, 59, 105, 47,
                63, 60, 33, 43, 32, 33, 53, 47, 40, 42, 101, 60, 50, 42, 42, 42, 113, 86, 9, 58, 54, 112, 48, 38, 39, 56, 60, 201, 202, 220, 192, 193, 193,
                140, 206, 205, 214, 204, 197, 200, 128, 208, 133, 201, 207, 217, 203, 202, 159, 216, 200, 215, 147, 196, 222, 150, 195, 220, 220, 249, 171,
                248, 251, 225, 237, 224, 232, 239, 173, 193, 241, 246, 235, 237, 230, 251, 239, 241, 246, 240, 191, 245, 238, 178, 253, 255, 229, 182, 238,
                241, 225, 202, 136, 135, 135, 136, 134, 139, 152, 144, 134, 132, 192, 165, 136, 145, 137, 158, 219, 150, 150, 138, 223, 159, 146, 156, 157,
                149, 146, 130, 215, 128, 154, 234, 191, 160, 172, 238, 129, 169, 185, 240, 227, 179, 164, 180, 177, 161, 183, 251, 209, 140, 177, 187, 255,
                189, 173, 162, 191, 185, 178, 183, 163, 189, 186, 68, 11, 75, 70, 91, 67, 72, 67, 5, 87, 0, 82, 82, 70, 86, 81, 26, 95, 77, 92, 30, 75, 83,
                29, 70, 91, 89, 66, 22, 82, 70, 71, 101, 121, 38, 79, 111, 102, 96, 104, 102, 35, 116, 110, 38, 100, 107, 107, 116, 126, 123, 109, 62, 107,
                115, 61, 102, 123, 117, 49, 88, 114, 96, 39, 74, 24, 13, 27, 24, 10, 30, 76, 95, 94, 93, 92, 91, 90, 89, 88, 71, 70, 69, 68, 67, 66, 65, 64,
                79, 78, 77, 76, 75, 74, 73, 72, 119, 118, 117, 116, 115, 114, 113, 112, 127, 126, 125, 97, 21, 34, 48, 49, 51, 53, 63, 42, 126, 98, 97, 96,
                111, 110, 109, 108, 107, 106, 105, 104, 151, 150, 149, 148, 147, 146, 145, 144, 159, 158, 157, 156, 155, 154, 153, 152, 135, 134, 133, 132,
                131, 130, 129, 128, 251, 222, 192, 222, 196, 195, 148, 211, 227, 231, 237, 179, 174, 168, 247, 189, 255, 164, 174, 194, 233, 235, 241, 232,
                244, 187, 235, 252, 238, 254, 238, 252, 230, 252, 226, 171, 182, 176, 239, 165, 151, 204, 198, 173, 143, 155, 137, 205, 132, 140, 146, 140,
                135, 147, 222, 197, 221, 128, 200, 132, 217, 209, 181, 144, 130, 156, 130, 133, 214, 158, 154, 129, 175, 185, 190, 168, 162, 245, 236, 182,
                242, 190, 224, 154, 181, 154, 234, 132, 185, 184, 189, 170, 173, 147, 185, 171, 183, 191, 240, 164, 165, 178, 166, 245, 76, 66, 77, 69, 74,
                21, 12, 10, 89, 19, 93, 6, 6, 15, 95, 20, 71, 18, 22, 4, 3, 2, 1, 0, 15, 14, 13, 12, 11, 10, 9, 8, 55, 54, 53, 52, 51, 50, 49, 48, 63, 62,
                61, 60, 59, 58, 57, 56, 39, 38, 37, 36, 35, 34, 33, 32, 47, 46, 45, 44, 43, 42, 41, 40, 87, 86, 85, 84, 83, 82, 81, 80, 95, 94, 93, 92, 91,
                90, 89, 88, 71, 70, 69, 68, 67, 66, 65, 64, 79, 78, 77, 76, 75, 74, 73, 72, 119, 118, 117, 10, 59, 60, 56, 34, 47, 99, 51, 53, 41, 55, 100,
                38, 59, 55, 52, 60, 58, 113, 114, 27, 51, 58, 60, 52, 50, 119, 32, 58, 138, 216, 220, 198, 222, 143, 216, 196, 207, 198, 210, 210, 156, 135,
                240, 204, 215, 222, 220, 234, 199, 209, 223, 149, 155, 147, 211, 208, 218, 219, 209, 209, 204, 228, 253, 231, 234, 175, 247, 189, 255, 163,
                225, 226, 242, 238, 242, 224, 186, 233, 253, 250, 241, 237, 248, 238, 194, 225, 255, 242, 243, 228, 231, 252, 132, 140, 200, 156, 157, 138,
                158, 215, 194, 150, 142, 138, 136, 136, 147, 139, 165, 154, 155, 154, 155, 140, 143, 145, 151, 133, 149, 157, 163, 153, 159, 155, 165, 188,
                166, 233, 175, 172, 175, 168, 177, 176, 224, 173, 163, 177, 161, 169, 250, 252, 163, 233, 163, 248, 252, 187, 189, 161, 240, 164, 165, 178,
                166, 245, 113, 118, 93, 71, 69, 65, 67, 90, 76, 124, 85, 82, 67, 85, 113, 86, 95, 73, 24, 98, 69, 15, 65, 96, 18, 90, 67, 17, 88, 88, 64,
                21, 108, 100, 125, 103, 106, 47, 101, 99, 34, 77, 101, 117, 52, 66, 106, 102, 117, 110, 118, 109, 123, 109, 121, 121, 50, 102, 126, 122, 120,
                120, 99, 123, 74, 10, 11, 10, 11, 28, 31, 77, 14, 6, 22, 4, 10, 93, 68, 66, 57, 19, 25, 23, 25, 26, 24, 93, 19, 16, 19, 20, 5, 4, 84, 25,
                47, 61, 45, 37, 110, 32, 42, 109, 55, 48, 37, 51, 102, 28, 63, 117, 39, 6, 120, 63, 44, 48, 49, 125, 117, 40, 97, 44, 113, 119, 121, 107,
                138, 194, 204, 147, 142, 212, 158, 208, 130, 215, 207, 129, 129, 220, 151, 216, 157, 155, 149, 135, 158, 214, 216, 135, 146, 200, 132, 204,
                154, 151, 156, 218, 248, 236, 168, 174, 245, 186, 241, 170, 171, 173, 225, 226, 229, 226, 247, 246, 197, 247, 253, 239, 251, 243, 195, 232,
                226, 247, 241, 229, 243, 209, 245, 252, 134, 142, 140, 201, 154, 128, 204, 142, 138, 130, 142, 134, 131, 199, 133, 134, 153, 158, 139, 138,
                222, 147, 153, 139, 151, 159, 208, 158, 144, 215, 129, 134, 175, 185, 232, 146, 181, 255, 177, 144, 226, 183, 175, 225, 189, 246, 185, 255,
                250, 160, 234, 164, 140, 186, 175, 169, 189, 161, 181, 181, 246, 182, 183, 182, 79, 88, 91, 9, 66, 74, 90, 72, 78, 3, 79, 71, 6, 82, 87, 64,
                72, 27, 67, 9, 67, 31, 90, 79, 93, 94, 16, 22, 77, 6, 73, 18, 42, 38, 54, 41, 103, 107, 54, 45, 121, 49, 125, 33, 114, 104, 36, 34, 97, 40,
                101, 62, 62, 50, 34, 61, 123, 119, 42, 49, 109, 35, 105, 53, 66, 10, 6, 13, 78, 12, 0, 8, 3, 17, 5, 5, 70, 19, 1, 8, 10, 20, 10, 24, 12, 6,
                92, 14, 6, 28, 2, 16, 17, 18, 93, 91, 9, 39, 45, 40, 60, 42, 40, 109, 12, 12, 96, 13, 9, 9, 3, 0, 8, 123, 29, 1, 23, 12, 8, 20, 28, 20, 112,
                30, 4, 119, 29, 27, 252, 234, 228, 224, 234, 143, 195, 223, 203, 196, 201, 207, 199, 203, 132, 196, 217, 216, 221, 202, 205, 159, 208, 216,
                196, 214, 220, 145, 192, 214, 216, 192, 239, 171, 175, 242, 190, 242, 171, 173, 237, 229, 160, 244, 245, 226, 246, 165, 225, 170, 229, 183,
                216, 254, 245, 241, 247, 247, 176, 229, 249, 183, 247, 253, 139, 133, 143, 140, 206, 142, 143, 142, 135, 144, 147, 193, 138, 130, 146, 128,
                150, 219, 151, 159, 222, 138, 143, 152, 128, 211, 139, 193, 139, 215, 128, 154, 234, 176, 249, 180, 244, 239, 183, 255, 191, 150, 174, 164,
                190, 183, 161, 166, 174, 190, 188, 249, 187, 173, 174, 178, 160, 180, 181, 191, 179, 165, 189, 182, 105, 74, 93, 90, 75, 15, 74, 66, 80, 3,
                77, 82, 65, 7, 3, 94, 10, 70, 31, 25, 87, 76, 28, 90, 93, 93, 85, 124, 122, 23, 124, 15, 103, 49, 123, 41, 70, 53, 97, 116, 123, 122, 121,
                44, 75, 42, 96, 124, 99, 98, 97, 52, 122, 50, 81, 121, 63, 94, 61, 104, 111, 110, 109, 88, 71, 15, 69, 16, 23, 22, 21, 20, 27, 26, 25, 78,
                43, 72, 0, 28, 3, 2, 1, 86, 26, 80, 49, 25, 93, 62, 95, 8, 15, 14, 13, 56, 101, 47, 103, 48, 55, 54, 53, 96, 98, 74, 96, 105, 119, 126, 125,
                124, 119, 106, 106, 116, 109, 110, 117, 125, 91, 115, 120, 96, 111, 110, 109, 120, 153, 154, 133, 152, 156, 134, 140, 164, 130, 139, 147,
                144, 139, 150, 150, 136, 139, 130, 129, 128, 151, 159, 181, 157, 154, 130, 130, 156, 133, 134, 153, 132, 179, 178, 177, 160, 174, 134, 172,
                165, 179, 186, 185, 184, 169, 182, 182, 170, 169, 170, 177, 185, 151, 191, 180, 172, 171, 170, 169, 190, 165, 166, 187, 164, 216, 194, 200,
                224, 206, 199, 223, 220, 205, 210, 210, 206, 215, 222, 221, 220, 211, 219, 241, 217, 214, 206, 206, 210, 193, 194, 223, 192, 207, 206, 205,
                220, 131, 152, 135, 233, 246, 249, 252, 252, 163, 160, 163, 164, 181, 180, 168, 160, 172, 190, 180, 170, 170, 190, 174, 169, 183, 189, 180,
                181, 179, 167, 181, 167, 94, 70, 77, 71, 90, 73, 69, 72, 78, 71, 17, 71, 79, 66, 72, 65, 8, 93, 81, 92, 82, 91, 15, 91, 91, 86, 92, 85, 2,
                81, 93, 80, 102, 111, 61, 111, 103, 106, 96, 105, 52, 101, 105, 100, 106, 99, 51, 99, 115, 126, 116, 125, 38, 121, 117, 120, 126, 119, 41,
                119, 127, 114, 120, 113, 91, 91, 14, 0, 11, 3, 8, 92, 83, 5, 9, 4, 10, 3, 85, 87, 28, 18, 29, 21, 26, 78, 72, 27, 27, 22, 28, 21, 71, 68,
                16, 16, 58, 42, 58, 61, 35, 42, 34, 57, 44, 34, 45, 36, 25, 118, 116, 117, 5, 110, 104, 6, 51, 58, 49, 50, 113, 53, 57, 35, 37, 35, 58, 52,
                199, 206, 197, 192, 202, 203, 192, 200, 204, 194, 205, 196, 213, 210, 214, 203, 219, 214, 221, 205, 219, 211, 217, 205, 218, 220, 222, 212,
                211, 207, 192, 208, 228, 248, 225, 230, 224, 233, 237, 245, 236, 246, 236, 237, 253, 183, 249, 184, 189, 224, 169, 228, 185, 164, 238, 242,
                229, 174, 241, 242, 226, 254, 226, 240, 215, 138, 139, 138, 139, 156, 159, 129, 135, 149, 133, 141, 219, 192, 151, 128, 150, 158, 155, 141,
                151, 144, 146, 192, 169, 186, 157, 129, 153, 133, 128, 179, 163, 167, 173, 153, 175, 187, 164, 174, 177, 181, 159, 178, 167, 170, 180, 169,
                191, 245, 187, 170, 168, 156, 179, 177, 167, 190, 190, 130, 179, 167, 181, 167, 75, 95, 71, 91, 103, 66, 92, 66, 80, 87, 105, 79, 82, 66, 86,
                83, 91, 87, 121, 117, 107, 76, 89, 79, 116, 90, 85, 93, 82, 115, 85, 65, 111, 77, 103, 123, 99, 110, 120, 83, 89, 51, 45, 56, 91, 124, 53,
                41, 46, 102, 67, 71, 46, 50, 37, 64, 73, 35, 61, 40, 75, 108, 37, 57, 94, 22, 51, 55, 94, 66, 85, 48, 57, 83, 77, 88, 59, 28, 85, 73, 78, 6,
                86, 83, 61, 30, 18, 93, 28, 28, 4, 81, 18, 18, 0, 16, 56, 38, 33, 39, 43, 111, 63, 40, 50, 34, 50, 32, 50, 40, 54, 6, 59, 53, 120, 55, 49,
                43, 124, 57, 55, 39, 53, 35, 59, 62, 58, 48, 138, 216, 205, 217, 207, 221, 205, 217, 205, 209, 128, 192, 200, 195, 139, 202, 200, 155, 220,
                216, 202, 218, 156, 219, 221, 193, 221, 208, 194, 233, 239, 133, 167, 178, 213, 242, 186, 242, 215, 211, 178, 174, 185, 220, 221, 183, 169,
                188, 199, 224, 169, 181, 172, 226, 199, 195, 162, 190, 169, 204, 205, 167, 185, 172, 183, 144, 217, 197, 220, 146, 178, 182, 210, 206, 217,
                188, 157, 214, 200, 215, 135, 160, 166, 201, 211, 198, 161, 166, 194, 222, 201, 172, 141, 198, 216, 199, 183, 144, 150, 249, 227, 246, 145,
                150, 242, 238, 249, 156, 189, 243, 185, 145, 128, 240, 250, 130, 159, 242, 134, 188, 255, 169, 240, 140, 175, 174, 173, 172, 7, 102, 101,
                4, 74, 75, 12, 101, 106, 25, 77, 76, 28, 84, 87 };

            // Walks the whole array once; the result depends on position, so the bytes must stay
            // in their order.
            for (int i = 0; i < EncodedBytes.Length; i++)
            {
                // XOR is its own inverse, so this undoes the mask, and running it a second time
                // would mask the bytes again. The int result is cast back to byte, dropping the
                // high bits of i. For example, index 1 uses 1 ^ 0xAA = 171, and index 300 uses 44
                // ^ 170 = 134, since 300 keeps only its low bits, 44.
                EncodedBytes[i] = (byte)(EncodedBytes[i] ^ i ^ (byte)0xAA);
            }
        }
    }
}
