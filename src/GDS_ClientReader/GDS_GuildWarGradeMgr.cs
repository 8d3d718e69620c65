/*
 * Loads the guild war grade table into DataList, keyed by ID, and can dump it as text. Both
 * loaders check an Int16 tag of 0x13ea and an Int16 version of at least 1, read an Int32 count,
 * and hand each record to ReadRecode. This table has the longest record layout here, so
 * ReadRecode's field order is the part that must stay in step with the data.
 */
namespace GDS_ClientReader
{
    using System.Collections.Generic;
    using System.IO;
    using GDS_ClientDefine;

    public class GDS_GuildWarGradeMgr : GDS_ManagerReader
    {
        public GDS_GuildWarGradeMgr()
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
            // Layout is Int32 ID, a length-prefixed string, two Int32 values, one Int16 reward
            // type, then seven Int32 values ending with GradeStar. That is 4 + 4 + 4 + 2 + 28 = 42
            // fixed bytes plus the string.
            GDS_GuildWarGrade item = new GDS_GuildWarGrade();
            item.ID = Reader.ReadInt32();
            item.InName = Reader.ReadString();
            item.MinRank = Reader.ReadInt32();
            item.MinRankPercent = Reader.ReadInt32();
            // Only this field is two bytes wide, and reading it as Int32 would shift every
            // following field. The enum cast does not validate the value.
            item.RewardType = (GDE_RewardType) Reader.ReadInt16();
            item.RewardID = Reader.ReadInt32();
            item.RewardCount = Reader.ReadInt32();
            item.WinConquerPoint = Reader.ReadInt32();
            item.Lose5KillConquerPoint = Reader.ReadInt32();
            item.LoseConquerPoint = Reader.ReadInt32();
            item.ResetGuildWarPoint = Reader.ReadInt32();
            item.GradeStar = Reader.ReadInt32();
            this.DataList.Add(item.ID, item);
        }

        public void DumpTable(string DumpBaseDir)
        {
            // The output file is named after the table and placed under DumpBaseDir, joined with a
            // backslash.
            StreamWriter writer = new StreamWriter(DumpBaseDir + "\\GuildWarGrade.txt");
            writer.WriteLine("-------------------------------- Dump Table = GuildWarGrade -----------------------------------");
            foreach (KeyValuePair<int, GDS_GuildWarGrade> pair in this.DataList)
            {
                writer.WriteLine(pair.Value.GetDebugString());
            }
            writer.Close();
        }

        public Dictionary<int, GDS_GuildWarGrade> DataList = new Dictionary<int, GDS_GuildWarGrade>();
    }
}
