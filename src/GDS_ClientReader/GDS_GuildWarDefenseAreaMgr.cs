/*
 * Reads the guild war defense area table into DataList, keyed by ID, from a file or a byte array,
 * and can dump it as text. Both loaders perform the same header checks (tag 0x13ea, version 1 or
 * higher), read an Int32 count, and call ReadRecode per record. The records share DataList with
 * DumpTable, which only reads it.
 */
namespace GDS_ClientReader
{
    using System.Collections.Generic;
    using System.IO;
    using GDS_ClientDefine;

    public class GDS_GuildWarDefenseAreaMgr : GDS_ManagerReader
    {
        public GDS_GuildWarDefenseAreaMgr()
        {
        }

        public override void LoadDataFile(string DataFilePath)
        {
            // FileMode.Open requires the file to exist already; a missing path throws before any
            // header check.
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
            // Each record is a fixed 12 bytes: Int32 ID, WinBonus and ClearBonus. A count of 2
            // therefore means 8 + 24 = 32 bytes in total.
            GDS_GuildWarDefenseArea item = new GDS_GuildWarDefenseArea();
            item.ID = Reader.ReadInt32();
            item.WinBonus = Reader.ReadInt32();
            item.ClearBonus = Reader.ReadInt32();
            this.DataList.Add(item.ID, item);
        }

        public void DumpTable(string DumpBaseDir)
        {
            // StreamWriter creates the file or overwrites it; the directory itself must already
            // exist.
            StreamWriter writer = new StreamWriter(DumpBaseDir + "\\GuildWarDefenseArea.txt");
            writer.WriteLine("-------------------------------- Dump Table = GuildWarDefenseArea -----------------------------------");
            foreach (KeyValuePair<int, GDS_GuildWarDefenseArea> pair in this.DataList)
            {
                writer.WriteLine(pair.Value.GetDebugString());
            }
            writer.Close();
        }

        public Dictionary<int, GDS_GuildWarDefenseArea> DataList = new Dictionary<int, GDS_GuildWarDefenseArea>();
    }
}
