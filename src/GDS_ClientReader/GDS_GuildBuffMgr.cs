/*
 * Reads the guild buff table into DataList, keyed by ID, and can dump it as text. Both load paths
 * check the same four-byte header (a 0x13ea tag, then a version of 1 or more), read an Int32
 * record count, and delegate each record to ReadRecode. ReadRecode fixes the field order and fills
 * DataList, which DumpTable later walks.
 */
namespace GDS_ClientReader
{
    using System.Collections.Generic;
    using System.IO;
    using GDS_ClientDefine;

    public class GDS_GuildBuffMgr : GDS_ManagerReader
    {
        public GDS_GuildBuffMgr()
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
            // The count comes straight from the data; a negative value simply means no records are
            // read.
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
            // Layout is Int32 ID, a length-prefixed string, then four Int32 values in the order
            // MinTeamLevel, MaxTeamLevel, BonusExp, BonusGold. That is 20 fixed bytes plus the
            // string.
            GDS_GuildBuff item = new GDS_GuildBuff();
            item.ID = Reader.ReadInt32();
            item.InName = Reader.ReadString();
            item.MinTeamLevel = Reader.ReadInt32();
            item.MaxTeamLevel = Reader.ReadInt32();
            item.BonusExp = Reader.ReadInt32();
            item.BonusGold = Reader.ReadInt32();
            // A duplicate ID makes Add throw, and records read before it stay in DataList.
            this.DataList.Add(item.ID, item);
        }

        public void DumpTable(string DumpBaseDir)
        {
            StreamWriter writer = new StreamWriter(DumpBaseDir + "\\GuildBuff.txt");
            writer.WriteLine("-------------------------------- Dump Table = GuildBuff -----------------------------------");
            foreach (KeyValuePair<int, GDS_GuildBuff> pair in this.DataList)
            {
                writer.WriteLine(pair.Value.GetDebugString());
            }
            writer.Close();
        }

        /// <summary>
        /// Holds every record loaded so far, and no code here removes entries.
        /// </summary>
        public Dictionary<int, GDS_GuildBuff> DataList = new Dictionary<int, GDS_GuildBuff>();
    }
}
