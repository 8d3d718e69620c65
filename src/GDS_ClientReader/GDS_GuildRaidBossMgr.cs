/*
 * Loads the guild raid boss table into DataList, keyed by ID, and can write it out as text.
 * LoadDataFile and LoadDataFromMemory share one sequence: check the Int16 tag against 0x13ea,
 * reject a version below 1, read an Int32 count, then call ReadRecode that many times. Each
 * ReadRecode call consumes exactly one record from the reader's current position, so the records
 * must follow the header with no gaps.
 */
namespace GDS_ClientReader
{
    using System.Collections.Generic;
    using System.IO;
    using GDS_ClientDefine;

    public class GDS_GuildRaidBossMgr : GDS_ManagerReader
    {
        public GDS_GuildRaidBossMgr()
        {
        }

        public override void LoadDataFile(string DataFilePath)
        {
            BinaryReader reader = new BinaryReader(File.Open(DataFilePath, FileMode.Open));
            if (reader.ReadInt16() != 0x13ea)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            if (reader.ReadInt16() < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            int num = reader.ReadInt32();
            int num2 = 0;
            while (num2 < num)
            {
                this.ReadRecode(reader);
                num2++;
            }
            reader.Close();
        }

        public override void LoadDataFromMemory(byte[] bytes)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
            if (reader.ReadInt16() != 0x13ea)
            {
                throw new NotMatchedDataTypeException("데이터 타입이 맞지 않습니다.");
            }
            if (reader.ReadInt16() < 1)
            {
                throw new NotMatchedVersionException("데이터 버젼이 낮습니다");
            }
            int num = reader.ReadInt32();
            int num2 = 0;
            while (num2 < num)
            {
                this.ReadRecode(reader);
                num2++;
            }
            reader.Close();
        }

        private void ReadRecode(BinaryReader Reader)
        {
            // Fields are read as Int32 ID, Int32 Stage, three Int32 map IDs, then two
            // length-prefixed strings for the icon paths. That is 20 fixed bytes plus both
            // strings.
            GDS_GuildRaidBoss item = new GDS_GuildRaidBoss();
            item.ID = Reader.ReadInt32();
            item.Stage = Reader.ReadInt32();
            item.MapID1 = Reader.ReadInt32();
            item.MapID2 = Reader.ReadInt32();
            item.MapID3 = Reader.ReadInt32();
            // The icon paths are stored as read; nothing here checks that they exist.
            item.BossIconPath_1 = Reader.ReadString();
            item.BossIconPath_2 = Reader.ReadString();
            this.DataList.Add(item.ID, item);
        }

        /// <summary>
        /// Each record is written as one line from its GetDebugString, after a single header line.
        /// </summary>
        public void DumpTable(string DumpBaseDir)
        {
            StreamWriter writer = new StreamWriter(DumpBaseDir + "\\GuildRaidBoss.txt");
            writer.WriteLine("-------------------------------- Dump Table = GuildRaidBoss -----------------------------------");
            foreach (KeyValuePair<int, GDS_GuildRaidBoss> pair in this.DataList)
            {
                writer.WriteLine(pair.Value.GetDebugString());
            }
            writer.Close();
        }

        public Dictionary<int, GDS_GuildRaidBoss> DataList = new Dictionary<int, GDS_GuildRaidBoss>();
    }
}
