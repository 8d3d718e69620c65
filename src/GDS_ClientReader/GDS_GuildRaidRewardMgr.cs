/*
 * Loads the guild raid reward table into DataList, keyed by ID, and can dump it to a text file.
 * Each loader validates the header (an Int16 tag of 0x13ea and an Int16 version of at least 1),
 * reads an Int32 record count, and calls ReadRecode once per record. ReadRecode reads four Int32
 * values per record and adds the record to DataList.
 */
namespace GDS_ClientReader
{
    using System.Collections.Generic;
    using System.IO;
    using GDS_ClientDefine;

    public class GDS_GuildRaidRewardMgr : GDS_ManagerReader
    {
        public GDS_GuildRaidRewardMgr()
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
            // With a count of 4, the loop makes four ReadRecode calls and reads 4 × 16 = 64 bytes
            // after the 8-byte header.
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
            // The fixed 16-byte layout is ID, RewardID, MinConquerPoint, MaxConquerPoint, all
            // Int32 and in this order.
            GDS_GuildRaidReward item = new GDS_GuildRaidReward();
            item.ID = Reader.ReadInt32();
            item.RewardID = Reader.ReadInt32();
            item.MinConquerPoint = Reader.ReadInt32();
            item.MaxConquerPoint = Reader.ReadInt32();
            // Add throws ArgumentException if the ID is already present, including from an earlier
            // load.
            this.DataList.Add(item.ID, item);
        }

        public void DumpTable(string DumpBaseDir)
        {
            StreamWriter writer = new StreamWriter(DumpBaseDir + "\\GuildRaidReward.txt");
            writer.WriteLine("-------------------------------- Dump Table = GuildRaidReward -----------------------------------");
            foreach (KeyValuePair<int, GDS_GuildRaidReward> pair in this.DataList)
            {
                writer.WriteLine(pair.Value.GetDebugString());
            }
            writer.Close();
        }

        public Dictionary<int, GDS_GuildRaidReward> DataList = new Dictionary<int, GDS_GuildRaidReward>();
    }
}
