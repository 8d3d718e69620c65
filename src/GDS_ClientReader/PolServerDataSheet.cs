/*
 * Parses binary game data tables into dictionaries keyed by record ID, with one reader class per
 * table, and can write each loaded table out as a text report. Each class takes its input either
 * as a file path through LoadDataFile or as a byte array through LoadDataFromMemory. Both wrap the
 * input in a BinaryReader, check an 8-byte header (an Int16 type tag that must equal 5098, an
 * Int16 version of at least 1, and an Int32 record count), then call the private ReadRecode once
 * per record. ReadRecode reads fields in a fixed order and adds each record to the public
 * DataList, which DumpTable later enumerates. DataList is never cleared, so repeated loads append,
 * and a repeated ID throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace GDS_ClientReader
{
    /// <summary>
    /// Holds the hero dungeon table after a load. Every load into the same instance adds to the
    /// same DataList.
    /// </summary>
    public class GDS_HeroDungeonMgr : GDS_ManagerReader
    {
        /// <summary>
        /// Filled only by ReadRecode and read by DumpTable or by outside callers. Because nothing
        /// empties it, loading the same data twice throws on the first ID that repeats.
        /// </summary>
        public Dictionary<int, GDS_ClientDefine.GDS_HeroDungeon> DataList = new Dictionary<int, GDS_ClientDefine.GDS_HeroDungeon>();

        public GDS_HeroDungeonMgr()
        {
        }

        /// <summary>
        /// Reads the table from disk. FileMode.Open needs an existing file, so a missing path
        /// throws before any header byte is read. The header checks here must stay identical to
        /// LoadDataFromMemory, because both feed the same ReadRecode.
        /// </summary>
        public override void LoadDataFile(String DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

            // The tag is read as a signed Int16 and widened to Int32, so it is compared in the
            // range -32768..32767. Any value other than 5098 rejects the whole input before a
            // single record is read.
            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            // Only a lower bound is enforced, so version 1 and every higher positive version pass.
            // Because the read is signed, stored values of 0x8000 and above come out negative and
            // are rejected.
            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            // The count is a signed Int32, so zero or a negative count skips the loop and leaves
            // DataList unchanged. If the stream holds fewer records than the count, BinaryReader
            // throws EndOfStreamException partway through, and the records already added stay in
            // DataList.
            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            // Closing the BinaryReader also closes the FileStream it wraps, which releases the
            // file.
            Reader.Close();
        }

        /// <summary>
        /// Runs the same header checks and record loop as LoadDataFile, but over an array already
        /// in memory, so no file handle is opened. The array must begin with the 8-byte header: 2
        /// bytes of type, 2 of version, then 4 of count.
        /// </summary>
        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        /// <summary>
        /// The read order here is the binary layout itself, so reordering a read or changing its
        /// width shifts every later field and every later record. The fixed part is 34 bytes (eight
        /// Int32 at 4 bytes and one Int16 at 2), plus the length-prefixed InName.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_HeroDungeon Record = new GDS_ClientDefine.GDS_HeroDungeon();
            Record.ID = Reader.ReadInt32();
            // ReadString reads a 7-bit-encoded length prefix, then that many bytes decoded as
            // UTF-8, the BinaryReader default. A 5-byte ASCII name takes 1 + 5 = 6 bytes, and the
            // prefix grows to 2 bytes once the encoded length reaches 128.
            Record.InName = Reader.ReadString();
            Record.DiscoveryGroup = Reader.ReadInt32();
            Record.DifficultyGroup = Reader.ReadInt32();
            // The Int16 is cast straight to the enum. C# does no range check on such a cast, so a
            // stored value with no matching enum member still loads.
            Record.DifficultyType = (GDE_DifficultyType)Reader.ReadInt16();
            Record.Map1 = Reader.ReadInt32();
            Record.ActorFrag = Reader.ReadInt32();
            Record.ActorFragCountMin = Reader.ReadInt32();
            Record.ActorFragCountMax = Reader.ReadInt32();
            Record.LimitCount = Reader.ReadInt32();
            // Dictionary.Add throws ArgumentException on a duplicate ID. That ends the load, while
            // the records added before it remain.
            DataList.Add(Record.ID, Record);
        }

        /// <summary>
        /// Writes a fixed header line, then one line per record taken from that record's
        /// GetDebugString.
        /// </summary>
        public void DumpTable(String DumpBaseDir)
        {
            // The path is joined with a literal backslash, so a DumpBaseDir of "out" gives
            // "out\HeroDungeon.txt". StreamWriter(string) creates the file or overwrites an
            // existing one.
            StreamWriter Report = new StreamWriter(DumpBaseDir + @"\" + "HeroDungeon.txt");
            Report.WriteLine("-------------------------------- Dump Table = HeroDungeon -----------------------------------");

            // Lines follow the dictionary's enumeration order, which is not sorted by ID. An empty
            // DataList yields a file that holds only the header line.
            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_HeroDungeon> KV in DataList)
            {
                Report.WriteLine(KV.Value.GetDebugString());
            }
            Report.Close();

        }
    }
}

namespace GDS_ClientReader
{
    /// <summary>
    /// Holds the ability group table. Its records contain no strings, so every record is exactly 22
    /// bytes.
    /// </summary>
    public class GDS_AbilityGroupMgr : GDS_ManagerReader
    {
        public Dictionary<int, GDS_ClientDefine.GDS_AbilityGroup> DataList = new Dictionary<int, GDS_ClientDefine.GDS_AbilityGroup>();

        public GDS_AbilityGroupMgr()
        {
        }

        public override void LoadDataFile(String DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            // With fixed-size records the total input size follows from the count. For example,
            // three records need 8 + 3 × 22 = 74 bytes, and any shorter input throws
            // EndOfStreamException inside the loop.
            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            // Passing a null array makes the MemoryStream constructor throw ArgumentNullException
            // before any header is read.
            BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        /// <summary>
        /// Layout: ID and Group as Int32 (8 bytes), AbilityType as Int16 (2 bytes), then three
        /// 4-byte floats (12 bytes), for 22 bytes in total.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_AbilityGroup Record = new GDS_ClientDefine.GDS_AbilityGroup();
            Record.ID = Reader.ReadInt32();
            Record.Group = Reader.ReadInt32();
            Record.AbilityType = (GDE_AbilityType)Reader.ReadInt16();
            // ReadSingle consumes 4 little-endian bytes as an IEEE float. Nothing checks the
            // range, so NaN or infinity loads without complaint.
            Record.BaseAbility = Reader.ReadSingle();
            Record.BaseAbilityRange = Reader.ReadSingle();
            Record.IncAbililty = Reader.ReadSingle();
            // The key is ID, not Group. Many records may share a Group, but each ID must occur
            // once.
            DataList.Add(Record.ID, Record);
        }

        /// <summary>
        /// Produces AbilityGroup.txt in DumpBaseDir and replaces any earlier dump of the same name.
        /// </summary>
        public void DumpTable(String DumpBaseDir)
        {
            StreamWriter Report = new StreamWriter(DumpBaseDir + @"\" + "AbilityGroup.txt");
            Report.WriteLine("-------------------------------- Dump Table = AbilityGroup -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_AbilityGroup> KV in DataList)
            {
                Report.WriteLine(KV.Value.GetDebugString());
            }
            Report.Close();

        }
    }
}

namespace GDS_ClientReader
{
    /// <summary>
    /// Holds the item random combine table, whose records are three Int32 values of 12 bytes each.
    /// </summary>
    public class GDS_ItemRandomCombineMgr : GDS_ManagerReader
    {
        public Dictionary<int, GDS_ClientDefine.GDS_ItemRandomCombine> DataList = new Dictionary<int, GDS_ClientDefine.GDS_ItemRandomCombine>();

        public GDS_ItemRandomCombineMgr()
        {
        }

        public override void LoadDataFile(String DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            // Ten records make an input of 8 + 10 × 12 = 128 bytes.
            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        /// <summary>
        /// Reads ID, GradeGroup and Item in that order, each as a 4-byte little-endian Int32.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_ItemRandomCombine Record = new GDS_ClientDefine.GDS_ItemRandomCombine();
            Record.ID = Reader.ReadInt32();
            Record.GradeGroup = Reader.ReadInt32();
            Record.Item = Reader.ReadInt32();
            // GradeGroup and Item may repeat across records, because only ID is the dictionary
            // key.
            DataList.Add(Record.ID, Record);
        }

        public void DumpTable(String DumpBaseDir)
        {
            StreamWriter Report = new StreamWriter(DumpBaseDir + @"\" + "ItemRandomCombine.txt");
            Report.WriteLine("-------------------------------- Dump Table = ItemRandomCombine -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_ItemRandomCombine> KV in DataList)
            {
                Report.WriteLine(KV.Value.GetDebugString());
            }
            Report.Close();

        }
    }
}


namespace GDS_ClientReader
{
    /// <summary>
    /// Holds the mail table. Each record is a 6-byte fixed part followed by an Icon string.
    /// </summary>
    public class GDS_MailMgr : GDS_ManagerReader
    {
        public Dictionary<int, GDS_ClientDefine.GDS_Mail> DataList = new Dictionary<int, GDS_ClientDefine.GDS_Mail>();

        public GDS_MailMgr()
        {
        }

        public override void LoadDataFile(String DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_Mail Record = new GDS_ClientDefine.GDS_Mail();
            Record.ID = Reader.ReadInt32();
            // MailType takes only 2 bytes. Reading it as Int32 would swallow the start of Icon's
            // length prefix and misalign every following record.
            Record.MailType = (GDE_MailType)Reader.ReadInt16();
            // Icon is the last field. An icon of "abc" costs 1 prefix byte plus 3, so the whole
            // record is 4 + 2 + 4 = 10 bytes.
            Record.Icon = Reader.ReadString();
            DataList.Add(Record.ID, Record);
        }

        public void DumpTable(String DumpBaseDir)
        {
            // Writes Mail.txt under DumpBaseDir, overwriting any file already there.
            StreamWriter Report = new StreamWriter(DumpBaseDir + @"\" + "Mail.txt");
            Report.WriteLine("-------------------------------- Dump Table = Mail -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_Mail> KV in DataList)
            {
                Report.WriteLine(KV.Value.GetDebugString());
            }
            Report.Close();

        }
    }
}

namespace GDS_ClientReader
{
    /// <summary>
    /// Holds the mission table. Its records mix three Int16 enum fields with Int32 values: 26 fixed
    /// bytes plus InName.
    /// </summary>
    public class GDS_MissionMgr : GDS_ManagerReader
    {
        public Dictionary<int, GDS_ClientDefine.GDS_Mission> DataList = new Dictionary<int, GDS_ClientDefine.GDS_Mission>();

        public GDS_MissionMgr()
        {
        }

        public override void LoadDataFile(String DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            // As in the other tables, each record is variable length because of InName. The record
            // count is therefore the only way to know where the data ends; no total size is
            // stored.
            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        /// <summary>
        /// Reads ID and InName, then two Int16 enums back to back, then TeamLevel and Count, then
        /// the Int16 reward type followed by two Int32 reward values. Each width must match the
        /// stored data exactly.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_Mission Record = new GDS_ClientDefine.GDS_Mission();
            Record.ID = Reader.ReadInt32();
            Record.InName = Reader.ReadString();
            // MissionDayType and MissionType are adjacent 2-byte fields, so together they occupy 4
            // bytes right after InName.
            Record.MissionDayType = (GDE_MissionDayType)Reader.ReadInt16();
            Record.MissionType = (GDE_MissionType)Reader.ReadInt16();
            Record.TeamLevel = Reader.ReadInt32();
            Record.Count = Reader.ReadInt32();
            // The reward type, reward and count are three separate columns. Nothing here checks
            // that they agree with one another.
            Record.ClearRewardType = (GDE_RewardType)Reader.ReadInt16();
            Record.ClearReward = Reader.ReadInt32();
            Record.ClearRewardCount = Reader.ReadInt32();
            DataList.Add(Record.ID, Record);
        }

        public void DumpTable(String DumpBaseDir)
        {
            StreamWriter Report = new StreamWriter(DumpBaseDir + @"\" + "Mission.txt");
            Report.WriteLine("-------------------------------- Dump Table = Mission -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_Mission> KV in DataList)
            {
                Report.WriteLine(KV.Value.GetDebugString());
            }
            Report.Close();

        }
    }
}

namespace GDS_ClientReader
{
    /// <summary>
    /// Holds the rune table, which has the widest record: 40 fixed bytes plus two strings.
    /// </summary>
    public class GDS_RuneMgr : GDS_ManagerReader
    {
        public Dictionary<int, GDS_ClientDefine.GDS_Rune> DataList = new Dictionary<int, GDS_ClientDefine.GDS_Rune>();

        public GDS_RuneMgr()
        {
        }

        public override void LoadDataFile(String DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        /// <summary>
        /// Fixed widths in read order: ID 4, RuneType 2, RuneGrade 4, RuneBaseQuality 2, five Int32
        /// from SellPrice to SubAbilityGroup (20), MaxEnchantAbility as a float (4), and RuneSet 4.
        /// That totals 40 bytes, plus InName and IconPath.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_Rune Record = new GDS_ClientDefine.GDS_Rune();
            Record.ID = Reader.ReadInt32();
            Record.InName = Reader.ReadString();
            Record.RuneType = (GDE_RuneType)Reader.ReadInt16();
            Record.RuneGrade = Reader.ReadInt32();
            // This is a second Int16 enum read with the same unchecked cast, so a value with no
            // matching member is stored as is.
            Record.RuneBaseQuality = (GDE_RuneQualityType)Reader.ReadInt16();
            Record.SellPrice = Reader.ReadInt32();
            Record.RuneEnchant = Reader.ReadInt32();
            Record.RuneDisenchant = Reader.ReadInt32();
            // The group, enchant, disenchant and set values are stored as plain Int32. This loader
            // does not look them up in the other tables, so a value with no matching record still
            // loads.
            Record.MainAbilityGroup = Reader.ReadInt32();
            Record.SubAbilityGroup = Reader.ReadInt32();
            Record.MaxEnchantAbility = Reader.ReadSingle();
            Record.RuneSet = Reader.ReadInt32();
            // A second length-prefixed string ends the record. With a 4-byte InName and a 10-byte
            // IconPath, a record spans 40 + 5 + 11 = 56 bytes.
            Record.IconPath = Reader.ReadString();
            DataList.Add(Record.ID, Record);
        }

        public void DumpTable(String DumpBaseDir)
        {
            // Writes Rune.txt after the fixed header line.
            StreamWriter Report = new StreamWriter(DumpBaseDir + @"\" + "Rune.txt");
            Report.WriteLine("-------------------------------- Dump Table = Rune -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_Rune> KV in DataList)
            {
                Report.WriteLine(KV.Value.GetDebugString());
            }
            Report.Close();

        }
    }
}

namespace GDS_ClientReader
{
    /// <summary>
    /// Holds the rune set table: 12 fixed bytes plus an IconPath string per record.
    /// </summary>
    public class GDS_RuneSetMgr : GDS_ManagerReader
    {
        public Dictionary<int, GDS_ClientDefine.GDS_RuneSet> DataList = new Dictionary<int, GDS_ClientDefine.GDS_RuneSet>();

        public GDS_RuneSetMgr()
        {
        }

        public override void LoadDataFile(String DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        /// <summary>
        /// Reads ID and the two passive skill values as Int32, then IconPath. An empty IconPath
        /// still costs its 1-byte zero length prefix, so the smallest record is 13 bytes.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_RuneSet Record = new GDS_ClientDefine.GDS_RuneSet();
            Record.ID = Reader.ReadInt32();
            Record.Set2PassiveSkill = Reader.ReadInt32();
            Record.Set4PassiveSkill = Reader.ReadInt32();
            Record.IconPath = Reader.ReadString();
            // The key is the set's own ID.
            DataList.Add(Record.ID, Record);
        }

        public void DumpTable(String DumpBaseDir)
        {
            StreamWriter Report = new StreamWriter(DumpBaseDir + @"\" + "RuneSet.txt");
            Report.WriteLine("-------------------------------- Dump Table = RuneSet -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_RuneSet> KV in DataList)
            {
                Report.WriteLine(KV.Value.GetDebugString());
            }
            Report.Close();

        }
    }
}

namespace GDS_ClientReader
{
    /// <summary>
    /// Holds the rune enchant table: five Int32 values, 20 bytes per record, with no strings.
    /// </summary>
    public class GDS_RuneEnchantMgr : GDS_ManagerReader
    {
        public Dictionary<int, GDS_ClientDefine.GDS_RuneEnchant> DataList = new Dictionary<int, GDS_ClientDefine.GDS_RuneEnchant>();

        public GDS_RuneEnchantMgr()
        {
        }

        public override void LoadDataFile(String DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        /// <summary>
        /// Reads ID, GroupID, EnchantLevel, RuneDust and Gold in order. GroupID and EnchantLevel
        /// may repeat across records, because only ID must be unique.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_RuneEnchant Record = new GDS_ClientDefine.GDS_RuneEnchant();
            Record.ID = Reader.ReadInt32();
            Record.GroupID = Reader.ReadInt32();
            Record.EnchantLevel = Reader.ReadInt32();
            Record.RuneDust = Reader.ReadInt32();
            Record.Gold = Reader.ReadInt32();
            DataList.Add(Record.ID, Record);
        }

        public void DumpTable(String DumpBaseDir)
        {
            // Writes RuneEnchant.txt under DumpBaseDir.
            StreamWriter Report = new StreamWriter(DumpBaseDir + @"\" + "RuneEnchant.txt");
            Report.WriteLine("-------------------------------- Dump Table = RuneEnchant -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_RuneEnchant> KV in DataList)
            {
                Report.WriteLine(KV.Value.GetDebugString());
            }
            Report.Close();

        }
    }
}

namespace GDS_ClientReader
{
    /// <summary>
    /// Holds the rune craft table: ID, InName, then seven Int32 values.
    /// </summary>
    public class GDS_RuneCraftMgr : GDS_ManagerReader
    {
        public Dictionary<int, GDS_ClientDefine.GDS_RuneCraft> DataList = new Dictionary<int, GDS_ClientDefine.GDS_RuneCraft>();

        public GDS_RuneCraftMgr()
        {
        }

        public override void LoadDataFile(String DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        /// <summary>
        /// The fixed part is 4 bytes of ID plus 7 × 4 = 28 bytes after the name, so 32 bytes in
        /// total plus the length-prefixed InName.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_RuneCraft Record = new GDS_ClientDefine.GDS_RuneCraft();
            Record.ID = Reader.ReadInt32();
            Record.InName = Reader.ReadString();
            Record.ResultRune = Reader.ReadInt32();
            Record.Set2PassiveSkill = Reader.ReadInt32();
            Record.Set4PassiveSkill = Reader.ReadInt32();
            // The required jewel and its count are separate Int32 columns read in that order, and
            // nothing here validates either one.
            Record.ReqRuneJewel = Reader.ReadInt32();
            Record.ReqRuneJewelCount = Reader.ReadInt32();
            Record.ReqRuneDustCount = Reader.ReadInt32();
            Record.ReqGold = Reader.ReadInt32();
            DataList.Add(Record.ID, Record);
        }

        public void DumpTable(String DumpBaseDir)
        {
            // Writes RuneCraft.txt and overwrites an earlier dump.
            StreamWriter Report = new StreamWriter(DumpBaseDir + @"\" + "RuneCraft.txt");
            Report.WriteLine("-------------------------------- Dump Table = RuneCraft -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_RuneCraft> KV in DataList)
            {
                Report.WriteLine(KV.Value.GetDebugString());
            }
            Report.Close();

        }
    }
}

namespace GDS_ClientReader
{
    /// <summary>
    /// Holds the rune disenchant table: ten Int32 values, 40 bytes per record, with no strings.
    /// </summary>
    public class GDS_RuneDisenchantMgr : GDS_ManagerReader
    {
        public Dictionary<int, GDS_ClientDefine.GDS_RuneDisenchant> DataList = new Dictionary<int, GDS_ClientDefine.GDS_RuneDisenchant>();

        public GDS_RuneDisenchantMgr()
        {
        }

        public override void LoadDataFile(String DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            // Because the records are fixed-size, five records need exactly 8 + 5 × 40 = 208
            // bytes.
            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        /// <summary>
        /// Reads MinRuneDust and MaxRuneDust, then GetRuneJewelProb, then three pairs in which each
        /// probability comes before its jewel. The loader keeps the raw integers and checks neither
        /// min ≤ max nor any sum of the probabilities.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_RuneDisenchant Record = new GDS_ClientDefine.GDS_RuneDisenchant();
            Record.ID = Reader.ReadInt32();
            Record.MinRuneDust = Reader.ReadInt32();
            Record.MaxRuneDust = Reader.ReadInt32();
            Record.GetRuneJewelProb = Reader.ReadInt32();
            // Each pair is stored probability first, then jewel ID. Swapping the order of these
            // reads would exchange the two values in every pair.
            Record.RuneJewel1Prob = Reader.ReadInt32();
            Record.RuneJewel1 = Reader.ReadInt32();
            Record.RuneJewel2Prob = Reader.ReadInt32();
            Record.RuneJewel2 = Reader.ReadInt32();
            Record.RuneJewel3Prob = Reader.ReadInt32();
            Record.RuneJewel3 = Reader.ReadInt32();
            DataList.Add(Record.ID, Record);
        }

        public void DumpTable(String DumpBaseDir)
        {
            // Writes RuneDisenchant.txt under DumpBaseDir.
            StreamWriter Report = new StreamWriter(DumpBaseDir + @"\" + "RuneDisenchant.txt");
            Report.WriteLine("-------------------------------- Dump Table = RuneDisenchant -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_RuneDisenchant> KV in DataList)
            {
                Report.WriteLine(KV.Value.GetDebugString());
            }
            Report.Close();

        }
    }
}

namespace GDS_ClientReader
{
    /// <summary>
    /// Holds the rune jewel table: 14 fixed bytes plus two strings per record.
    /// </summary>
    public class GDS_RuneJewelMgr : GDS_ManagerReader
    {
        public Dictionary<int, GDS_ClientDefine.GDS_RuneJewel> DataList = new Dictionary<int, GDS_ClientDefine.GDS_RuneJewel>();

        public GDS_RuneJewelMgr()
        {
        }

        public override void LoadDataFile(String DataFilePath)
        {
            BinaryReader Reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader Reader = new BinaryReader(new MemoryStream(bytes));

            Int32 DataType = (Int32)Reader.ReadInt16();
            if(DataType != 5098)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }

            Int32 DataVersion = (Int32)Reader.ReadInt16();
            if(DataVersion < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }

            Int32 RecordCount = Reader.ReadInt32();
            for(Int32 RecordLoop = 0; RecordLoop < RecordCount; ++RecordLoop)
            {
                ReadRecode(Reader);
            }

            Reader.Close();
        }

        /// <summary>
        /// Reads ID, InName, the Int16 ItemType, Grade, Param and IconPath. The strings come second
        /// and last, so a change to either length prefix moves Grade and Param.
        /// </summary>
        private void ReadRecode(BinaryReader Reader)
        {
            GDS_ClientDefine.GDS_RuneJewel Record = new GDS_ClientDefine.GDS_RuneJewel();
            Record.ID = Reader.ReadInt32();
            Record.InName = Reader.ReadString();
            // ItemType is a 2-byte field cast unchecked to the enum.
            Record.ItemType = (GDE_ItemType)Reader.ReadInt16();
            Record.Grade = Reader.ReadInt32();
            Record.Param = Reader.ReadInt32();
            Record.IconPath = Reader.ReadString();
            // A duplicate jewel ID throws here, as it does in the other tables.
            DataList.Add(Record.ID, Record);
        }

        public void DumpTable(String DumpBaseDir)
        {
            // Writes RuneJewel.txt under DumpBaseDir, replacing any file of that name.
            StreamWriter Report = new StreamWriter(DumpBaseDir + @"\" + "RuneJewel.txt");
            Report.WriteLine("-------------------------------- Dump Table = RuneJewel -----------------------------------");

            foreach (KeyValuePair<int, GDS_ClientDefine.GDS_RuneJewel> KV in DataList)
            {
                Report.WriteLine(KV.Value.GetDebugString());
            }
            Report.Close();

        }
    }
}
